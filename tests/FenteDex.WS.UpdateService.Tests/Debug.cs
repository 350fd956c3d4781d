namespace FenteDex.WS.UpdateService.Tests
{
    public class DebugTests : Xunit.IClassFixture<SelfHostedService>
    {
        [Xunit.Fact]
        public void Dbg()
        {
            try { new Service().HasNewUpdate("30000000000130"); }
            catch (System.ServiceModel.FaultException e) { throw new System.Exception(e.Message + " | " + e.Reason, e); }
        }
    }
}

using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using Xunit;
using Xunit.Abstractions;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class DebugTmp
    {
        private readonly ITestOutputHelper _out;
        public DebugTmp(Station s, ITestOutputHelper o) { _out = o; }
        [Fact]
        public void Zdbg()
        {
            var m = new Manager(false);
            try { m.Service_SetServiceInfoDB(enum_ServiceOrApp.Service); _out.WriteLine("svcinfo ok"); } catch (Exception e) { _out.WriteLine("SVCINFO " + e); }
            using var context = new ContextModel(new BaseController().ConnectionString);
            var t8 = context.T008_Nfe_Solicitacoes.ToList();
            _out.WriteLine("t8 count " + t8.Count);
            foreach (var item in t8)
            {
                try { new INfe_Nfce(context, Documento.Nfe, INfe_Nfce.Version.v400).Autorizacao(context, item); _out.WriteLine("auth ok"); }
                catch (Exception e) { _out.WriteLine("AUTH " + e); }
                context.Entry(item).Reload();
                _out.WriteLine("msg " + item.T008_MensagemErro);
            }
        }
    }
}

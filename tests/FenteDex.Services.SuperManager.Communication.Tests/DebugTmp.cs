using Xunit;
using Xunit.Abstractions;
namespace FenteDex.Services.SuperManager.Communication.Tests;
public class DebugTmp : IClassFixture<Station>
{
    Station s; ITestOutputHelper o;
    public DebugTmp(Station st, ITestOutputHelper oo) { s = st; o = oo; }
    [Fact]
    public void Dbg()
    {
        s.Manager.StopTask(); Thread.Sleep(4000);
        s.Concentrator.StartFueling("05");
        var aut = s.Manager.ControllerAut.AutomacaoCtrl[0].Controlador;
        string r = null;
        aut.ViewSupplieInProgress(ref r, "", false);
        o.WriteLine("view: [" + r + "]");
        try { s.Sql("UPDATE Bombas SET IsAbastecendo = 1 WHERE (C027_ID = 1) AND (Código_Automação IN (05))"); } catch (Exception e) { o.WriteLine(e.ToString()); }
        using (var c = s.Context()) o.WriteLine("after sql: " + string.Join(",", c.Bombas.Select(b => b.Codigo + "=" + b.IsAbastecendo + ":" + b.C027_ID + ":" + b.Código_Automação)));
        try { using (var c = s.Context()) c.ExecuteSqlCommand("UPDATE Bombas SET IsAbastecendo = 0 WHERE (C027_ID = 1) AND (Código_Automação IN (05))"); } catch (Exception e) { o.WriteLine(e.ToString()); }
        using (var c = s.Context()) o.WriteLine("after ef: " + string.Join(",", c.Bombas.Select(b => b.Codigo + "=" + b.IsAbastecendo)));
        try { s.Manager.StartTask(); s.Manager.StopTask(); Thread.Sleep(100); s.Manager.ControllerAut.GetPumpStates(); } catch (Exception e) { o.WriteLine(e.ToString()); }
        using (var c = s.Context()) o.WriteLine("after gps: " + string.Join(",", c.Bombas.Select(b => b.Codigo + "=" + b.IsAbastecendo)));
        Assert.Fail("x");
    }
}

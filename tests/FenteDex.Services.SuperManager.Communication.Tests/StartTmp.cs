using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using Xunit;
using Xunit.Abstractions;
namespace FenteDex.Services.SuperManager.Communication.Tests;
public class StartTmp : IClassFixture<Station>
{
    Station s; ITestOutputHelper o;
    public StartTmp(Station st, ITestOutputHelper oo) { s = st; o = oo; }
    [Fact]
    public void Start()
    {
        s.Manager.StopTask(); Thread.Sleep(4000);
        var dir = Path.Combine(Path.GetTempPath(), "sm012-" + Guid.NewGuid().ToString("N")); Directory.CreateDirectory(dir);
        var cs = new Framework.CommonsBase.BaseController().ConnectionString;
        var server = System.Text.RegularExpressions.Regex.Match(cs, "Server=([^;]*)").Groups[1].Value;
        File.WriteAllText(Path.Combine(dir, "FenteDex.Services.settings"), $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Settings><{Environment.MachineName}><Cred_ServerName>{server}</Cred_ServerName><Cred_DatabaseName>BeltaDex</Cred_DatabaseName><Cred_UserId>sa</Cred_UserId></{Environment.MachineName}></Settings>");
        var exe = Path.Combine("/work/main/012_FenteDexServicesSuperManagerComm/bin/Debug/net10.0-windows", "FenteDex.Services.SuperManager.Communication.dll");
        var psi = new ProcessStartInfo("dotnet", exe) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        psi.Environment["CommonProgramFiles"] = dir; psi.Environment["LANG"] = "pt_BR.UTF-8";
        var p = Process.Start(psi);
        try
        {
            o.WriteLine("out: " + p.StandardOutput.ReadLine());
            s.Concentrator.StartFueling("04"); s.Concentrator.Pump("04", 500); s.Concentrator.FinishFueling("04");
            var sale = s.WaitFor(c => c.Movimentacoes_em_Vendas_Automacao.AsNoTracking().FirstOrDefault(m => m.Bomba == "001"), x => x != null);
            o.WriteLine($"sale {sale.Qtde} {sale.ValorTotalDaVenda} {sale.Encerrante}");
        }
        finally { p.Kill(true); o.WriteLine("err: " + p.StandardError.ReadToEnd()); }
        Assert.Fail("show");
    }
}

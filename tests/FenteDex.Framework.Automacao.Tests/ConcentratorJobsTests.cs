using System.Globalization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Stubs.Concentrator;
using Xunit;

namespace FenteDex.Framework.Automacao.Tests;

/// <summary>
/// The SuperManager jobs run through Automacao_Svc on a CBC concentrator reached over TCP
/// (stubs/Concentrator on 127.0.0.1).
/// </summary>
public sealed class ConcentratorJobsTests : IDisposable
{
    private static readonly CultureInfo PtBr = new("pt-BR");
    private readonly FakeConcentrator _fake = new();
    private readonly Automacao_Svc _aut;

    public ConcentratorJobsTests()
    {
        _fake.AddNozzle("04", 5899, 123456);
        _aut = new Automacao_Svc(enum_Automacao_SmModelo.CBC, _fake.Port, "127.0.0.1");
        Assert.True(_aut.Protocolo.TestCommunication());
    }

    public void Dispose() => _fake.Dispose();

    [Fact]
    public void The_link_test_fails_once_the_concentrator_closes_the_connection()
    {
        _fake.Dispose();
        // Polls for up to 2000 ms because the closed connection may not be noticed on the very
        // next call.
        Assert.True(SpinWait.SpinUntil(() => !_aut.Protocolo.TestCommunication(), 2000));
    }

    [Fact]
    public void Pump_state_and_the_finished_fueling_are_read_then_removed_from_the_queue()
    {
        string emAbastecimento = null;
        Assert.True(_fake.StartFueling("04"));
        _fake.Pump("04", 1700);
        _aut.ViewSupplieInProgress(ref emAbastecimento, string.Empty, false);
        // While pumping, the nozzle is listed quoted with a trailing comma; once it finishes, the
        // list is empty.
        Assert.Equal("'04',", emAbastecimento);

        _fake.FinishFueling("04");
        _aut.ViewSupplieInProgress(ref emAbastecimento, string.Empty, false);
        Assert.Equal(string.Empty, emAbastecimento);

        var dados = new Dados_Abastecimento();
        Assert.True(_aut.ReadSupplie(ref dados));
        Assert.Equal("04", dados.IDBico);
        // Pumping 1700 reads back as 17.00 litres at 5.899 and 100.28 in money, and the totalizer
        // moves from 1234.56 to 1251.56.
        Assert.Equal(17.00m, decimal.Parse(dados.TotalLitros, PtBr));
        Assert.Equal(5.899m, decimal.Parse(dados.PU, PtBr));
        Assert.Equal(100.28m, decimal.Parse(dados.TotalDinheiro, PtBr));
        Assert.Equal(1251.56m, decimal.Parse(dados.Encerrante, PtBr));
        Assert.Equal(DateTime.Today, DateTime.Parse(dados.Data, PtBr));

        // Removing the record by its Registro empties the queue, so the next read returns false.
        _aut.RemoveSupplie(dados.Registro);
        Assert.False(_aut.ReadSupplie(ref dados));
    }

    [Fact]
    public void Blocking_a_nozzle_stops_it_pumping_and_authorizing_it_lets_it_pump()
    {
        _aut.DefineMode("04", enum_Automacao_SmModoOperacao.DesligaBomba);
        Assert.False(_fake.StartFueling("04"));

        _aut.DefineMode("04", enum_Automacao_SmModoOperacao.LiberaBomba);
        Assert.True(_fake.StartFueling("04"));
    }

    [Fact]
    public void A_new_price_is_set_and_read_back_but_refused_while_the_nozzle_pumps()
    {
        string cmd = null, preco = null;
        _aut.AlterPrice("4", 6.199m, 3, ref cmd);
        // The one-digit nozzle 4 is expected as 04 in the command, and 6.199 with three decimals
        // as 006199, followed by the fake's checksum.
        Assert.Equal("&U04006199" + FakeConcentrator.CheckSum("&U04006199"), cmd);
        _aut.ReadPriceLiter("04", ref preco);
        // Read back with a comma, as pt-BR writes decimals.
        Assert.Equal("6,199", preco);

        _fake.StartFueling("04");
        var ex = Assert.Throws<ExcecaoAutomacao>(() => _aut.AlterPrice("04", 7m, 3, ref cmd));
        Assert.Equal("Erro de timeout da bomba!", ex.Message);
        Assert.Equal(6199, _fake.Price("04"));
    }

    [Fact]
    public void The_totalizer_of_a_nozzle_is_read_with_two_decimals()
    {
        string encerrante = null;
        _aut.ReadEncerrante("04", ref encerrante);
        Assert.Equal(1234.56m, decimal.Parse(encerrante, PtBr));
    }

    [Fact]
    public void A_fueling_log_line_is_replayed_instead_of_asking_the_concentrator()
    {
        // The log line holds a date and time, the (&A) command, and the payload with its checksum.
        // Pointing AbastecimentoLog at the file makes ReadSupplie take the sale from the file.
        string venda = "0100280017005899" + "3A0130" + "04151030060123" + "0000125156" + "00";
        string log = Path.GetTempFileName();
        File.WriteAllText(log, $"15/06/2026 10:30:00 (&A) ({venda}{FakeConcentrator.CheckSum(venda)})\n");
        _aut.AbastecimentoLog = log;

        var dados = new Dados_Abastecimento();
        Assert.True(_aut.ReadSupplie(ref dados));
        Assert.Equal("0123", dados.Registro);
        Assert.Equal("15/06", dados.Data[..5]);
        Assert.Equal("10:30", dados.Hora);
        File.Delete(log);
    }
}

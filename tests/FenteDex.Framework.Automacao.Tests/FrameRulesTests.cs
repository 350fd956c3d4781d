/*
 * Checks the CBC protocol's frame helpers on a Protocolo_CBC that xUnit builds anew for each test,
 * plus one status read on a Fusion instance.
 */
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using Xunit;

namespace FenteDex.Framework.Automacao.Tests;

/// <summary>
/// The framing rules every CBC command and reply rests on: checksum, reply checks, error codes
/// and the decimal code of a fueling; and how a Fusion lane status reads.
/// </summary>
public class FrameRulesTests
{
    private readonly Protocolo_CBC _cbc = new(enum_Automacao_SmModelo.CBC, 1, "127.0.0.1");

    /// <summary>
    /// Only the low byte of the sum is kept, as two hex digits: 0x12A gives '2A', and '&amp;M04B'
    /// sums to 0x119, giving '19'.
    /// </summary>
    [Theory]
    [InlineData("&T04LKK", "&T04L2A")]      // sum of "&T04L" = 0x12A
    [InlineData("&M04BKK", "&M04B19")]
    [InlineData("&A", "&A")]                // no KK: sent as it is
    public void The_checksum_replaces_KK_with_the_sum_of_the_text_before_it(string cmd, string sent)
    {
        Assert.Equal(sent, _cbc.AddCheckSumToSend(cmd));
    }

    [Theory]
    [InlineData("(TA04001234568E)", true)]
    [InlineData("(0)", false)]
    [InlineData("(TA04)(TA04", false)]
    [InlineData("(TA04001234568F)", null)]   // wrong checksum
    [InlineData("(TA0400123456)", null)]     // wrong length
    public void A_reply_is_checked_against_its_template(string reply, bool? valid)
    {
        // A valid reply returns true, '(0)' and a doubled reply return false, and a wrong checksum
        // or wrong length throws; a null expectation marks the throwing cases.
        const string template = "(TMBBeeeeeeeeKK)";
        if (valid.HasValue)
            Assert.Equal(valid.Value, _cbc.ValidaRetorno(reply, template));
        else
            Assert.Throws<ExcecaoAutomacao>(() => _cbc.ValidaRetorno(reply, template));
    }

    [Fact]
    public void A_pump_state_reply_with_a_stray_closing_parenthesis_keeps_its_nozzles()
    {
        // The doubled ')' at the end still yields both nozzles, each quoted and followed by a
        // comma.
        Assert.Equal("'04','05',", _cbc.RetornaBicosEmAbastecimento("(0412345605654321))"));
    }

    [Fact]
    public void A_Fusion_lane_status_reads_each_position_as_working_since_Fusion_has_no_error_mark()
    {
        var fusion = new Protocolo_Fusion(enum_Automacao_SmModelo.FUSION, 1, "127.0.0.1");
        Assert.Equal("DDDD", fusion.RetornaStringStatus("(0412345605654321)"));
    }

    [Theory]
    [InlineData("(?t)", "Erro de timeout da bomba!")]
    [InlineData("(?b)", "Número de bico inexistente!")]
    [InlineData("(?m)", "Modo inválido!")]
    [InlineData("(?r)", "Erro de resposta da bomba!")]
    [InlineData("(?x)", "Erro desconhecido! ((?x))")]
    public void An_error_reply_throws_its_message(string reply, string message)
    {
        Assert.Equal(message, Assert.Throws<ExcecaoAutomacao>(() => _cbc.TrataRetorno(reply, "(&H)")).Message);
        // After the error cases, a reply equal to the expected one returns without throwing.
        _cbc.TrataRetorno("(&H)", "(&H)");
    }

    [Theory]
    [InlineData("3A", "5,000", "0017,00", "0008,50")]
    [InlineData("3E", "5,000", "001,700", "0008,50")]
    [InlineData("3F", "5,000", "001,700", "000,850")]
    [InlineData("35", "5,000", "00170,0", "00085,0")]
    [InlineData("2B", "50,00", "0017,00", "000,850")]
    public void The_decimal_code_places_the_commas_of_a_fueling(string code, string pu, string litres, string money)
    {
        // The same raw digits go in every case, and only CodigoVirgula changes. Litres get two
        // decimals for 3A and 2B, three for 3E and 3F, and one for 35; the totalizer always gets
        // two.
        var d = new Dados_Abastecimento { CodigoVirgula = code, PU = "5000", TotalLitros = "001700", TotalDinheiro = "000850", Encerrante = "0000125156" };
        // Passed by ref, so the formatted values are read back from d.
        _cbc.TrataVirgulaAbs(ref d);
        Assert.Equal((pu, litres, money, "00001251,56"), (d.PU, d.TotalLitros, d.TotalDinheiro, d.Encerrante));
    }
}

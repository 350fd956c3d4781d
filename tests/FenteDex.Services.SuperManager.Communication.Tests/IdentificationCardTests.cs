using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.SuperManager.Communication.Tests;

/// <summary>The station with a concentrator of automation model 1 (CBC with identification cards).</summary>
public sealed class CardStation : Station
{
    /// <summary>
    /// Automation model 1 is the CBC concentrator with identification cards.
    /// </summary>
    public CardStation() : base(1) { }
}

/// <summary>The card station with a second concentrator that reads identification cards.</summary>
public sealed class TwoCardReadersStation : Station
{
    /// <summary>
    /// The second argument adds a second concentrator that also reads cards.
    /// </summary>
    public TwoCardReadersStation() : base(1, true) { }
}

/// <summary>
/// Attendant identification: the cards of the attendants go into the concentrator's memory, and
/// each fueling comes with the card read at the nozzle.
/// </summary>
public class IdentificationCardTests : IClassFixture<CardStation>
{
    /// <summary>
    /// Card ids are 16 hex characters.
    /// </summary>
    private const string AttendantCard = "00000000000000A1";
    private readonly CardStation _station;

    public IdentificationCardTests(CardStation station)
    {
        _station = station;
    }

    [Fact]
    public void The_card_sync_stores_the_attendant_cards_and_fuelings_are_stored_with_the_attendant_of_their_card()
    {
        // No open fuelings here, so this card stays in memory after the fueling below.
        _station.Sql($"INSERT INTO [C004_CartoesIdentFID] (C004_ID, C004_Desativado, C004_Nivel, C004_Permissao, C004_QtdeDeAbastecimentosEmAberto) VALUES ('{AttendantCard}', 0, '0', '0', 0)");
        _station.Sql($"INSERT INTO [Funcionários] ([Código], Nome, IDIdentFID, IsSistema, Synch_ID) VALUES ('000007', 'JOANA', '{AttendantCard}', 0, '{Guid.NewGuid()}')");
        // The SYNCH order writes the cards into the concentrator's memory and reports "Sucesso!!!"
        // in MsgRetorno.
        _station.Sql("INSERT INTO [Configurações do PDV - Automação] (Comando, Bomba, Valor, DataHoraAgendamento, DataHoraParaReajuste, QtdeDeTentativas, MsgRetorno) " +
                     "VALUES ('SYNCH', '', 0, GETDATE(), GETDATE(), 0, '')");

        _station.WaitFor(c => c.Configuracoes_do_PDV_Automacao.AsNoTracking().Single(o => o.Comando == "SYNCH").MsgRetorno, m => m == "Sucesso!!!");
        Assert.Equal(new[] { AttendantCard }, _station.Concentrator.Cards());
        using (var context = _station.Context())
            Assert.Equal("000001", context.R028_C027xC004.Single(r => r.C004_ID == AttendantCard).R028_PosicaoMemoria);

        // Nozzle "04" is stored as pump "001" and "05" as "002". Pump takes hundredths of a litre,
        // so 1000 gives 10 litres.
        Assert.True(_station.Concentrator.StartFueling("04", AttendantCard));
        _station.Concentrator.Pump("04", 1000);
        _station.Concentrator.FinishFueling("04");
        // This card is in neither C004 nor the concentrator. The fueling is still stored with the
        // card read, but with no attendant.
        Assert.True(_station.Concentrator.StartFueling("05", "00000000000000B2"));
        _station.Concentrator.Pump("05", 500);
        _station.Concentrator.FinishFueling("05");

        var attended = _station.WaitFor(c => c.Movimentacoes_em_Vendas_Automacao.AsNoTracking().FirstOrDefault(m => m.Bomba == "001"), s => s != null);
        Assert.Equal("000007", attended.IDFuncionario);
        Assert.Equal(AttendantCard, attended.IDIdentFID);
        Assert.Equal(10d, attended.Qtde);
        var unknown = _station.WaitFor(c => c.Movimentacoes_em_Vendas_Automacao.AsNoTracking().FirstOrDefault(m => m.Bomba == "002"), s => s != null);
        Assert.Null(unknown.IDFuncionario);
        Assert.Equal("00000000000000B2", unknown.IDIdentFID);
    }
}

public class TwoCardReadersTests : IClassFixture<TwoCardReadersStation>
{
    private const string AttendantCard = "00000000000000C3";
    private readonly TwoCardReadersStation _station;

    public TwoCardReadersTests(TwoCardReadersStation station)
    {
        _station = station;
    }

    [Fact]
    public void A_card_that_reaches_its_limit_of_open_fuelings_is_taken_out_of_every_concentrator()
    {
        // The limit of open fuelings is 1, so the single fueling below reaches it.
        _station.Sql($"INSERT INTO [C004_CartoesIdentFID] (C004_ID, C004_Desativado, C004_Nivel, C004_Permissao, C004_QtdeDeAbastecimentosEmAberto) VALUES ('{AttendantCard}', 0, '0', '0', 1)");
        _station.Sql($"INSERT INTO [Funcionários] ([Código], Nome, IDIdentFID, IsSistema, Synch_ID) VALUES ('000008', 'PAULO', '{AttendantCard}', 0, '{Guid.NewGuid()}')");
        // One R028 link per concentrator holding the card, so two links means both concentrators
        // have it.
        _station.WaitFor(c => c.R028_C027xC004.AsNoTracking().Count(r => r.C004_ID == AttendantCard), links => links == 2);
        Assert.Equal(new[] { AttendantCard }, _station.Concentrator.Cards());
        Assert.Equal(new[] { AttendantCard }, _station.Second.Cards());

        Assert.True(_station.Concentrator.StartFueling("04", AttendantCard));
        _station.Concentrator.Pump("04", 1000);
        _station.Concentrator.FinishFueling("04");

        // The card leaves the second concentrator too, though the fueling happened only on the
        // first.
        _station.WaitFor(c => c.R028_C027xC004.AsNoTracking().Count(r => r.C004_ID == AttendantCard), links => links == 0);
        Assert.Empty(_station.Concentrator.Cards());
        Assert.Empty(_station.Second.Cards());
    }
}

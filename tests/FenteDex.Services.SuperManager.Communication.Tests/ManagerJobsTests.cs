using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.SuperManager.Communication.Tests;

/// <summary>
/// The jobs of the SuperManager's 100 ms loop, run by the Manager as the service starts it.
/// </summary>
public class ManagerJobsTests : IClassFixture<Station>
{
    private readonly Station _station;

    public ManagerJobsTests(Station station)
    {
        _station = station;
    }

    [Fact]
    public void A_finished_fueling_is_stored_with_the_pump_totalizer_and_the_tank_sales_then_removed_from_the_concentrator()
    {
        double? soldBefore;
        using (var before = _station.Context())
            soldBefore = before.Tanques.Single().Qtde_Vendida;
        decimal price = _station.Concentrator.Price("04") / 1000m;
        Assert.True(_station.Concentrator.StartFueling("04"));
        _station.Concentrator.Pump("04", 1700);
        _station.Concentrator.FinishFueling("04");

        var sale = _station.WaitFor(c => c.Movimentacoes_em_Vendas_Automacao.AsNoTracking().FirstOrDefault(m => m.Bomba == "001"), s => s != null);
        Assert.Equal(17d, sale.Qtde);
        Assert.Equal(price, sale.ValorPorLitro);
        Assert.Equal(Math.Round(17 * price, 2), sale.ValorTotalDaVenda);
        Assert.Equal(1234.56d, sale.EncerranteInicial);
        Assert.Equal(1251.56d, sale.Encerrante);
        Assert.Equal(DateTime.Today, sale.Data_Movimento);
        Assert.Equal("01", sale.IDTanque);

        using var context = _station.Context();
        Assert.Equal(1251.56d, context.Bombas.Single(b => b.Codigo == "001").Último_Encerrante);
        Assert.Equal(soldBefore + 17, context.Tanques.Single().Qtde_Vendida);
        Assert.Equal("(0)", _station.Concentrator.Answer("&A"));
    }

    [Fact]
    public void A_nozzle_fueling_marks_its_pump_busy_until_it_is_hung_up()
    {
        Assert.True(_station.Concentrator.StartFueling("05"));
        _station.WaitFor(c => c.Bombas.Single(b => b.Codigo == "002").IsAbastecendo, busy => busy);

        // Hung up without fuel: the empty fueling is refused and taken off the concentrator.
        _station.Concentrator.FinishFueling("05");
        _station.WaitFor(c => c.Bombas.Single(b => b.Codigo == "002").IsAbastecendo, busy => !busy);
        _station.WaitFor(_ => _station.Concentrator.Answer("&A"), queue => queue == "(0)");
    }

    [Fact]
    public void A_price_change_ordered_in_the_database_is_set_on_the_nozzle()
    {
        _station.Sql("INSERT INTO [Configurações do PDV - Automação] (Comando, Bomba, Valor, DataHoraAgendamento, DataHoraParaReajuste, QtdeDeTentativas, MsgRetorno) " +
                     "VALUES ('REAJUSTE', '001', 6.199, GETDATE(), GETDATE(), 0, '')");

        var order = _station.WaitFor(c => c.Configuracoes_do_PDV_Automacao.AsNoTracking().Single(o => o.Comando == "REAJUSTE"), o => !string.IsNullOrEmpty(o.MsgRetorno));
        Assert.Equal("Sucesso!!!", order.MsgRetorno);
        Assert.Equal(-1, order.QtdeDeTentativas);
        Assert.Equal(6199, _station.Concentrator.Price("04"));
    }

    [Fact]
    public void A_price_change_for_an_unknown_pump_is_marked_and_does_not_hold_back_the_next_one()
    {
        _station.Sql("INSERT INTO [Configurações do PDV - Automação] (Comando, Bomba, Valor, DataHoraAgendamento, DataHoraParaReajuste, QtdeDeTentativas, MsgRetorno) " +
                     "VALUES ('CHANGE_PRICE_MOBILE', '999', 6.299, GETDATE(), GETDATE(), 0, ''), ('CHANGE_PRICE_MOBILE', '002', 6.299, GETDATE(), GETDATE(), 0, '')");

        var order = _station.WaitFor(c => c.Configuracoes_do_PDV_Automacao.AsNoTracking().Single(o => o.Comando == "CHANGE_PRICE_MOBILE" && o.Bomba == "002"), o => !string.IsNullOrEmpty(o.MsgRetorno));
        Assert.Equal("Sucesso!!!", order.MsgRetorno);
        Assert.Equal(6299, _station.Concentrator.Price("05"));
        using var context = _station.Context();
        Assert.Equal("Bomba a ser configurada não encontrada.", context.Configuracoes_do_PDV_Automacao.Single(o => o.Bomba == "999").MsgRetorno);
    }

    [Fact]
    public void The_price_board_shows_each_fuel_price_on_its_display()
    {
        _station.Sql("INSERT INTO [Configurações do PDV - Automação] (Comando, Bomba, Valor, DataHoraAgendamento, DataHoraParaReajuste, QtdeDeTentativas, MsgRetorno) " +
                     "VALUES ('PE_DISPLAY', '', 0, GETDATE(), GETDATE(), 0, '')");
        _station.Board.Client.ReceiveTimeout = 30000;
        IPEndPoint from = null;

        Assert.Equal("DISPLAY_CAMPO1=5899", Encoding.ASCII.GetString(_station.Board.Receive(ref from)).TrimEnd());
        Assert.Equal("PONTO_CAMPO=1,4", Encoding.ASCII.GetString(_station.Board.Receive(ref from)).TrimEnd());
        _station.WaitFor(c => c.Configuracoes_do_PDV_Automacao.AsNoTracking().Single(o => o.Comando == "PE_DISPLAY").MsgRetorno, m => m == "Sucesso!!!");
    }

    [Fact]
    public void The_price_board_gets_the_price_digits_under_a_culture_with_a_dot_separator()
    {
        using var board = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        board.Client.ReceiveTimeout = 30000;
        var placar = new Protocolo_Placar();
        placar.OpenPorts(((IPEndPoint)board.Client.LocalEndPoint).Port, "127.0.0.1");
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        try
        {
            placar.Alter_ValuesDisplay(new Produtos { Valor_Venda = 5.899m, Codigo_PlacarEletronico = 1 });
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        IPEndPoint from = null;

        Assert.Equal("DISPLAY_CAMPO1=5899", Encoding.ASCII.GetString(board.Receive(ref from)).TrimEnd());
    }

    [Theory]
    [InlineData("'04',", "04")]            // as the CBC protocol lists the nozzles fueling
    [InlineData("'04','44', 05", "04,44,05")]
    [InlineData("04,'4'); DROP TABLE Bombas --", "04")]
    public void The_nozzles_fueling_go_into_the_pump_update_as_a_list_of_numbers_only(string fromConcentrator, string sqlList)
    {
        var toNumericList = typeof(ServiceControllerAut).GetMethod("ToNumericList", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.Equal(sqlList, toNumericList.Invoke(null, new object[] { fromConcentrator }));
    }
}

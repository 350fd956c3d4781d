/*
 * Tests the import code of IImportBeltaDex against the station database fixture. The first test
 * seeds product P901 in ticket group G2. It then calls the non-public GrupoTicketCar method by
 * reflection for group G1, which has no subgroups, and checks that P901 still points at G2. The
 * second test runs ChoiceSetRegister on two holiday records, the first malformed, and expects one
 * counted failure and one post to the replication service.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FenteDex.SynchService.ModelPdv;
using Xunit;

namespace FenteDex.SynchService.ViewModel.Tests
{
    /// <summary>The import of a table's records and of a ticket group into the station database.</summary>
    [Collection("Station")]
    public class SynchImportTests
    {
        /// <summary>
        /// Shared station fixture of the "Station" collection; Scalar runs SQL against it and
        /// returns the single value read.
        /// </summary>
        readonly Station _station;

        public SynchImportTests(Station station) => _station = station;

        [Fact]
        public void Importing_a_ticket_group_keeps_the_products_of_other_groups_linked()
        {
            // Deleting before inserting means a rerun still leaves exactly one P901 row, linked to
            // G2.
            _station.Scalar("DELETE FROM Produtos WHERE Código = 'P901';"
                + " INSERT INTO Produtos (Código, IAT, IPPT, CST_Entrada, CST_Saida, TipoTributacao_PISCOFINS, OrigemDaCompra, MargemDeLucro, IsCombustivel, PISCOFINS_CST_Entrada, PISCOFINS_CST_Saida,"
                + " TipoDeItemParaSPEDFISCAL, ValorDePauta, TaxaDoICMSDePauta, NCM, BonificacaoBrinde_Tipo, BonificacaoBrinde_Qtde, BonificacaoBrinde_Pontos, BonificacaoBrinde_IsPermitir, COFINS_CST_Entrada, COFINS_CST_Saida, CodigoDeBarra, Grupo_Ticket_Card_Smart)"
                + " VALUES ('P901', 'A', 'T', '60', '60', '1', 0, 0, 1, '04', '04', '00', 0, 0, '27101259', '', 0, 0, 0, '04', '04', '', 'G2')");

            // GrupoTicketCar is a non-public instance method, so it is reached by reflection with
            // a new DBModel and group G1 whose subgroup list is empty.
            typeof(IImportBeltaDex).GetMethod("GrupoTicketCar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new IImportBeltaDex(),
                new object[] { new DBModel(), new Grupos___Ticket_Car_Smart { Código = "G1", SubGrupos___Ticket_Car_Smart = new List<SubGrupos___Ticket_Car_Smart>() } });

            // Importing G1 must leave the product of G2 as it was.
            Assert.Equal("G2", _station.Scalar("SELECT Grupo_Ticket_Card_Smart FROM Produtos WHERE Código = 'P901'"));
        }
        [Fact]
        public void A_record_failing_with_braces_in_its_message_is_counted_and_the_next_record_is_imported()
        {
            // EnumSynch is a non-public nested type, so the Feriados value is found by name and
            // passed as the int that ChoiceSetRegister takes.
            var feriados = (int)Enum.Parse(typeof(IImportBeltaDex).GetNestedType("EnumSynch", BindingFlags.NonPublic), "Feriados");
            using (var replication = new ReplicationService("11.222.333/0001-81"))
            {
                // The first record is an array, not an object: its error text quotes {"name":"value"}.
                var failures = new IImportBeltaDex().ChoiceSetRegister("11.222.333/0001-81", new List<object> { "[1]", "{}" }, feriados, replication.Uri);

                // Only the "[1]" record fails.
                Assert.Equal(1, failures);
                // One post means "{}" was still sent after the earlier failure.
                Assert.Single(replication.Posts);
            }
        }
    }
}

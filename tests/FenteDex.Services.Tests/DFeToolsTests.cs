/*
 * Tests the DFe tools view models, access key generation and number disabling requests, on the
 * shared station database. xUnit builds a new instance for each test, so the constructor runs
 * before every test on the same database. It seeds the SP state and the NFE001 model only when
 * they are missing. The key tests name the model by its description. The disabling tests pass a
 * "code => description" text, and the saved T010 rows are found by the code NFE001.
 */
using FenteDex.Framework.CommonsBase.Tests;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Services.ViewModel.DFe;
using Xunit;

namespace FenteDex.Services.Tests
{
    /// <summary>
    /// The DFe tools of the settings screen, on the station database (company in SP, CNPJ
    /// 11.222.333/0001-81) with one NF-e model.
    /// </summary>
    [Collection("StationDatabase")]
    public class DFeToolsTests
    {
        private readonly StationDatabase _database;

        public DFeToolsTests(StationDatabase database)
        {
            _database = database;
            _database.UseSettings();
            using var context = new ContextModel(new FenteDex.Framework.CommonsBase.BaseController().ConnectionString);
            // The Any checks keep the seeding from adding duplicate rows when a later test reruns
            // the constructor.
            if (!context.C005_UF.Any(a => a.C005_Sigla == "SP"))
                context.C005_UF.Add(new C005_UF { C005_Sigla = "SP", C005_ID = 35, C005_Nome = "São Paulo" });
            if (!context.Modelo_Notas_Fiscais.Any(a => a.Codigo == "NFE001"))
                context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais
                {
                    Codigo = "NFE001", Descrição = "NF-e Serie 1", Modelo = "55", Serie = "1", SubSerie = "", TipoPrazoCancelamento = "H"
                });
            // A single SaveChanges stores both seeds, and it has nothing to write once both exist.
            context.SaveChanges();
        }

        [Fact]
        public void GenerateKeyAcess_BuildsThe44DigitKeyWithItsCheckDigit()
        {
            // TipoEmissao 0 gives emission digit 1 in the expected key, and the date 2024-03-15
            // gives its year-month part.
            var vm = new VmGenerateKeyAcess
            {
                ModeloNFe = "NF-e Serie 1",
                Data = new DateTime(2024, 3, 15),
                Numero = "1234",
                TipoEmissao = 0,
                CodigoNumerico = "12345678"
            };

            vm.GenerateKeyAcess.Execute(null);

            // UF 35, 2403, CNPJ, model 55, series 001, number 000001234, emission 1, code, DV 1.
            Assert.Equal("35240311222333000181550010000012341123456781", vm.ChaveAcesso);
        }

        [Fact]
        public void GenerateKeyAcess_WithANumberThatIsNotNumeric_GeneratesNoKey()
        {
            var vm = new VmGenerateKeyAcess
            {
                ModeloNFe = "NF-e Serie 1",
                Data = new DateTime(2024, 3, 15),
                Numero = "12a4",
                TipoEmissao = 0,
                CodigoNumerico = "12345678"
            };

            vm.GenerateKeyAcess.Execute(null);

            // One non-digit in Numero leaves ChaveAcesso null: no partial key is built, and
            // Execute does not throw.
            Assert.Null(vm.ChaveAcesso);
        }

        /// <summary>
        /// Two cases: the range 20 to 22, and the single number 30, where the final value 0 plays
        /// no part.
        /// </summary>
        [Theory]
        [InlineData(true, 20, 22, new[] { 20, 21, 22 })]
        [InlineData(false, 30, 0, new[] { 30 })]
        public void Inutilizacao_QueuesEachNumberOnceInT010(bool isFaixa, int inicial, int final, int[] expected)
        {
            var vm = new VmInutilizacao { IsUnico = !isFaixa, IsFaixa = isFaixa, ModeloNFe = "NFE001 => NF-e Serie 1 [Mod: 55] [Serie: 1]" };

            // Two identical runs show that the second save adds no duplicate rows and reports the
            // number as already queued.
            for (int run = 0; run < 2; run++)
            {
                // Both values are set before each run, so each run asks for the same numbers
                // whatever the previous save left in them.
                vm.FaixaInicial = inicial;
                vm.FaixaFinal = final;
                vm.SaveSolicitation.Execute(null);
            }

            using var context = new ContextModel(vm.ConnectionString);
            // The window inicial to inicial+2 covers the whole range case; in the single case it
            // also covers 31 and 32, which must stay absent.
            var queued = context.T010_NumerosDeNFEmitidas.Where(a => a.IDModelo == "NFE001" && a.T010_ID >= inicial && a.T010_ID <= inicial + 2).ToList();
            Assert.Equal(expected, queued.Select(a => a.T010_ID).OrderBy(a => a));
            // The saved rows are requests only, so none is marked as disabled yet.
            Assert.All(queued, a => Assert.False(a.T010_IsInutilizado));
            // The message is the one from the second run.
            Assert.Contains("já existente", vm.TextMessage);
        }

        [Fact]
        public void Inutilizacao_WhenTheSaveFails_ReportsNoResultAndKeepsTheNumber()
        {
            // No model NFE999 exists, so saving its number breaks the model's foreign key.
            var vm = new VmInutilizacao { IsUnico = true, ModeloNFe = "NFE999 => NF-e Serie 9 [Mod: 55] [Serie: 9]", FaixaInicial = 40 };

            vm.SaveSolicitation.Execute(null);

            // After a failed save, TextMessage stays empty and FaixaInicial keeps 40, so the
            // request can be sent again.
            Assert.Empty(vm.TextMessage);
            Assert.Equal(40, vm.FaixaInicial);
        }
    }
}

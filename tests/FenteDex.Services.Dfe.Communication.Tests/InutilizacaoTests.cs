/*
 * Queues the voiding of a skipped NF-e number and checks that the Manager gets it registered. A
 * model-55 movement with no customer and a type-4 request go into the shared database, and
 * AutorizacaoTests.RunManagerUntil then runs the Manager until a T009 row for that note holds a
 * protocol. That protocol must match the one the station's Sefaz recorded for the voided number.
 */
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class InutilizacaoTests
    {
        private readonly Station _station;

        public InutilizacaoTests(Station station) => _station = station;

        /// <summary>
        /// An NF-e number the station skipped, with no customer, queued for voiding (T008 type 4):
        /// the Manager sends the signed inutNFe with the company's CNPJ, the SEFAZ voids the number
        /// (102) and its protocol is kept in T009.
        /// </summary>
        [Fact]
        public void Manager_VoidsASkippedNumber_WithTheIssuersCnpj()
        {
            const int idNf = 503;
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                // The model row is added only when missing, so a run on a database that already
                // has model 55 does not insert it twice.
                if (!context.Modelo_Notas_Fiscais.Any(m => m.Codigo == "55"))
                    context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais { Codigo = "55", Descrição = "NF-e", Modelo = "55", Serie = "1", SubSerie = "", IsNFEletronica = true, QtdeCopiasNFe = 1, TipoPrazoCancelamento = "H", PrazoCancelamento = 24 });
                context.NotasFiscais_Movimentos.Add(new NotasFiscais_Movimentos
                {
                    Codigo = idNf, Codigo_Modelo = "55", Numero_Nota_Fiscal = idNf, DataHora_Movimento = DateTime.Now,
                    CodigoAleatorio = "12345678", Finalidade = 1, IsEmissaoPropria = true, JustificativaDeCancelamento = "Numero pulado por falha do sistema"
                });
                // The request has no access key, since a voided number never had an authorized
                // document.
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = 4, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "55" });
                context.SaveChanges();
            }

            var t009 = AutorizacaoTests.RunManagerUntil(context => context.T009_Nfe_Retornos.AsNoTracking().FirstOrDefault(t => t.T009_IDNF == idNf && t.T009_Protocolo != null), idNf);

            Assert.NotNull(t009);
            // The Sefaz entry is keyed by CNPJ, model, series and number; for this note that is
            // "{Cnpj}-55-1-503", with series 1 taken from the model row.
            Assert.Equal(_station.Sefaz.Inutilizadas[$"{Station.Cnpj}-55-1-{idNf}"], t009.T009_Protocolo);
        }
    }
}

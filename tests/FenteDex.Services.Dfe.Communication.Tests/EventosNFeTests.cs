using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class EventosNFeTests
    {
        private readonly Station _station;

        public EventosNFeTests(Station station) => _station = station;

        /// <summary>
        /// An NF-e the station issues to itself (a transfer): its correction letter (T008 type 7)
        /// and the recipient's confirmation (type 8) are registered by the SEFAZ, whose protocols
        /// are kept on the events, the protocol query (type 111) is answered, and the download by key (national distribution) stores it
        /// among the received documents (T033).
        /// </summary>
        [Fact]
        public void Manager_SendsTheCCeAndManifest_AndTheDownloadStoresTheReceivedNFe()
        {
            const int idNf = 504;
            AutorizacaoTests.SeedNFe(idNf, "11.222.333/0001-81");
            var chave = AutorizacaoTests.RunManagerUntil(context => context.T009_Nfe_Retornos.AsNoTracking().FirstOrDefault(t => t.T009_IDNF == idNf && t.T009_Protocolo != null), idNf).T009_ChaveAcesso;

            foreach (var (tipo, tipoEvento) in new[] { (7, "110110"), (8, "210200"), (111, null) })
            {
                using (var context = new ContextModel(new BaseController().ConnectionString))
                {
                    if (tipoEvento != null) context.T027_EventosNFe.Add(new T027_EventosNFe { T027_ChaveAcesso = chave, T027_Tipo = tipoEvento, T027_Sequencial = 1, T027_dhEvento = DateTime.Now, T027_xTExto = "Corrige o endereco de entrega do destinatario" });
                    context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = tipo, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "55", T008_ChaveAcesso = chave });
                    context.SaveChanges();
                }
                Assert.NotNull(AutorizacaoTests.RunManagerUntil(context => tipoEvento == null ? (context.T008_Nfe_Solicitacoes.Any(t => t.T008_Tipo == tipo) ? null : chave)
                    : context.T027_EventosNFe.AsNoTracking().FirstOrDefault(e => e.T027_ChaveAcesso == chave && e.T027_Tipo == tipoEvento && e.T027_Protocolo != null)?.T027_Protocolo, idNf));
            }

            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                var t008 = new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = 107, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "55", T008_ChaveAcesso = chave };
                context.T008_Nfe_Solicitacoes.Add(t008);
                context.SaveChanges();
                var xml = new INfe_Nfce(context, Documento.NFe, INfe_Nfce.Version.v400).Download(context, t008);

                Assert.Contains(chave, xml);
                Assert.True(context.T033_NFeDestinadas.Any(t => t.T033_chNFe == chave));
            }
        }

        /// <summary>
        /// A correction letter (T008 type 7) for an NF-e whose customer record was detached: the
        /// SEFAZ registers it, its protocol is kept on the event and the request leaves the queue,
        /// with no recipient to e-mail.
        /// </summary>
        [Fact]
        public void Manager_SendsTheCCe_ForAnNFeWithoutCustomer()
        {
            const int idNf = 510;
            AutorizacaoTests.SeedNFe(idNf);
            var chave = AutorizacaoTests.RunManagerUntil(context => context.T009_Nfe_Retornos.AsNoTracking().FirstOrDefault(t => t.T009_IDNF == idNf && t.T009_Protocolo != null), idNf).T009_ChaveAcesso;
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.NotasFiscais_Movimentos.Single(m => m.Codigo == idNf).Codigo_Cliente = null;
                context.T027_EventosNFe.Add(new T027_EventosNFe { T027_ChaveAcesso = chave, T027_Tipo = "110110", T027_Sequencial = 1, T027_dhEvento = DateTime.Now, T027_xTExto = "Corrige o endereco de entrega do destinatario" });
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = 7, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "55", T008_ChaveAcesso = chave });
                context.SaveChanges();
            }

            Assert.NotNull(AutorizacaoTests.RunManagerUntil(context => context.T008_Nfe_Solicitacoes.Any(t => t.T008_IDNF == idNf && t.T008_Tipo == 7) ? null
                : context.T027_EventosNFe.AsNoTracking().FirstOrDefault(e => e.T027_ChaveAcesso == chave && e.T027_Tipo == "110110" && e.T027_Protocolo != null), idNf));
        }
    }
}

using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class CancelamentoTests
    {
        private readonly Station _station;

        public CancelamentoTests(Station station) => _station = station;

        /// <summary>
        /// An authorized NF-e cancelled by the station: the cancel event (T027, type 110111) is
        /// queued as request type 1; the Manager signs and sends it with the authorization
        /// protocol, the SEFAZ registers it (cStat 135) and its protocol is kept on the event.
        /// </summary>
        [Fact]
        public void Manager_SendsTheCancelEvent_AndKeepsItsProtocol()
        {
            const int idNf = 502;
            AutorizacaoTests.SeedNFe(idNf);
            var t009 = AutorizacaoTests.RunManagerUntil(context => context.T009_Nfe_Retornos.AsNoTracking().FirstOrDefault(t => t.T009_IDNF == idNf && t.T009_Protocolo != null), idNf);
            Assert.NotNull(t009);

            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.T027_EventosNFe.Add(new T027_EventosNFe
                {
                    T027_ChaveAcesso = t009.T009_ChaveAcesso, T027_Tipo = "110111", T027_Sequencial = 1, T027_dhEvento = DateTime.Now,
                    T027_xTExto = "Venda lancada em duplicidade pelo caixa"
                });
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                {
                    T008_IDNF = idNf, T008_Tipo = 1, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "55", T008_ChaveAcesso = t009.T009_ChaveAcesso
                });
                context.SaveChanges();
            }

            var evento = AutorizacaoTests.RunManagerUntil(context => context.T027_EventosNFe.AsNoTracking().FirstOrDefault(e => e.T027_ChaveAcesso == t009.T009_ChaveAcesso && e.T027_Protocolo != null), idNf);

            Assert.NotNull(evento);
            Assert.Equal(_station.Sefaz.Canceladas[t009.T009_ChaveAcesso], evento.T027_Protocolo);
        }

        /// <summary>
        /// An NF-e corrected by a CC-e (request type 7) and then cancelled (type 1): each request
        /// leaves the queue once the SEFAZ registered its event, and both events are kept with
        /// their protocols in the NF-e's stored XML (T009).
        /// </summary>
        [Fact]
        public void Manager_CancelsAnNFeAfterItsCCe_AndStoresBothEvents()
        {
            const int idNf = 506;
            AutorizacaoTests.SeedNFe(idNf);
            var chave = AutorizacaoTests.RunManagerUntil(context => context.T009_Nfe_Retornos.AsNoTracking().FirstOrDefault(t => t.T009_IDNF == idNf && t.T009_Protocolo != null), idNf).T009_ChaveAcesso;

            var protocolos = new List<string>();
            foreach (var (tipo, tipoEvento) in new[] { (7, "110110"), (1, "110111") })
            {
                using (var context = new ContextModel(new BaseController().ConnectionString))
                {
                    context.T027_EventosNFe.Add(new T027_EventosNFe { T027_ChaveAcesso = chave, T027_Tipo = tipoEvento, T027_Sequencial = 1, T027_dhEvento = DateTime.Now, T027_xTExto = "Corrige o endereco de entrega do destinatario" });
                    context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = tipo, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "55", T008_ChaveAcesso = chave });
                    context.SaveChanges();
                }
                protocolos.Add(AutorizacaoTests.RunManagerUntil(context => context.T008_Nfe_Solicitacoes.Any(t => t.T008_IDNF == idNf && t.T008_Tipo == tipo) ? null
                    : context.T027_EventosNFe.AsNoTracking().FirstOrDefault(e => e.T027_ChaveAcesso == chave && e.T027_Tipo == tipoEvento && e.T027_Protocolo != null)?.T027_Protocolo, idNf));
            }

            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                var xml = context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf).Get_T009_XML_Str();
                Assert.All(protocolos, protocolo => Assert.Contains($"<nProt>{protocolo}</nProt>", xml));
            }
        }
    }
}

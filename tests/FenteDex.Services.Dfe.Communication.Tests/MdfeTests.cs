/*
 * Seeds an MDF-e (model 58) with its movement, a road modal with one vehicle and two passage
 * points, and queues an authorization request (type 0). RunManagerUntil runs the Manager until the
 * station's Sefaz holds an authorized model-58 key. The test then writes the return row and a
 * closing event with its type-15 request. It waits for that event's protocol and checks it against
 * the one the Sefaz recorded for the closing. The closing step depends on the key and protocol
 * found in the first step, so the two phases must run in this order.
 */
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class MdfeTests
    {
        private readonly Station _station;

        public MdfeTests(Station station) => _station = station;

        /// <summary>
        /// A road trip of the station's truck (MDF-e, model 58) queued for authorization: the
        /// Manager builds the MDF-e 3.00, validates it against 031's schema, signs and sends it
        /// zipped, and the SEFAZ authorizes it. Then the trip is closed (T027 type 110112, request
        /// type 15) with the authorization protocol and the SEFAZ registers the closing.
        /// </summary>
        [Fact]
        public void Manager_AuthorizesAQueuedMDFe_ThenClosesIt()
        {
            const int idNf = 701;
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais { Codigo = "58", Descrição = "MDF-e", Modelo = "58", Serie = "1", SubSerie = "", IsNFEletronica = true, QtdeCopiasNFe = 0, TipoPrazoCancelamento = "H", PrazoCancelamento = 24 });
                var movimento = new NotasFiscais_Movimentos
                {
                    Codigo = idNf, Codigo_Modelo = "58", Numero_Nota_Fiscal = idNf, DataHora_Movimento = DateTime.Now,
                    CodigoAleatorio = "34567890", Finalidade = 1, IsEmissaoPropria = true, ValorTotalDaNota = 5000
                };
                context.NotasFiscais_Movimentos.Add(movimento);
                var modal = new T022_CT_Modal { T022_IDModal = 1, T022_Data = DateTime.Today, T022_Rodoviario_Rntc = "12345678" };
                // The vehicle hangs off the modal's collection and the modal off the MDF-e, so the
                // single SaveChanges below inserts all of them, with EF filling the foreign keys
                // from the navigation links.
                modal.T052_CT_Veiculos.Add(new T052_CT_Veiculos
                {
                    T052_TipoVeiculo = "0 - Tracao", T052_TipoRodado = "03 - Cavalo mecanico", T052_TipoCarroceria = "02 - Fechada", T052_Placa = "ABC1D23", T052_CodigoInterno = "1", T052_Renavam = "",
                    T052_Tara = 8000, T052_CapKG = 30000, T052_CapM3 = 60, T052_UF = "PR", T052_Condutor_CpfCnpj = "529.982.247-25", T052_Condutor_Nome = "Joao Motorista"
                });
                // Movement and modal are linked as objects rather than by code, so no key values
                // need to be known before saving.
                var mdfe = new T024_MDFe
                {
                    NotasFiscais_Movimentos = movimento, T022_CT_Modal = modal, T024_TipoEmissao = 2, T024_TipoTransporte = 1, T024_UF_Inicio = "PR", T024_UF_Fim = "PR",
                    T024_DataInicioViagem = DateTime.Now, T024_QtdeCarga = 1000, T024_CodigoUnidadeMedida = 1, T024_QuantidadeNFe = 1
                };
                // The two passage rows are both Curitiba/PR and differ only in T044_TipoDePassagem
                // (0 and 2), matching the trip's start and end UF, both PR.
                mdfe.T044_CT_Passagem.Add(new T044_CT_Passagem { T044_Descricao = "Curitiba", T044_Cidade = "Curitiba", T044_UF = "PR", T044_TipoDePassagem = 0 });
                mdfe.T044_CT_Passagem.Add(new T044_CT_Passagem { T044_Descricao = "Curitiba", T044_Cidade = "Curitiba", T044_UF = "PR", T044_TipoDePassagem = 2 });
                context.T024_MDFe.Add(mdfe);
                // The authorization request carries no access key, because the key is only read
                // from the Sefaz afterwards.
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = 0, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "58" });
                context.SaveChanges();
            }

            // Characters 20 and 21 of a 44-digit access key hold the model, after cUF (2),
            // year-month (4) and CNPJ (14), so this picks an authorized key of model 58. ToArray
            // copies the keys first, so the filter never enumerates the live collection.
            var chave = AutorizacaoTests.RunManagerUntil(context => _station.Sefaz.Autorizadas.Keys.ToArray().FirstOrDefault(k => k.Substring(20, 2) == "58"), idNf, false);

            Assert.NotNull(chave);

            // Storing the authorized MDF-e draws its QR image (QRCode.cs, System.Drawing), a host limit
            // here: its return row is written as the storage writes it, without the XML.
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                // The return row takes the authorization protocol (nProt) the Sefaz recorded for
                // this key, which the closing is sent with.
                context.T009_Nfe_Retornos.Add(new T009_Nfe_Retornos
                {
                    T009_IDNF = idNf, T009_ChaveAcesso = chave, T009_Protocolo = _station.Sefaz.Autorizadas[chave].nProt, T009_Modelo = "58",
                    T009_DataHora_Retorno = DateTime.Now, T009_DataHora_Solicitacao = DateTime.Now, T009_NumeroImpressoes = 1
                });
                // The closing event carries city, UF and closing date instead of the correction
                // text that other event types use.
                context.T027_EventosNFe.Add(new T027_EventosNFe
                {
                    T027_ChaveAcesso = chave, T027_Tipo = "110112", T027_Sequencial = 1, T027_dhEvento = DateTime.Now,
                    T027_Cidade = "Curitiba", T027_UF = "PR", T027_DataEncerramento = DateTime.Today
                });
                // The type-15 request names the key, tying it to this MDF-e's closing event.
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                {
                    T008_IDNF = idNf, T008_Tipo = 15, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "58", T008_ChaveAcesso = chave
                });
                context.SaveChanges();
            }

            // The closing is the only event this test adds for the key, so the first one with a
            // protocol is it.
            var encerramento = AutorizacaoTests.RunManagerUntil(context => context.T027_EventosNFe.AsNoTracking().FirstOrDefault(e => e.T027_ChaveAcesso == chave && e.T027_Protocolo != null), idNf, false);

            Assert.NotNull(encerramento);
            Assert.Equal(_station.Sefaz.Encerradas[chave], encerramento.T027_Protocolo);
        }
    }
}

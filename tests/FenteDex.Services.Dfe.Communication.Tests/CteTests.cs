using System.Reflection;
using System.Xml.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class CteTests
    {
        private readonly Station _station;

        public CteTests(Station station) => _station = station;

        /// <summary>
        /// A road freight of the station (CT-e, model 57) queued for authorization: the Manager
        /// builds the CT-e 4.00, validates it against 031's schema, signs and sends it zipped to
        /// the synchronous service, and the SEFAZ authorizes it. Then the CT-e is cancelled (T027
        /// type 110111, request type 1) with the authorization protocol: the SEFAZ registers it
        /// (135), its protocol is kept on the event and the event joins the stored CT-e.
        /// </summary>
        [Fact]
        public void Manager_SendsAQueuedCTe_AndTheSefazAuthorizesIt_ThenCancelsIt()
        {
            const int idNf = 601;
            var chave = Autoriza(idNf);

            Assert.NotNull(chave);
            Assert.Equal(Station.Cnpj, chave.Substring(6, 14));
            Assert.Equal(idNf, int.Parse(chave.Substring(25, 9)));

            var cancelamento = Cancela(idNf, chave);

            Assert.Equal(_station.Sefaz.Canceladas[chave], cancelamento.T027_Protocolo);
            using (var context = new ContextModel(new BaseController().ConnectionString))
                Assert.Contains($"<nProt>{cancelamento.T027_Protocolo}</nProt>", context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf).Get_T009_XML_Str());
            // The cancellation merged into the stored CT-e keeps its own signature.
            using (var context = new ContextModel(new BaseController().ConnectionString))
                Assert.All(XElement.Parse(context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf).Get_T009_XML_Str()).Descendants(XName.Get("eventoCTe", "http://www.portalfiscal.inf.br/cte")),
                    evento => Assert.NotNull(evento.Element(XName.Get("Signature", "http://www.w3.org/2000/09/xmldsig#"))));
        }

        /// <summary>
        /// A road freight whose road modal has a collection order (T043: series, number, date and
        /// issuer): the CT-e the SEFAZ authorizes carries it in its road modal (rodo/occ).
        /// </summary>
        [Fact]
        public void Manager_SendsTheRoadModalsCollectionOrders()
        {
            const int idNf = 603;
            var chave = Autoriza(idNf, new T043_CT_Modal_InfAdicionais
            {
                T043_Rodoviario_Serie = "1", T043_Rodoviario_Numero = "4512", T043_Rodoviario_DataEmissao = DateTime.Today,
                T043_Rodoviario_CNPJ = "11.444.777/0001-61", T043_Rodoviario_IE = "9876543210", T043_Rodoviario_UF = "PR"
            });

            Assert.NotNull(chave);
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            var occ = XElement.Parse(_station.Sefaz.Autorizadas[chave].xml).Descendants(cte + "rodo").Single().Element(cte + "occ");
            Assert.Equal("4512", (string)occ?.Element(cte + "nOcc"));
            Assert.Equal("11444777000161", (string)occ.Element(cte + "emiOcc").Element(cte + "CNPJ"));
        }

        /// <summary>
        /// A cancelled CT-e whose stored XML carries another key than its return row (T009), e.g. a
        /// random code changed after it was built: the check of stored documents (ICte.Outros) asks
        /// the SEFAZ for the return's key and, syncing the status, gives the XML that key and signs it
        /// again as a CT-e (infCte, in the CT-e namespace, with its signature in the CTe).
        /// </summary>
        [Fact]
        public void Outros_GivesAStoredCTeTheReturnsKey_AndSignsItAgain()
        {
            const int idNf = 602;
            var chave = Autoriza(idNf);
            Assert.NotNull(Cancela(idNf, chave));

            var outraChave = chave.Substring(0, 35) + "98765432" + chave.Substring(43);
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                var t009 = context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf);
                t009.T009_XML_Zip = t009.Get_T009_XML_Str().Replace($"Id=\"CTe{chave}\"", $"Id=\"CTe{outraChave}\"").Compress_FileToDB();
                t009.T009_dtVerificacao = null;
                context.SaveChanges();
            }

            // The check runs once a minute on a schedule shared by every ICte (SefazTime 0, VerificacaoDados 1):
            // it is made due now.
            typeof(ICte).GetField("_MaintenceDateControl", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, new Dictionary<int, DateTime> { [0] = DateTime.Now, [1] = DateTime.Now.AddMinutes(-2) });
            using (var context = new ContextModel(new BaseController().ConnectionString))
                new ICte(context, Documento.CTe, ICte.Version.v400).Outros(context);

            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                var xml = XElement.Parse(context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf).Get_T009_XML_Str());
                Assert.Equal("CTe" + chave, (string)xml.Element(cte + "CTe")?.Element(cte + "infCte")?.Attribute("Id"));
                Assert.NotNull(xml.Element(cte + "CTe").Element(XNamespace.Get("http://www.w3.org/2000/09/xmldsig#") + "Signature"));
            }
        }

        /// <summary>
        /// A cancelled CT-e stored unsigned and without its cancellation: the check of stored documents
        /// merges the SEFAZ's protocol and cancellation into it and signs that merged XML.
        /// </summary>
        [Fact]
        public void Outros_SignsAnUnsignedStoredCTe_WithTheEventsTheSefazGives()
        {
            const int idNf = 604;
            var chave = Autoriza(idNf);
            var cancelamento = Cancela(idNf, chave);

            XNamespace cte = "http://www.portalfiscal.inf.br/cte", ds = "http://www.w3.org/2000/09/xmldsig#";
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                var t009 = context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf);
                var xml = XElement.Parse(t009.Get_T009_XML_Str());
                xml.Descendants(ds + "Signature").Remove();
                xml.Descendants(cte + "procEventoCTe").Remove();
                t009.T009_XML_Zip = xml.ToString(SaveOptions.DisableFormatting).Compress_FileToDB();
                t009.T009_dtVerificacao = null;
                context.SaveChanges();
            }

            typeof(ICte).GetField("_MaintenceDateControl", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, new Dictionary<int, DateTime> { [0] = DateTime.Now, [1] = DateTime.Now.AddMinutes(-2) });
            using (var context = new ContextModel(new BaseController().ConnectionString))
                new ICte(context, Documento.CTe, ICte.Version.v400).Outros(context);

            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                var xml = XElement.Parse(context.T009_Nfe_Retornos.Single(t => t.T009_IDNF == idNf).Get_T009_XML_Str());
                Assert.Contains(xml.Descendants(cte + "nProt"), p => p.Value == cancelamento.T027_Protocolo);
                Assert.NotNull(xml.Element(cte + "CTe")?.Element(ds + "Signature"));
            }
        }

        /// <summary>
        /// Seeds a road freight of the station (CT-e, model 57, number idNf, with the given collection
        /// orders of its road modal) queued for authorization and runs the Manager up to the SEFAZ's
        /// authorization of its key, which it returns.
        /// </summary>
        private string Autoriza(int idNf, params T043_CT_Modal_InfAdicionais[] ordensColeta)
        {
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                if (!context.Modelo_Notas_Fiscais.Any(m => m.Codigo == "57")) context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais { Codigo = "57", Descrição = "CT-e", Modelo = "57", Serie = "1", SubSerie = "", IsNFEletronica = true, QtdeCopiasNFe = 0, TipoPrazoCancelamento = "H", PrazoCancelamento = 24 });
                if (!context.S010_CFOP.Any(c => c.S010_ID == "5.353")) context.S010_CFOP.Add(new S010_CFOP { S010_ID = "5.353", S010_Descricao = "Prestacao de servico de transporte", S010_Aplicacao = "", S010_Tipo = "S", S010_Origem = "E", S010_IsPodeUtilizar = true });
                var cliente = new NotasFiscais_Clientes
                {
                    RazaoSocial = "Transportes Exemplo Ltda", CPF_CNPJ = "11.444.777/0001-61", IE = "ISENTO", Endereco = "Rua XV de Novembro", Numero = "10",
                    Bairro = "Centro", CEP = "80020310", Municipio = "Curitiba", UF = "PR", Telefone = "4133334444", EMail = "", Complemento = ""
                };
                var movimento = new NotasFiscais_Movimentos
                {
                    NotasFiscais_Clientes = cliente, Codigo = idNf, Codigo_Modelo = "57", Numero_Nota_Fiscal = idNf, DataHora_Movimento = DateTime.Now, S010_ID = "5.353",
                    CodigoAleatorio = "23456789", Finalidade = 0, IsEmissaoPropria = true, ValorFrete = 300, ValorTotalDaNota = 300, ValorBaseDeCalculoDoICMS = 300, ValorDoICMS = 36
                };
                context.NotasFiscais_Movimentos.Add(movimento);
                context.T023_CTe.Add(new T023_CTe
                {
                    NotasFiscais_Movimentos = movimento, T022_CT_Modal = new T022_CT_Modal { T022_IDModal = 1, T022_Data = DateTime.Today, T022_Rodoviario_Rntc = "12345678", T043_CT_Modal_InfAdicionais = ordensColeta.ToList() }, T023_Uf_Emissao = "PR", T023_Municipio_Emissao = "Curitiba", T023_Uf_InicioServico = "PR", T023_Municipio_InicioServico = "Curitiba",
                    T023_Uf_FinalServico = "PR", T023_Municipio_FinalServico = "Curitiba", T023_IDServico = 0, T023_IsRecebedorRetira = false, T023_DetalheRetirada = "",
                    T023_IsIndicadorCteGlobalizado = false, T023_Tomador_ID = "3 - Destinatario", T023_Tomador_Indicador = "9 - Nao contribuinte", T023_PrevisaoData = 0, T023_PrevisaoHora = 0,
                    T023_Servicos_CstIcms = "00 - ICMS Normal", T023_Servicos_Aliq_Icms = 12, T023_Servicos_Aliq_ReducaoBc = 0,
                    T023_Normal_ProdutoPredominante = "OLEO DIESEL", T023_Normal_ValorCarga = 5000
                });
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = 0, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "57" });
                context.SaveChanges();
            }

            // Storing the authorized CT-e draws its QR image (QRCode.cs, System.Drawing), a host limit here:
            // the job is followed up to the SEFAZ's authorization of the key the request carries.
            var autorizadas = _station.Sefaz.Autorizadas.Keys.ToArray();
            return AutorizacaoTests.RunManagerUntil(context => _station.Sefaz.Autorizadas.Keys.ToArray().FirstOrDefault(k => k.Substring(20, 2) == "57" && !autorizadas.Contains(k)), idNf, false);
        }

        /// <summary>
        /// Stores the authorized CT-e's return row and queues its cancellation (T027 type 110111, request
        /// type 1); runs the Manager up to the event's protocol and returns the event.
        /// </summary>
        private T027_EventosNFe Cancela(int idNf, string chave)
        {
            // Its return row is written as the storage writes it, with the XML the Manager saved on disk.
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                var xml = File.ReadAllText(Directory.GetFiles(BaseController.SettingFileStatic.Config_Dfe_PastaXml, $"*{chave}.xml", SearchOption.AllDirectories).Single());
                context.T009_Nfe_Retornos.Add(new T009_Nfe_Retornos
                {
                    T009_IDNF = idNf, T009_ChaveAcesso = chave, T009_Protocolo = _station.Sefaz.Autorizadas[chave].nProt, T009_Modelo = "57",
                    T009_DataHora_Retorno = DateTime.Now, T009_DataHora_Solicitacao = DateTime.Now, T009_NumeroImpressoes = 1, T009_XML_Zip = xml.Compress_FileToDB()
                });
                context.T027_EventosNFe.Add(new T027_EventosNFe { T027_ChaveAcesso = chave, T027_Tipo = "110111", T027_Sequencial = 1, T027_dhEvento = DateTime.Now, T027_xTExto = "Frete lancado em duplicidade pelo caixa" });
                context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = 1, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "57", T008_ChaveAcesso = chave });
                context.SaveChanges();
            }

            return AutorizacaoTests.RunManagerUntil(context => context.T027_EventosNFe.AsNoTracking().FirstOrDefault(e => e.T027_ChaveAcesso == chave && e.T027_Protocolo != null), idNf);
        }
    }
}

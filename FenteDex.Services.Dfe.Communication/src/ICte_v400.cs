/*
 * Builds the XML texts sent to the CT-e web services, and MakeXml picks a builder by TipoEvento.
 * The status, situation and receipt queries and the number-voiding request are filled from the
 * parameters and global settings, then serialized directly. Events first look up a stored event
 * row and then pick the detail group from its type code. Issuing a CT-e loads the company, the
 * request and its CT-e detail through DbContext, fills one CTeNormal through a chain of section
 * builders that must run in order, then serializes, signs, inserts the QR supplement and signs a
 * second time. FinalizacaoDF writes the access key onto the request and the document Id, and
 * QrCode and later event requests read that key back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Services.Dfe.Communication.Utils;
using FenteDex.Framework.DFe.CT;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Implements IDocumento for layout 4.00 of the CT-e. Its only own state is DbContext.
    /// Environment, contingency and time-zone settings are read from static members of
    /// BaseController and BaseControllerSvc. The certificate, company and UF data are reached
    /// through inherited members such as Certificado, GetEmpresa and GetUfEmpresa.
    /// </summary>
    public class ICte_v400 : ServiceController, IDocumento
    {
        /// <summary>
        /// Versão de serviço
        /// </summary>
        private const string CONST_Versao = "4.00";
        /// <summary>
        /// Dados da conexão
        /// </summary>
        public ContextModel DbContext { get; set; }
        /// <summary>
        /// Tipo de Documento
        /// </summary>
        public Documento Doc => Documento.Cte;
        /// <summary>
        /// Insere informações
        /// </summary>
        /// <param name="dbContext"></param>
        public ICte_v400(ContextModel dbContext)
        {
            // The same context serves every query and Reload in the builders below, so it has to
            // stay usable for the whole MakeXml call.
            DbContext = dbContext;
        }

        #region [ METODOS IMPLEMENTADOS DA INTERFACE ]
        /// <summary>
        /// Cria o objeto que é será convertido para um Xml
        /// </summary>
        /// <param name="eTipo">Tipo de Evento</param>
        /// <param name="parameters">Parametros</param>
        /// <returns></returns>
        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            // Cancellation and generic events share MakeXml_Evento, which decides the content from
            // the stored event row and the request type, not from eTipo. Any value not listed here
            // throws NotImplementedException.
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return MakeXml_Envia(parameters);
                case TipoEvento.Envio_ConsultaRecibo:
                    return MakeXml_EnviaConsultaRecibo(parameters);
                case TipoEvento.Inutilizacao:
                    return MakeXml_Inutilizacao(parameters);
                case TipoEvento.Cancelamento:
                case TipoEvento.Eventos:
                    return MakeXml_Evento(parameters);
                case TipoEvento.ConsultaStatusSefaz:
                    return MakeXml_ConsultaStatusSefaz(parameters);
                case TipoEvento.ConsultaSitDFe:
                    return MakeXml_ConsultaSituacaoDfe(parameters);

                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        /// <summary>
        /// Every call throws, whatever eTipo holds, so for this document only MakeXml produces
        /// output.
        /// </summary>
        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            throw new NotImplementedException("Tipo de Evento não implementado...");
        }
        #endregion

        #region [ LIST DE PROCESSOS ]

        /// <summary>
        /// Needs no database access. The version comes from the service data, the environment from
        /// the global setting and the key from the fiscal record already stored on the parameters.
        /// The output is serialized but not signed.
        /// </summary>
        private string MakeXml_ConsultaSituacaoDfe(ParametersMakeXml parameters)
        {
            var doc = new consSitCTe
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "CONSULTAR",
                ChaveAcesso = parameters.CTe_Fiscal.ChaveAcesso,
            };

            // Uses the literal CT-e portal namespace, as do the other unsigned requests here,
            // while the issue path resolves its namespace through
            // NamespacesDFe.GetNamespace(this.Doc).
            return XmlHandler.DoSerializer(doc, "http://www.portalfiscal.inf.br/cte");
        }
        /// <summary>
        /// Carries only the version, the environment and the STATUS service name, so it can be
        /// built before any document or key exists.
        /// </summary>
        private string MakeXml_ConsultaStatusSefaz(ParametersMakeXml parameters)
        {
            var doc = new consStatServCTe
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "STATUS"
            };

            // Serialized with the literal CT-e namespace and not signed, like the situation query
            // above.
            return XmlHandler.DoSerializer(doc, "http://www.portalfiscal.inf.br/cte");
        }
        /// <summary>
        /// Produces the signed CT-e text for submission. It reads the company, municipality and
        /// request data, fills the CTeNormal, signs it, adds the QR supplement and signs again.
        /// Along the way it writes the access key onto parameters.T008 and the built object onto
        /// parameters.CTe_Fiscal.CTe, and the caller can read both afterwards.
        /// </summary>
        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            // Each builder below writes one section of this object in place, and none of them
            // returns a value.
            var cte = new CTeNormal();
            // First() throws when there is no company row, so the null check below never sees
            // null. Reload makes the latest stored company data win over tracked values.
            var empresa = DbContext.Empresa.First();
            if (empresa != null)
                DbContext.Entry(empresa).Reload();

            // T008
            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();

            //EMITENTE;
            var municipios = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == empresa.Cidade && m.C002_UF == empresa.UF);

            // The emitter's municipality is looked up by exact name and UF. A spelling difference
            // between the company and the municipality table stops the issue here.
            if (municipios is null)
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");

            // The CT-e detail row is reached through the movement reloaded above. Every section
            // builder after this point dereferences it, so the check has to come before them.
            var t023 = parameters.T008.NotasFiscais_Movimentos.T023_CTe;
            if (t023 is null)
                throw new Exception($"Informações do CTe não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");

            // One authorization entry is sent. ToOnlyNumbers strips the punctuation from the
            // formatted literal, so only its digits reach the XML.
            cte.AutorizacaoXML = new List<BaseAutorizacaoXML>
            {
                new BaseAutorizacaoXML
                {
                    CNPJ = "11.222.333/0001-81".ToOnlyNumbers()
                }
            };

            // Order matters here. Identificacao sets CodigoUF, Modelo, Serie, Numero, DataEmissao
            // and TipoEmissao, and Emitente sets the CNPJ. FinalizacaoDF reads all of these to
            // build the access key, so it has to stay last, with those two before it.
            Identificacao(cte, parameters.T008, t023, municipios, empresa);
            // Receives the municipality row already found above, so the emitter's code is not
            // looked up a second time.
            Emitente(cte, empresa, municipios);
            Destinatario(cte, parameters.T008);
            Remetente(cte, parameters.T008, t023);
            Expedidor(cte, parameters.T008, t023);
            Recebedor(cte, parameters.T008, t023);
            PrestacaoServico(cte, parameters.T008, t023);
            Impostos(cte, parameters.T008, t023);
            DocumentosRelacionados(cte, parameters.T008, t023);
            Complemento(cte, parameters.T008, t023);
            // Writes the access key to parameters.T008.T008_ChaveAcesso and the prefixed form to
            // cte.Id. QrCode reads cte.Id later in this method through parameters.CTe_Fiscal.CTe.
            FinalizacaoDF(cte, parameters.T008);
            parameters.CTe_Fiscal.CTe = new CTeRootNormal
            {
                Dados = cte
            };



            // The whole CTe is serialized and signed once here, and that signed text is then
            // parsed, extended with the QR supplement and signed again below. Because of this,
            // parameters.CTe_Fiscal.CTe must already be assigned, which is why the assignment just
            // above has to come first.
            var getXML = XmlTools.Sign(XmlHandler.DoSerializer(parameters.CTe_Fiscal.CTe, NamespacesDFe.GetNamespace(this.Doc)), this.Certificado, "infCte", "CTe", base.IsCertificateBD);

            var doctransporteRoot = XmlHandler.UnSerializer(getXML, typeof(CTeRootNormal));

            // The signed text is parsed so the supplement is inserted into the same tree that
            // already carries the first signature.
            var xml = XElement.Parse(getXML);

            // converte link para string e cria o elemento no xml da cúpula
            String qrcode = QrCode(parameters, parameters.CTe_Fiscal.QrdCode_Url);
            // The supplement element is placed directly after the first child of the root, so it
            // becomes child index 1. The next line relies on that index to find it.
            xml.Elements().ElementAt(0).AddAfterSelf(new XElement(ExtensionsUsage.GetXName("infCTeSupl", this.Doc)));
            // Index 1 is the infCTeSupl element added on the previous line. XCData keeps the QR
            // URL inside a CDATA section, so characters such as & and ? in it are not written as
            // entities.
            xml.Elements().ElementAt(1).Add(new XElement(ExtensionsUsage.GetXName("qrCodCTe", this.Doc), new XCData(qrcode)));
            // Removes any xmlns attribute written onto qrCodCTe itself, so the element stays in
            // the namespace it inherits from the document.
            xml.Descendants(NamespacesDFe.GetNamespaceX(this.Doc) + "qrCodCTe").Attributes("xmlns").Remove();


            // The XML goes through an XmlDocument with PreserveWhitespace off, so the text handed
            // to the second Sign call has no insignificant whitespace.
            XmlDocument xmlDoc = new XmlDocument { PreserveWhitespace = false };
            // Loading into XmlDocument with PreserveWhitespace false discards insignificant
            // whitespace, and the OuterXml read next is that compact form.
            xmlDoc.LoadXml(xml.ToString());

            // Converted back to an XElement so the last child can be removed with LINQ to XML
            // before the second signature.
            var cteElement = XElement.Parse(xmlDoc.OuterXml);

            // Drops the last child of the root before signing again. The supplement sits at index
            // 1, so it survives this removal as long as the root has at least three children.
            cteElement.LastNode.Remove();
            // The second signature again covers infCte under the CTe root, with the same
            // certificate and the same storage flag as the first call. This signed string is what
            // MakeXml returns for TipoEvento.Envio.
            return XmlTools.Sign(cteElement.ToString(),
                this.Certificado,
                "infCte", "CTe",
                base.IsCertificateBD);
        }
        /// <summary>
        /// Unlike the status and situation queries, the version here is the class constant and not
        /// the service data. The receipt number is read from the stored response of an earlier
        /// send, so this request can only be built once that response has been recorded on
        /// parameters.CTe_Fiscal.Envio.
        /// </summary>
        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            var doc = new consReciCTe
            {
                Versao = ICte_v400.CONST_Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Recibo = parameters.CTe_Fiscal.Envio.Objeto_Xml.ReciboLote.Numero
            };

            // Serialized with the literal CT-e namespace and not signed.
            return XmlHandler.DoSerializer(doc, "http://www.portalfiscal.inf.br/cte");
        }
        /// <summary>
        /// Builds a number-voiding request for a single number, because the initial and final
        /// numbers are both the request's own number.
        /// </summary>
        private string MakeXml_Inutilizacao(ParametersMakeXml parameters)
        {
            // doc takes the layout version on its root and the request data in Dados, while sb
            // assembles the Id attribute from the same values in fixed widths.
            var doc = new inutCTe_Root();
            var sb = new StringBuilder();

            //NFE01;
            doc.versao = ICte_v400.CONST_Versao;
            //NFE02;
            doc.Dados = new inutCTe
            {
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "INUTILIZAR",
                UF = this.GetUfEmpresa.C005_ID.ToString(),
                Ano = parameters.T008.T008_DataHora.ToString("yy"),
                CNPJ = this.GetEmpresa.CNPJ.RemoveIlegalChars(),
                Modelo = parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                Serie = parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                CTInicial = parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                CTFinal = parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                Justificativa = parameters.T008.NotasFiscais_Movimentos.JustificativaDeCancelamento.RemoveIlegalChars()
            };

            //NFE02;
            sb.Append("ID");
            // The Id repeats the body fields in fixed widths: "ID", UF code, two-digit year, CNPJ
            // digits, model, three-digit series and the nine-digit number twice, once as start and
            // once as end of the range.
            sb.Append(this.GetUfEmpresa.C005_ID.ToString());
            // Uses the same request date as Ano above, so the year in the Id and in the body
            // agree.
            sb.Append(parameters.T008.T008_DataHora.ToString("yy"));
            sb.Append(this.GetEmpresa.CNPJ.RemoveIlegalChars());
            sb.Append(parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo);
            // The series text must be numeric, otherwise int.Parse throws a FormatException.
            // Series "1" becomes "001" and series "12" becomes "012".
            sb.Append(int.Parse(doc.Dados.Serie).ToString("000"));
            // Number 45 gives "000000045". It is appended twice, so the range in the Id covers
            // just that one number, matching CTInicial and CTFinal in the body.
            sb.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));
            sb.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));
            doc.Dados.Id = sb.ToString();

            //NFE02.FIM;
            return XmlHandler.DoSerializer(doc, "http://www.portalfiscal.inf.br/cte");
        }
        /// <summary>
        /// Builds one event request for the access key stored on the request. The event row is read
        /// from T027_EventosNFe and the authorization return from T009_Nfe_Retornos, and both rows
        /// are handed back on parameters.Evento. The detail group is then chosen by the row's own
        /// type code, so it is the row and not the request type that decides the content.
        /// </summary>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {
            var doc = new eventoCTe();

            // Takes characters 20-21 of the access key. In the layout built by FinalizacaoDF these
            // follow cUF (2), yyMM (4) and CNPJ (14), and they are passed to GetTimeAdjustSrv in
            // the same way that T008_Modelo is in Identificacao.
            var ano = parameters.T008.T008_ChaveAcesso.Substring(20, 2);
            var szEvento = String.Empty;
            // Only request types 1 and 7 set an event code. For any other type szEvento stays
            // empty, and the Contains filter below then matches only rows whose type is empty.
            switch (parameters.T008.T008_Tipo)
            {
                case (int)enum_BeltaDex_T008.Cancelamento:
                    // Cancellation event code. The switch on the row type further down builds the
                    // cancellation detail for the same value.
                    szEvento = "110111";
                    break;
                case (int)enum_BeltaDex_T008.CartaCorrecao:
                    // Correction-letter code. The later switch builds the correction detail for
                    // it, and only this request type reads the stored sequence number.
                    szEvento = "110110";
                    break;
            }

            // An event that still has no protocol takes priority. An event that already has one is
            // used only as a fallback, and the request fails with an exception when neither
            // exists.
            var eventosNfe = DbContext.T027_EventosNFe.FirstOrDefault(e =>
                e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo == null);


            if (eventosNfe is null)
            {
                eventosNfe = DbContext.T027_EventosNFe.FirstOrDefault(e =>
                e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo != null);
                if (eventosNfe is null)
                    throw new InvalidDataCanRemoveException($"As informações do evento para a solicitação {parameters.T008.T008_IDNF} não foram encontradas!");
            }

            // The chosen row is placed on parameters.Evento, so the caller works with the same row
            // the XML was built from.
            parameters.Evento.T027 = eventosNfe;

            // Only type 7 takes the stored sequence number. Every other type always sends sequence
            // 1.
            var sequencial = parameters.T008.T008_Tipo.Equals((int)enum_BeltaDex_T008.CartaCorrecao) ? eventosNfe.T027_Sequencial : 1;
            // On a retry the event row is reloaded, so any values written by an earlier attempt
            // are used instead of the tracked copy.
            if (parameters.T008.T008_NumeroTentativas > 1)
                DbContext.Entry(eventosNfe).Reload();

            // May be null here. Only the cancellation branch below needs this return row, and that
            // branch throws when it is missing.
            var nfeRetorno = DbContext.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == parameters.T008.T008_IDNF);
            // The two characters taken from the key are passed as the model argument of
            // GetTimeAdjustSrv. The event time is the current clock shifted by the adjustment for
            // that model.
            var timeZone = DateTime.Now.Add(GetTimeAdjustSrv(ano));
            parameters.Evento.T009 = nfeRetorno;
            //Evento

            doc.Versao = parameters.Evento.Versao;
            // The event time gets the suffix "-03:00" when cOrgao is "91", and the configured CT-e
            // time zone otherwise. The Id joins "ID", the type code, the key and a two-digit
            // sequence, so type 110110 with sequence 3 gives "ID110110", the 44-digit key and
            // "03". CPF stays null because the emitter is identified by CNPJ.
            doc.infEvento = new infEventoCT
            {
                tpAmb = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                chCTe = eventosNfe.T027_ChaveAcesso,
                CNPJ = this.GetEmpresa.CNPJ.RemoveIlegalChars(),
                CPF = null,
                DataHora_Evento = timeZone.ToString("yyyy-MM-ddTHH:mm:ss") + (parameters.Evento.Uf.Equals("91") ? "-03:00" : BaseControllerSvc.TimeZoneCte),
                Id = $"ID{eventosNfe.T027_Tipo}{eventosNfe.T027_ChaveAcesso}{sequencial.ToString("00")}",
                cOrgao = parameters.Evento.Uf,
                nSeqEvento = sequencial.ToString(),
                tpEvento = eventosNfe.T027_Tipo,

            };

            // With version "4.00" the schema name becomes "eventoCTe_v4.00".
            parameters.Evento.Schema = "eventoCTe_v" + parameters.Evento.Versao;

            // T027_Tipo must parse as an integer, otherwise int.Parse throws here. Types 110160
            // and 110170 deliberately get no detEvento, and any code not listed is rejected by the
            // default branch.
            switch (int.Parse(eventosNfe.T027_Tipo))
            {
                // These two codes are accepted, but they leave detEvento unset.
                case 110160:
                case 110170:
                    break;

                case 110110: //Correção de Erros
                    // The fixed condition-of-use text is assembled from five parts. The first four
                    // end with a space, so no separator is added between the Append calls.
                    var condicaoUso = new StringBuilder();
                    condicaoUso.Append("A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 ");
                    condicaoUso.Append("e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: ");
                    condicaoUso.Append("I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; ");
                    condicaoUso.Append("II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; ");
                    condicaoUso.Append("III - a data de emissao ou de saida.");

                    // The correction text is the stored event text after RemoveIlegalChars. This
                    // group sets no versaoEvento, unlike the groups below.
                    doc.infEvento.detEvento = new detEventoCT
                    {
                        CartaCorrecaoEvento = new detEventoCT_CartaCorrecao
                        {
                            Descricao = eventosNfe.T027_xTExto.RemoveIlegalChars(),
                            CondicaoDeUso = condicaoUso.ToString()
                        }
                    };
                    break;

                case 110111: //Cancelamento

                    // A cancellation must cite the authorization protocol from the return record,
                    // so it cannot be built without T009.
                    if (nfeRetorno == null)
                        throw new Exception($"Retorno da nota com chave de acesso nº {parameters.T008.T008_ChaveAcesso} não encontrado. Contate o suporte!");

                    // The detail version is fixed at "3.00" in this and the following three
                    // groups, whatever doc.Versao holds. The justification is the stored event
                    // text after cleaning.
                    doc.infEvento.detEvento = new detEventoCT
                    {
                        versaoEvento = "3.00",
                        CancelamentoEvento = new detEventoCT_Cancelamento
                        {
                            Descricao = "Cancelamento",
                            Protocolo = nfeRetorno.T009_Protocolo,
                            Justificativa = eventosNfe.T027_xTExto.RemoveIlegalChars()
                        }
                    };
                    break;

                // Delivery proof. The delivery time repeats the adjusted clock value and suffix
                // used for the event time, and Protocolo is copied from the event row, not from
                // T009.
                case 110180:
                    doc.infEvento.detEvento = new detEventoCT
                    {
                        versaoEvento = "3.00",
                        ComprovanteEntrega = new detEventoCT_ComprovanteEntrega
                        {
                            Descricao = "Comprovante de Entregado CT-e",
                            DataHoraEntrega = timeZone.ToString("yyyy-MM-ddTHH:mm:ss") + (parameters.Evento.Uf.Equals("91") ? "-03:00" : BaseControllerSvc.TimeZoneCte),
                            Protocolo = eventosNfe.T027_Protocolo,
                        }
                    };
                    break;

                // Cancelling a delivery proof cites the event row's own protocol and uses the
                // cleaned stored text as the description.
                case 110181:
                    doc.infEvento.detEvento = new detEventoCT
                    {
                        versaoEvento = "3.00",
                        ComprovanteEntregaCancelamento = new detEventoCT_CancelamentoComprovanteEntrega
                        {
                            Protocolo = eventosNfe.T027_Protocolo,
                            Descricao = eventosNfe.T027_xTExto.RemoveIlegalChars()
                        }
                    };
                    break;

                // Service in disagreement. The indicator is fixed at "1", and the observation is
                // the cleaned stored event text.
                case 610110:
                    doc.infEvento.detEvento = new detEventoCT
                    {
                        versaoEvento = "3.00",
                        DesacordoEvento = new detEventoCT_ServicoDesacordo
                        {
                            Descricao = "Prestação do Serviço em Desacordo",
                            Observacao = eventosNfe.T027_xTExto.RemoveIlegalChars(),
                            IndicadorDesacordo = "1"
                        }
                    };
                    break;

                // Reached by any numeric code not listed above, for example 110112.
                default:
                    throw new Exception("Evento de CT-e desconhecido. Contate o Suporte!");
            }

            //Evento.FIM

            return XmlHandler.DoSerializer(doc, "http://www.portalfiscal.inf.br/cte");
        }
        #endregion

        #region [ PROCESSO DE MONTAGEM DE XML ]

        /// <summary>
        /// Fills the identification group: codes, numbering, emission date, UF and municipality
        /// codes for origin, start and end, the payer group and the emission type. Each of the
        /// three municipality codes comes from GetCodigoMunicipio, which throws when the name and
        /// UF pair is not in the table.
        /// </summary>
        private void Identificacao(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023, C002_Municipios municipio, Empresa emp)
        {

            // Long CFOP descriptions are cut to 60 characters before RemoveIlegalChars runs, so
            // the result can end up shorter than 60. Only the short branch is trimmed.
            var descricao = t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Length > 60
                ? t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Substring(0, 60).RemoveIlegalChars()
                : t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Trim().RemoveIlegalChars();

            // Both branches produce the same text format with no offset. The offset is appended
            // from GetTimeZone when DataEmissao is assigned.
            string timeZone;
            // In offline contingency the emission time comes from the stored request time instead
            // of the current clock. Either way it is shifted by the server adjustment for the
            // model.
            if (!t008.T008_IsContingenciaOffLine)
                timeZone = DateTime.Now.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss");
            else
                timeZone = t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss");

            // FinalizacaoDF later parses DataEmissao, which is this text plus the zone suffix, to
            // get yyMM for the access key.
            var dataHoraEmissao = timeZone;

            //NFE02;
            cte.Identificacao = new IdentificacaoNormal
            {
                CodigoUF = municipio.C002_GeoCodigo.Substring(0, 2),
                CodigoCT = t008.NotasFiscais_Movimentos.CodigoAleatorio,
                CFOP = t008.NotasFiscais_Movimentos.S010_CFOP.S010_ID.RemoveIlegalChars(),
                NaturezaOperacao = descricao,
                Modelo = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                Serie = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                Numero = t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                TipoCTe = t008.NotasFiscais_Movimentos.Finalidade.ToString(), //1 ou 2 (tbm pode ser 0 ou 3 nos tipos de CTe)
                ProcessoEmissao = "0",
                VersaoProcesso = "BeltaDex v6.1.20",
                DataEmissao = dataHoraEmissao + GetTimeZone(t008.T008_Modelo, municipio.C002_UF),
                TipoImpressao = "1",
                UFOrigem = t023.T023_Uf_Emissao,
                UFInicial = t023.T023_Uf_InicioServico,
                UFFinal = t023.T023_Uf_FinalServico,
                CodigoMunicipioOrigem = GetCodigoMunicipio(t023.T023_Municipio_Emissao, t023.T023_Uf_Emissao, t008),
                CodigoMunicipioInicial = GetCodigoMunicipio(t023.T023_Municipio_InicioServico, t023.T023_Uf_InicioServico, t008),
                CodigoMunicipioFinal = GetCodigoMunicipio(t023.T023_Municipio_FinalServico, t023.T023_Uf_FinalServico, t008),
                NomeMunicipioOrigem = t023.T023_Municipio_Emissao,
                NomeMunicipioInicial = t023.T023_Municipio_InicioServico,
                NomeMunicipioFinal = t023.T023_Municipio_FinalServico,
                DetalhesRetirada = (string.IsNullOrWhiteSpace(t023.T023_DetalheRetirada) ? null : t023.T023_DetalheRetirada.Trim()),
                Modal = t023.T022_CT_Modal.T022_IDModal.Value.ToString("00"),
                RetiraNoDestino = t023.T023_IsRecebedorRetira.Value ? "0" : "1",
                TipoServico = t023.T023_IDServico.Value.ToString(),
                IndicadorCTeGlobalizado = t023.T023_IsIndicadorCteGlobalizado.Value ? "1" : null,
                IndicadorIE = t023.T023_Tomador_Indicador.Substring(0, 1)
            };



            // Only payer code 4 sends the full payer group with identification and address. All
            // other codes send just the one-character code. If the linked client is missing, the
            // code-4 group carries only the code.
            if (t023.T023_Tomador_ID.StartsWith(4.ToString()))
            {
                // tomaBase4 carries the one-character payer code plus identification and address.
                // The code is the first character of T023_Tomador_ID.
                var tomador = new tomaBase4
                {
                    TomadorServico = t023.T023_Tomador_ID.Substring(0, 1)
                };
                // Without the linked client only TomadorServico is filled.
                if (t023.NotasFiscais_Clientes_Tomador != null)
                {
                    tomador.Fantasia = t023.NotasFiscais_Clientes_Tomador.NomeFantasia;

                    // At most one of CNPJ and CPF is set. When the document type is neither, both
                    // stay null.
                    tomador.CNPJ = t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CNPJ
                        ? t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.RemoveIlegalChars()
                        : null;
                    tomador.CPF = t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CPF
                        ? t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.RemoveIlegalChars()
                        : null;

                    tomador.Email = t023.NotasFiscais_Clientes_Tomador.EMail;
                    // Phone and IE may be null, and the null-conditional call leaves them null
                    // instead of cleaning them.
                    tomador.Fone = t023.NotasFiscais_Clientes_Tomador.Telefone?.RemoveIlegalChars();
                    tomador.IE = t023.NotasFiscais_Clientes_Tomador.IE?.RemoveIlegalChars();
                    tomador.Nome = t023.NotasFiscais_Clientes_Tomador.RazaoSocial;
                    // The payer's country is fixed to code 1058 and "BRASIL". Its municipality
                    // code is looked up by name and UF in the same way as for the other parties.
                    tomador.Endereco = new tomaBase4_Endereco
                    {
                        Bairro = t023.NotasFiscais_Clientes_Tomador.Bairro,
                        CEP = t023.NotasFiscais_Clientes_Tomador.CEP,
                        Complemento = t023.NotasFiscais_Clientes_Tomador.Complemento,
                        CodigoPais = "1058",
                        NomePais = "BRASIL",
                        Logradouro = t023.NotasFiscais_Clientes_Tomador.Endereco,
                        NomeMunicipio = t023.NotasFiscais_Clientes_Tomador.Municipio,
                        Numero = t023.NotasFiscais_Clientes_Tomador.Numero,
                        UF = t023.NotasFiscais_Clientes_Tomador.UF,
                        CodigoMunicipio = GetCodigoMunicipio(t023.NotasFiscais_Clientes_Tomador.Municipio, t023.NotasFiscais_Clientes_Tomador.UF, t008)
                    };
                }

                cte.Identificacao.Tomador = tomador;
            }
            else
            {
                // Any payer code other than 4 lands here and is sent with just its first
                // character.
                var tomador = new tomaBase3
                {
                    TomadorServico = t023.T023_Tomador_ID.Substring(0, 1),
                };
                cte.Identificacao.Tomador = tomador;
            }

            // The contingency timestamp always uses the stored request time, even when contingency
            // comes from the UF setting and not from the request.
            timeZone = t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss") + GetTimeZone(t008.T008_Modelo, municipio.C002_UF);

            //Caso seja emissão no modo off-line...
            if (GetUfEmpresa.C005_ContigenciaCTeAtivada || t008.T008_IsContingenciaOffLine)
            {
                // Emission type 7 with a fixed justification. FinalizacaoDF puts this digit into
                // the access key, and QrCode treats it as contingency.
                cte.Identificacao.TipoEmissao = "7";
                cte.Identificacao.JustificativaContingencia = "Indisponibilidade de conexao com o servico na SEFAZ de origem.";
                cte.Identificacao.DataHoraContingencia = timeZone;
            }
            else
            {
                // "1" is the one value QrCode passes as normal emission, and it also becomes the
                // emission-type digit of the key.
                cte.Identificacao.TipoEmissao = "1";
            }
        }
        /// <summary>
        /// Fills the complement group. Empty source strings are set to null rather than to empty
        /// text. The issuing employee's name is taken only when an employee id is set, and stays
        /// null when Funcionarios is null.
        /// </summary>
        private void Complemento(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            cte.Complemento = new ComplementoNormal
            {
                CaracteristicaTransporte = string.IsNullOrEmpty(t023.T023_CaracteristicaAdicionalTransporte) ? null : t023.T023_CaracteristicaAdicionalTransporte,
                CaracteristicaServico = string.IsNullOrEmpty(t023.T023_CaracteristicaAdicionalServico) ? null : t023.T023_CaracteristicaAdicionalServico,
                FuncionarioEmissor = string.IsNullOrEmpty(t023.T023_IDFuncionario) ? null : t023.Funcionarios?.Nome,
                MunicipioOrigem = string.IsNullOrEmpty(t023.T023_Municipio_InicioServico) ? null : t023.T023_Municipio_InicioServico,
                MunicipioDestino = string.IsNullOrEmpty(t023.T023_Municipio_FinalServico) ? null : t023.T023_Municipio_FinalServico,
                Observacoes = string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.Observacao) ? null : t008.NotasFiscais_Movimentos.Observacao
            };

            //ROTA
            var passagens = t023.T044_CT_Passagem.Where(a => a.T044_TipoDePassagem == (short)TipoPassagemEnum.Passagem).ToList();
            // The flow group is written only when there is at least one passage, origin,
            // destination or route code. Passages are padded or cut to 15 characters.
            if (passagens.Any() || !string.IsNullOrEmpty(t023.T023_Origem) || !string.IsNullOrEmpty(t023.T023_Destino) || !string.IsNullOrEmpty(t023.T023_CodigoRotaEntrega))
            {
                // Each flow field is null when its source is empty, so a flow group can carry
                // passages alone.
                cte.Complemento.Fluxo = new DadosFluxo
                {
                    Origem = string.IsNullOrEmpty(t023.T023_Origem) ? null : t023.T023_Origem,
                    Destino = string.IsNullOrEmpty(t023.T023_Destino) ? null : t023.T023_Destino,
                    Rota = string.IsNullOrEmpty(t023.T023_CodigoRotaEntrega) ? null : t023.T023_CodigoRotaEntrega
                };

                if (passagens.Any())
                {
                    // The passages list is created only when at least one passage row exists.
                    cte.Complemento.Fluxo.Passagens = new List<Passagem>();
                    foreach (var passagem in passagens)
                    {
                        cte.Complemento.Fluxo.Passagens.Add(new Passagem
                        {
                            CodigoPassagem = passagem.T044_Descricao.FormatText(15, false, enum_Alignment.esq)
                        });
                    }
                }

            }

            //ENTREGA
            cte.Complemento.Entrega = new DadosEntrega();
            // Date forecast type 4 needs a start and end date, types 1-3 need one date, and any
            // other value sends only the type. T023_PrevisaoData must not be null.
            var listData = new[] { 1, 2, 3 };
            // For example, type 4 with start and end dates gives a period group, type 2 gives a
            // single programmed date, and type 0 gives the type alone.
            if (t023.T023_PrevisaoData == 4)
            {
                // Both dates must be set. A null start or end date makes .Value throw
                // InvalidOperationException.
                cte.Complemento.Entrega.Data = new noPeriodo
                {
                    DataInicial = t023.T023_PrevisaoData_Inicio.Value.ToString("yyyy-MM-dd"),
                    DataFinal = t023.T023_PrevisaoData_Final.Value.ToString("yyyy-MM-dd"),
                    TipoPeriodo = t023.T023_PrevisaoData.Value.ToString()
                };
            }
            else if (listData.Contains(t023.T023_PrevisaoData.Value))
            {
                // Only the start date is used, as the programmed date.
                cte.Complemento.Entrega.Data = new comData()
                {
                    DataProgramada = t023.T023_PrevisaoData_Inicio.Value.ToString("yyyy-MM-dd"),
                    TipoPeriodo = t023.T023_PrevisaoData.Value.ToString()
                };
            }
            else
            {
                // semData carries only the type digit.
                cte.Complemento.Entrega.Data = new semData
                {
                    TipoPeriodo = t023.T023_PrevisaoData.Value.ToString()
                };
            }

            // The time forecast follows the same rule as the date forecast: type 4 needs an
            // interval, types 1-3 need one time, and other values send only the type.
            var listHora = new[] { 1, 2, 3 };
            // A null T023_PrevisaoHora fails the comparison with 4 and then throws at .Value in
            // the else branch.
            if (t023.T023_PrevisaoHora == 4)
            {
                cte.Complemento.Entrega.Hora = new noInter
                {
                    HoraInicial = t023.T023_PrevisaoHora_Inicio.Value.ToString("HH:mm:ss"),
                    HoraFinal = t023.T023_PrevisaoHora_Final.Value.ToString("HH:mm:ss"),
                    TipoHora = t023.T023_PrevisaoHora.Value.ToString(),
                };
            }
            else
            {
                if (listHora.Contains(t023.T023_PrevisaoHora.Value))
                {
                    // Only the start time is used, as the programmed time.
                    cte.Complemento.Entrega.Hora = new comHora
                    {
                        HoraProgramada = t023.T023_PrevisaoHora_Inicio.Value.ToString("HH:mm:ss"),
                        TipoHora = t023.T023_PrevisaoHora.Value.ToString()
                    };
                }
                else
                {
                    cte.Complemento.Entrega.Hora = new semHora
                    {
                        TipoHora = t023.T023_PrevisaoHora.Value.ToString()
                    };
                }
            }
        }
        /// <summary>
        /// Fills the emitter group from the company row. Trade name and legal name are cut to 60
        /// characters before cleaning, the optional complement becomes null when empty, and the
        /// municipality code comes from the row MakeXml_Envia already found.
        /// </summary>
        private void Emitente(CTeNormal cte, Empresa emp, C002_Municipios municipio)
        {
            var emitente = new BaseEmitente
            {
                CNPJ = emp.CNPJ.RemoveIlegalChars(),
                Fantasia = emp.Fantasia.Length > 60
                    ? emp.Fantasia.Substring(0, 60).RemoveIlegalChars()
                    : emp.Fantasia.RemoveIlegalChars(),
                Nome = emp.RazaoSocial.Length > 60
                    ? emp.RazaoSocial.Substring(0, 60).RemoveIlegalChars()
                    : emp.RazaoSocial.RemoveIlegalChars(),
                Endereco = new BaseEnderecoEmitente
                {
                    CEP = emp.CEP.RemoveIlegalChars(),
                    CodigoMunicipio = municipio.C002_GeoCodigo,
                    Numero = emp.Numero.RemoveIlegalChars(),
                    UF = emp.UF,
                    Bairro = emp.Bairro.RemoveIlegalChars(),
                    Complemento = string.IsNullOrEmpty(emp.Complemento) ? null : emp.Complemento.RemoveIlegalChars(),
                    Logradouro = emp.Endereco.RemoveIlegalChars(),
                    NomeMunicipio = emp.Cidade.RemoveIlegalChars(),
                    Telefone = emp.NumeroTelefone.RemoveIlegalChars()
                },
                CRT = emp.CRT,
                IE = emp.InscricaoEstadual.RemoveIlegalChars()
            };

            cte.Emitente = emitente;
        }
        /// <summary>
        /// Fills the recipient group from the movement's client. Remetente, Expedidor and Recebedor
        /// repeat the same steps, each through its own client link on the CT-e detail.
        /// </summary>
        private void Destinatario(CTeNormal cte, T008_Nfe_Solicitacoes t008)
        {
            // No client code means the recipient group is left out entirely. A code without a
            // loaded client is an error.
            if (t008.NotasFiscais_Movimentos.Codigo_Cliente == null)
                return;

            // Used only in the error message for an invalid CPF or CNPJ.
            const string Meio = "Destinatario";
            var nmCliente = string.Empty;
            var ie = string.Empty;

            if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes is null)
                throw new InvalidOperationException($"Informações do destinatário são obrigatórias para notas fiscais modelo {this.Doc.GetAtt_Modelo()} (CT-e)");

            var cliente = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes;

            var cpf = string.Empty;
            var cnpj = string.Empty;
            // The document type decides whether CPF or CNPJ is filled, and the other one is always
            // null. An unrecognized number throws with the raw value in the message.
            switch (cliente.CPF_CNPJ.GetIdentificationDocType())
            {
                case TipoDeDocumentoIDEnum.desconhecido:
                    throw new InvalidOperationException($"O número informado para CPF/CNPJ do {Meio} é ínválido! [{cliente.CPF_CNPJ}]");
                case TipoDeDocumentoIDEnum.CPF:
                    cnpj = null;
                    cpf = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                case TipoDeDocumentoIDEnum.CNPJ:
                    cpf = null;
                    cnpj = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // In environment 2 the name is replaced by the fixed homologation text. Otherwise an
            // empty legal name is sent as null. The result is limited to 60 characters.
            nmCliente = BaseController.SettingFileStatic.Config_Dfe_Ambiente == 2 ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : (cliente.RazaoSocial == string.Empty ? null : cliente.RazaoSocial);
            // The state registration is cleaned and sent as it is, with no document-type check.
            ie = cliente.IE.RemoveIlegalChars();

            // The homologation text has 58 characters, so only real legal names longer than 60 are
            // cut. A null name stays null through the null-conditional calls.
            var destinatario = new BaseDestinatario
            {
                CPF = cpf,
                CNPJ = cnpj,
                IE = ie,
                Nome = (nmCliente?.Length > 60 ? nmCliente?.Substring(0, 60) : nmCliente)
            };

            // The address group is written only when a street is present. When it is, CEP, number,
            // district, complement and municipality must all be non-null.
            if (!string.IsNullOrEmpty(cliente.Endereco))
            {
                // The country is fixed to code 1058 and "BRASIL". The municipality code is looked
                // up by name and UF and throws when it is missing.
                destinatario.Endereco = new BaseEnderecoComum
                {
                    CEP = cliente.CEP.RemoveIlegalChars(),
                    CodigoMunicipio = GetCodigoMunicipio(cliente.Municipio, cliente.UF, t008),
                    Numero = cliente.Numero.RemoveIlegalChars(),
                    UF = cliente.UF,
                    Bairro = cliente.Bairro.RemoveIlegalChars(),
                    Complemento = cliente.Complemento.RemoveIlegalChars(),
                    Logradouro = cliente.Endereco.RemoveIlegalChars(),
                    NomeMunicipio = cliente.Municipio.RemoveIlegalChars(),
                    CodigoPais = "1058",
                    NomePais = "BRASIL"
                };
            }

            cte.Destinatario = destinatario;
        }
        /// <summary>
        /// Follows the same rules as Destinatario, but keyed on the sender entity id.
        /// </summary>
        private void Remetente(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            // No sender entity id means the sender group is omitted. An id without a loaded client
            // throws just below.
            if (t023.T023_Remetente_IDEntidade == null)
                return;

            const string Meio = "Remetente";
            var nmCliente = string.Empty;
            var ie = string.Empty;

            if (t023.NotasFiscais_Clientes_Remetente is null)
                throw new InvalidOperationException($"Informações do remetente são obrigatórias para notas fiscais modelo {this.Doc.GetAtt_Modelo()} (CT-e)");

            var cliente = t023.NotasFiscais_Clientes_Remetente;

            var cpf = string.Empty;
            var cnpj = string.Empty;
            switch (cliente.CPF_CNPJ.GetIdentificationDocType())
            {
                case TipoDeDocumentoIDEnum.desconhecido:
                    throw new InvalidOperationException($"O número informado para CPF/CNPJ do {Meio} é ínválido! [{cliente.CPF_CNPJ}]");
                case TipoDeDocumentoIDEnum.CPF:
                    cnpj = null;
                    cpf = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                case TipoDeDocumentoIDEnum.CNPJ:
                    cpf = null;
                    cnpj = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            nmCliente = BaseController.SettingFileStatic.Config_Dfe_Ambiente == 2 ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : (cliente.RazaoSocial == string.Empty ? null : cliente.RazaoSocial);
            ie = cliente.IE.RemoveIlegalChars();

            // This variable holds a BaseRemetente and is assigned to cte.Remetente at the end.
            var destinatario = new BaseRemetente
            {
                CPF = cpf,
                CNPJ = cnpj,
                IE = ie,
                Nome = (nmCliente?.Length > 60 ? nmCliente?.Substring(0, 60) : nmCliente)
            };

            if (!string.IsNullOrEmpty(cliente.Endereco))
            {
                destinatario.Endereco = new BaseEnderecoComum
                {
                    CEP = cliente.CEP.RemoveIlegalChars(),
                    CodigoMunicipio = GetCodigoMunicipio(cliente.Municipio, cliente.UF, t008),
                    Numero = cliente.Numero.RemoveIlegalChars(),
                    UF = cliente.UF,
                    Bairro = cliente.Bairro.RemoveIlegalChars(),
                    Complemento = cliente.Complemento.RemoveIlegalChars(),
                    Logradouro = cliente.Endereco.RemoveIlegalChars(),
                    NomeMunicipio = cliente.Municipio.RemoveIlegalChars(),
                    CodigoPais = "1058",
                    NomePais = "BRASIL"
                };
            }

            cte.Remetente = destinatario;
        }
        /// <summary>
        /// Follows the same rules as Destinatario, but keyed on the shipper entity id.
        /// </summary>
        private void Expedidor(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            // No shipper entity id means no shipper group. An id without a loaded client throws
            // below.
            if (t023.T023_Expedidor_IDEntidade == null)
                return;

            const string Meio = "Expedidor";
            var nmCliente = string.Empty;
            var ie = string.Empty;

            if (t023.NotasFiscais_Clientes_Expedidor is null)
                throw new InvalidOperationException($"Informações do expedidor são obrigatórias para notas fiscais modelo {this.Doc.GetAtt_Modelo()} (CT-e)");

            var cliente = t023.NotasFiscais_Clientes_Expedidor;

            var cpf = string.Empty;
            var cnpj = string.Empty;
            switch (cliente.CPF_CNPJ.GetIdentificationDocType())
            {
                case TipoDeDocumentoIDEnum.desconhecido:
                    throw new InvalidOperationException($"O número informado para CPF/CNPJ do {Meio} é ínválido! [{cliente.CPF_CNPJ}]");
                case TipoDeDocumentoIDEnum.CPF:
                    cnpj = null;
                    cpf = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                case TipoDeDocumentoIDEnum.CNPJ:
                    cpf = null;
                    cnpj = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            nmCliente = BaseController.SettingFileStatic.Config_Dfe_Ambiente == 2 ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : (cliente.RazaoSocial == string.Empty ? null : cliente.RazaoSocial);
            ie = cliente.IE.RemoveIlegalChars();

            // This variable holds a BaseExpedidor, which ends up in cte.Expedidor.
            var destinatario = new BaseExpedidor
            {
                CPF = cpf,
                CNPJ = cnpj,
                IE = ie,
                Nome = (nmCliente?.Length > 60 ? nmCliente?.Substring(0, 60) : nmCliente)
            };

            if (!string.IsNullOrEmpty(cliente.Endereco))
            {
                destinatario.Endereco = new BaseEnderecoComum
                {
                    CEP = cliente.CEP.RemoveIlegalChars(),
                    CodigoMunicipio = GetCodigoMunicipio(cliente.Municipio, cliente.UF, t008),
                    Numero = cliente.Numero.RemoveIlegalChars(),
                    UF = cliente.UF,
                    Bairro = cliente.Bairro.RemoveIlegalChars(),
                    Complemento = cliente.Complemento.RemoveIlegalChars(),
                    Logradouro = cliente.Endereco.RemoveIlegalChars(),
                    NomeMunicipio = cliente.Municipio.RemoveIlegalChars(),
                    CodigoPais = "1058",
                    NomePais = "BRASIL"
                };
            }

            cte.Expedidor = destinatario;
        }
        /// <summary>
        /// Follows the same rules as Destinatario, but keyed on the receiver entity id.
        /// </summary>
        private void Recebedor(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            // No receiver entity id means no receiver group. An id without a loaded client throws
            // below.
            if (t023.T023_Recebedor_IDEntidade == null)
                return;

            const string Meio = "Recebedor";
            var nmCliente = string.Empty;
            var ie = string.Empty;

            if (t023.NotasFiscais_Clientes_Recebedor is null)
                throw new InvalidOperationException($"Informações do recebedor são obrigatórias para notas fiscais modelo {this.Doc.GetAtt_Modelo()} (CT-e)");

            var cliente = t023.NotasFiscais_Clientes_Recebedor;

            var cpf = string.Empty;
            var cnpj = string.Empty;
            switch (cliente.CPF_CNPJ.GetIdentificationDocType())
            {
                case TipoDeDocumentoIDEnum.desconhecido:
                    throw new InvalidOperationException($"O número informado para CPF/CNPJ do {Meio} é ínválido! [{cliente.CPF_CNPJ}]");
                case TipoDeDocumentoIDEnum.CPF:
                    cnpj = null;
                    cpf = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                case TipoDeDocumentoIDEnum.CNPJ:
                    cpf = null;
                    cnpj = cliente.CPF_CNPJ.RemoveIlegalChars();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            nmCliente = BaseController.SettingFileStatic.Config_Dfe_Ambiente == 2 ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : (cliente.RazaoSocial == string.Empty ? null : cliente.RazaoSocial);
            ie = cliente.IE.RemoveIlegalChars();

            // This variable holds a BaseRecebedor, which ends up in cte.Recebedor.
            var destinatario = new BaseRecebedor
            {
                CPF = cpf,
                CNPJ = cnpj,
                IE = ie,
                Nome = (nmCliente?.Length > 60 ? nmCliente?.Substring(0, 60) : nmCliente)
            };

            if (!string.IsNullOrEmpty(cliente.Endereco))
            {
                destinatario.Endereco = new BaseEnderecoComum
                {
                    CEP = cliente.CEP.RemoveIlegalChars(),
                    CodigoMunicipio = GetCodigoMunicipio(cliente.Municipio, cliente.UF, t008),
                    Numero = cliente.Numero.RemoveIlegalChars(),
                    UF = cliente.UF,
                    Bairro = cliente.Bairro.RemoveIlegalChars(),
                    Complemento = cliente.Complemento.RemoveIlegalChars(),
                    Logradouro = cliente.Endereco.RemoveIlegalChars(),
                    NomeMunicipio = cliente.Municipio.RemoveIlegalChars(),
                    CodigoPais = "1058",
                    NomePais = "BRASIL"
                };
            }

            cte.Recebedor = destinatario;
        }
        /// <summary>
        /// Fills the service values. The amount to receive is the freight value and the total is
        /// the note total, both formatted with 2 decimals.
        /// </summary>
        private void PrestacaoServico(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            cte.ValoresServico = new BaseValoresPrestacao
            {
                ValorReceber = t008.NotasFiscais_Movimentos.ValorFrete.FormatValue(2),
                ValorTotal = t008.NotasFiscais_Movimentos.ValorTotalDaNota.FormatValue(2),
            };

            // The components list stays null when there are no rows, so the group is omitted
            // instead of being sent empty.
            var comps = t023.L038_CT_ServicoComposicao.ToList();

            if (comps.Any())
            {
                cte.ValoresServico.Componentes = new List<BaseComponente>();
                foreach (var comp in comps)
                {
                    // Each component keeps its description and a value formatted with 2 decimals.
                    cte.ValoresServico.Componentes.Add(new BaseComponente
                    {
                        Nome = comp.L038_Descricao,
                        Valor = comp.L038_Valor.FormatValue(2)
                    });
                }
            }
        }
        /// <summary>
        /// Fills the tax group. The ICMS group is chosen from the stored CST text, and the IBS/CBS
        /// group is added only when both its CST and its classification ids are present.
        /// </summary>
        private void Impostos(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            cte.Imposto = new ImpostoNormal
            {
                Icms = new IcmsNormal()
            };

            // The group is chosen by the first two characters of the stored CST text. A CST not
            // listed here leaves Icms with no group.
            switch (t023.T023_Servicos_CstIcms.Substring(0, 2))
            {
                // CST 00 sends the rate, value and base with 2 decimals. The rate needs
                // T023_Servicos_Aliq_Icms to be non-null.
                case "00":
                    cte.Imposto.Icms.Icms_00 = new Icms00
                    {
                        CST = t023.T023_Servicos_CstIcms.Substring(0, 2),
                        Aliquota = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                        Valor = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                        ValorBaseCalculo = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2)
                    };
                    break;
                // Like CST 00, plus the base reduction percentage, which must also be non-null.
                case "20":
                    cte.Imposto.Icms.Icms_20 = new Icms20
                    {
                        CST = t023.T023_Servicos_CstIcms.Substring(0, 2),
                        Aliquota = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                        Valor = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                        ValorBaseCalculo = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2),
                        PercentualReducao = t023.T023_Servicos_Aliq_ReducaoBc.Value.FormatValue(2)
                    };
                    break;
                // Three codes share the Icms45 group, which carries only the CST. For example "41"
                // is sent as CST 41 with no values.
                case "40":
                case "41":
                case "51":
                    cte.Imposto.Icms.Icms_45 = new Icms45
                    {
                        CST = t023.T023_Servicos_CstIcms.Substring(0, 2)
                    };
                    break;
                // The stored rate, ICMS value and base are placed in the ST fields of this group.
                case "60":
                    cte.Imposto.Icms.Icms_60 = new Icms60
                    {
                        CST = t023.T023_Servicos_CstIcms.Substring(0, 2),
                        AliquotaST = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                        ValorST = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                        ValorBaseCalculoST = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2)
                    };
                    break;
                case "90":

                    // CST 90 is split by the text after the code, once dashes and leading spaces
                    // are removed. For example "90 - Outros" goes to the other-UF group. If none
                    // of the prefixes match, no group is set.
                    if (t023.T023_Servicos_CstIcms.Substring(2).Replace("-", string.Empty).TrimStart().StartsWith("Outros"))
                    {
                        // preenche os campos do grupo "Outros"
                        cte.Imposto.Icms.Icms_OutraUF = new ICMSOutraUF
                        {
                            CST = t023.T023_Servicos_CstIcms.Substring(0, 2),
                            AliquotaICMS = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                            ValorICMS = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                            ValorBaseICMS = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2),
                            PercentualReducaoBC = t023.T023_Servicos_Aliq_ReducaoBc.Value.FormatValue(2)
                        };
                    }
                    else if (t023.T023_Servicos_CstIcms.Substring(2).Replace("-", string.Empty).TrimStart().StartsWith("ICMS"))
                    {
                        // Chosen when the text after the code starts with "ICMS". For example
                        // "90-ICMS devido" becomes "ICMS devido" after the dash is removed and
                        // leading spaces are trimmed.
                        cte.Imposto.Icms.Icms_90 = new Icms90
                        {
                            CST = t023.T023_Servicos_CstIcms.Substring(0, 2),
                            Aliquota = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                            Valor = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                            ValorBaseCalculo = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2),
                            PercentualReducao = t023.T023_Servicos_Aliq_ReducaoBc.Value.FormatValue(2)
                        };
                    }
                    else if (t023.T023_Servicos_CstIcms.Substring(2).Replace("-", string.Empty).TrimStart().StartsWith("Simples"))
                    {
                        // The Simples Nacional indicator is fixed at "1", and only the CST goes
                        // with it.
                        cte.Imposto.Icms.Icms_SimplesNacional = new SimplesNacional
                        {
                            CST = t023.T023_Servicos_CstIcms.Substring(0, 2),
                            IndSN = "1"
                        };
                    }

                    break;
            }

            // --- IBSCBS [OPCIONAL] ---
            if (!string.IsNullOrEmpty(t023.S017_ID) && !string.IsNullOrEmpty(t023.S018_ID))
            {
                // The base and the CBS and IBS values use 2 decimals and the rates use 4. The
                // municipal IBS is sent as a zero rate and a zero value. The group-level Valor
                // takes the IBS value, the same figure as IBS_Uf.Valor.
                cte.Imposto.IBSCBS = new ImpostoIBSCBS
                {
                    CST = t023.S017_ID, // CST-IBS(COFIN
                    ClasseTributaria = t023.S018_ID, // cClassTrib
                    IBSCBS = new gIBSCBS
                    {
                        BaseCalculo = t023.T023_BC_CBS.FormatValue(2), // Valor da BC de CBS e de IBS
                        Valor = t023.T023_VL_IBS.FormatValue(2), // Valor do IBS
                        CBS = new gCBS
                        {
                            Aliquota = t023.T023_AL_CBS.FormatValue(4), // Alíquota da CBS
                            Valor = t023.T023_VL_CBS.FormatValue(2)   // Valor da CBS
                        },
                        IBS_Uf = new gIBSEstadual
                        {
                            Aliquota = t023.T023_AL_IBS.FormatValue(4), // Alíquota do IBS
                            Valor = t023.T023_VL_IBS.FormatValue(2)   // Valor do IBS
                        },
                        IBS_Mun = new gIBSMunicipal
                        {
                            Aliquota = 0.0000m.FormatValue(4),        // Alíquota do IBS municipal
                            Valor = 0.00m.FormatValue(2)             // Valor do IBS municipal
                        }

                    }
                };
            }
        }
        /// <summary>
        /// Fills the normal-cargo section: cargo info and quantities, directly referenced
        /// documents, previous-document issuers, the modal group and the substitution data.
        /// </summary>
        private void DocumentosRelacionados(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            // Created unconditionally. Each subgroup below is set only when its source has data.
            cte.InformacoesCargaNormal = new InformacoesCargaNormal();

            //INFADIC de carga
            var volumes = t023.T047_CT_QtdeCargas.Where(a => a.T023_CTe.IDNF == t008.T008_IDNF).ToList();

            // Cargo info is built only when the detail has quantity rows belonging to this
            // request. Produto and OutrasCaracteristicas both take the predominant product, and
            // ValorCarga and ValorCargaAverbada both take the cargo value, which must be non-null.
            if (volumes.Any())
            {
                //É necessário quando for informar o modal, pois desta forma é validado as unidades de medida.
                cte.InformacoesCargaNormal.InfCargas = new InformacoesCargaNormal_Carga
                {
                    Produto = t023.T023_Normal_ProdutoPredominante,
                    ValorCarga = t023.T023_Normal_ValorCarga.Value.FormatValue(2),

                    OutrasCaracteristicas = t023.T023_Normal_ProdutoPredominante,
                    ValorCargaAverbada = t023.T023_Normal_ValorCarga.Value.FormatValue(2),
                    Quantidades = new List<InformacoesCargaNormal_Carga_Quantidade>()
                };

                //Quantidades;
                foreach (var volume in volumes)
                {
                    // The unit code is the first two characters of the stored unit text, and the
                    // quantity has 4 decimals.
                    cte.InformacoesCargaNormal.InfCargas.Quantidades.Add((new InformacoesCargaNormal_Carga_Quantidade
                    {
                        CodigoUnidade = volume.T047_UnidadeMedida.Substring(0, 2),
                        TipoMedida = volume.T047_TipoUnidadeMedida,
                        QuantidadeCarga = volume.T047_Qtde.FormatValue(4)
                    }));
                }
            }


            //INF NOTAS REFERENCIADAS
            var notasReferenciadas = t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada.ToList();
            // References without T048_ID are documents given directly. References with it belong
            // to a previous-document header and are handled in the block further down.
            var notasExterna = notasReferenciadas.Where(e => e.T048_ID is null).ToList();
            if (notasExterna.Any())
            {
                cte.InformacoesCargaNormal.InfDocumentos = new InformacoesCargaNormal_InfDocumentos();

                // Each list is created only when at least one item of its type exists, so the Add
                // calls in the loop below always find their list. Any type other than "NF-e" and
                // "Outros" falls into the NF branch, which needs an "NF" item to have created its
                // list.
                if (notasExterna.Any(a => a.T015_TipoDoc == "NF-e"))
                    cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFes = new List<InformacesFiscaisNFe>();

                if (notasExterna.Any(a => a.T015_TipoDoc == "NF"))
                    cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFs = new List<InformacesFiscaisNF>();

                if (notasExterna.Any(a => a.T015_TipoDoc == "Outros"))
                    cte.InformacoesCargaNormal.InfDocumentos.InformacoesDemaisDocumentos = new List<InformacesDemaisDocumentos>();

                foreach (var item in notasExterna)
                {
                    // Only top-level units (those with no parent) are passed on. Transport units
                    // pull their child cargo units themselves.
                    var lstUnidades = item.T049_CT_Unidades.Where(a => a.T049_ID_Pai == null).ToList();

                    // An NF-e reference needs its expected date set. PIN is null when empty, and
                    // the key is copied as stored.
                    if (item.T015_TipoDoc == "NF-e")
                    {
                        cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFes.Add(new InformacesFiscaisNFe
                        {
                            DataPrevista = item.T015_DataPrevista.Value.ToString("yyyy-MM-dd"),
                            PIN = string.IsNullOrEmpty(item.T015_PinSuframa) ? null : item.T015_PinSuframa,
                            ChaveAcesso = item.T015_ChaveAcesso,
                            InformacesFiscaisNF_UnidCarga = GetUnidadeCarga(lstUnidades),
                            InformacesFiscaisNF_UnidTransp = GetUnidadeTransporte(lstUnidades)
                        });

                    }
                    else if (item.T015_TipoDoc == "Outros")
                    {
                        // Other documents send the issue date, number, model as the document type
                        // and the value. The expected date and the value must be non-null.
                        cte.InformacoesCargaNormal.InfDocumentos.InformacoesDemaisDocumentos.Add(new InformacesDemaisDocumentos
                        {
                            DataPrevista = item.T015_DataPrevista.Value.ToString("yyyy-MM-dd"),

                            DataEmissao = item.T015_DataDeEmissao.ToString("yyyy-MM-dd"),
                            Numero = item.T015_Numero.ToString(),
                            TipoDocumento = item.T015_Modelo,
                            ValorDocumento = item.T015_Valor.Value.FormatValue(2),
                            InformacesFiscaisNF_UnidCarga = GetUnidadeCarga(lstUnidades),
                            InformacesFiscaisNF_UnidTransp = GetUnidadeTransporte(lstUnidades)
                        });
                    }
                    else
                    {
                        // This branch sends empty strings for every NF field except the expected
                        // date, the PIN and the units.
                        cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFs.Add(new InformacesFiscaisNF
                        {
                            DataPrevista = item.T015_DataPrevista.Value.ToString("yyyy-MM-dd"),
                            PIN = string.IsNullOrEmpty(item.T015_PinSuframa) ? null : item.T015_PinSuframa,
                            CFOP = "", DataEmissao = "", Modelo = "", Numero = "", NumeroPedido = "", NumeroRomaneio = "",
                            PesoTotalEmKG = "", Serie = "", ValorBaseCalculoIcms = "", ValorBaseCalculoIcmsST = "", ValorIcmsST = "", ValorTotal = "", ValorTotalIcms = "", ValorTotalProdutos = "",
                            InformacesFiscaisNF_UnidCarga = GetUnidadeCarga(lstUnidades),
                            InformacesFiscaisNF_UnidTransp = GetUnidadeTransporte(lstUnidades)
                        });
                    }
                }
            }

            //INF NOTAS REFERENCIADAS - TAXA VALOR ZERO
            var notasInterna = notasReferenciadas.Where(e => e.T048_ID.HasValue).ToList();
            if (notasInterna.Any())
            {
                // Collects one issuer entry per previous-document header. The list is assigned to
                // EmissoresAnterior after the loop.
                var listDoc = new List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior>();

                cte.InformacoesCargaNormal.InfDocumentosAnterior = new InformacoesCargaNormal_InfDocumentosAnteriores();

                // References are grouped by their previous-document header, so each issuer appears
                // once. The loop then walks every reference of that header, not only the ones on
                // this note.
                var cteAnterioresGrupo = notasInterna.GroupBy(a => a.T048_CT_DocumentosAnterior).Select(a => a.Key);

                if (cteAnterioresGrupo.Any())
                {
                    foreach (var cteAnterior in cteAnterioresGrupo)
                    {

                        // InfoDocumentos ends up with at most two entries, one holding all paper
                        // references and one holding all electronic ones.
                        var InfoDocumentos = new List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior>();

                        var IdDocsAnteriorPapel = new List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel>();
                        var IdDocsAnteriorEletronico = new List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico>();

                        foreach (var notaReferenciada in cteAnterior.T015_NFSaida_NFReferenciada)
                        {
                            // A reference with an access key is sent as electronic. Without a key
                            // it is sent as paper, with the first two characters of its type.
                            if (!string.IsNullOrEmpty(notaReferenciada.T015_ChaveAcesso))
                            {
                                IdDocsAnteriorEletronico.Add(new InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico
                                {
                                    Chave = notaReferenciada.T015_ChaveAcesso,
                                });
                            }
                            else
                            {
                                IdDocsAnteriorPapel.Add(new InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel
                                {
                                    DataEmissao = notaReferenciada.T015_DataDeEmissao.ToString("yyyy-MM-dd"),
                                    Numero = notaReferenciada.T015_Numero.ToString(),
                                    Serie = notaReferenciada.T015_Serie,
                                    SubSerie = notaReferenciada.T015_SubSerie,
                                    Tipo = notaReferenciada.T015_TipoDoc.Substring(0, 2) //Documento
                                });
                            }
                        }

                        // Paper entries are added before electronic ones, so the paper group comes
                        // first when both exist.
                        if (IdDocsAnteriorPapel.Any())
                        { 
                            InfoDocumentos.Add(new InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior
                            {
                                IdDocsAnteriorPapel = IdDocsAnteriorPapel
                            });

                        }

                        if (IdDocsAnteriorEletronico.Any())
                        {
                            InfoDocumentos.Add(new InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior
                            {
                                IdDocsAnteriorEletronico = IdDocsAnteriorEletronico
                            });
                        }

                        //Cabeçalho...
                        listDoc.Add(new InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior
                        {
                            CNPJ = cteAnterior.T048_CpfCnpj.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CNPJ ? cteAnterior.T048_CpfCnpj.RemoveIlegalChars() : null,
                            CPF = cteAnterior.T048_CpfCnpj.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CPF ? cteAnterior.T048_CpfCnpj.RemoveIlegalChars() : null,
                            IE = cteAnterior.T048_IE,
                            Nome = cteAnterior.T048_NomeRazaoSocial,
                            UF = cteAnterior.T048_UF,
                            InfoDocumentos = InfoDocumentos

                        });
                    }
                }

                cte.InformacoesCargaNormal.InfDocumentosAnterior.EmissoresAnterior = listDoc;

            }
            //Modal....
            var modal = t023.T022_CT_Modal;
            // The modal group is built only when the CT-e detail has a modal row.
            if (modal != null)
            {
                // The modal version is the layout constant, "4.00".
                cte.InformacoesCargaNormal.InformacoesModal = new InformacoesCargaNormal_Modal
                {
                    Versao = ICte_v400.CONST_Versao
                };


                // Only road (1) fills real data. The other modals send groups whose fields are all
                // empty strings, and an unknown modal id throws.
                switch (modal.T022_IDModal)
                {
                    // Air: every field, including those of the nested cargo, dangerous-goods and
                    // tariff groups, is an empty string.
                    case 2: //Aero
                        cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalAereoNormal
                        {
                            DataPrevista = "",
                            NumeroMinuta = "",
                            NumeroOCA = "",
                            Carga = new NaturezaCarga
                            {
                                Dimensao = "",
                                Manuseio = ""
                            },
                            Perigoso = new InformacoesPerigoso
                            {
                                NumeroONU = "",
                                QuantidadeTotal = "",
                                InformacoesArtigosPeriogo = new InformacoesArtigosPeriogo
                                {
                                    QuantidadeTotal = "",
                                    UnidadeMedida = ""
                                }
                            },
                            Tarifa = new InformacoesTarifa
                            {
                                Classe = "",
                                Codigo = "",
                                Valor = ""
                            }
                        };

                        break;
                    // Waterway: one barge, and one container holding one NF entry, one NF-e entry
                    // and one seal, all with empty strings.
                    case 3: //Aquaviário
                        cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalAquaviarioNormal
                        {
                            Direcao = "",
                            IrinNavio = "",
                            Navio = "",
                            NumeroViagem = "",
                            ValorAdicionaAFRMM = "",
                            ValorBaseAFRMM = "",

                            Balsas = new List<InformacoesBalsa>()
                            {
                                new InformacoesBalsa
                                {
                                    Identificador = ""
                                }
                            },
                            Containeres = new List<Container>()
                            {
                                new Container
                                {
                                    Identificador = "",
                                    Documentos = new InformacoesDocumentos
                                    {
                                        InformacoesNF = new List<InformacoesNF>()
                                        {
                                            new InformacoesNF
                                            {
                                                Numero = "",
                                                Serie = "",
                                                UnidadeRateio = ""
                                            }
                                        },
                                        InformacoesNFe = new List<InformacoesNFe>()
                                        {
                                            new InformacoesNFe
                                            {
                                                Chave = "",
                                                UnidadeRateio = ""
                                            }
                                        }
                                    },
                                    Lacres = new List<BaseLacre>()
                                    {
                                        new BaseLacre
                                        {
                                            Numero = ""
                                        }
                                    }
                                }
                            }
                        };
                        break;
                    // Pipeline: empty start and end dates and an empty tariff.
                    case 5: //Dutoviario
                        cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalDutoviarioNormal
                        {
                            DataFim = "",
                            DataInicio = "",
                            ValorTarifa = ""
                        };
                        break;
                    // Rail: one railway entity whose identification and address are all empty
                    // strings.
                    case 4: //Ferroviário
                        cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalFerroviarioNormal
                        {
                            Fluxo = "",
                            TipoTrafego = "",
                            TrafegoMutuo = new InformacoesTrafegoMutuo
                            {
                                ChaveAcesso = "",
                                FerroviaEmitente = "",
                                ResponsavelFaturamento = "",
                                ValorFrete = "",

                                Ferrovias = new List<EntidadeFerroviaria>()
                                {
                                    new EntidadeFerroviaria
                                    {
                                        CNPJ = "",
                                        CodigoInterno =  "",
                                        IE =  "",
                                        Nome =  "",
                                        Endereco =  new EnderecoFerroviaria
                                        {
                                            Bairro = "",
                                            CEP = "",
                                            CodigoMunicipio = "",
                                            Complemento =  "",
                                            Logradouro = "",
                                            NomeMunicipio = "",
                                            Numero = "",
                                            UF ="",
                                        },

                                    }
                                }
                            }
                        };

                        break;
                    // Multimodal: empty indicator, certificate number and insurance data.
                    case 6: //Multimodal
                        cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalMultimodalNormal
                        {
                            IndicadorNegociavel = "",
                            NumeroCertificadoOperador = "",
                            Seguro = new SeguroMultimodal
                            {
                                NumeroApolice = "",
                                NumeroAverbacao = "",
                                InformacoesSeguro = new InformacoesSeguro
                                {
                                    CNPJ = "",
                                    NomeSeguradora = ""
                                }
                            }

                        };
                        break;
                    case 1: //Rodoviário
                        // Each additional-info row of the modal becomes one collect order. Its
                        // issue date must be non-null, the CNPJ is cleaned directly, and IE and
                        // phone go through the null-conditional call.
                        var lstCollectOrder = new List<OrdemColeta>();
                        foreach (var ins in modal.T043_CT_Modal_InfAdicionais)
                        {
                            lstCollectOrder.Add(new OrdemColeta
                            {
                                DataEmissao = ins.T043_Rodoviario_DataEmissao.Value.ToString("yyyy-MM-dd"),
                                Numero = ins.T043_Rodoviario_Numero,
                                Serie = ins.T043_Rodoviario_Serie,
                                Emissor = new EntidadeRodoviario
                                {
                                    CNPJ = ins.T043_Rodoviario_CNPJ.RemoveIlegalChars(),
                                    CodigoInterno = ins.T043_Rodoviario_CodigoInterno,
                                    IE = ins.T043_Rodoviario_IE?.RemoveIlegalChars(),
                                    Telefone = ins.T043_Rodoviario_Telefone?.RemoveIlegalChars(),
                                    UF = ins.T043_Rodoviario_UF,
                                }
                            });
                        }

                        // The road group sends the registration from the modal row and the collect
                        // orders built above, even when that list is empty.
                        cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalRodoviarioNormal
                        {
                            Registro = modal.T022_Rodoviario_Rntc,
                            OrdensColeta = lstCollectOrder,
                        };
                        break;
                    default:
                        throw new Exception($"Informações do modal não encontradas para a requisição n°: {t008.T008_IDNF}");
                }

            }

            #region [ CTE SUBDTITUTOS ]

            // Purpose 2 sends the key as the annulment key and purpose 3 as the substituted key.
            // Otherwise the payer substitution type 1 or 2 sends it as the payer's NF-e key.
            if (t008.NotasFiscais_Movimentos.Finalidade == 2)
            {
                // Purpose 2 sends T023_Outros_ChaveAcesso as the annulment key.
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new InformacoesCargaNormal_CTeSubstituto
                {
                    ChaveAcessoAnulacao = t023.T023_Outros_ChaveAcesso
                };
            }
            else if (t008.NotasFiscais_Movimentos.Finalidade == 3)
            {
                // Purpose 3 sends the same stored key as the substituted CT-e key.
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new InformacoesCargaNormal_CTeSubstituto
                {
                    ChaveAcesso = t023.T023_Outros_ChaveAcesso
                };
            }
            else if (t023.T023_Substituicao_Tomador_IDTipo == 1)
            {
                // Payer substitution types 1 and 2 build identical groups, each citing the stored
                // key as the payer's NF-e key. Any other combination leaves the substitute group
                // null.
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new InformacoesCargaNormal_CTeSubstituto
                {
                    InformacoesContribuinte = new BaseTomadorICMS
                    {
                        ChaveAcessoNFeEmitidaTomador = t023.T023_Outros_ChaveAcesso,
                    }
                };
            }
            else if (t023.T023_Substituicao_Tomador_IDTipo == 2)
            {
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new InformacoesCargaNormal_CTeSubstituto
                {
                    InformacoesContribuinte = new BaseTomadorICMS
                    {
                        ChaveAcessoNFeEmitidaTomador = t023.T023_Outros_ChaveAcesso,
                    }
                };
            }

            #endregion
        }
        /// <summary>
        /// Builds the 44-digit access key and the Id attribute. The parts are "CTe", cUF (2), yyMM
        /// of the issue date (4), emitter CNPJ (14), model (2), series (3), number (9), emission
        /// type (1), CodigoCT and a check digit. Example: with series "1" and number 123, the
        /// series becomes "001" and the number "000000123".
        /// </summary>
        private void FinalizacaoDF(CTeNormal cte, T008_Nfe_Solicitacoes t008)
        {
            //CAMPO.ID
            var cId = new StringBuilder();

            //FINALIZACAO

            var dtAut = DateTime.Parse(cte.Identificacao.DataEmissao);
            // The key is assembled with the "CTe" prefix first, and the later steps strip those
            // three characters for the check digit and for the stored key.
            cId.Append("CTe");
            cId.Append(cte.Identificacao.CodigoUF);
            // yyMM comes from DataEmissao parsed back with DateTime.Parse, zone suffix included.
            cId.Append(dtAut.ToString("yyMM"));
            // The CNPJ here was already cleaned by Emitente, so this part holds digits only.
            cId.Append(cte.Emitente.CNPJ);
            cId.Append(cte.Identificacao.Modelo);
            cId.Append(int.Parse(cte.Identificacao.Serie).ToString("000"));
            cId.Append(int.Parse(cte.Identificacao.Numero).ToString("000000000"));
            // "1" or "7", as set at the end of Identificacao. This is why Identificacao must run
            // before this method.
            cId.Append(cte.Identificacao.TipoEmissao);
            cId.Append(cte.Identificacao.CodigoCT);

            // The check digit is computed over the key without the "CTe" prefix, and it is then
            // appended as the last character of the key.
            cte.Identificacao.DigitoVerificador = base.CalculatingDv(cId.ToString().Substring(3));
            cId.Append(cte.Identificacao.DigitoVerificador);

            // The request keeps the bare key (with "CTe" stripped off), while cte.Id keeps the
            // prefixed form. MakeXml_Evento and QrCode both depend on this layout.
            t008.T008_ChaveAcesso = cId.ToString().Substring(3);
            cte.Id = cId.ToString();
            // Sets the layout version attribute to the class constant "4.00".
            cte.versao = ICte_v400.CONST_Versao;

            // The technical-responsible data is fixed, and its CNPJ is reduced to digits in the
            // same way as the authorization entry.
            cte.InformacoesResponsavelTecnico = new BaseInformacoesResponsavelTecnico
            {
                CNPJ = "11.222.333/0001-81".ToOnlyNumbers(),
                email = "suporte@fornecedor.example",
                fone = "0000000000",
                xContato = "Responsavel Tecnico",
            };
        }
        /// <summary>
        /// Returns null instead of an empty list so that the element is omitted when there are no
        /// transport units.
        /// </summary>
        private List<BaseUnidadeTransporte> GetUnidadeTransporte(List<T049_CT_Unidades> unid)
        {
            var uTransporte = new List<BaseUnidadeTransporte>();

            // Filters on the literal unit kind "Transporte". Cargo units in the same list are left
            // for GetUnidadeCarga.
            var unidades = unid.Where(w => w.T049_TipoUnidade == "Transporte").ToList();
            if (unidades.Any())
            {
                foreach (var un in unidades)
                {
                    // Child cargo units come from the parent collection with IsOrigemTransp set,
                    // so their seals are read from the transport-side collection. The unit's own
                    // seals are limited to those with no transport link. The type is the first
                    // character of T049_Tipo, and the quantity has 2 decimals.
                    uTransporte.Add(new BaseUnidadeTransporte
                    {
                        InformacaoUnidadeDeCarga = GetUnidadeCarga(un.T049_CT_Unidades_Colecao_Pai.ToList(), true),
                        LacresUnidadeTransporte = GetLacres(un.T050_CT_Lacres.Where(a => a.T049_ID_Transp == null).ToList()),
                        QuantidadeRateada = un.T049_Qtde.FormatValue(2),
                        IdentificacaoUnidadeTransporte = un.T049_Identificacao,
                        TipoUnidadeTransporte = un.T049_Tipo.Substring(0, 1) //1 - Rodoviário tração, 2 - Rodoviário reboque, 3 - Navio, 4 - Balsa, 5 - Aeronave, 6 - Vagão, 7 - Outros
                    });

                }

                // Reached only when at least one transport unit matched, so the list is never
                // empty here.
                return uTransporte;
            }

            return null;
        }
        /// <summary>
        /// Returns null when there are no cargo units. When IsOrigemTransp is set, the seals come
        /// from the transport-side collection.
        /// </summary>
        private List<BaseUnidadeCarga> GetUnidadeCarga(List<T049_CT_Unidades> unid, bool IsOrigemTransp = false)
        {
            var uCarga = new List<BaseUnidadeCarga>();

            // Filters on the literal unit kind "Carga".
            var unidades = unid.Where(w => w.T049_TipoUnidade == "Carga").ToList();
            if (unidades.Any())
            {
                foreach (var un in unidades)
                {
                    var lstLacre = IsOrigemTransp ? un.T050_CT_Lacres_Transp : un.T050_CT_Lacres;
                    // The type is the first character of the stored type text and the quantity has
                    // 2 decimals. GetLacres returns null when the unit has no seals.
                    var unidad = new BaseUnidadeCarga
                    {
                        TipoUnidadeCarga = un.T049_Tipo.Substring(0, 1), //01 - Container, 02 - ULD, 03 - Pallet,04 - Outros
                        QuantidadeRateada = un.T049_Qtde.FormatValue(2),
                        LacresUnidadeCarga = GetLacres(lstLacre.ToList()),
                        IdentificacaoUnidadeCarga = un.T049_Identificacao
                    };
                    uCarga.Add(unidad);
                }

                // Reached only when at least one cargo unit matched.
                return uCarga;
            }

            return null;
        }
        /// <summary>
        /// Returns null for an empty list so that no empty seal group is written.
        /// </summary>
        private List<BaseLacre> GetLacres(List<T050_CT_Lacres> lc)
        {
            var lacres = new List<BaseLacre>();

            if (lc.Any())
            {
                foreach (var l in lc)
                {
                    lacres.Add(new BaseLacre
                    {
                        Numero = l.T050_Lacre
                    });
                }

                // Holds one BaseLacre per input row, in input order.
                return lacres;
            }

            return null;
        }
        /// <summary>
        /// Looks the municipality up by exact name and UF and throws when it is not found. The same
        /// message is used for every party, not just the emitter.
        /// </summary>
        private string GetCodigoMunicipio(string cidade, string uf, T008_Nfe_Solicitacoes t008)
        {
            // The match is exact on name and UF, so "Sao Paulo" and "São Paulo" count as different
            // names.
            var municipios = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == cidade && m.C002_UF == uf);
            if (municipios is null)
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {t008.T008_IDNF}");

            // Returns the code column as stored. Identificacao also takes its first two characters
            // as the UF code.
            return municipios.C002_GeoCodigo;
        }
        /// <summary>
        /// Builds the QR URL from the base consultation URL, a "?" and the query from
        /// GetUrlQrCode_CTe. It needs parameters.CTe_Fiscal.CTe to be set with its Id and
        /// TipoEmissao.
        /// </summary>
        private string QrCode(ParametersMakeXml parameters, string UrlConsulta)
        {
            // Drops the "CTe" prefix to get the bare 44-digit key. Any emission type other than
            // "1" is passed as contingency.
            string chave = parameters.CTe_Fiscal.CTe.Dados.Id.Substring(3);
            // The environment is the global setting as text, the same value written into the
            // document's Ambiente field.
            string ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString();


            return UrlConsulta + "?" + Utils.QRCode.GetUrlQrCode_CTe(chave, ambiente, (parameters.CTe_Fiscal.CTe.Dados.Identificacao.TipoEmissao != "1"), this.Certificado);
        }
        #endregion
    }
}

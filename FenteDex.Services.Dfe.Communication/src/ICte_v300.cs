  /*
   * Builds the XML text for each CT-e operation that ICte_v300 supports. MakeXml switches on
   * TipoEvento and sends the request to one private builder: issuing, receipt lookup, number
   * voiding, events (cancellation included), service status or document status. Most builders fill
   * a schema-bound object and serialize it with XmlHandler.DoSerializer. Issuing is the long path:
   * MakeXml_Envia reloads the company and movement rows from DbContext, runs a fixed chain of
   * group builders that each fill one part of a CTeNormal, and ends with FinalizacaoDF, which
   * computes the access key. It then serializes the document, signs it, inserts the QR code
   * supplement and signs again. DbContext is the state that every lookup shares, and some builders
   * write results back into the parameters object or the T008 row.
   */
  using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using FenteDex.Framework.DFe;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe.CT;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Infra.Commons;
using FenteDex.Services.Dfe.Communication.Utils;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// CT-E v3.00
    /// </summary>
    public class ICte_v300 : ServiceController, IDocumento
    {
        /// <summary>
        /// Used as the version for the CT-e root, for inutilização, for the receipt lookup, for the
        /// modal block and for most event details. The status and situation lookups take
        /// parameters.ServiceData.Versao instead, and the event root takes
        /// parameters.Evento.Versao.
        /// </summary>
        private const string CONST_Versao = "3.00";

        /// <summary>
        /// Every query, Reload and municipality lookup in this class goes through this context, so
        /// it must be the context that tracks the T008 and related entities passed in through
        /// ParametersMakeXml.
        /// </summary>
        public FenteDex.Framework.Model.ContextModel DbContext { get; set; }
        /// <summary>
        /// Fixed to CT-e. It selects the namespace when serializing, the XName for the QR
        /// supplement elements, and the model text used in the destinatário, remetente, expedidor
        /// and recebedor error messages.
        /// </summary>
        public Documento Doc => Documento.CTe;

        /// <summary>
        /// Only stores the context. No query runs until one of the MakeXml paths is called.
        /// </summary>
        public ICte_v300(ContextModel dbContext) => DbContext = dbContext;

        /// <summary>
        /// Cancelamento and Eventos share one builder, which decides the concrete event from
        /// T008_Tipo and the stored event row. Any TipoEvento without a case, such as a value this
        /// switch doesn't list, throws NotImplementedException with no XML produced.
        /// </summary>
        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {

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
        /// Throws NotImplementedException for every TipoEvento and every parameters value, so no
        /// caller gets XML back from this member.
        /// </summary>
        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            throw new NotImplementedException("Tipo de Evento não implementado...");
        }

        /// <summary>
        /// Builds the document-situation request. The version comes from ServiceData, the
        /// environment code is the configured Config_Dfe_Ambiente as text, the service literal is
        /// CONSULTAR and the key is the one already stored in CTe_Fiscal.ChaveAcesso.
        /// </summary>
        private string MakeXml_ConsultaSituacaoDfe(ParametersMakeXml parameters)
        {
            return XmlHandler.DoSerializer(new consSitCTe()
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = @"CONSULTAR",
                ChaveAcesso = parameters.CTe_Fiscal.ChaveAcesso
            }, NamespacesDFe.SchemasDFeCte);
        }

        /// <summary>
        /// Builds the service-status request. Unlike the situation lookup it carries no access key,
        /// only the version, the environment and the STATUS literal.
        /// </summary>
        private string MakeXml_ConsultaStatusSefaz(ParametersMakeXml parameters)
        {
            return XmlHandler.DoSerializer(new consStatServCTe()
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = @"STATUS"
            }, NamespacesDFe.SchemasDFeCte);
        }

        /// <summary>
        /// Envia arquivo XML para envio de nota fiscal
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            // Holds the final signed XML. It is only assigned from the second Sign call just
            // before the return, so an exception in any earlier step leaves the method without a
            // result.
            var cEnvio = "";

            CTeNormal cte = new();

            // First throws InvalidOperationException when the Empresa table is empty, so at least
            // one company row is a precondition. The Reload that follows replaces values the
            // context may already have tracked with the current database row, and the movement row
            // is reloaded next for the same reason.
            Empresa emp = DbContext.Empresa.First();
            if (emp is not null)
            {
                // Para evitar de trazer o dado do cache do próprio dbContext
                DbContext.Entry(emp).Reload();
            }

            // FORÇANDO TRAZER AS INFORMAÇÕES JÁ ATUALIZADA
            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();

            // The emitter municipality is matched on exact name and UF against the reloaded
            // company. Its GeoCodigo later gives Identificacao its CodigoUF (first two characters)
            // and the emitter address its municipality code, and its UF selects the time zone
            // suffix.
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == emp.Cidade && m.C002_UF == emp.UF);
            if (municipio == null) throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");

            // T023 holds all CT-e-specific data (parties, modal, taxes, cargo). Every group
            // builder below dereferences it, so a missing row is rejected here with the request
            // number in the message.
            var t023 = parameters.T008.NotasFiscais_Movimentos.T023_CTe;
            if (t023 is null) throw new Exception($"Informações do CTe não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");

            // The XML authorization list has a single entry, whose CNPJ is a fixed literal reduced
            // to digits by ToOnlyNumbers.
            cte.AutorizacaoXML = new List<BaseAutorizacaoXML>() { new() { CNPJ = "11.222.333/0001-81".ToOnlyNumbers() } };

            /// GRUPOS DAS INFORMAÇÕES
            Identificacao(cte, parameters.T008, t023, municipio, emp);
            Emitente(cte, emp, municipio);
            Destinatario(cte, parameters.T008);
            Remetente(cte, parameters.T008, t023);
            Expedidor(cte, parameters.T008, t023);
            Recebedor(cte, parameters.T008, t023);
            PrestacaoServico(cte, parameters.T008, t023);
            Impostos(cte, parameters.T008, t023);
            DocumentosRelacionados(cte, parameters.T008, t023);
            Complemento(cte, parameters.T008, t023);
            // FinalizacaoDF has to stay last. It reads Identificacao (DataEmissao, CodigoUF,
            // Modelo, Serie, Numero, TipoEmissao, CodigoCT) and Emitente.CNPJ to build the access
            // key, and it writes that key back to T008_ChaveAcesso. The builders before it each
            // fill a separate part of cte.
            FinalizacaoDF(cte, parameters.T008);

            // Contente referente a nota propriamente dita
            parameters.CTe_Fiscal.CTe = new() { Dados = cte };

            // The object tree is assigned to parameters.CTe_Fiscal.CTe just before this line. That
            // assignment is needed because QrCode reads Dados.Id and Identificacao.TipoEmissao
            // from there, not from the local cte.
            string infCTE = XmlHandler.DoSerializer(parameters.CTe_Fiscal.CTe, NamespacesDFe.GetNamespace(Doc));

            // The first signature is applied with the infCte element as the reference and CTe as
            // the root. Certificado and IsCertificateBD come from the class's inherited members.
            var signedCTE = Framework.DFe.XmlTools.Sign(infCTE, Certificado, "infCte", "CTe", IsCertificateBD);

            XmlHandler.UnSerializer(signedCTE, typeof(CTeRootNormal));

            //  Informações referentes ao QR Code
            var cteProc = XElement.Parse(signedCTE);

            // The QR URL depends on the Id that FinalizacaoDF set, so this call only gives a valid
            // key after the group builders have run.
            string qrCode = QrCode(parameters, parameters.CTe_Fiscal.QrdCode_Url); 

            // The infCTeSupl element is inserted directly after the root's first child element, so
            // afterwards it is the element at index 1. That is why the next statement adds the QR
            // code to ElementAt(1).
            cteProc.Elements().ElementAt(0).AddAfterSelf(
                 new XElement(Framework.DFe.ExtensionsUsage.GetXName("infCTeSupl", Doc)));
            // The QR URL goes in as CDATA, so characters such as & and ? are written literally
            // instead of being escaped as XML entities.
            cteProc.Elements().ElementAt(1).Add(
                 new XElement(Framework.DFe.ExtensionsUsage.GetXName("qrCodCTe", Doc), new XCData(qrCode)));


            // Strips any explicit xmlns attribute from qrCodCTe elements in the CT-e namespace, so
            // the element carries no namespace declaration of its own.
            cteProc.Descendants(NamespacesDFe.GetNamespaceX(Doc) + "qrCodCTe").Attributes("xmlns").Remove();

            // Contente antes do envio para Sefaz.
            var signCteDoc = new System.Xml.XmlDocument();
            // Loading with PreserveWhitespace false means that whitespace-only nodes from the
            // indented XElement.ToString output are not kept in the XmlDocument, and OuterXml is
            // reparsed without them.
            signCteDoc.PreserveWhitespace = false;
            signCteDoc.LoadXml(cteProc.ToString());
            var eConsult = XElement.Parse(signCteDoc.OuterXml);
            // Drops the root's last child node before the document is signed a second time with
            // the same element names.
            eConsult.LastNode.Remove();

            // The string returned to the caller is this second signed output, not infCTE or
            // signedCTE.
            var docSigned = Framework.DFe.XmlTools.Sign(eConsult.ToString(), Certificado, "infCte", "CTe", IsCertificateBD);
            cEnvio = docSigned;

            return cEnvio;
        }

        /// <summary>
        ///  Mônta o xml que consulta o registro enviado anteriormente.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            // The receipt number comes from the lot receipt stored on the earlier send
            // (Envio.Objeto_Xml.ReciboLote), so this request only makes sense after a send that
            // returned a receipt.
            return XmlHandler.DoSerializer(new consReciCTe
            {
                Versao = CONST_Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Recibo = parameters.CTe_Fiscal.Envio.Objeto_Xml.ReciboLote.Numero,
            }, NamespacesDFe.SchemasDFeCte);
        }

        /// <summary>
        /// Responsável por montar o xml de inutilização de notas fiscais
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private string MakeXml_Inutilizacao(ParametersMakeXml parameters)
        {

            // Builds the request that voids numbers. The start and end of the range are the same
            // invoice number, so each request voids exactly one number.
            inutCTe_Root inut = new();
            StringBuilder cID = new StringBuilder();

            inut.versao = CONST_Versao;
            // The year is the two-digit year of T008_DataHora, the UF is the company state's
            // C005_ID, and the justification is taken from the cancellation justification field of
            // the movement after RemoveIlegalChars.
            inut.Dados = new inutCTe()
            {
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = @"INUTILIZAR",
                UF = GetUfEmpresa.C005_ID.ToString(),
                Ano = parameters.T008.T008_DataHora.ToString("yy"),
                CNPJ = GetEmpresa.CNPJ.RemoveIlegalChars(),
                Modelo = parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                Serie = parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                CTInicial = parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                CTFinal = parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                Justificativa = (parameters.T008.NotasFiscais_Movimentos.JustificativaDeCancelamento).RemoveIlegalChars()
            };

            // The Id repeats the data fields in a fixed order: ID, UF id, two-digit year, CNPJ
            // digits, model, series padded to 3, and the number padded to 9 twice (start and end).
            // For example, series 7 and number 4521 contribute 007 followed by 000004521000004521.
            cID.Append("ID");
            cID.Append(GetUfEmpresa.C005_ID.ToString());
            cID.Append(parameters.T008.T008_DataHora.ToString("yy"));
            cID.Append(GetEmpresa.CNPJ.RemoveIlegalChars());
            cID.Append(parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo);
            // int.Parse throws FormatException when Serie is not numeric. The 000 format pads to
            // at least three digits and doesn't cut a longer series.
            cID.Append(int.Parse(inut.Dados.Serie).ToString("000"));
            cID.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));
            cID.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));
            inut.Dados.Id = cID.ToString();

            return XmlHandler.DoSerializer(inut, NamespacesDFe.SchemasDFeCte);
        }

        /// <summary>
        /// Responsável por montar o xml do zml de eventos da nfe
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {

            // prepara
            eventoCTe content = new();
            // Takes the two characters at offset 20 of the stored access key, which are used only
            // to pick the time adjustment for the event time. A key shorter than 22 characters
            // throws ArgumentOutOfRangeException.
            var uf = parameters.T008.T008_ChaveAcesso.Substring(20, 2);
            string szEvento = string.Empty;

            // Only Cancelamento and CartaCorrecao requests set szEvento to the numeric code of the
            // matching enmTipoEvento. Any other T008_Tipo leaves it empty, which changes what the
            // lookups below can match.
            switch (parameters.T008.T008_Tipo)
            {
                case (int)enum_BeltaDex_T008.Cancelamento:
                    szEvento = ((int)enmTipoEvento.Cancelamento).ToString();
                    break;

                case (int)enum_BeltaDex_T008.CartaCorrecao:
                    szEvento = ((int)enmTipoEvento.CartaCorrecao).ToString();
                    break;
            }

            // The lookup prefers an event row for this key that has no protocol yet.
            // szEvento.Contains(e.T027_Tipo) is a substring test against the stored type, not an
            // equality test.
            var etp = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo == null);

            if (etp is null)
            {
                // If no unprotocolled row exists, the lookup falls back to a row that already has
                // a protocol. If neither exists, it throws InvalidDataCanRemoveException with the
                // request number.
                etp = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo != null);
                if (etp is null)
                {
                    throw new InvalidDataCanRemoveException(@$"As informações do evento para a solicitação {parameters.T008.T008_IDNF} não foram encontradas!");
                }
            }

            // The chosen event row is handed back through parameters.Evento, so the caller can
            // work with the same T027 row after sending.
            parameters.Evento.T027 = etp;

            //  Esse campo não se aplica a eventos do tipo cancelamento
            var seqEvento = parameters.T008.T008_Tipo switch
            {
                (int)enum_BeltaDex_T008.CartaCorrecao => etp.T027_Sequencial,
                _ => 1, // Para cancelamento e para os outros casos eu estarei deixando para o padrão.
            };

            // Para impedir que traga o dado do cache antes de prosseguir
            if (parameters.T008.T008_NumeroTentativas is > 1) DbContext.Entry(etp).Reload();


            // The stored return for this request may be absent. Only the cancellation branch below
            // requires it, because that branch needs its protocol.
            T009_Nfe_Retornos t009Nfe = DbContext.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == parameters.T008.T008_IDNF);

            // The event time is the local clock plus the adjustment for the two characters taken
            // from the key. The same value is reused as the delivery time in the delivery-receipt
            // event.
            var dataHoraEvento = DateTime.Now.Add(GetTimeAdjustSrv(uf));

            parameters.Evento.T009 = t009Nfe;
            content.Versao = parameters.Evento.Versao;

            // DataHora_Evento appends TimeZoneCte to the formatted time unless Evento.Uf is 91, in
            // which case it appends -03:00. The Id is ID + event type + access key + sequence
            // padded to two digits, so sequence 1 gives a suffix of 01 and sequence 12 gives 12.
            content.infEvento = new infEventoCT()
            {
                tpAmb = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                chCTe = etp.T027_ChaveAcesso,
                CNPJ = GetEmpresa.CNPJ.RemoveIlegalChars(),
                CPF = null,
                DataHora_Evento = (dataHoraEvento.ToString("yyyy-MM-ddTHH:mm:ss")) + (!parameters.Evento.Uf.Equals("91") ? BaseControllerSvc.TimeZoneCte : "-03:00"),
                Id = "ID" + etp.T027_Tipo + etp.T027_ChaveAcesso + seqEvento.ToString("00"),
                cOrgao = parameters.Evento.Uf,
                nSeqEvento = seqEvento.ToString(),
                tpEvento = etp.T027_Tipo,
            };

            // Names the schema that goes with this event version, so an event version of 3.00
            // gives eventoCTe_v3.00.
            parameters.Evento.Schema = $"eventoCTe_v{parameters.Evento.Versao}";

            // The switch runs on the type stored in the event row, not on T008_Tipo. A non-numeric
            // T027_Tipo throws FormatException before any case is chosen.
            switch (int.Parse(etp.T027_Tipo))
            {
                // The correction letter carries the stored correction text plus a fixed
                // conditions-of-use text assembled from the literal pieces below, all without
                // accents.
                case (int)enmTipoEvento.CartaCorrecao:
                    StringBuilder condUso = new StringBuilder();
                    condUso.Append("A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 ");
                    condUso.Append("e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: ");
                    condUso.Append("I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; ");
                    condUso.Append("II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; ");
                    condUso.Append("III - a data de emissao ou de saida.");

                    content.infEvento.detEvento = new detEventoCT()
                    {
                        CartaCorrecaoEvento = new detEventoCT_CartaCorrecao
                        {
                            Descricao = etp.T027_xTExto.RemoveIlegalChars(),
                            CondicaoDeUso = condUso.ToString()
                        }
                    };
                    break;

                // Cancellation needs the protocol of the authorized CT-e from the T009 return.
                // Without that return row the method throws and no event XML is built.
                case (int)enmTipoEvento.Cancelamento:
                    if (t009Nfe is null) throw new Exception($"Retorno da nota com chave de acesso nº {parameters.T008.T008_ChaveAcesso} não encontrado. Contate o suporte!");

                    content.infEvento.detEvento = new detEventoCT
                    {
                        versaoEvento = CONST_Versao,
                        CancelamentoEvento = new detEventoCT_Cancelamento
                        {
                            Descricao = "Cancelamento",
                            Protocolo = t009Nfe.T009_Protocolo,
                            Justificativa = etp.T027_xTExto.RemoveIlegalChars()
                        }
                    };
                    break;

                // The delivery-receipt detail reuses the computed event time, with the same offset
                // rule as DataHora_Evento, as the delivery time. The protocol is the one stored on
                // the event row.
                case (int)enmTipoEvento.EventoCTe_EntregaDoDocumento:
                    content.infEvento.detEvento = new detEventoCT()
                    {
                        versaoEvento = CONST_Versao,
                        ComprovanteEntrega = new detEventoCT_ComprovanteEntrega()
                        {
                            Descricao = "Comprovante de Entregado CT-e",
                            DataHoraEntrega = (dataHoraEvento.ToString("yyyy-MM-ddTHH:mm:ss")) + 
                                    (!parameters.Evento.Uf.Equals("91") ? BaseControllerSvc.TimeZoneCte : "-03:00"),
                            Protocolo = etp.T027_Protocolo,
                        }
                    };
                    break;

                // The delivery-receipt cancellation points at the protocol stored on this event
                // row and uses its text as the description.
                case (int)enmTipoEvento.EventoCTe_CancelamentoDaEntregaDoDocumento:
                    content.infEvento.detEvento = new detEventoCT()
                    {
                        versaoEvento = CONST_Versao,
                        ComprovanteEntregaCancelamento = new detEventoCT_CancelamentoComprovanteEntrega()
                        {
                            Protocolo = etp.T027_Protocolo,
                            Descricao = etp.T027_xTExto.RemoveIlegalChars()
                        }
                    };
                    break;

                // The disagreement event always sends indicator 1 and puts the stored event text
                // in the observation.
                case (int)enmTipoEvento.EventoCTe_PrestacaoDeServicoEmDesacordo:
                    content.infEvento.detEvento = new detEventoCT()
                    {
                        versaoEvento = CONST_Versao,
                        DesacordoEvento = new detEventoCT_ServicoDesacordo()
                        {
                            Descricao = "Prestação do Serviço em Desacordo",
                            Observacao = etp.T027_xTExto.RemoveIlegalChars(),
                            IndicadorDesacordo = "1"
                        }
                    };
                    break;

                // These two event type codes are accepted but leave detEvento unset, so the
                // serialized event has no detail group.
                case 110160:
                case 110170:
                    break;

                // Any other stored type stops the build with a generic exception.
                default:
                    throw new Exception("Evento de CT-e desconhecido. Contate o Suporte!");
            }

            // Events are serialized with the shared CT-e schema namespace, not with
            // NamespacesDFe.GetNamespace(Doc) as the issued document is.
            return XmlHandler.DoSerializer(content, NamespacesDFe.SchemasDFeCte);
        }

        /// <summary>
        /// Fills the identification group. It is the source of every field that FinalizacaoDF puts
        /// into the access key, so changes here change the key.
        /// </summary>
        private void Identificacao(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023, C002_Municipios municipio, Empresa emp)
        {

            // The CFOP description is limited to 60 characters. A 75-character description is cut
            // to its first 60 and then cleaned, while a shorter one is trimmed and then cleaned,
            // so only the short case loses leading and trailing spaces.
            string naturezaOp = t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Length > 60 ? t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Substring(0, 60).RemoveIlegalChars() : t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Trim().RemoveIlegalChars();

            string dataEmissao;
            // Online emission stamps the current clock, while offline contingency keeps the time
            // stored on T008. Both add the same model-based adjustment and format the result
            // without an offset. The offset is added later from GetTimeZone.
            if (!t008.T008_IsContingenciaOffLine)
            {
                var dataHoraEmissao = DateTime.Now;
                dataHoraEmissao = dataHoraEmissao.Add(
                        GetTimeAdjustSrv(t008.T008_Modelo));

                dataEmissao = dataHoraEmissao.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            else
            {
                // Caso seja offline - colocar a data que o t008 já trás (para sincronizar as notas para envio) 
                var dataHoraEmissao = t008.T008_DataHora;
                dataHoraEmissao = dataHoraEmissao.Add(
                        GetTimeAdjustSrv(t008.T008_Modelo));

                dataEmissao = dataHoraEmissao.ToString("yyyy-MM-ddTHH:mm:ss");
            }


            // Every nullable T023 field read with .Value here (modal, recipient-pickup flag,
            // service, globalized flag) throws InvalidOperationException when empty. Modal id 1
            // becomes 01, a true pickup flag maps to 0 and false to 1, and a false globalized flag
            // gives null instead of 0.
            cte.Identificacao = new IdentificacaoNormal()
            {
                CFOP = t008.NotasFiscais_Movimentos.S010_CFOP.S010_ID.RemoveIlegalChars(),
                NaturezaOperacao = naturezaOp,
                Modelo = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                Serie = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                Numero = t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                TipoCTe = t008.NotasFiscais_Movimentos.Finalidade.ToString(),
                ProcessoEmissao = "0",
                VersaoProcesso = "BeltaDex v6.1.20",
                DataEmissao = dataEmissao + GetTimeZone(t008.T008_Modelo, municipio.C002_UF),
                TipoImpressao = "1",
                CodigoUF = municipio.C002_GeoCodigo[0..2],
                UFOrigem = t023.T023_Uf_Emissao,
                UFInicial = t023.T023_Uf_InicioServico,
                UFFinal = t023.T023_Uf_FinalServico,
                CodigoMunicipioOrigem = GetCodigoMunicipio(t023.T023_Municipio_Emissao, t023.T023_Uf_Emissao, t008),
                CodigoMunicipioInicial = GetCodigoMunicipio(t023.T023_Municipio_InicioServico, t023.T023_Uf_InicioServico, t008),
                CodigoMunicipioFinal = GetCodigoMunicipio(t023.T023_Municipio_FinalServico, t023.T023_Uf_FinalServico, t008),
                NomeMunicipioOrigem = t023.T023_Municipio_Emissao,
                NomeMunicipioInicial = t023.T023_Municipio_InicioServico,
                NomeMunicipioFinal = t023.T023_Municipio_FinalServico,
                DetalhesRetirada = string.IsNullOrWhiteSpace(t023.T023_DetalheRetirada) ? null : t023.T023_DetalheRetirada.Trim(),
                Modal = t023.T022_CT_Modal.T022_IDModal.Value.ToString("00"),
                RetiraNoDestino = (t023.T023_IsRecebedorRetira.Value) ? "0" : "1",
                TipoServico = t023.T023_IDServico.Value.ToString(),
                IndicadorCTeGlobalizado = t023.T023_IsIndicadorCteGlobalizado.Value ? "1" : null,
                IndicadorIE = t023.T023_Tomador_Indicador.Substring(0, 1)
            };

            // The random code stored on the movement becomes the last data field of the access key
            // before the check digit.
            cte.Identificacao.CodigoCT = t008.NotasFiscais_Movimentos.CodigoAleatorio;
            // The taker type is read from the first character of T023_Tomador_ID. IDs that start
            // with the numeric value of enmTomadorServico.Outros get the full tomaBase4 group, and
            // every other ID gets tomaBase3, which carries only that first character.
            if (t023.T023_Tomador_ID.StartsWith(((int)enmTomadorServico.Outros).ToString()))
            {
                tomaBase4 tomador = new()
                {
                    TomadorServico = t023.T023_Tomador_ID[0..1],
                };

                // Without a linked taker client, tomaBase4 is sent with only its type. When the
                // client exists, CPF or CNPJ is chosen by the document type and both stay null for
                // an invalid number.
                if (t023.NotasFiscais_Clientes_Tomador is not null)
                {
                    tomador.Fantasia = t023.NotasFiscais_Clientes_Tomador.NomeFantasia;
                    tomador.CNPJ = t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CNPJ ? t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.RemoveIlegalChars() : null;
                    tomador.CPF = t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CPF ? t023.NotasFiscais_Clientes_Tomador.CPF_CNPJ.RemoveIlegalChars() : null;
                    tomador.Email = t023.NotasFiscais_Clientes_Tomador.EMail;
                    tomador.Fone = t023.NotasFiscais_Clientes_Tomador.Telefone?.RemoveIlegalChars();
                    tomador.IE = t023.NotasFiscais_Clientes_Tomador.IE?.RemoveIlegalChars();
                    tomador.Nome = t023.NotasFiscais_Clientes_Tomador.RazaoSocial;
                    tomador.Endereco = new()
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
                // For the other taker types the party's data is not repeated here; only the
                // one-character taker code is sent.
                tomaBase3 tomador = new()
                {
                    TomadorServico = t023.T023_Tomador_ID[0..1],
                };
                cte.Identificacao.Tomador = tomador;
            }

            // The contingency time is always computed from the stored T008 time and the
            // model-based adjustment, but it is only written when a contingency branch below is
            // taken.
            var dataHoraContingencia = t008.T008_DataHora;
            dataHoraContingencia = dataHoraContingencia.Add(GetTimeAdjustSrv(t008.T008_Modelo));

            string dataContingencia = dataHoraContingencia.ToString("yyyy-MM-ddTHH:mm:ss") + GetTimeZone(t008.T008_Modelo, municipio.C002_UF);

            // Contingency applies when the company's state has CT-e contingency switched on or the
            // request itself is offline. That branch sets TipoEmissao 7 with its justification and
            // time, otherwise TipoEmissao is 1. The value also feeds the access key and the QR
            // code flag.
            if (GetUfEmpresa.C005_ContigenciaCTeAtivada || t008.T008_IsContingenciaOffLine)
            {
                cte.Identificacao.TipoEmissao = "7";
                cte.Identificacao.JustificativaContingencia = "Indisponibilidade de conexao com o servico na SEFAZ de origem.";
                cte.Identificacao.DataHoraContingencia = dataContingencia;
            }
            else
            {
                cte.Identificacao.TipoEmissao = "1";
            }
        }

        /// <summary>
        /// Fills the complement group. Passages are limited to rows without a passage type, and
        /// blank text fields are turned into null rather than sent as empty strings.
        /// </summary>
        private void Complemento(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            // Handling Passagem
            List<T044_CT_Passagem> passagem = t023.T044_CT_Passagem.Where(a => a.T044_TipoDePassagem == null).ToList();
            // FuncionarioEmissor depends on both the employee id and the loaded Funcionarios
            // entity. A non-empty id with no loaded entity still gives null.
            cte.Complemento = new ComplementoNormal()
            {
                CaracteristicaTransporte = (string.IsNullOrEmpty(t023.T023_CaracteristicaAdicionalTransporte)) ? null : t023.T023_CaracteristicaAdicionalTransporte,
                CaracteristicaServico = (string.IsNullOrEmpty(t023.T023_CaracteristicaAdicionalServico)) ? null : t023.T023_CaracteristicaAdicionalServico,
                FuncionarioEmissor = (string.IsNullOrEmpty(t023.T023_IDFuncionario)) ? null : t023.Funcionarios?.Nome,
                MunicipioOrigem = (string.IsNullOrEmpty(t023.T023_Municipio_InicioServico)) ? null : t023.T023_Municipio_InicioServico,
                MunicipioDestino = (string.IsNullOrEmpty(t023.T023_Municipio_FinalServico)) ? null : t023.T023_Municipio_FinalServico,
                Observacoes = (string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.Observacao)) ? null : t008.NotasFiscais_Movimentos.Observacao
            };

            // The flow group is only created when there is at least one passage or any of origin,
            // destination or route. Otherwise Complemento.Fluxo stays null.
            if (passagem.Any() || !string.IsNullOrEmpty(t023.T023_Origem) || !string.IsNullOrEmpty(t023.T023_Destino) || !string.IsNullOrEmpty(t023.T023_CodigoRotaEntrega))
            {
                DadosFluxo fluxo = new()
                {
                    Origem = (string.IsNullOrEmpty(t023.T023_Origem)) ? null : t023.T023_Origem,
                    Destino = (string.IsNullOrEmpty(t023.T023_Destino)) ? null : t023.T023_Destino,
                    Rota = (string.IsNullOrEmpty(t023.T023_CodigoRotaEntrega)) ? null : t023.T023_CodigoRotaEntrega
                };

                if (passagem.Any())
                {
                    fluxo.Passagens = new();
                    foreach (var item in passagem)
                    {
                        // Each passage description goes through FormatText with width 15, left
                        // alignment and space fill before it is added to the flow.
                        fluxo.Passagens.Add(new()
                        {
                            CodigoPassagem = item.T044_Descricao.FormatText(15, false, enum_Alignment.Left, ' ')
                        });
                    }
                }

                cte.Complemento.Fluxo = fluxo;
            }


            //  Entrega
            cte.Complemento.Entrega = new();

            // Delivery date type 4 sends a start and end period, types 1 to 3 send one programmed
            // date taken from the start field, and any other value sends only the type. For
            // example, type 2 with a start date gives comData with that date in yyyy-MM-dd. A null
            // type throws at .Value in the Contains test.
            int[] semDataHora = new int[] { 1, 2, 3 };

            if (t023.T023_PrevisaoData == 4)
            {
                cte.Complemento.Entrega.Data = new noPeriodo()
                {
                    DataInicial = t023.T023_PrevisaoData_Inicio.Value.ToString("yyyy-MM-dd"),
                    DataFinal = t023.T023_PrevisaoData_Final.Value.ToString("yyyy-MM-dd"),
                    TipoPeriodo = t023.T023_PrevisaoData.Value.ToString()
                };
            }
            else if (semDataHora.Contains(t023.T023_PrevisaoData.Value))
            {
                cte.Complemento.Entrega.Data = new comData()
                {
                    DataProgramada = t023.T023_PrevisaoData_Inicio.Value.ToString("yyyy-MM-dd"),
                    TipoPeriodo = t023.T023_PrevisaoData.Value.ToString()
                };
            }
            else
            {
                cte.Complemento.Entrega.Data = new semData()
                {
                    TipoPeriodo = t023.T023_PrevisaoData.Value.ToString()
                };
            }

            // Delivery time follows the same rule: type 4 sends a start and end interval, types 1
            // to 3 send one time from the start field, and other values send only the type. Times
            // are formatted as HH:mm:ss.
            if (t023.T023_PrevisaoHora == 4)
            {
                cte.Complemento.Entrega.Hora = new noInter
                {
                    HoraInicial = t023.T023_PrevisaoHora_Inicio.Value.ToString("HH:mm:ss"),
                    HoraFinal = t023.T023_PrevisaoHora_Final.Value.ToString("HH:mm:ss"),
                    TipoHora = t023.T023_PrevisaoHora.Value.ToString()
                };
            }
            else if (semDataHora.Contains(t023.T023_PrevisaoHora.Value))
            {
                cte.Complemento.Entrega.Hora = new comHora()
                {
                    HoraProgramada = t023.T023_PrevisaoHora_Inicio.Value.ToString("HH:mm:ss"),
                    TipoHora = t023.T023_PrevisaoHora.Value.ToString()
                };
            }
            else
            {
                cte.Complemento.Entrega.Hora = new semHora()
                {
                    TipoHora = t023.T023_PrevisaoHora.Value.ToString()
                };
            }
        }

        /// <summary>
        /// The trade name and company name are cut to 60 characters before cleaning. The address
        /// municipality code is the GeoCodigo of the municipality that MakeXml_Envia matched on the
        /// company's city and UF, and an empty complement becomes null.
        /// </summary>
        private void Emitente(CTeNormal cte, Empresa emp, C002_Municipios municipio) =>
        cte.Emitente = new BaseEmitente()
        {
            CNPJ = emp.CNPJ.RemoveIlegalChars(),
            Fantasia = emp.Fantasia.Length > 60 ? emp.Fantasia.Substring(0, 60).RemoveIlegalChars() : emp.Fantasia.RemoveIlegalChars(),
            Nome = emp.RazaoSocial.Length > 60 ? emp.RazaoSocial.Substring(0, 60).RemoveIlegalChars() : emp.RazaoSocial.RemoveIlegalChars(),
            Endereco = new()
            {
                CEP = emp.CEP.RemoveIlegalChars(),
                CodigoMunicipio = municipio.C002_GeoCodigo,
                Numero = emp.Numero.RemoveIlegalChars(),
                UF = emp.UF,
                Bairro = emp.Bairro.RemoveIlegalChars(),
                Complemento = (string.IsNullOrEmpty(emp.Complemento)) ? null : emp.Complemento.RemoveIlegalChars(),
                Logradouro = emp.Endereco.RemoveIlegalChars(),
                NomeMunicipio = emp.Cidade.RemoveIlegalChars(),
                Telefone = emp.NumeroTelefone.RemoveIlegalChars()
            },
            IE = emp.InscricaoEstadual.RemoveIlegalChars()
        };

        /// <summary>
        /// Fills the destinatário only when the movement has a client code. With no code,
        /// cte.Destinatario is left unset. With a code but no loaded client, it throws.
        /// </summary>
        private void Destinatario(CTeNormal cte, T008_Nfe_Solicitacoes t008)
        {
            if (t008.NotasFiscais_Movimentos.Codigo_Cliente.HasValue)
            {
                string destinatarioIe = default;
                if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes is not null)
                {
                    string destinatarioCPF = string.Empty, destinatarioCNPJ = string.Empty;
                    // An invalid CPF/CNPJ stops the build. A valid one fills exactly one of CPF or
                    // CNPJ with digits only and sets the other to null, and any other enum value
                    // throws ArgumentOutOfRangeException.
                    switch (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ.GetIdentificationDocType())
                    {
                        case TipoDeDocumentoIDEnum.Invalid:
                            throw new InvalidOperationException($"O número informado para CPF/CNPJ do Destinatario é ínválido! [{t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ}]");
                        case TipoDeDocumentoIDEnum.CPF:
                            destinatarioCNPJ = null;
                            destinatarioCPF = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        case TipoDeDocumentoIDEnum.CNPJ:
                            destinatarioCPF = null;
                            destinatarioCNPJ = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // In the homologation environment the name is replaced by the fixed
                    // homologation text, which is 58 characters and so passes the 60-character cut
                    // unchanged. Otherwise an empty name becomes null, and a longer name is cut to
                    // 60 characters.
                    var destinatarioRazao = (SettingFileStatic.Config_Dfe_Ambiente == (int)enmDFeAmbientes.Homologacao) ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.RazaoSocial == string.Empty ? null : t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.RazaoSocial;
                    destinatarioIe = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.IE.RemoveIlegalChars();

                    var destinatario = new BaseDestinatario()
                    {
                        CPF = destinatarioCPF,
                        CNPJ = destinatarioCNPJ,
                        IE = destinatarioIe,
                        Nome = (destinatarioRazao?.Length > 60) ? destinatarioRazao?.Substring(0, 60) : destinatarioRazao
                    };
                    // The address block is sent only when the client has a street. Its
                    // municipality code comes from a separate lookup on the client's city and UF,
                    // which throws if no match is found.
                    if (!string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Endereco))
                    {
                        var endDest = new BaseEnderecoComum()
                        {
                            CEP = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CEP.RemoveIlegalChars(),
                            CodigoMunicipio = GetCodigoMunicipio(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Municipio, t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.UF, t008),
                            Numero = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Numero.RemoveIlegalChars(),
                            UF = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.UF,
                            Bairro = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Bairro.RemoveIlegalChars(),
                            Complemento = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Complemento.RemoveIlegalChars(),
                            Logradouro = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Endereco.RemoveIlegalChars(),
                            NomeMunicipio = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Municipio.RemoveIlegalChars(),
                            CodigoPais = "1058",
                            NomePais = "BRASIL"
                        };
                        destinatario.Endereco = endDest;
                    }
                    
                    cte.Destinatario = destinatario;
                }
                else throw new InvalidOperationException($"Informações do destinatário são obrigatórias para notas fiscais modelo {Doc.GetAtt_Modelo()} (CT-e)");
            }
        }

        /// <summary>
        /// Same construction as the destinatário but driven by the remetente entity id on T023. A
        /// missing id leaves cte.Remetente unset, and an id without a loaded client throws.
        /// </summary>
        private void Remetente(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            if (t023.T023_Remetente_IDEntidade.HasValue)
            {
                string remetenteIE = default;
                if (t023.NotasFiscais_Clientes_Remetente is not null)
                {
                    string remetenteCPF = string.Empty, remetenteCNPJ = string.Empty;
                    switch (t023.NotasFiscais_Clientes_Remetente.CPF_CNPJ.GetIdentificationDocType())
                    {
                        case TipoDeDocumentoIDEnum.Invalid:
                            throw new InvalidOperationException($"O número informado para CPF/CNPJ do Remetente é ínválido! [{t023.NotasFiscais_Clientes_Remetente.CPF_CNPJ}]");
                        case TipoDeDocumentoIDEnum.CPF:
                            remetenteCNPJ = null;
                            remetenteCPF = t023.NotasFiscais_Clientes_Remetente.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        case TipoDeDocumentoIDEnum.CNPJ:
                            remetenteCPF = null;
                            remetenteCNPJ = t023.NotasFiscais_Clientes_Remetente.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    var remetenteRazao = (SettingFileStatic.Config_Dfe_Ambiente == (int)enmDFeAmbientes.Homologacao) ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : t023.NotasFiscais_Clientes_Remetente.RazaoSocial == string.Empty ? null : t023.NotasFiscais_Clientes_Remetente.RazaoSocial;
                    remetenteIE = t023.NotasFiscais_Clientes_Remetente.IE.RemoveIlegalChars();

                    var remetente = new BaseRemetente()
                    {
                        CPF = remetenteCPF,
                        CNPJ = remetenteCNPJ,
                        IE = remetenteIE,
                        Nome = (remetenteRazao?.Length > 60) ? remetenteRazao?.Substring(0, 60) : remetenteRazao
                    };
                    if (!string.IsNullOrEmpty(t023.NotasFiscais_Clientes_Remetente.Endereco))
                    {
                        var endDest = new BaseEnderecoComum()
                        {
                            CEP = t023.NotasFiscais_Clientes_Remetente.CEP.RemoveIlegalChars(),
                            CodigoMunicipio = GetCodigoMunicipio(t023.NotasFiscais_Clientes_Remetente.Municipio, t023.NotasFiscais_Clientes_Remetente.UF, t008),
                            Numero = t023.NotasFiscais_Clientes_Remetente.Numero.RemoveIlegalChars(),
                            UF = t023.NotasFiscais_Clientes_Remetente.UF,
                            Bairro = t023.NotasFiscais_Clientes_Remetente.Bairro.RemoveIlegalChars(),
                            Complemento = t023.NotasFiscais_Clientes_Remetente.Complemento.RemoveIlegalChars(),
                            Logradouro = t023.NotasFiscais_Clientes_Remetente.Endereco.RemoveIlegalChars(),
                            NomeMunicipio = t023.NotasFiscais_Clientes_Remetente.Municipio.RemoveIlegalChars(),
                            CodigoPais = "1058",
                            NomePais = "BRASIL"
                        };
                        remetente.Endereco = endDest;
                    }

                    cte.Remetente = remetente;
                }
                else throw new InvalidOperationException($"Informações do remetente são obrigatórias para notas fiscais modelo {Doc.GetAtt_Modelo()} (CT-e)");
            }
        }

        /// <summary>
        /// Same rules as the remetente, applied to the expedidor entity of T023: optional when its
        /// id is empty, required and checked for CPF/CNPJ validity when the id is present.
        /// </summary>
        private void Expedidor(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            if (t023.T023_Expedidor_IDEntidade.HasValue)
            {
                string expedidorIE = default;
                if (t023.NotasFiscais_Clientes_Expedidor is not null)
                {
                    string expedidorCPF = string.Empty, expedidorCNPJ = string.Empty;
                    switch (t023.NotasFiscais_Clientes_Expedidor.CPF_CNPJ.GetIdentificationDocType())
                    {
                        case TipoDeDocumentoIDEnum.Invalid:
                            throw new InvalidOperationException($"O número informado para CPF/CNPJ do Expedidor é ínválido! [{t023.NotasFiscais_Clientes_Expedidor.CPF_CNPJ}]");
                        case TipoDeDocumentoIDEnum.CPF:
                            expedidorCNPJ = null;
                            expedidorCPF = t023.NotasFiscais_Clientes_Expedidor.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        case TipoDeDocumentoIDEnum.CNPJ:
                            expedidorCPF = null;
                            expedidorCNPJ = t023.NotasFiscais_Clientes_Expedidor.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    var expedidorRazao = (SettingFileStatic.Config_Dfe_Ambiente == (int)enmDFeAmbientes.Homologacao) ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : t023.NotasFiscais_Clientes_Expedidor.RazaoSocial == string.Empty ? null : t023.NotasFiscais_Clientes_Expedidor.RazaoSocial;
                    expedidorIE = t023.NotasFiscais_Clientes_Expedidor.IE.RemoveIlegalChars();

                    var expedidor = new BaseExpedidor()
                    {
                        CPF = expedidorCPF,
                        CNPJ = expedidorCNPJ,
                        IE = expedidorIE,
                        Nome = (expedidorRazao?.Length > 60) ? expedidorRazao?.Substring(0, 60) : expedidorRazao
                    };
                    if (!string.IsNullOrEmpty(t023.NotasFiscais_Clientes_Expedidor.Endereco))
                    {
                        var endDest = new BaseEnderecoComum()
                        {
                            CEP = t023.NotasFiscais_Clientes_Expedidor.CEP.RemoveIlegalChars(),
                            CodigoMunicipio = GetCodigoMunicipio(t023.NotasFiscais_Clientes_Expedidor.Municipio, t023.NotasFiscais_Clientes_Expedidor.UF, t008),
                            Numero = t023.NotasFiscais_Clientes_Expedidor.Numero.RemoveIlegalChars(),
                            UF = t023.NotasFiscais_Clientes_Expedidor.UF,
                            Bairro = t023.NotasFiscais_Clientes_Expedidor.Bairro.RemoveIlegalChars(),
                            Complemento = t023.NotasFiscais_Clientes_Expedidor.Complemento.RemoveIlegalChars(),
                            Logradouro = t023.NotasFiscais_Clientes_Expedidor.Endereco.RemoveIlegalChars(),
                            NomeMunicipio = t023.NotasFiscais_Clientes_Expedidor.Municipio.RemoveIlegalChars(),
                            CodigoPais = "1058",
                            NomePais = "BRASIL"
                        };
                        expedidor.Endereco = endDest;
                    }

                    cte.Expedidor = expedidor;
                }
                else throw new InvalidOperationException($"Informações do expedidor são obrigatórias para notas fiscais modelo {Doc.GetAtt_Modelo()} (CT-e)");
            }
        }

        /// <summary>
        /// Same rules for the recebedor: the group is built only when T023_Recebedor_IDEntidade has
        /// a value, and its address only when the client has a street.
        /// </summary>
        private void Recebedor(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            if (t023.T023_Recebedor_IDEntidade.HasValue)
            {
                string recebedorIE = default;
                if (t023.NotasFiscais_Clientes_Recebedor is not null)
                {
                    string recebedorCPF = string.Empty, recebedorCNPJ = string.Empty;
                    switch (t023.NotasFiscais_Clientes_Recebedor.CPF_CNPJ.GetIdentificationDocType())
                    {
                        case TipoDeDocumentoIDEnum.Invalid:
                            throw new InvalidOperationException($"O número informado para CPF/CNPJ do Recebedor é ínválido! [{t023.NotasFiscais_Clientes_Recebedor.CPF_CNPJ}]");
                        case TipoDeDocumentoIDEnum.CPF:
                            recebedorCNPJ = null;
                            recebedorCPF = t023.NotasFiscais_Clientes_Recebedor.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        case TipoDeDocumentoIDEnum.CNPJ:
                            recebedorCPF = null;
                            recebedorCNPJ = t023.NotasFiscais_Clientes_Recebedor.CPF_CNPJ.RemoveIlegalChars();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    var recebedorRazao = (SettingFileStatic.Config_Dfe_Ambiente == (int)enmDFeAmbientes.Homologacao) ? "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : t023.NotasFiscais_Clientes_Recebedor.RazaoSocial == string.Empty ? null : t023.NotasFiscais_Clientes_Recebedor.RazaoSocial;
                    recebedorIE = t023.NotasFiscais_Clientes_Recebedor.IE.RemoveIlegalChars();

                    var recebedor = new BaseRecebedor()
                    {
                        CPF = recebedorCPF,
                        CNPJ = recebedorCNPJ,
                        IE = recebedorIE,
                        Nome = (recebedorRazao?.Length > 60) ? recebedorRazao?.Substring(0, 60) : recebedorRazao
                    };
                    if (!string.IsNullOrEmpty(t023.NotasFiscais_Clientes_Recebedor.Endereco))
                    {
                        var endRecebedor = new BaseEnderecoComum()
                        {
                            CEP = t023.NotasFiscais_Clientes_Recebedor.CEP.RemoveIlegalChars(),
                            CodigoMunicipio = GetCodigoMunicipio(t023.NotasFiscais_Clientes_Recebedor.Municipio, t023.NotasFiscais_Clientes_Recebedor.UF, t008),
                            Numero = t023.NotasFiscais_Clientes_Recebedor.Numero.RemoveIlegalChars(),
                            UF = t023.NotasFiscais_Clientes_Recebedor.UF,
                            Bairro = t023.NotasFiscais_Clientes_Recebedor.Bairro.RemoveIlegalChars(),
                            Complemento = t023.NotasFiscais_Clientes_Recebedor.Complemento.RemoveIlegalChars(),
                            Logradouro = t023.NotasFiscais_Clientes_Recebedor.Endereco.RemoveIlegalChars(),
                            NomeMunicipio = t023.NotasFiscais_Clientes_Recebedor.Municipio.RemoveIlegalChars(),
                            CodigoPais = "1058",
                            NomePais = "BRASIL"
                        };
                        recebedor.Endereco = endRecebedor;
                    }

                    cte.Recebedor = recebedor;
                }
                else throw new InvalidOperationException($"Informações do recebedor são obrigatórias para notas fiscais modelo {Doc.GetAtt_Modelo()} (CT-e)");
            }
        }

        /// <summary>
        /// The amount to receive comes from the movement's freight value and the total from the
        /// invoice total, each formatted with two decimals.
        /// </summary>
        private void PrestacaoServico(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            cte.ValoresServico = new()
            {
                ValorReceber = t008.NotasFiscais_Movimentos.ValorFrete.FormatValue(2),
                ValorTotal = t008.NotasFiscais_Movimentos.ValorTotalDaNota.FormatValue(2),
            };

            // The components list is only created when the service composition has rows, so with
            // none, Componentes stays null instead of an empty list.
            var componentes = t023.L038_CT_ServicoComposicao.ToList();
            if (componentes.Any())
            {
                cte.ValoresServico.Componentes = new();
                foreach (var item in componentes)
                {
                    cte.ValoresServico.Componentes.Add(new()
                    {
                        Nome = item.L038_Descricao,
                        Valor = item.L038_Valor.FormatValue(2)
                    });
                }
            }
        }

        /// <summary>
        /// Fills only the ICMS group. The first two characters of T023_Servicos_CstIcms choose the
        /// subgroup. A code not listed, such as 10, leaves Icms as an empty object, and text
        /// shorter than two characters throws ArgumentOutOfRangeException.
        /// </summary>
        private void Impostos(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            cte.Imposto = new();

            // Normal
            cte.Imposto.Icms = new();

            switch (t023.T023_Servicos_CstIcms[0..2])
            {
                case "00":// Icms_00 - Tributação Normal do ICMS
                    cte.Imposto.Icms.Icms_00 = new()
                    {
                        CST = t023.T023_Servicos_CstIcms[0..2],
                        Aliquota = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                        Valor = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                        ValorBaseCalculo = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2)
                    };
                    break;

                case "20":// Icms_20 - Tributação com BC reduzida do ICMS
                    cte.Imposto.Icms.Icms_20 = new()
                    {
                        CST = t023.T023_Servicos_CstIcms[0..2],
                        Aliquota = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                        Valor = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                        ValorBaseCalculo = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2),
                        PercentualReducao = t023.T023_Servicos_Aliq_ReducaoBc.Value.FormatValue(2)
                    };
                    break;

                // CST 40, 41 and 51 all map to Icms_45 and carry only the two-digit code, with no
                // rate or amounts.
                case "40": // Icms_45 - Isento
                case "41": // Icms_45 - Não tributado
                case "51"://Icms_45 - Diferido
                    cte.Imposto.Icms.Icms_45 = new()
                    {
                        CST = t023.T023_Servicos_CstIcms[0..2]
                    };

                    break;

                case "60":// Icms_60 - ICMS Cobrado Por Substituição Tributária
                    cte.Imposto.Icms.Icms_60 = new()
                    {
                        CST = t023.T023_Servicos_CstIcms[0..2],
                        AliquotaST = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                        ValorST = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                        ValorBaseCalculoST = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2)
                    };
                    break;

                // Code 90 is refined by the text after the first two characters, with dashes
                // removed and leading spaces trimmed. For example, 90 - Outros becomes Outros and
                // selects Icms_OutraUF, 90 - ICMS selects Icms_90, text starting with Simples
                // selects Icms_SimplesNacional, and anything else sets no subgroup.
                case "90":// Icms_90 - ICMS Outros

                    // Caso seja "Outros"
                    if (t023.T023_Servicos_CstIcms[2..].Replace("-", string.Empty).TrimStart().StartsWith("Outros"))
                    {
                        cte.Imposto.Icms.Icms_OutraUF = new()
                        {
                            CST = t023.T023_Servicos_CstIcms[0..2],
                            AliquotaICMS = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                            ValorICMS = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                            ValorBaseICMS = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2),
                            PercentualReducaoBC = t023.T023_Servicos_Aliq_ReducaoBc.Value.FormatValue(2)
                        };
                    }
                    else if (t023.T023_Servicos_CstIcms[2..].Replace("-", string.Empty).TrimStart().StartsWith("ICMS"))
                    {
                        cte.Imposto.Icms.Icms_90 = new()
                        {
                            CST = t023.T023_Servicos_CstIcms[0..2],
                            Aliquota = t023.T023_Servicos_Aliq_Icms.Value.FormatValue(2),
                            Valor = t008.NotasFiscais_Movimentos.ValorDoICMS.FormatValue(2),
                            ValorBaseCalculo = t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS.FormatValue(2),
                            PercentualReducao = t023.T023_Servicos_Aliq_ReducaoBc.Value.FormatValue(2)
                        };
                    }
                    else if (t023.T023_Servicos_CstIcms[2..].Replace("-", string.Empty).TrimStart().StartsWith("Simples"))
                    {
                        // The Simples Nacional variant sends only the CST and the fixed indicator
                        // 1, with no rates or amounts.
                        cte.Imposto.Icms.Icms_SimplesNacional = new()
                        {
                            CST = t023.T023_Servicos_CstIcms[0..2],
                            IndSN = "1"
                        };
                    }

                    break;
            }
        }

        /// <summary>
        /// Fills the normal-cargo information: cargo quantities, transported documents, previous
        /// documents, modal data and the substitution or complement references. The groups are
        /// built in that order on cte.InformacoesCargaNormal.
        /// </summary>
        private void DocumentosRelacionados(CTeNormal cte, T008_Nfe_Solicitacoes t008, T023_CTe t023)
        {
            cte.InformacoesCargaNormal = new();

            // Quantities are limited to rows whose parent CT-e has this request's IDNF. InfCargas
            // is only built when at least one row matches.
            var qtdeCarga = t023.T047_CT_QtdeCargas.Where(a => a.T023_CTe.IDNF == t008.T008_IDNF).ToList();
            if (qtdeCarga.Any())
            {
                // The predominant product is sent both as the product and as its other
                // characteristics, and the cargo value is repeated as the insured value. The
                // .Value on the cargo value throws when it is empty.
                cte.InformacoesCargaNormal.InfCargas = new InformacoesCargaNormal_Carga()
                {
                    Produto = t023.T023_Normal_ProdutoPredominante,
                    ValorCarga = t023.T023_Normal_ValorCarga.Value.FormatValue(2),
                    OutrasCaracteristicas = t023.T023_Normal_ProdutoPredominante,
                    ValorCargaAverbada = t023.T023_Normal_ValorCarga.Value.FormatValue(2),

                    // Quantidades
                    Quantidades = new()
                };

                // Each quantity sends the first two characters of the unit of measure, the measure
                // type and the quantity with four decimals.
                foreach (var item in qtdeCarga)
                {
                    cte.InformacoesCargaNormal.InfCargas.Quantidades.Add(new()
                    {
                        CodigoUnidade = item.T047_UnidadeMedida[0..2],
                        TipoMedida = item.T047_TipoUnidadeMedida,
                        QuantidadeCarga = item.T047_Qtde.FormatValue(4)
                    });
                }
            }

            //  Informações dos documentos transportados
            var referenciada = t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada.ToList();

            // Listando os documentos que não podem ser usados em mais de um CTe {NF e NF-e}
            var infDocumento = referenciada.Where(e => !e.T048_ID.HasValue).ToList();

            // Each of the three lists is created only when at least one item has that exact
            // TipoDoc. Every item must be exactly NF-e, NF or Outros, because the final else adds
            // to InformacoesNFs, which exists only if some item is exactly NF.
            if (infDocumento.Any())
            {
                cte.InformacoesCargaNormal.InfDocumentos = new();

                if (infDocumento.Any(a => a.T015_TipoDoc == "NF-e"))
                {
                    cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFes = new();
                }

                if (infDocumento.Any(a => a.T015_TipoDoc == "NF"))
                {
                    cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFs = new();
                }

                if (infDocumento.Any(a => a.T015_TipoDoc == "Outros"))
                {
                    cte.InformacoesCargaNormal.InfDocumentos.InformacoesDemaisDocumentos = new();
                }

                foreach (var item in infDocumento)
                {
                    // Only units without a parent are passed down. Child cargo units are reached
                    // through their transport unit inside GetUnidadeTransporte.
                    var unidTransp = item.T049_CT_Unidades.Where(a => !a.T049_ID_Pai.HasValue).ToList();

                    // DataPrevista is read with .Value in all three branches, so every referenced
                    // document here needs an expected date.
                    if (item.T015_TipoDoc == "NF-e")
                    {
                        cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFes.Add(new InformacesFiscaisNFe
                        {
                            DataPrevista = item.T015_DataPrevista.Value.ToString("yyyy-MM-dd"),
                            PIN = (string.IsNullOrEmpty(item.T015_PinSuframa)) ? null : item.T015_PinSuframa,
                            ChaveAcesso = item.T015_ChaveAcesso,
                            InformacesFiscaisNF_UnidCarga = GetUnidadeCarga(unidTransp),
                            InformacesFiscaisNF_UnidTransp = GetUnidadeTransporte(unidTransp)
                        });
                    }
                    else if (item.T015_TipoDoc == "Outros")// Demais Documentos...
                    {
                        cte.InformacoesCargaNormal.InfDocumentos.InformacoesDemaisDocumentos.Add(new InformacesDemaisDocumentos
                        {
                            DataPrevista = item.T015_DataPrevista.Value.ToString("yyyy-MM-dd"),
                            DataEmissao = item.T015_DataDeEmissao.ToString("yyyy-MM-dd"),
                            Numero = item.T015_Numero.ToString(),
                            TipoDocumento = item.T015_Modelo,
                            ValorDocumento = item.T015_Valor.Value.FormatValue(2),
                            InformacesFiscaisNF_UnidCarga = GetUnidadeCarga(unidTransp),
                            InformacesFiscaisNF_UnidTransp = GetUnidadeTransporte(unidTransp)
                        });
                    }
                    else // NF
                    {
                        // For paper invoices only the expected date, the PIN and the units are
                        // filled. Every other field is sent as an empty string.
                        cte.InformacoesCargaNormal.InfDocumentos.InformacoesNFs.Add(new InformacesFiscaisNF()
                        {
                            DataPrevista = item.T015_DataPrevista.Value.ToString("yyyy-MM-dd"),
                            PIN = (string.IsNullOrEmpty(item.T015_PinSuframa)) ? null : item.T015_PinSuframa,
                            CFOP = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            DataEmissao = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            Modelo = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            Numero = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            NumeroPedido = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            NumeroRomaneio = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            PesoTotalEmKG = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            Serie = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            ValorBaseCalculoIcms = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            ValorBaseCalculoIcmsST = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            ValorIcmsST = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            ValorTotal = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            ValorTotalIcms = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            ValorTotalProdutos = "", // Não utilizado no PMF - Não usado para CTes emitidos na própria empresa
                            InformacesFiscaisNF_UnidCarga = GetUnidadeCarga(unidTransp),
                            InformacesFiscaisNF_UnidTransp = GetUnidadeTransporte(unidTransp)
                        });
                    }
                }
            }

            //  FINALIDADE DO CT-E - SUBSTITUIÇÃO OU COMPLEMENTAR

            // Informações dos documentos permitidos em somente UM CT-e [TAG_REFERENCIA -- Histórico de redespacho]
            var infSubDocumento = referenciada.Where(e => e.T048_ID.HasValue).ToList();
            // Documents that carry a T048 link are grouped by that linked record. Each distinct
            // record becomes one previous-document issuer holding all of its referenced documents.
            if (infSubDocumento.Any())
            {
                List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior> listaEmissoresAnterior = new();

                cte.InformacoesCargaNormal.InfDocumentosAnterior = new InformacoesCargaNormal_InfDocumentosAnteriores();

                var tmpT048 = infSubDocumento.GroupBy(a => a.T048_CT_DocumentosAnterior).Select(a => a.Key);
                if (tmpT048.Any())
                {
                    foreach (var item in tmpT048)
                    {
                        var infDoc = new List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior>();
                        var papeis = new List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel>();
                        var eletronics = new List<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico>();
                        // This iterates every document attached to the T048 record, not only those
                        // in this movement's reference list. A document with an access key counts
                        // as electronic, and any other document counts as paper with the first two
                        // characters of its TipoDoc as type.
                        foreach (var docAnt in item.T015_NFSaida_NFReferenciada)
                        {
                            if (!string.IsNullOrEmpty(docAnt.T015_ChaveAcesso))
                            {
                                eletronics.Add(new InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico()
                                {
                                    Chave = docAnt.T015_ChaveAcesso
                                });
                            }
                            else
                            {
                                papeis.Add(new InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel()
                                {
                                    DataEmissao = docAnt.T015_DataDeEmissao.ToString("yyyy-MM-dd"),
                                    Numero = docAnt.T015_Numero.ToString(),
                                    Serie = docAnt.T015_Serie,
                                    SubSerie = docAnt.T015_SubSerie,
                                    Tipo = docAnt.T015_TipoDoc[0..2]
                                });
                            }
                        }

                        // Estou considerando os documento emitidos em papel
                        if (papeis.Any())
                        {
                            infDoc.Add(new()
                            {
                                IdDocsAnteriorPapel = papeis
                            });
                        }

                        // Estou considerando os documento emitidos eletronicamente
                        if (eletronics.Any())
                        {
                            infDoc.Add(new()
                            {
                                IdDocsAnteriorEletronico = eletronics
                            });
                        }

                        // Each issuer has at most two document entries, one with all of its paper
                        // documents and one with all of its electronic ones. CNPJ or CPF is set
                        // according to the document type of T048_CpfCnpj.
                        listaEmissoresAnterior.Add(new()
                        {
                            CNPJ = (item.T048_CpfCnpj.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CNPJ) ? item.T048_CpfCnpj.RemoveIlegalChars() : null,
                            CPF = (item.T048_CpfCnpj.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CPF) ? item.T048_CpfCnpj.RemoveIlegalChars() : null,
                            IE = item.T048_IE,
                            Nome = item.T048_NomeRazaoSocial,
                            UF = item.T048_UF,
                            InfoDocumentos = infDoc
                        });
                    }
                }

                cte.InformacoesCargaNormal.InfDocumentosAnterior.EmissoresAnterior = listaEmissoresAnterior;
            }

            //  TIPO DO MODAL
            var tipoModal = t023.T022_CT_Modal;
            // The modal block always uses the class version. Each known modal id builds its own
            // transport group, and an id outside the six handled values throws with the request
            // number.
            if (tipoModal is not null)
            {
                cte.InformacoesCargaNormal.InformacoesModal = new()
                {
                    Versao = CONST_Versao
                };

                // The air, waterway, pipeline, rail and multimodal groups are built with their
                // elements present but filled with empty strings. Only the road modal below takes
                // values from the database.
                if (tipoModal.T022_IDModal == (int)enmCTeModal.Aereo)// Aéreo, carregando apenas os campos obrigatórios
                {
                    cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalAereoNormal()
                    {
                        DataPrevista = "", // Obtida da programação comercial/logística da empresa
                        NumeroMinuta = "", // Montado na composição do Conhecimento Eletrônico
                        NumeroOCA = "", // Montado na composição do Conhecimento Eletrônico
                        Carga = new()
                        {
                            Dimensao = "", // Obtida na digitação do CT-e
                            Manuseio = "" // Obtida na digitação do CT-e
                        },
                        Perigoso = new()
                        {
                            NumeroONU = "", // Obtida na cotação do transportador / Informado pelo remetente
                            QuantidadeTotal = "", // Obtida na cotação do transportador / Informado pelo remetente
                            InformacoesArtigosPeriogo = new()
                            {
                                QuantidadeTotal = "", // Obtida na cotação do transportador / Informado pelo remetente
                                UnidadeMedida = "" // Obtida na cotação do transportador / Informado pelo remetente
                            }
                        },
                        Tarifa = new()
                        {
                            Classe = "", // Obtida na cotação do transportador
                            Codigo = "", // Obtida na cotação do transportador
                            Valor = "" // Obtida na cotação do transportador
                        }
                    };
                }
                else if (tipoModal.T022_IDModal == (int)enmCTeModal.Aquaviario)// Aquaviario, carregando apenas os campos obrigatórios
                {
                    cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalAquaviarioNormal()
                    {
                        Direcao = "", // Obtido na programação de saída do navio
                        IrinNavio = "", // Obtido na programaçã de saída da embarcação
                        Navio = "", // Obtido na programaçã de saída da embarcação
                        NumeroViagem = "", // Obtido na programação de saída do navio
                        ValorAdicionaAFRMM = "", // Calculado na emissão do CT-e
                        ValorBaseAFRMM = "", // Calculado na emissão do CT-e
                                             // S06
                        Balsas = new()
                        {
                            new()
                            {
                                Identificador = ""
                            }
                        },

                        // S08
                        Containeres = new()
                        {
                            new Container
                            {
                                Identificador = "",// Obtido na do código do container
                                Documentos = new()
                                {
                                    InformacoesNF = new()// S16
                                    {
                                        new()
                                        {
                                            Numero = "",// Obtido da digitação do CT-e
                                            Serie = "",// Obtido da digitação do CT-e
                                            UnidadeRateio = ""// Obtido da digitação do CT-e
                                        }
                                    },
                                    InformacoesNFe = new()// S21
                                    {
                                    new()
                                    {
                                        Chave = "",// Obtido da digitação do CT-e
                                        UnidadeRateio = ""// Obtido da digitação do CT-e
                                    }
                                    }
                                },

                                Lacres = new()// S11
                                {
                                    new()
                                    {
                                        Numero = ""// Numero do lacre, obtido da digitação do CT-e
                                    }
                                }
                            }
                        }
                    };
                }
                else if (tipoModal.T022_IDModal == (int)enmCTeModal.Dutoviario)
                {
                    cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalDutoviarioNormal()
                    {
                        DataFim = "",// Programada pelo embarcador
                        DataInicio = "",// Programada pelo embarcador
                        ValorTarifa = ""// Calculada na emissão do CT-e
                    };
                }
                else if (tipoModal.T022_IDModal == (int)enmCTeModal.Ferroviario)
                {
                    cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalFerroviarioNormal()
                    {
                        Fluxo = "",
                        TipoTrafego = "",
                        TrafegoMutuo = new()
                        {
                            ChaveAcesso = "",
                            FerroviaEmitente = "",
                            ResponsavelFaturamento = "",
                            ValorFrete = "",
                            Ferrovias = new()
                            {
                                new()
                                {
                                    CNPJ = "",
                                    CodigoInterno = "",
                                    IE = "",
                                    Nome = "",
                                    Endereco = new()
                                    {
                                        Bairro = "",
                                        CEP = "",
                                        CodigoMunicipio = "",
                                        Complemento = "",
                                        Logradouro = "",
                                        NomeMunicipio = "",
                                        Numero = "",
                                        UF = ""
                                    }
                                }
                            }
                        }
                    };
                }
                else if (tipoModal.T022_IDModal == (int)enmCTeModal.Multimodal)
                {
                    cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalMultimodalNormal()
                    {
                        IndicadorNegociavel = "",
                        NumeroCertificadoOperador = "", // Código da certificação do veículo utilizado
                        Seguro = new()
                        {
                            NumeroApolice = "", // Número da apólice emitida pela seguradora
                            NumeroAverbacao = "", // Número da averbação do seguro na SUSEP
                            InformacoesSeguro = new()
                            {
                                CNPJ = "", // CNPJ da seguradora
                                NomeSeguradora = ""// Nome da seguradora
                            }
                        }
                    };
                }
                else if (tipoModal.T022_IDModal == (int)enmCTeModal.Rodoviario)// Rodoviário
                {
                    // Every additional-info row of the modal becomes a collection order. The issue
                    // date is read with .Value, CNPJ is cleaned directly, and IE and phone are
                    // cleaned only when present.
                    List<OrdemColeta> list = new();
                    foreach (var ocField in tipoModal.T043_CT_Modal_InfAdicionais)
                    {

                        list.Add(new OrdemColeta()
                        {
                            DataEmissao = ocField.T043_Rodoviario_DataEmissao.Value.ToString("yyyy-MM-dd"),
                            Numero = ocField.T043_Rodoviario_Numero,
                            Serie = ocField.T043_Rodoviario_Serie,
                            Emissor = new()
                            {
                                CNPJ = ocField.T043_Rodoviario_CNPJ.RemoveIlegalChars(),
                                CodigoInterno = ocField.T043_Rodoviario_CodigoInterno,
                                IE = ocField.T043_Rodoviario_IE?.RemoveIlegalChars(),
                                Telefone = ocField.T043_Rodoviario_Telefone?.RemoveIlegalChars(),
                                UF = ocField.T043_Rodoviario_UF
                            }
                        });
                    }

                    // The road group sends the RNTRC stored on the modal together with the
                    // collected orders, which can be an empty list.
                    cte.InformacoesCargaNormal.InformacoesModal.ModalTransporte = new ModalRodoviarioNormal
                    {
                        Registro = tipoModal.T022_Rodoviario_Rntc,
                        OrdensColeta = list
                    };
                }

                else throw new Exception($"Informações do modal não encontradas para a requisição n°: {t008.T008_IDNF}");
            }

            //  Caso tenha sido emitido com finalidade de substituitiva
            if (t008.NotasFiscais_Movimentos.Finalidade == (int)enmCTeFinalidade.TomaForaPrazo)
            {
                // The Finalidade checks run first and take precedence over the taker substitution
                // type. TomaForaPrazo puts T023_Outros_ChaveAcesso in the annulment key, and
                // AlteracaoPrecoPosterior puts it in the plain key.
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new()
                {
                    ChaveAcessoAnulacao = t023.T023_Outros_ChaveAcesso,
                };
            }
            else if (t008.NotasFiscais_Movimentos.Finalidade == (int)enmCTeFinalidade.AlteracaoPrecoPosterior)
            {
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new()
                {
                    ChaveAcesso = t023.T023_Outros_ChaveAcesso,
                };
            }
            else if (t023.T023_Substituicao_Tomador_IDTipo == (int)enmTipoIdTomador.SubstituidoPorOutroCTeDataTipoEmissao)
            {
                // Both taker substitution types produce the same structure, with the same
                // T023_Outros_ChaveAcesso placed as the taker's NF-e key.
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new()
                {
                    InformacoesContribuinte = new()
                    {
                        ChaveAcessoNFeEmitidaTomador = t023.T023_Outros_ChaveAcesso,
                    }
                };
            }
            else if (t023.T023_Substituicao_Tomador_IDTipo == (int)enmTipoIdTomador.SubstituidoPorOutroCTeSemDataTipoEmissao)
            {
                cte.InformacoesCargaNormal.InformacoesCTeSubstituto = new()
                {
                    InformacoesContribuinte = new()
                    {
                        ChaveAcessoNFeEmitidaTomador = t023.T023_Outros_ChaveAcesso,
                    }
                };
            }
        }

        /// <summary>
        /// Esse método faz todas as finalizações necessárias para o envio do documento.
        /// Diversos detalhamentos do documento como a chave acesso, dígito verificador que serão preenchido no objeto do T008;
        /// </summary>
        /// <param name="cte"></param>
        /// <param name="t008"></param>
        private void FinalizacaoDF(CTeNormal cte, T008_Nfe_Solicitacoes t008)
        {
            // Builds the access key in field order: CTe prefix, CodigoUF, yyMM of the emission
            // date, emitter CNPJ, model, series padded to 3, number padded to 9, TipoEmissao,
            // CodigoCT, then the check digit. With a 2-character UF, a 14-digit CNPJ, a
            // 2-character model and an 8-character code, the key without the prefix is
            // 2+4+14+2+3+9+1+8+1 = 44 characters.
            StringBuilder cID = new StringBuilder();

            // DataEmissao already carries the offset from GetTimeZone. DateTime.Parse converts
            // such a string to the machine's local time before yyMM is taken.
            var tmpDt = DateTime.Parse(cte.Identificacao.DataEmissao);
            cID.Append("CTe");
            cID.Append(cte.Identificacao.CodigoUF);
            cID.Append(tmpDt.ToString("yyMM"));
            cID.Append(cte.Emitente.CNPJ);
            cID.Append(cte.Identificacao.Modelo);
            cID.Append(int.Parse(cte.Identificacao.Serie).ToString("000"));
            cID.Append(int.Parse(cte.Identificacao.Numero).ToString("000000000"));
            cID.Append(cte.Identificacao.TipoEmissao);
            cID.Append(cte.Identificacao.CodigoCT);
            // The check digit is computed over the key without the three-letter prefix and then
            // appended, so it covers every field from CodigoUF to CodigoCT.
            cte.Identificacao.DigitoVerificador = CalculatingDv(cID.ToString()[3..]);
            cID.Append(cte.Identificacao.DigitoVerificador);
            // T008 stores the bare key for later event and lookup requests, while cte.Id keeps the
            // CTe prefix for the XML attribute.
            t008.T008_ChaveAcesso = cID.ToString()[3..];
            cte.Id = cID.ToString();
            cte.versao = CONST_Versao;

            // The technical-responsible group is filled with fixed literal values, with the CNPJ
            // reduced to digits.
            cte.InformacoesResponsavelTecnico = new()
            {
                CNPJ = "11.222.333/0001-81".ToOnlyNumbers(),
                email = "desenvolvimento@empresa.example",
                fone = "1155550100",
                xContato = "Joao Exemplo / Maria Exemplo"
            };
        }

        /// <summary>
        /// Builds the transport units from a list of top-level units. Only units typed Transporte
        /// are used, and when none exist it returns null instead of an empty list, so the caller's
        /// property stays null.
        /// </summary>
        private List<BaseUnidadeTransporte> GetUnidadeTransporte(List<T049_CT_Unidades> unid)
        {
            List<BaseUnidadeTransporte> list = new();
            var unidTransp = unid.Where(w => w.T049_TipoUnidade == "Transporte").ToList();

            if (unidTransp.Any())
            {
                foreach (var item in unidTransp)
                {
                    // The cargo units nested under each transport unit take their seals from the
                    // transport-side collection (IsOrigemTransp true). The unit's own seals are
                    // limited to those without a T049_ID_Transp link, and the unit type is the
                    // first character of T049_Tipo.
                    list.Add(new()
                    {
                        InformacaoUnidadeDeCarga = GetUnidadeCarga(item.T049_CT_Unidades_Colecao_Pai.ToList(), true),
                        LacresUnidadeTransporte = GetLacres(item.T050_CT_Lacres.Where(a => !a.T049_ID_Transp.HasValue).ToList()),
                        QuantidadeRateada = item.T049_Qtde.FormatValue(2),
                        IdentificacaoUnidadeTransporte = item.T049_Identificacao,
                        TipoUnidadeTransporte = item.T049_Tipo[0..1]
                    });
                }
                return list;
            }

            return null;
        }

        /// <summary>
        /// Builds the cargo units, keeping only units typed Carga. It is called with the default
        /// false for top-level units of a document and with true from GetUnidadeTransporte for
        /// cargo held in a transport unit, which switches the seal collection.
        /// </summary>
        private List<BaseUnidadeCarga> GetUnidadeCarga(List<T049_CT_Unidades> unid, bool IsOrigemTransp = false)
        {
            List<BaseUnidadeCarga> list = new();
            var unidTransp = unid.Where(w => w.T049_TipoUnidade == "Carga").ToList();

            if (unidTransp.Any())
            {
                foreach (var item in unidTransp)
                {
                    // Foi adicionado esse IF, pois, conforme o modal de transporte, as informações de lacre estão em locais diferentes 
                    // dentro do documento eletrônico final
                    var lacresBruto = IsOrigemTransp ? item.T050_CT_Lacres_Transp : item.T050_CT_Lacres;

                    // The unit type is the first character of T049_Tipo and the apportioned
                    // quantity has two decimals. An empty seal collection gives null seals.
                    var unidade = new BaseUnidadeCarga
                    {
                        TipoUnidadeCarga = item.T049_Tipo[0..1],
                        QuantidadeRateada = item.T049_Qtde.FormatValue(2),
                        LacresUnidadeCarga = GetLacres(lacresBruto.ToList()),
                        IdentificacaoUnidadeCarga = item.T049_Identificacao
                    };
                    list.Add(unidade);
                }
                return list;
            }

            return null;
        }

        /// <summary>
        /// Turns each seal row into one number entry. With no rows it returns null, so the unit
        /// omits the seal list instead of sending an empty one.
        /// </summary>
        private List<BaseLacre> GetLacres(List<T050_CT_Lacres> lc)
        {
            List<BaseLacre> list = new();
            if (lc.Any())
            {
                foreach (var item in lc)
                {
                    list.Add(new() { Numero = item.T050_Lacre });
                }
                return list;
            }

            return null;
        }

        /// <summary>
        /// Resolves a city name and UF to its GeoCodigo by exact match. It runs a separate query
        /// for each call, and its error message always names the emitter municipality even when the
        /// lookup was for a party's address.
        /// </summary>
        private string GetCodigoMunicipio(string cidade, string uf, T008_Nfe_Solicitacoes t008)
        {
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == cidade && m.C002_UF == uf);
            if (municipio == null) throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {t008.T008_IDNF}");

            return municipio.C002_GeoCodigo;
        }

        /// <summary>
        /// Reads the key from the Id that FinalizacaoDF set, dropping the CTe prefix. The emission
        /// flag passed on is true for any TipoEmissao other than 1, so the contingency value 7
        /// gives true.
        /// </summary>
        private string QrCode(ParametersMakeXml parameters, string UrlConsulta)
        {
            var chNFe = parameters.CTe_Fiscal.CTe.Dados.Id.Substring(3);
            var tpAmb = SettingFileStatic.Config_Dfe_Ambiente.ToString();
            // The final URL is the SEFAZ lookup address, a question mark, and the query string
            // produced by QRCode.GetUrlQrCode_CTe from the key, environment, emission flag and
            // certificate.
            var tpEmis = parameters.CTe_Fiscal.CTe.Dados.Identificacao.TipoEmissao != "1";

            // Obtem a url do qr code da sefaz
            return $"{UrlConsulta}?{QRCode.GetUrlQrCode_CTe(chNFe, tpAmb, tpEmis, Certificado)}";
        }
    }
}

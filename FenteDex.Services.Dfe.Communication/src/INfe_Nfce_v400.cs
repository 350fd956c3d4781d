using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Gma.QrCodeNet.Encoding;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        //----- INÍCIO - LISTAS ANP ----- CST e cClassTrib
        private string[] Anp_ExcecaoIcmsSt
        {
            // Each access builds a new array, so callers can change the returned copy without
            // touching later reads.
            get
            {
                // Codes are kept as nine-character strings and compared as text, not numbers.
                return new string[] {
                    "210203001",
                    "320101001",
                    "320101002",
                    "320102002",
                    "320102001",
                    "320102003",
                    "320102005",
                    "320201001",
                    "320103001",
                    "220102001",
                    "320301001",
                    "320103002",
                    "820101032",
                    "820101026",
                    "820101027",
                    "820101004",
                    "820101005",
                    "820101022",
                    "820101031",
                    "820101030",
                    "820101014",
                    "820101006",
                    "820101016",
                    "820101015",
                    "820101025",
                    "820101017",
                    "820101018",
                    "820101019",
                    "820101020",
                    "820101021",
                    "420105001",
                    "420101005",
                    "420101004",
                    "420102005",
                    "420102004",
                    "420104001",
                    "820101033",
                    "820101034",
                    "420106001",
                    "820101011",
                    "820101003",
                    "820101013",
                    "820101012",
                    "420106002",
                    "830101001",
                    "420301004",
                    "420202001",
                    "420301001",
                    "420301002",
                    "410103001",
                    "410101001",
                    "410102001",
                    "430101004",
                    "510101001",
                    "510101002",
                    "510102001",
                    "510102002",
                    "510201001",
                    "510201003",
                    "510301003",
                    "510103001",
                    "510301001"
                };
            }
        }

        /// <summary>
        /// Shares no code with Anp_ExcecaoIcmsSt, so a product code found in both lists never needs
        /// a precedence rule between them.
        /// </summary>
        private string[] Anp_ExcecaoDifal
        {
            get
            {
                // Sixteen codes, returned as a fresh array on every read.
                return new string[] {
                    "820101001",
                    "820101010",
                    "810102001",
                    "810102004",
                    "810102002",
                    "810102003",
                    "810101002",
                    "810101001",
                    "810101003",
                    "220101003",
                    "220101004",
                    "220101002",
                    "220101001",
                    "220101005",
                    "220101006",
                    "560101001"
                };
            }
        }

        /// <summary>
        /// A single code, which is also listed in Anp_ExcecaoIcmsSt and Anp_Transportador.
        /// </summary>
        private string[] Anp_GLP
        {
            get
            {
                return new string[] {
                    "210203001"
                };
            }
        }

        /// <summary>
        /// All seven codes here also appear in Anp_ExcecaoIcmsSt.
        /// </summary>
        private string[] Anp_Biodisel
        {
            get
            {
                return new string[] {
                    "420102004",
                    "420102005",
                    "420105001",
                    "820101012",
                    "820101013",
                    "820101033",
                    "820101034"
                };
            }
        }

        private string[] Anp_Transportador
        {
            get
            {
                // Laid out in two columns only for reading; the array is one flat sequence in row
                // order, left value first.
                return new string[] {
                    "210101001", "420301002",
                    "210201001", "420301003",
                    "210201002", "510101001",
                    "210201003", "510101002",
                    "210202001", "510101003",
                    "210202002", "510102001",
                    "210202003", "510102002",
                    "210203001", "510102003",
                    "210203002", "510201001",
                    "210204001", "510201002",
                    "210204002", "510201003",
                    "210301001", "510301001",
                    "210301002", "510301002",
                    "210302001", "510301003",
                    "210302002", "540101001",
                    "210302003", "540101002",
                    "210302004", "810101001",
                    "220101001", "810101002",
                    "220101002", "810101003",
                    "220101003", "810102001",
                    "220101004", "810102002",
                    "220101005", "810102003",
                    "220101006", "810102004",
                    "220102001", "810201001",
                    "220102002", "810201002",
                    "320101001", "820101001",
                    "320101002", "820101002",
                    "320101003", "820101003",
                    "320102001", "820101004",
                    "320102002", "820101005",
                    "320102003", "820101006",
                    "320102004", "820101007",
                    "320103001", "820101008",
                    "320103002", "820101009",
                    "320201001", "820101010",
                    "320201002", "820101011",
                    "320301001", "820101012",
                    "320301002", "820101013",
                    "410101001", "820101014",
                    "410101002", "820101015",
                    "410102001", "820101016",
                    "410102002", "820101017",
                    "410103001", "820101018",
                    "420101003", "820101019",
                    "420101004", "820101020",
                    "420101005", "820101021",
                    "420102003", "820101022",
                    "420102004", "820101025",
                    "420102005", "820101026",
                    "420102006", "820101027",
                    "420104001", "820101028",
                    "420105001", "820101029",
                    "420201001", "820101030",
                    "420201002", "820101031",
                    "420201003", "820101032",
                    "420202001", "820101033",
                    "420301001", "820101034"
                };
            }
        }

        //----- FIM - LISTAS ANP
        //------ INÍCIO CADASTROS

        private string CfopSn { get { return "5.101;5.102;5.103;5.104;5.115"; } }

        //------ FIM CADASTROS

        #region Parametros Gerais

        private ContextModel DbContext { get; set; }
        /// <summary>
        /// Held for its namespace: MakeXml_Envia builds qrCode, urlChave and infNFeSupl names from
        /// it, so it must not be null when a model "65" note is emitted.
        /// </summary>
        public Documento Doc { get; private set; }

        #endregion Parametros Gerais

        #region Constantes

        /// <summary>
        /// Written as the version of the inutilização and receipt-query requests, which ignore any
        /// version carried in the parameters.
        /// </summary>
        private const string CONST_Versao = "4.00";

        #endregion Constantes

        #region Public Methods

        #region Construtor

        /// <summary>
        /// Nothing is loaded here; every builder queries the context when it runs, so the same
        /// instance reflects database changes between calls.
        /// </summary>
        public INfe_Nfce_v400(ContextModel dbContext, Documento documento)
        {
            this.DbContext = dbContext;
            this.Doc = documento;
        }

        #endregion Construtor

        #region Xml

        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            // Cancelamento and Eventos share one builder; any event type not listed falls out of
            // the switch into the exception below.
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return MakeXml_Envia(parameters);

                case TipoEvento.Envio_ConsultaRecibo:
                    return MakeXml_EnviaConsultaRecibo(parameters);

                case TipoEvento.Inutilizacao:
                    return MakeXml_Inutilizacao(parameters);

                case TipoEvento.Download:
                    return MakeXml_Download(parameters);

                case TipoEvento.Cancelamento:
                case TipoEvento.Eventos:
                    return MakeXml_Evento(parameters);

                case TipoEvento.ConsultaCadastro:
                    return MakeXml_ConsultaCadastro(parameters);

                case TipoEvento.ConsultaDestinadas:
                    return MakeXml_ConsultaDestinadas(parameters);

                case TipoEvento.ConsultaStatusSefaz:
                    return MakeXml_ConsultaStatusSefaz(parameters);

                case TipoEvento.ConsultaCsc:
                    return MakeXml_ConsultaCsc(parameters);

                case TipoEvento.ConsultaSitDFe:
                    return MakeXml_ConsultaSituacaoDfe(parameters);


            }
            // Reached for TipoEvento values without a case, so adding a new event type requires a
            // case here.
            throw new NotImplementedException("Tipo de Evento não implementado...");
        }

        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            // Only Envio has an update path; every other listed type breaks out of the switch and
            // ends in the same exception as an unknown type.
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return UpdateXml_Envia(parameters);

                case TipoEvento.Envio_ConsultaRecibo:
                case TipoEvento.Inutilizacao:
                case TipoEvento.Cancelamento:
                case TipoEvento.Download:
                case TipoEvento.Eventos:
                case TipoEvento.ConsultaCadastro:
                case TipoEvento.ConsultaDestinadas:
                case TipoEvento.ConsultaStatusSefaz:
                case TipoEvento.ConsultaSitDFe:
                    break;
            }
            throw new NotImplementedException("Tipo de Evento não implementado...");
        }


        /// <summary>
        /// Builds the taxpayer registry query, identified by at most one of IE, CPF or CNPJ plus
        /// the state.
        /// </summary>
        private string MakeXml_ConsultaCadastro(ParametersMakeXml parameters)
        {
            var eNFe = new NFe_GP();
            var nGP = new NFe_GP03();

            eNFe.Versao = parameters.Consulta_Cadastro.Versao;

            if (!string.IsNullOrEmpty(parameters.Consulta_Cadastro.Documento))
            {
                // Dots, dashes and slashes are stripped, so "12.345.678/0001-90" is sent as
                // "12345678000190".
                var doc = parameters.Consulta_Cadastro.Documento.Replace(".", string.Empty).Replace("-", string.Empty)
                    .Replace("/", string.Empty);
                // The type is detected from the original formatted text, not the stripped one; if
                // it matches none of the three cases, no identifier is set and only service and UF
                // are sent.
                switch (strings.GetIdentificationDocType(parameters.Consulta_Cadastro.Documento))
                {
                    case TipoDeDocumentoIDEnum.InscricaoEstadual:
                        nGP.IE = doc;
                        break;
                    case TipoDeDocumentoIDEnum.Cpf:
                        nGP.CPF = doc;
                        break;
                    case TipoDeDocumentoIDEnum.Cnpj:
                        nGP.CNPJ = doc;
                        break;
                }
            }

            nGP.Servico = "CONS-CAD";
            nGP.UF = parameters.Consulta_Cadastro.Uf;
            eNFe.InfConsulta = nGP;

            return XmlHandler.DoSerializer(eNFe, "http://www.portalfiscal.inf.br/nfe");
        }

        private string MakeXml_ConsultaCsc(ParametersMakeXml parameters)
        {
            // TipoOperacao is the enum's integer value as text, and RaizCNPJ is the first eight
            // characters of the cleaned CNPJ, so the CNPJ must have at least eight characters or
            // Substring throws.
            var nfeCsc = new NFce_AP()
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                TipoOperacao = ((int)parameters.Consulta_Csc.EnumTipoOp).ToString(),
                RaizCNPJ = GetEmpresa.CNPJ.RemoveIlegalChars().Substring(0, 8),
            };

            // DadosCsc is optional and stays unset when the caller supplies none.
            if (parameters.Consulta_Csc.DadosCsc != null)
            {
                nfeCsc.DadosCsc = parameters.Consulta_Csc.DadosCsc;
            }

            return XmlHandler.DoSerializer(nfeCsc, "http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary>
        /// Builds the distribution query for documents addressed to the company, either for one
        /// exact NSU or for everything after the last NSU received.
        /// </summary>
        private string MakeXml_ConsultaDestinadas(ParametersMakeXml parameters)
        {
            var Emp = DbContext.Empresa.First();
            // Both NSU objects are built with the same fifteen-digit padding, for example 42
            // becomes "000000000000042"; only one of them is attached below.
            var nfeScDistDfeNsu = new DFe_A10() { NSU = parameters.Consulta_Destinadas.Nsu.ToString("000000000000000") };
            var nfeScDDNsuNsu = new DFe_A04() { ultimo_NSU = parameters.Consulta_Destinadas.Nsu.ToString("000000000000000") };

            // The UF sent is the numeric ID of the company's state, not its two-letter code.
            var intCUF = DbContext.C005_UF.FirstOrDefault(p => p.C005_Sigla == Emp.UF).C005_ID;

            // A CNPJ given in the parameters takes priority; otherwise the company's cleaned CNPJ
            // is sent, and CPF stays null.
            var eNFe = new DFe_A()
            {
                Versao = parameters.Consulta_Destinadas.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                CNPJ = parameters.Consulta_Destinadas.Cnpj ?? Emp.CNPJ.RemoveIlegalChars(),
                CPF = null,
                UF = intCUF.ToString()
            };

            // IsPorNsu asks for that single NSU; otherwise the value is the last NSU already
            // received and the service returns what follows it.
            if (parameters.Consulta_Destinadas.IsPorNsu)
            {
                eNFe.Consulta_NSU = nfeScDistDfeNsu;
            }
            else
            {
                eNFe.Distribuicao_NSU = nfeScDDNsuNsu;
            }

            return XmlHandler.DoSerializer(eNFe, "http://www.portalfiscal.inf.br/nfe");
        }

        private string MakeXml_ConsultaSituacaoDfe(ParametersMakeXml parameters)
        {
            // Asks for the current status of one document, identified only by its access key.
            var nfeConsultarDFe = new NFe_EP()
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "CONSULTAR",
                ChaveAcesso = parameters.NFeNFCe_Fiscal.ChaveAcesso
            };

            return XmlHandler.DoSerializer(nfeConsultarDFe, "http://www.portalfiscal.inf.br/nfe");
        }

        private string MakeXml_ConsultaStatusSefaz(ParametersMakeXml parameters)
        {
            // The status request needs only version, environment, numeric state ID and the fixed
            // "STATUS" service name.
            var nfeStatusServ = new NFe_FP() { Versao = parameters.ServiceData.Versao, Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(), UF = GetUfEmpresa.C005_ID.ToString(), Servico = "STATUS" };

            return XmlHandler.DoSerializer(nfeStatusServ, "http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary>
        /// Builds, signs and returns the full emission XML; as a side effect it stores the built
        /// object model in parameters.NFeNFCe_Fiscal.NFeNFCe.
        /// </summary>
        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            string infCpl = string.Empty;
            var eNFe = new NFe_A();


            // Reload discards values the context may have cached, so settings edited elsewhere
            // since the last load are used.
            var empresa = DbContext.Empresa.First();

            if (empresa != null) //Refresh no JSON de configuração
                DbContext.Entry(empresa).Reload();

            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();
            // The issuer's municipality is matched by name and state, so a city name differing in
            // spelling from C002_Municipios leads to the exception below.
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == empresa.Cidade && m.C002_UF == empresa.UF);
            var cliente = DbContext.NotasFiscais_Clientes.FirstOrDefault(e => e.Codigo == parameters.T008.NotasFiscais_Movimentos.Codigo_Cliente);

            // A recipient is required only for model "55"; other models, such as model "65", may
            // be emitted with a null cliente.
            if (cliente == null && parameters.T008.T008_Modelo.Equals("55"))
                throw new Exception($"Informações do destinatário não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");

            if (cliente != null) //Refresh no JSON de configuração
                DbContext.Entry(cliente).Reload();

            if (municipio == null)
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");


            // Products are read once and shared: Identificacao only learns whether any product has
            // a non-empty CstTrib, and Produtos receives the full list.
            var movimentoNotaFiscalProducts = GetProducts(DbContext, parameters.T008.T008_IDNF);

            Identificacao(eNFe, parameters.T008, municipio, empresa, cliente, movimentoNotaFiscalProducts.Any(a => !string.IsNullOrEmpty(a.CstTrib)));

            // infCpl is passed by reference so text gathered from referenced documents reaches
            // InformacoesAdicionais, which is why this call must run first.
            DocumentosReferenciados(eNFe, parameters.T008, ref infCpl);

            Emitente(eNFe, empresa, municipio);

            Destinatario(eNFe, parameters.T008, cliente, municipio);


            // The Simples Nacional ICMS rate is computed here and passed in rather than looked up
            // inside Produtos.
            Produtos(eNFe, parameters.T008, GetAliquotIcmsSn(), movimentoNotaFiscalProducts);

            InformacoesAdicionais(eNFe, parameters.T008, infCpl);

            Faturas(eNFe, parameters.T008);

            FormasPgto(eNFe, parameters.T008);

            // FinalizacaoDF runs last, after every section of eNFe has been filled.
            FinalizacaoDF(eNFe, parameters.T008);

            // serializa a nota e configura o QR Code, apenas para NFC-e
            parameters.NFeNFCe_Fiscal.NFeNFCe = new NFe_Root()
                { Dados = eNFe };
            var sXml = XmlHandler.DoSerializer(parameters.NFeNFCe_Fiscal.NFeNFCe, "http://www.portalfiscal.inf.br/nfe");
            // Signing has to happen before the QR code is built, because the QR code needs the
            // DigestValue that only exists in the signed XML.
            sXml = XmlTools.Sign(sXml, Certificado, "infNFe", "NFe", IsCertificateBD);

            // Definir o QR Code para NFC-e (Emissão normal)
            if (parameters.T008.T008_Modelo.Equals("65"))
            {
                // The signed XML is deserialized back into NFe_Root, but the rest of this block
                // works only on the XElement tree.
                var reflectionA = XmlHandler.UnSerializer(sXml, typeof(NFe_Root));

                // isolar o DigestValue de dentro do XML assinado
                var elements = XElement.Parse(sXml);
                // Gerar o QR Code
                var digestValue = elements.Descendants().FirstOrDefault(d => d.Name.LocalName == "DigestValue");
                // If the signed XML had no DigestValue element, digestValue would be null and this
                // line would throw.
                var qrCode = QrCode(parameters, digestValue.Value, parameters.NFeNFCe_Fiscal.QrdCode_Url);

                // adicionar elemento infNFeSupl
                elements.Elements().ElementAt(0).AddAfterSelf(new XElement(ExtensionsUsage.GetXName("infNFeSupl", Doc)));
                // adiciona nós qrCode e urlChave
                elements.Elements().ElementAt(1).Add(
                    new XElement(ExtensionsUsage.GetXName("qrCode", Doc), new XCData(qrCode)));
                // remover XMLNs do elemento qrCode
                var qrCodeNode = elements.Descendants(Doc.GetNamespaceX() + "qrCode");
                // Any explicit xmlns attribute is stripped from the qrCode nodes so they carry no
                // namespace declaration of their own in the output.
                qrCodeNode.Attributes("xmlns").Remove();

                // When no separate key-lookup URL is configured, urlChave falls back to the same
                // URL used for the QR code.
                if (string.IsNullOrEmpty(parameters.NFeNFCe_Fiscal.QrdCode_UrlChave))
                    elements.Elements().ElementAt(1).Add(new XElement(ExtensionsUsage.GetXName("urlChave", Doc), parameters.NFeNFCe_Fiscal.QrdCode_Url));
                else
                    elements.Elements().ElementAt(1).Add(new XElement(ExtensionsUsage.GetXName("urlChave", Doc), parameters.NFeNFCe_Fiscal.QrdCode_UrlChave));

                // remover XMLNs do elemento urlChave
                var urlChaveNode = elements.Descendants(Doc.GetNamespaceX() + "urlChave");
                urlChaveNode.Attributes("xmlns").Remove();

                // serializar o XML assinado
                var xmlDoc = new XmlDocument { PreserveWhitespace = false };
                // XElement.ToString indents its output; reloading with PreserveWhitespace false
                // drops that whitespace, so OuterXml returns the document without formatting.
                xmlDoc.LoadXml(elements.ToString());
                sXml = xmlDoc.OuterXml;
            }

            // remover o último nó
            var elementX = XElement.Parse(sXml);
            // The root's last child node is dropped before the document is signed again with the
            // same element names.
            elementX.LastNode.Remove();

            // assina o documento
            sXml = XmlTools.Sign(elementX.ToString(), Certificado, "infNFe", "NFe", IsCertificateBD);

            // The string returned is the output of this second signing, so for model "65" it
            // includes infNFeSupl.
            return sXml;
        }

        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            // The receipt number comes from the parsed response of the earlier send, so this
            // request only makes sense after an Envio has returned a receipt.
            var nfeConsultaRec = new NFe_BP()
            {
                Versao = CONST_Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Recibo = parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.ReciboLote.Numero
            };

            return XmlHandler.DoSerializer(nfeConsultaRec, "http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary>
        /// Builds a number-range voiding request whose start and end are the same note number, so
        /// exactly one number is voided.
        /// </summary>
        private string MakeXml_Inutilizacao(ParametersMakeXml parameters)
        {
            var eNFeInutiliza = new inutNFe_Root();
            var sb = new StringBuilder();

            eNFeInutiliza.versao = CONST_Versao;

            // The year is the two-digit year of T008_DataHora, for example 2024 gives "24", and
            // the justification has illegal characters removed.
            eNFeInutiliza.Dados = new inutNFe_DP()
            {
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "INUTILIZAR",
                UF = GetUfEmpresa.C005_ID.ToString(),
                Ano = parameters.T008.T008_DataHora.ToString("yy"),
                CNPJ = GetEmpresa.CNPJ.RemoveIlegalChars(),
                Modelo = parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                Serie = parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                NFInicial = parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                NFFinal = parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                Justificativa = parameters.T008.NotasFiscais_Movimentos.JustificativaDeCancelamento.RemoveIlegalChars()
            };

            // Id layout: "ID" + numeric state ID + year + CNPJ + model + three-digit series +
            // start number + end number, each number padded to nine digits.
            sb.Append("ID");
            sb.Append(GetUfEmpresa.C005_ID.ToString());
            sb.Append(parameters.T008.T008_DataHora.ToString("yy"));
            // The CNPJ in the Id must be the same one set in Dados.CNPJ above: the issuer's.
            sb.Append(eNFeInutiliza.Dados.CNPJ);
            sb.Append(parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo);
            // The series must parse as an integer; "1" becomes "001".
            sb.Append(int.Parse(eNFeInutiliza.Dados.Serie).ToString("000"));
            sb.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));
            // Appended twice because start and end are the same number: state 35, year "24", model
            // "65", series "001" and note 123 end the Id with "65001000000123000000123".
            sb.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));

            eNFeInutiliza.Dados.Id = sb.ToString();

            return XmlHandler.DoSerializer(eNFeInutiliza, "http://www.portalfiscal.inf.br/nfe");
        }

        private string MakeXml_Download(ParametersMakeXml parameters)
        {
            // Builds a download request for one document by access key, sent under the company's
            // CNPJ.
            var empresa = DbContext.Empresa.First();

            if (empresa != null) //Refresh no JSON de configuração
                DbContext.Entry(empresa).Reload();

            var municipio =
                DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == empresa.Cidade && m.C002_UF == empresa.UF);

            // The municipality is needed only for its geocode, whose first two characters become
            // the UF field.
            if (municipio == null)
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");


            var eNFeInutiliza = new DFe_A
            {
                Versao = parameters.Evento.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                CNPJ = empresa.CNPJ.RemoveIlegalChars(),
                CPF = null,
                UF = municipio.C002_GeoCodigo.Substring(0,2),
                Consulta_ChaveNFe =  new DFe_A11 { chNFe = parameters.T008.T008_ChaveAcesso}
            };


            return XmlHandler.DoSerializer(eNFeInutiliza, "http://www.portalfiscal.inf.br/nfe");
        }
        #endregion Xml

        #endregion Public Methods
    }
}

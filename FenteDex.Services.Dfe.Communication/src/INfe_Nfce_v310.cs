/*
 * Builds the XML request bodies for NF-e (model 55) and NFC-e (model 65) at version 3.10:
 * authorization, receipt query, number voiding, download, events, registry, recipient, status, CSC
 * and situation queries. MakeXml picks a private builder by TipoEvento. Each builder fills a
 * serializable object tree from ParametersMakeXml, from rows read through DbContext and from
 * base-class members such as GetEmpresa and GetUfEmpresa, then serializes it under the
 * portalfiscal NFe namespace. The authorization path runs a fixed chain of helpers that all write
 * into one NFe_A, signs the result and, for model 65, appends a QR code block. UpdateXml_Envia
 * re-signs an authorization XML built earlier after rewriting its emission date and emission type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.Model;
using FenteDex.Services.Dfe.Communication.Utils;
using Encoding = System.Text.Encoding;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Holds a shared ContextModel and Documento for its whole life, so one instance can serve
    /// several builds as long as the context stays usable; the certificate, the server clock
    /// adjustment and the company data come from the ServiceController base.
    /// </summary>
    public class INfe_Nfce_v310 : ServiceController, IDocumento
    {
        /// <summary>
        /// Written as the version attribute of the receipt query, the number-voiding request and
        /// the infNFe element. The other builders take their version from the parameters instead.
        /// </summary>
        private const string CONST_Versao = "3.10";

        //CST_p00 tributado pelo ICMS
        //CST_p20 tributado pelo ICMS com redução de base
        //CST_p30 com cobrança de ICMS por substituição tributária
        //CST_p40 isenta
        //CST_p41 não tributada
        //CST_p50 suspensa
        //CST_p51 diferido
        //CST_p60 cobrado anteriormente por substituição tributária
        //CST_p70 com redução da base de cálculo e cobrança do ICMS por substituição tributária
        //CST_p90 Outras
        //CST_n102 tributada pelo Simples Nacional sem permissão de crédito
        //CST_n103 isenção do ICMS no Simples Nacional para faixa de receita bruta
        //CST_n300 Imune
        //CST_n400 Não Tributada pelo Simples Nacional
        //CST_n500 ICMS cobrado anteriormente por substituição tributária (substituído) ou por antecipação
        //CST_n900 Outros
        //CST_n201 tributada pelo Simples Nacional com permissão de crédito e com cobrança do ICMS por Substituição Tributária
        //CST_n101 tributada pelo Simples Nacional com permissão de crédito
        //CST_n202 tributada pelo Simples Nacional sem permissão de crédito e com cobrança do ICMS por Substituição Tributária
        //CST_n203 isenção do ICMS nos Simples Nacional para faixa de receita bruta e com cobrança do ICMS por Substituição Tributária

        /// <summary> Retorna ou atualiza lista de produtos para excecao de DIFAL </summary>
        public string[] Anp_ExcecaoDifal => new[] {
            // GASOLINAS
            "820101001", "820101010",
            // DIESEIS
            "810102001", "810102004", "810102002", "810102003",
            // GNV
            "810101002", "810101001", "810101003",
            // OLEOS LUBRIFICANTES
            "220101003", "220101004", "220101002", "220101001", "220101005", "220101006",
            // OUTROS COMBUSTIVEIS NAO DIESEIS
            "560101001"
        };


        /// <summary> Texto fixo de cfop de Simplificado </summary>
        public string CfopSn => "5.101;5.102;5.103;5.104;5.115";

        /// <summary> Contexto </summary>
        public ContextModel DbContext { get; set; }

        /// <summary> Documentação </summary>
        public Documento Doc { get; private set; }

        /// <summary> Construtor </summary>
        public INfe_Nfce_v310(
            ContextModel dbContext,
            Documento documento
        )
        {
            // Parameters
            DbContext = dbContext;
            // Doc supplies the XML names through GetXName and GetNamespaceX when MakeXml_Envia and
            // UpdateXml_Envia edit the serialized tree, so names resolve in that document's
            // namespace.
            Doc = documento;
        }

        #region * Implementação de interface

        /// <summary> Criação do arquivo XML </summary>
        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            // Each case returns the serialized string built by one private builder. Callers must
            // have filled the part of ParametersMakeXml that the chosen builder reads, for example
            // Consulta_Cadastro for the registry query or T008 and Evento for events.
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
                // Cancellation and the other events share one builder; MakeXml_Evento decides the
                // event code from T008_Tipo and the stored T027 row, not from this enum value.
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
                // Any TipoEvento without a case, such as one added to the enum later, fails here
                // with NotImplementedException instead of returning an empty string.
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        /// <summary> Atualiza xml de envio </summary>
        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            // Only Envio has an update path. Every listed case falls through to the default throw,
            // so callers can rely on UpdateXml for authorization XML only.
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return UpdateXml_Envia(parameters);
                
                case TipoEvento.Inutilizacao:
                case TipoEvento.Download:
                case TipoEvento.Eventos:
                case TipoEvento.Envio_ConsultaRecibo:
                case TipoEvento.ConsultaCadastro:
                case TipoEvento.ConsultaDestinadas:
                case TipoEvento.ConsultaStatusSefaz:
                case TipoEvento.ConsultaCsc:
                case TipoEvento.ConsultaSitDFe:
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        /// <summary> Criação do arquivo XML para testes </summary>
        public string MakeXmlTeste(TipoEvento eTipo)
        {
            // Every case, listed or not, ends in the same throw; this method never returns a
            // value.
            switch (eTipo)
            {
                case TipoEvento.Envio:
                case TipoEvento.Envio_ConsultaRecibo:
                case TipoEvento.Inutilizacao:
                case TipoEvento.Download:
                case TipoEvento.Eventos:
                case TipoEvento.ConsultaDestinadas:
                case TipoEvento.ConsultaStatusSefaz:
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }
        #endregion

        #region Métodos de criação de XML

        /// <summary> Cria xml de consulta cadastro </summary>
        private string MakeXml_ConsultaCadastro(ParametersMakeXml parameters)
        {
            // The version comes from the registry parameters, not from CONST_Versao, so the caller
            // decides which schema the registry query targets.
            var doc = new NFe_GP()
            {
                Versao = parameters.Consulta_Cadastro.Versao,
            };

            #region -- Preenchimento dos dados da consulta de cadastro --

            var xmlConsultaCadastro = new NFe_GP03();

            // With a null or empty document none of IE, CPF or CNPJ is set, and the request
            // carries only the service name and UF.
            if (!string.IsNullOrEmpty(parameters.Consulta_Cadastro.Documento))
            {
                // Dots, hyphens and slashes are stripped so a formatted CNPJ such as
                // 12.345.678/0001-99 becomes 12345678000199 before it goes into the tag.
                var documento = parameters.Consulta_Cadastro.Documento
                    .Replace(".", string.Empty)
                    .Replace("-", string.Empty)
                    .Replace("/", string.Empty);

                // The type is detected on the original, still formatted string, while the tag
                // receives the stripped copy; a value of a type not listed leaves all three tags
                // unset.
                switch (parameters.Consulta_Cadastro.Documento.GetIdentificationDocType())
                {
                    // A state registration goes into IE. An empty document sets none of the three
                    // tags.
                    case TipoDeDocumentoIDEnum.InscricaoEstadual:
                        xmlConsultaCadastro.IE = documento;
                        break;
                    case TipoDeDocumentoIDEnum.Cpf:
                        xmlConsultaCadastro.CPF = documento;
                        break;
                    case TipoDeDocumentoIDEnum.Cnpj:
                        xmlConsultaCadastro.CNPJ = documento;
                        break;
                }
            }

            // CONS-CAD is the fixed service name this request carries; the UF is copied as given,
            // with no lookup.
            xmlConsultaCadastro.Servico = "CONS-CAD";
            xmlConsultaCadastro.UF = parameters.Consulta_Cadastro.Uf;
            #endregion

            doc.InfConsulta = xmlConsultaCadastro;

            // The same namespace string is passed by every builder in this class, so all
            // serialized requests share one default namespace.
            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary> Cria o xml de cnsCSC </summary>
        /// <remarks>
        /// Esse método tem poucas mudanças na versão 3.0 em relação à versão 2.0, apenas a definição do
        /// Namespace String e os atributos deles, que foram ajustados para o Namespace padrão.
        /// </remarks>
        private string MakeXml_ConsultaCsc(ParametersMakeXml parameters)
        {
            // RaizCNPJ is the first eight characters of the cleaned company CNPJ, e.g.
            // 12.345.678/0001-99 gives 12345678. The operation type is written as the integer
            // value of the enum. A CNPJ shorter than eight characters after cleaning makes
            // Substring throw.
            var nfeAp = new NFce_AP()
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                TipoOperacao = ((int)parameters.Consulta_Csc.EnumTipoOp).ToString(),
                RaizCNPJ = GetEmpresa.CNPJ.RemoveIlegalChars().Substring(0, 8)
            };
            // The CSC data block is optional; when the caller gives none, only the query header is
            // serialized.
            if (parameters.Consulta_Csc.DadosCsc != null)
            {
                nfeAp.DadosCsc = parameters.Consulta_Csc.DadosCsc;
            }
            return nfeAp.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary> Cria xml de consulta destinadas </summary>
        /// <remarks>
        /// 1 - UF agora está em APENAS Uma Tag;
        /// 2 - tag de Consulta e Distribuição mudaram de nome
        /// </remarks>
        private string MakeXml_ConsultaDestinadas(ParametersMakeXml parameters)
        {
            // The first Empresa row is the issuer for this request. Both its UF and its CNPJ feed
            // the request below.
            var empresa = DbContext.Empresa.First();
            // Both NSU objects are built, but only one is attached below. The NSU is padded to
            // fifteen digits, e.g. 42 becomes 000000000000042.
            var ConsNSU = new DFe_A10
            {
                NSU = parameters.Consulta_Destinadas.Nsu.ToString("000000000000000")
            };
            var ultNSU = new DFe_A04
            {
                ultimo_NSU = parameters.Consulta_Destinadas.Nsu.ToString("000000000000000")
            };
            // The numeric UF code comes from C005_UF by the company's state abbreviation;
            // FirstOrDefault returning null here would throw on C005_ID, so a matching row must
            // exist.
            var cUF = DbContext.C005_UF.FirstOrDefault(p => p.C005_Sigla == empresa.UF).C005_ID;
            var doc = new DFe_A
            {
                Versao = parameters.Consulta_Destinadas.Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                CNPJ = parameters.Consulta_Destinadas.Cnpj ?? empresa.CNPJ.RemoveIlegalChars(),
                CPF = null,
                UF = cUF.ToString()
            };
            // IsPorNsu selects a query for one specific NSU; otherwise the request asks for the
            // distribution that follows the given last NSU.
            if (parameters.Consulta_Destinadas.IsPorNsu)
                doc.Consulta_NSU = ConsNSU;
            else
                doc.Distribuicao_NSU = ultNSU;

            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }
        /// <summary> Cria xml de consulta situação dfe </summary>
        private string MakeXml_ConsultaSituacaoDfe(ParametersMakeXml parameters)
        {
            // Asks for the situation of a single document by its access key, which must already be
            // present in NFeNFCe_Fiscal.
            var doc = new NFe_EP
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "CONSULTAR",
                ChaveAcesso = parameters.NFeNFCe_Fiscal.ChaveAcesso
            };

            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }
        /// <summary> Cria xml de consulta status do servico </summary>
        private string MakeXml_ConsultaStatusSefaz(ParametersMakeXml parameters)
        {
            // The status request carries only environment, UF code and the fixed STATUS service
            // name; the UF code comes from the base class's company UF row.
            var doc = new NFe_FP
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                UF = GetUfEmpresa.C005_ID.ToString(),
                Servico = "STATUS"
            };

            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary> Cria xml de envio </summary>
        /// <remarks>
        /// <para>
        /// 1 - Assinatura XML;
        /// 2 - tag de Contingência movida no Nó C, no qual adequa a versão do Schema do procNFe.
        /// </para>
        /// <para>Criação do arquivo XML com base na NFe_v200.cs </para>
        /// </remarks>
        /// <exception cref="Exception"></exception>
        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            // Starts empty and is filled by DocumentosReferenciados through ref, then passed to
            // InformacoesAdicionais, so the referenced-document step must run before the
            // additional-information step.
            var szInfoAdicionais = string.Empty;
            var doc = new NFe_A();

            // Reloading the company and the movement discards cached entity state so this build
            // uses the database values as they are now, which matters when the same context served
            // earlier builds.
            var emp = DbContext.Empresa.First();
            if (emp != null)
                DbContext.Entry(emp).Reload();
            // The movement holds the model, totals, items and referenced documents that every
            // helper below reads.
            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();

            // The issuer's municipality is matched by city name and UF text, so a spelling
            // difference between Empresa and C002_Municipios makes it null and stops the build a
            // few lines below.
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == emp.Cidade && m.C002_UF == emp.UF);

            // The recipient is optional for model 65; for model 55 its absence aborts the build.
            var nfCli = DbContext.NotasFiscais_Clientes.FirstOrDefault(e => e.Codigo == parameters.T008.NotasFiscais_Movimentos.Codigo_Cliente);

            // Verifica se há alteração no modelo
            if (parameters.T008.T008_Modelo != parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo)
            {
                // T008_Modelo is overwritten with the movement's model so every later check on
                // T008_Modelo matches the mod tag written by Identificacao.
                parameters.T008.T008_Modelo = parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo;
            }

            // This check runs after the model sync, so it sees the model the note will actually
            // carry.
            if (nfCli == null && parameters.T008.T008_Modelo.Equals("55"))
            {
                throw new Exception($"Informações do destinatário não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");
            }

            if (nfCli != null)
            {
                DbContext.Entry(nfCli).Reload();
            }

            // The municipality check comes after the recipient check, so for model 55 a missing
            // recipient is reported first.
            if (municipio == null)
            {
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");
            }

            #region -- Dados do cabeçalho da NFe --

            // Identificacao must run first: the later helpers read nfe.Identificacao for cUF,
            // idDest, tpNF, indFinal and mod, and DocumentosReferenciados adds its references to
            // that same object.
            this.Identificacao(doc, parameters.T008, municipio);

            // Besides adding referenced documents, this step produces the additional-information
            // text passed on below.
            DocumentosReferenciados(doc, parameters.T008, ref szInfoAdicionais);

            #region -- Dados do emitente --

            // The issuer address UF set here is read later by Produtos for the interstate rate
            // lookup and as a fallback UF for fuel items.
            this.Emitente(doc, emp, municipio);

            #endregion

            #region -- Dados do destinatário --

            // Destinatario also fills the authorized download list and may set the delivery place;
            // its indIEDest and IE values drive the tax branches in Produtos.
            this.Destinatario(doc, parameters.T008, nfCli, municipio);

            #endregion

            #endregion

            

            #region -- Detalhamento dos itens envolvidos na nota fiscal (Produtos) --

            // The Simples Nacional credit rate from the base class switches Produtos between CSOSN
            // groups, for a rate above zero, and regular CST groups.
            this.Produtos(doc, parameters.T008, base.GetAliquotIcmsSn());

            #endregion

            #region -- Dados para itens de informações adicionais para nota  --

            // Runs only when the text from DocumentosReferenciados is not empty.
            this.InformacoesAdicionais(doc, parameters.T008, szInfoAdicionais);

            #endregion

            #region -- Dados da fatura da Nota Fiscal --

            // Creates the billing block only when the model flag asks for it and receivables
            // exist.
            this.Faturas(doc, parameters.T008);

            #endregion

            #region -- Formas de pagamento --
            // Payment detail is built for model 65 only.
            this.FormasPgto(doc, parameters.T008);

            #endregion

            #region -- Finalizando Dados da Nota Fiscal --

            // Must come last among the helpers: the access key uses the finished identification
            // and issuer fields, and it also writes the key back onto T008.
            FinalizacaoDF(doc, parameters.T008);

            #endregion

            // The root is stored on the parameters so QrCode and later steps such as
            // UpdateXml_Envia can read the built tree.
            parameters.NFeNFCe_Fiscal.NFeNFCe = new NFe_Root { Dados = doc };
            // Serialization happens before any model-specific text change; the string is edited
            // and signed from here on.
            var xml = parameters.NFeNFCe_Fiscal.NFeNFCe.DoSerializer("http://www.portalfiscal.inf.br/nfe");

            // For NFC-e the payment elements are serialized under the name pag310 and renamed to
            // pag in the text before signing, so the signed content already carries the final
            // name.
            if (parameters.T008.T008_Modelo.Equals("65"))
                xml = xml.Replace("pag310", "pag");

            // Signs the infNFe element within an NFe root using the base-class certificate; the
            // returned string replaces the unsigned one.
            xml = XmlTools.Sign(xml, Certificado, "infNFe", "NFe", IsCertificateBD);

            if (parameters.T008.T008_Modelo.Equals("65"))
            {
                xml.UnSerializer(typeof(NFe_Root));
                // The QR code block is added after signing, as a sibling of infNFe and not inside
                // it, so the content of the signed element is left as it was.
                var xmlNfce = XElement.Parse(xml);
                // The first DigestValue in the signed document feeds the QR code; if signing
                // produced none, Value on null would throw.
                var digestValue = xmlNfce.Descendants().FirstOrDefault(d => d.Name.LocalName == "DigestValue");

                // QrCode reads the access key and totals from the stored root, so FinalizacaoDF
                // and Produtos must already have run.
                var qrcode = QrCode(parameters, digestValue.Value, parameters.NFeNFCe_Fiscal.QrdCode_Url);

                // Inserts infNFeSupl right after the first child, which makes it the child at
                // index 1 that the next line fills.
                xmlNfce.Elements().ElementAt(0).AddAfterSelf(new XElement(Doc.GetXName("infNFeSupl")));
                // The QR URL goes in as CDATA so its query characters need no escaping.
                xmlNfce.Elements().ElementAt(1).Add(new XElement(Doc.GetXName("qrCode"), new XCData(qrcode)));
                // Drops any xmlns attribute left on qrCode so the element inherits the document
                // namespace without a redundant declaration.
                xmlNfce.Descendants(NamespacesDFe.GetNamespaceX(Doc) + "qrCode").Attributes("xmlns").Remove();

                // Reloading with PreserveWhitespace false and taking OuterXml yields the document
                // without the indentation that XElement.ToString adds.
                var newXmlDoc = new XmlDocument { PreserveWhitespace = false };
                newXmlDoc.LoadXml(xmlNfce.ToString());
                xml = newXmlDoc.OuterXml;
            }

            return xml;
        }

        /// <summary> Cria o xml de envio para consultar recibo </summary>
        /// <remarks>Criação do arquivo XML com base na NFe_v200.cs</remarks>
        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            #region Cria xml

            // Uses the receipt number returned by a previous submission, held in the parsed
            // response on NFeNFCe_Fiscal.Envio.
            var doc = new NFe_BP
            {
                Versao = INfe_Nfce_v310.CONST_Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Recibo = parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.ReciboLote.Numero
            };

            #endregion

            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }


        /// <summary> Cria o xml de inutilização </summary>
        /// <remarks>
        /// * Versão alterada para caber Schema da produção;
        /// * Consumindo do Object atual, que puxará da base de dados da empresa.
        /// </remarks>
        private string MakeXml_Inutilizacao(ParametersMakeXml parameters)
        {
            #region Cria xml

            // The request voids a range whose start and end are the same movement number, so each
            // call covers exactly one note.
            var doc = new inutNFe_Root();
            var inutId = new System.Text.StringBuilder();
            doc.versao = INfe_Nfce_v310.CONST_Versao;
            // Year, model, series and number come from the same movement that feeds the Id below,
            // so the Id and the body agree.
            doc.Dados = new inutNFe_DP
            {
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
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

            inutId.Append("ID"); //Chave de acesso deste objeto a ser assinada
            inutId.Append(GetUfEmpresa.C005_ID.ToString());
            inutId.Append(parameters.T008.T008_DataHora.ToString("yy"));
            inutId.Append(GetEmpresa.CNPJ.RemoveIlegalChars());
            inutId.Append(parameters.T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo);
            // The series is parsed as an integer and padded to three digits, e.g. series 1 becomes
            // 001; a non-numeric series makes int.Parse throw.
            inutId.Append(int.Parse(doc.Dados.Serie).ToString("000"));
            // The start and end numbers are each padded to nine digits; for note 1234 the Id ends
            // with 000001234000001234.
            inutId.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));
            inutId.Append(parameters.T008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString("000000000"));
            // The finished Id is "ID" + UF code + two-digit year + CNPJ + model + three-digit
            // series + start + end.
            doc.Dados.Id = inutId.ToString();

            #endregion

            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary> Cria o xml de download </summary>
        /// <remarks>6 - Correção das Tags para o Schema atual da produção</remarks>
        private string MakeXml_Download(ParametersMakeXml parameters)
        {
            #region Cria xml

            // Loads and reloads the first company row so the CNPJ and city come from the current
            // database state.
            var emp = DbContext.Empresa.First();
            if (emp != null)
                DbContext.Entry(emp).Reload();

            // The municipality supplies the UF code as the first two digits of its geocode, e.g. a
            // geocode starting 35 gives UF 35.
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == emp.Cidade && m.C002_UF == emp.UF);
            if (municipio == null)
            {
                throw new Exception("Informações do emitente[municipio] não encontradas para a requisição n°: " +
                    parameters.T008.T008_IDNF);
            }

            // Downloads one document by the access key stored on T008; CPF is left null so only
            // the CNPJ identifies the requester.
            var doc = new DFe_A
            {
                Versao = parameters.Evento.Versao,
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                CNPJ = emp.CNPJ.RemoveIlegalChars(),
                CPF = null,
                UF = municipio.C002_GeoCodigo.Substring(0, 2),
                Consulta_ChaveNFe = new DFe_A11
                {
                    chNFe = parameters.T008.T008_ChaveAcesso
                }
            };

            #endregion

            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary> Cria o xml de evento </summary>
        /// <remarks>3 - Retirada da tag nPrazo do node de Evento_EC06. A mesma não é mais válida!</remarks>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {
            #region Verifica o tipo de evento

            // Holds the description written for the recipient manifestation events in the inner
            // switch further down.
            var szTipoEvento = string.Empty;
            var doc = new envEventoNFe();
            // Characters 20 and 21 of the 44-character access key hold the model in the layout
            // FinalizacaoDF builds, e.g. a key whose 21st and 22nd digits are 65 is an NFC-e.
            var nModelo = parameters.T008.T008_ChaveAcesso.Substring(20, 2);
            var szEvento = string.Empty;
            T027_EventosNFe ev = null;
            var nSeq = 0;
            T009_Nfe_Retornos rt = null;
            // The event time is the local clock shifted by the server adjustment for this model.
            var tmNow = DateTime.Now.Add(GetTimeAdjustSrv(nModelo));

            // Sets szEvento to the event code or codes to search for; a T008_Tipo with no case
            // leaves szEvento empty.
            switch (parameters.T008.T008_Tipo)
            {
                //(0 = Envio da NFe ao SEFAZ) não possui evento

                case (int)enum_BeltaDex_T008.Cancelamento: //cancelamento
                    // Cancellation searches only for stored events of type 110111.
                    szEvento = "110111";
                    break;

                case (int)enum_BeltaDex_T008.CartaCorrecao: //carta de correção
                    // Correction letters are rejected for model 65 before any database lookup.
                    if (nModelo.Equals("65")) throw new InvalidOperationException("Não é possível emitir carta de correção para NFC-e!");
                    szEvento = "110110";
                    break;

                // The literal 5 and the two manifestation enum values share this branch.
                case 5: //manifesto do destinatário
                case (int)enum_BeltaDex_T008.ManifestacaoDestinatario:
                case (int)enum_BeltaDex_T008.ManifestacaoDestinatarioAuto:
                    if (nModelo.Equals("65")) throw new InvalidOperationException("Não é possível emitir manifestação do destinatário para NFC-e!");
                    // The stored type is matched with szEvento.Contains(T027_Tipo), so any type
                    // that appears as a substring of this text matches, e.g. 210210 or 210240.
                    szEvento = "'210200210210210220210240'";
                    break;
                //(9 = Consulta andamento processamento da mensagem(lote) não possui evento
                //(10 = Consulta situação da NFe não possui evento)
                //(11- Inutilização de faixa de numeração)
                //(12 = Consulta do cadastro de contribuintes do ICMS)
                //(13 = Consulta Cadastro Novo(2.00))
                //(14 = Consulta Destinatárias Novo(2.00))
            }
            // An event of the matching type without a protocol is preferred, which selects one
            // still waiting for authorization.
            ev = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo == null);
            if (ev == null)
            {
                // If none is pending, an event that already has a protocol is used, so resending
                // an event that was already registered still builds.
                ev = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo != null);
                if (ev == null)
                {
                    // This exception type tells the caller that the request can be removed, as its
                    // event data no longer exists.
                    throw new InvalidDataCanRemoveException($"As informações do evento para a solicitação {parameters.T008.T008_IDNF} não foram encontradas!");
                }
            }

            // The chosen event and, below, the note's return row are stored on the parameters for
            // whatever handles the response.
            parameters.Evento.T027 = ev;

            // B02 - Incrementa o número de sequência do evento atual do tipo de evento para o destinatário
            // B02 - Somente para carta de correção, nos demais é sempre 1
            nSeq = parameters.T008.T008_Tipo.Equals(7) ? ev.T027_Sequencial : 1;

            // After the first attempt the event row is reloaded so text or sequence changed since
            // the last try are used.
            if (parameters.T008.T008_NumeroTentativas > 1)
            {
                DbContext.Entry(ev).Reload();
            }

            // The return row holds the authorization protocol, needed for cancellation; the other
            // events build with it null.
            rt = DbContext.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == parameters.T008.T008_IDNF);

            parameters.Evento.T009 = rt;

            #endregion

            #region Cria xml

            // The lot Id reuses the event sequence, so a correction letter with sequence 3 is sent
            // in lot 3 and any other event in lot 1.
            doc.Versao = parameters.Evento.Versao;
            doc.IdLote = nSeq.ToString();
            var evento = new EventoNFe { Versao = parameters.Evento.Versao };
            // DataHora_Evento adds a time zone suffix: -03:00 when the event body's UF is 91,
            // otherwise the model's NF-e or NFC-e zone from BaseControllerSvc. Id is "ID" + type +
            // key + two-digit sequence, e.g. type 110111 with sequence 1 gives ID110111 followed
            // by the 44-digit key and 01.
            var infEvento = new InfEventoNFe
            {
                Ambiente = SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                ChaveAcesso = ev.T027_ChaveAcesso,
                CNPJ = GetEmpresa.CNPJ.RemoveIlegalChars(),
                CPF = null,
                DataHora_Evento = tmNow.ToString("yyyy-MM-ddTHH:mm:ss") + (!parameters.Evento.Uf.Equals("91") ? parameters.T008.T008_Modelo == "55" ? BaseControllerSvc.TimeZoneNfe : BaseControllerSvc.TimeZoneNfce : "-03:00"),
                Id = "ID" + ev.T027_Tipo + ev.T027_ChaveAcesso + nSeq.ToString("00"),
                Orgao = parameters.Evento.Uf,
                Sequencial = nSeq.ToString(),
                Tipo_Evento = ev.T027_Tipo,
                Versao = parameters.Evento.Versao
            };
            evento.infEvento = infEvento;
            doc.Evento = evento;

            // The body is chosen by the stored event type, not by T008_Tipo, so the row found
            // above decides which detEvento and schema are used.
            switch (ev.T027_Tipo)
            {
                // Carta de correção
                case "110110":
                    // The usage condition is a fixed legal text that the correction-letter event
                    // carries.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 ");
                    sb.Append("e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: ");
                    sb.Append("I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; ");
                    sb.Append("II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; ");
                    sb.Append("III - a data de emissao ou de saida.");

                    // The correction detail has its own version 1.00, separate from the event
                    // version.
                    doc.Evento.infEvento.detEvento = new DetEventoNFe()
                    {
                        DescricaoEvento = "Carta de Correcao",
                        TextoCorrecao = ev.T027_xTExto.RemoveIlegalChars(),
                        CondicaoUso = sb.ToString(),
                        Versao = "1.00"
                    };
                    // The schema name is stored on the parameters so the caller validates against
                    // the matching file; each event type sets its own prefix plus the event
                    // version.
                    parameters.Evento.Schema = "envCCe_v" + parameters.Evento.Versao;
                    break;

                // Cancelamento por evento
                case "110111":
                    // Cancellation needs the authorization protocol from the return row; without
                    // one the build stops here.
                    if (rt == null) throw new Exception("Retorno da nota com chave de acesso nº " + parameters.T008.T008_ChaveAcesso + " não encontrado. Contate o suporte!");

                    doc.Evento.infEvento.detEvento = new DetEventoNFe()
                    {
                        Versao = parameters.Evento.Versao,
                        DescricaoEvento = "Cancelamento",
                        Protocolo = rt.T009_Protocolo,
                        Justificativa = ev.T027_xTExto.RemoveIlegalChars()
                    };

                    // The justification comes from the stored event text with illegal characters
                    // removed.
                    parameters.Evento.Schema = "envEventoCancNFe_v" + parameters.Evento.Versao;
                    break;

                // 210200 Confirmacao da operacao
                // 210210 Ciencia da operacao
                // 210220 Desconhecimento da operacao
                // 210240 Operacao nao realizada
                case "210200":
                case "210210":
                case "210220":
                case "210240":

                    // All four manifestation types share one detail object whose description is
                    // filled by the inner switch.
                    doc.Evento.infEvento.detEvento = new DetEventoNFe() { Versao = parameters.Evento.Versao };

                    switch (ev.T027_Tipo)
                    {
                        //210200	Confirmacao da Operacao
                        case "210200":
                            szTipoEvento = "Confirmacao da Operacao";
                            break;
                        //210210	Ciencia da Operacao
                        case "210210":
                            szTipoEvento = "Ciencia da Operacao";
                            break;
                        //210220	Desconhecimento da Operacao
                        case "210220":
                            szTipoEvento = "Desconhecimento da Operacao";
                            break;
                        //210240	Operacao nao Realizada
                        case "210240":
                            szTipoEvento = "Operacao nao Realizada";
                            // Only "Operacao nao Realizada" carries a justification among the
                            // manifestation events.
                            doc.Evento.infEvento.detEvento.Justificativa = ev.T027_xTExto.RemoveIlegalChars();
                            break;
                    }
                    // For the four listed types szTipoEvento always holds one of the inner case
                    // descriptions at this point.
                    doc.Evento.infEvento.detEvento.DescricaoEvento = szTipoEvento;
                    // The four manifestation events validate against one schema.
                    parameters.Evento.Schema = "envConfRecebto_v" + parameters.Evento.Versao;
                    break;

                // A stored type outside the listed codes is reported instead of sending an empty
                // event.
                default:
                    throw new Exception("Evento de NF-e desconhecido. Contate o Suporte!");
            }

            #endregion

            return doc.DoSerializer("http://www.portalfiscal.inf.br/nfe");
        }

        #endregion

        #region metodos auxiliares de montagem do xml

        /// <summary> Tag A - Informções da nota fiscal </summary>
        private void Identificacao(
            NFe_A nfe,
            T008_Nfe_Solicitacoes t008,
            C002_Municipios municipio
        )
        {
            // Fills the ide block (identification): nature of operation, model, series, number,
            // dates, emission type and destination scope. The object created here is replaced by
            // the initializer below before use.
            var ide = new NFe_B();

            #region Modalidade de pagamento
            /*
             * node de indPag
             * 0=Pagamento à vista;
             * 1=Pagamento a prazo;
             * 2=Outros.
             */
            #endregion

            var sOper = t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Length > 60
                ? t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Substring(0, 60).RemoveIlegalChars()
                : t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao.Trim().RemoveIlegalChars();

            // The emission date text is built without time zone; the zone is appended when it is
            // assigned to dhEmi.
            var szDataNota = default(string);

            // A normal emission is dated at build time; an offline contingency keeps the sale's
            // stored time so the note shows when the sale happened.
            if (!t008.T008_IsContingenciaOffLine)
            {
                szDataNota = DateTime.Now.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss");
            }
            else
            {
                // In both branches the server adjustment for the model is added before formatting.
                szDataNota = t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss");
            }

            var sDate = szDataNota;

            #region Dados da identificacao de nota fiscal
            /*
             * Importante, identificar o modelo de impressão e a finalidade da nota fiscal.
             */
            ide = new NFe_B
            {
                cUF = municipio.C002_GeoCodigo.Substring(0, 2),
                cNF = t008.NotasFiscais_Movimentos.CodigoAleatorio,
                natOp = sOper,
                indPag = "2",
                mod = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                serie = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                nNF = t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                cMunFG = municipio.C002_GeoCodigo,
                tpAmb = SettingFileStatic.Config_Dfe_Ambiente.ToString(),

                // Identifica a finalidade da nota fiscal
                finNFe = t008.NotasFiscais_Movimentos.Finalidade.ToString(),

                // Processo de emissão da NF-e
                procEmi = "0",
                verProc = "BeltaDex v6.1.20",

                dhEmi = sDate + GetTimeZone(t008.T008_Modelo, municipio.C002_UF),

                // Modelo de impressao da nota
                tpImp = (t008.T008_Modelo.Equals("65")) ? "4" : (SettingFileStatic.Config_Dfe_PaginaOrientacao + 1).ToString(),
                indFinal = "1",
                indPres = "1"
            };

            #endregion

            // The CFOP type decides the note direction: E gives tpNF 0 and S gives 1; any other
            // letter stops the build, as tpNF has no default.
            switch (t008.NotasFiscais_Movimentos.S010_CFOP.S010_Tipo)
            {
                case "E":
                    ide.tpNF = "0";
                    break;
                case "S":
                    ide.tpNF = "1";
                    break;
                default:
                    throw new Exception("Informações da CFOP não encontradas.");
            }

            // The exit date is written only for model 55 movements that ask for it.
            if (t008.T008_Modelo == "55" && t008.NotasFiscais_Movimentos.IsImprimirDataHoraSaida)
            {
                var szDataNotaSaiEnt = t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss");
                // Both strings are parsed back to DateTime only to compare them; the output keeps
                // the formatted text.
                var dtSaiEnt = Convert.ToDateTime(szDataNotaSaiEnt);
                var dtDhEmi = Convert.ToDateTime(sDate);

                // When the stored time is earlier than the emission, the emission time is used,
                // e.g. stored 10:00 and emission 10:05 give a dhSaiEnt of 10:05.
                ide.dhSaiEnt = (dtSaiEnt < dtDhEmi ? sDate : szDataNotaSaiEnt) + GetTimeZone(t008.T008_Modelo, municipio.C002_UF);
            }

            // The contingency time uses the stored sale time even when dhEmi used the current
            // clock.
            var szDataNotaBr = t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss") + GetTimeZone(t008.T008_Modelo, municipio.C002_UF);

            // Model 55 gets tpEmis 7 when the company UF has contingency switched on or the model
            // is flagged IsScan; model 65 gets 9 only in offline contingency; everything else gets
            // 1. The tpEmis chosen here becomes part of the access key in FinalizacaoDF.
            if (t008.T008_Modelo == "55" && (GetUfEmpresa.C005_ContigenciaNFAtivada || t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsScan))
            {
                ide.tpEmis = "7";
                ide.xJust = "Indisponibilidade de conexao com o servico na SEFAZ de origem.";
                ide.dhCont = szDataNotaBr;
            }
            else if (t008.T008_Modelo == "65" && t008.T008_IsContingenciaOffLine)
            {
                // Both contingency branches set the same justification text and date.
                ide.tpEmis = "9";
                ide.xJust = "Indisponibilidade de conexao com o servico na SEFAZ de origem.";
                ide.dhCont = szDataNotaBr;
            }
            else
            {
                // With tpEmis 1, xJust and dhCont stay unset.
                ide.tpEmis = "1";
            }

            // The CFOP origin letter selects idDest; Produtos later reads idDest "2" to decide on
            // the interstate rates and the DIFAL group.
            switch (t008.NotasFiscais_Movimentos.S010_CFOP.S010_Origem)
            {
                case "D":
                    ide.idDest = "1"; //nota interna
                    break;
                case "F":
                    ide.idDest = "2"; //interestadual
                    break;
                case "E":
                    ide.idDest = "3"; //nota exportação
                    break;
                default:
                    throw new InvalidDataException("Tipo de operação com natureza inválida ou desconhecida:" + t008.NotasFiscais_Movimentos.S010_ID);
            }

            // Assigned last, so a thrown exception above leaves nfe.Identificacao unset.
            nfe.Identificacao = ide;
        }

        /// <summary> Tag C - Emitente </summary>
        private void Emitente(
            NFe_A nfe,
            Empresa emp,
            C002_Municipios municipio
        )
        {
            // Names longer than 60 characters are cut to 60 before illegal characters are removed,
            // so the result can be shorter than 60. An empty complement is written as null so no
            // empty xCpl tag is emitted.
            var emitente = new NFe_C
            {
                CNPJ = emp.CNPJ.RemoveIlegalChars(),
                xFant = emp.Fantasia.Length > 60 ? emp.Fantasia.Substring(0, 60).RemoveIlegalChars() : emp.Fantasia.RemoveIlegalChars(),
                xNome = emp.RazaoSocial.Length > 60 ? emp.RazaoSocial.Substring(0, 60).RemoveIlegalChars() : emp.RazaoSocial.RemoveIlegalChars(),
                //'Endereço da Empresa
                Endereco = new NFe_C05
                {
                    CEP = emp.CEP.RemoveIlegalChars(),
                    cMun = municipio.C002_GeoCodigo,
                    cPais = "1058",
                    fone = emp.NumeroTelefone.RemoveIlegalChars(),
                    nro = emp.Numero.RemoveIlegalChars(),
                    UF = emp.UF,
                    xBairro = emp.Bairro.RemoveIlegalChars(),
                    xCpl = (string.IsNullOrEmpty(emp.Complemento)) ? null : emp.Complemento.RemoveIlegalChars(),
                    xLgr = emp.Endereco.RemoveIlegalChars(),
                    xMun = emp.Cidade.RemoveIlegalChars(),
                    xPais = "BRASIL"
                },

                CRT = emp.CRT,
                IE = emp.InscricaoEstadual.RemoveIlegalChars()
            };


            nfe.Emitente = emitente;
        }

        /// <summary> Tag E - Destinatário </summary>
        private void Destinatario(
            NFe_A nfe,
            T008_Nfe_Solicitacoes t008,
            NotasFiscais_Clientes nfCli,
            C002_Municipios municipio
        )
        {
            // IE is declared outside the recipient branch but is only read inside it.
            var IE = string.Empty;

            // Without a recipient no dest block is created; the model 55 check further down stops
            // such notes.
            if (nfCli != null)
            {
                var dest = new NFe_E();
                var szCpf = string.Empty;
                var szCnpj = string.Empty;

                // The document type decides whether the digits go to CPF or CNPJ; the other field
                // is set to null so only one is serialized.
                switch (nfCli.CPF_CNPJ.GetIdentificationDocType())
                {
                    case TipoDeDocumentoIDEnum.Nulo:
                        throw new InvalidOperationException("O número informado para CPF/CNPJ do Destinatário é ínválido! [" + nfCli.CPF_CNPJ + "]");
                    case TipoDeDocumentoIDEnum.Cpf:
                        szCpf = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        szCnpj = null;
                        break;
                    case TipoDeDocumentoIDEnum.Cnpj:
                        szCpf = null;
                        szCnpj = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }


                // Environment 2 replaces the recipient name with a fixed text; otherwise an empty
                // name becomes null.
                var szRazaoSocial = SettingFileStatic.Config_Dfe_Ambiente == 2
                    ? "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"
                    : nfCli.RazaoSocial == string.Empty ? null : nfCli.RazaoSocial;

                // The IE written here can be replaced again below, depending on whether it names a
                // contributor.
                IE = nfCli.IE.RemoveIlegalChars();

                // When the recipient's city or UF differs from the issuer's municipality, the
                // municipality variable is replaced with the recipient's, and the geocodes below
                // use it; when both match, the issuer's row is reused.
                if (!nfCli.Municipio.Equals(municipio.C002_Nome) || !nfCli.UF.Equals(municipio.C002_UF))
                {
                    municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == nfCli.Municipio && m.C002_UF == nfCli.UF);
                    if (municipio == null)
                    {
                        throw new Exception("Informações do destinatário[municipio] não encontradas para a requisição n°: " + t008.T008_IDNF);
                    }
                }

                dest.CPF = szCpf;
                dest.CNPJ = szCnpj;
                dest.IE = IE;
                // Names over 60 characters are cut, e.g. a 75-character name keeps its first 60; a
                // null name stays null.
                dest.xNome = szRazaoSocial?.Length > 60 ? szRazaoSocial?.Substring(0, 60) : szRazaoSocial;

                //Endereço do destinatário
                if (!string.IsNullOrEmpty(nfCli.Endereco))
                {
                    // The address block is written only when the street is filled. cMun is parsed
                    // as an integer and printed back, which removes leading zeros from the
                    // geocode.
                    dest.Endereco = new NFe_E05
                    {
                        CEP = nfCli.CEP.RemoveIlegalChars(),
                        cMun = int.Parse(municipio.C002_GeoCodigo).ToString(),
                        cPais = "1058",
                        fone = nfCli.Telefone.RemoveIlegalChars(),
                        nro = nfCli.Numero.RemoveIlegalChars(),
                        UF = nfCli.UF,
                        xBairro = nfCli.Bairro.RemoveIlegalChars(),
                        xCpl = nfCli.Complemento.RemoveIlegalChars(),
                        xLgr = nfCli.Endereco.RemoveIlegalChars(),
                        xMun = nfCli.Municipio.RemoveIlegalChars(),
                        xPais = "BRASIL"
                    };
                }

                // A filled IE other than ISENTO marks the recipient as contributor (1); an empty
                // IE or ISENTO gives 9 and drops the IE tag. Produtos checks indIEDest 9 for the
                // DIFAL group.
                if (!string.IsNullOrEmpty(IE) && !IE.Equals("ISENTO"))
                {
                    dest.indIEDest = "1";
                    dest.IE = IE;
                }
                else
                {
                    dest.indIEDest = "9";
                    dest.IE = null;
                }

                // CFOP id 929 also copies the recipient address into the delivery place block.
                if (t008.NotasFiscais_Movimentos.S010_ID.Equals("929")) //NFe remessa Entrega Futura
                {
                    nfe.LocalEntrega = new NFe_G
                    {
                        CNPJ = dest.CNPJ,
                        CPF = dest.CPF,
                        xLgr = nfCli.Endereco.RemoveIlegalChars(),
                        nro = nfCli.Numero.RemoveIlegalChars(),
                        xCpl = nfCli.Complemento.RemoveIlegalChars(),
                        xBairro = nfCli.Bairro.RemoveIlegalChars(),
                        cMun = municipio.C002_GeoCodigo,
                        xMun = nfCli.Municipio.RemoveIlegalChars(),
                        UF = nfCli.UF
                    };
                }

                // Set here and not earlier, so the later autXML check sees the finished recipient.
                nfe.Destinatario = dest;
            }
            else if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo.Equals("55"))
                throw new InvalidOperationException("Informações do destinatário são obrigatórias para notas fiscais modelo 55 (NF-e)");

            // Unless the recipient's CNPJ equals the fixed CNPJ literal, a note whose cUF is not
            // 29 authorizes that literal to download the XML; a note whose cUF is 29 authorizes a
            // different fixed CNPJ instead.
            if (nfe.Destinatario?.CNPJ != "11.222.333/0001-81".ToOnlyNumbers() && nfe.Identificacao.cUF != "29")
            {
                nfe.autXML = new List<NFe_GA01> {
                    new NFe_GA01 { CNPJ = "11.222.333/0001-81".ToOnlyNumbers() }
                };
            }
            else if (nfe.Identificacao.cUF == "29")
            {
                nfe.autXML = new List<NFe_GA01> {
                    new NFe_GA01 { CNPJ = "13937073000156" }
                };
            }

            // Each document registered for this recipient in C011 is added to the authorized
            // download list, as CNPJ or CPF according to its type.
            if (nfCli != null)
            {
                foreach (var item in DbContext.C011_Clientes_AutorizadosDownloadXML.Where(e => e.Cliente_Id == nfCli.CPF_CNPJ).ToList())
                {
                    nfe.autXML.Add(new NFe_GA01
                    {
                        CNPJ = item.C011_Id.GetIdentificationDocType() == TipoDeDocumentoIDEnum.Cnpj ? item.C011_Id.RemoveIlegalChars() : null,
                        CPF = item.C011_Id.GetIdentificationDocType() == TipoDeDocumentoIDEnum.Cpf ? item.C011_Id.RemoveIlegalChars() : null
                    });
                }
            }
        }

        /// <summary> Método auxiliar de montagem de GR, GF </summary>
        private void DocumentosReferenciados(
            NFe_A nfe, 
            T008_Nfe_Solicitacoes t008, 
            ref string szInfoAdicionais)
        {
            // Only model 55 carries references; for other models the text is taken as is, in the
            // last else.
            if (t008.T008_Modelo.Equals("55"))
            {
                // A standalone note (IsNFAvulsa) references every fiscal receipt in T014 and every
                // note in T015 of the movement.
                if (t008.NotasFiscais_Movimentos.IsNFAvulsa)
                {
                    nfe.Identificacao.NFReferenciada = new();

                    // Each receipt reference uses mod 2D with the COO padded to six digits and the
                    // ECF id to three, e.g. COO 42 on ECF 3 gives 000042 and 003.
                    foreach (var item in t008.NotasFiscais_Movimentos.T014_NFSaida_CFReferenciado)
                    {
                        nfe.Identificacao.NFReferenciada.Add(new()
                        {
                            ECF = new()
                            {
                                mod = "2D",
                                nCOO = item.T014_COO.ToString("000000"),
                                nECF = item.IDECF.ToString("000"),
                            }
                        });
                    }

                    foreach (var item in t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada)
                    {
                        // Electronic notes of model 55 or 65 are referenced by access key; others
                        // use the model 1/1A group.
                        if (item.T015_Modelo.Equals("55") || item.T015_Modelo.Equals("65"))
                        {
                            nfe.Identificacao.NFReferenciada.Add(new() { refNFe = item.T015_ChaveAcesso });
                        }
                        else
                        {
                            // Any municipality of the referenced note's UF gives the state code,
                            // as the first two digits of the geocode are the same for the whole
                            // state.
                            var estado = DbContext.C002_Municipios
                                .Where(c => c.C002_UF == item.T015_UF);

                            if (!estado.Any())
                                throw new Exception("Dados da unidade da federação informada na nota avulsa não encontrados.");

                            // AAMM is the referenced note's issue year and month, e.g. March of a
                            // year ending 24 gives 2403.
                            nfe.Identificacao.NFReferenciada.Add(new()
                            {
                                Modelo1A = new()
                                {
                                    AAMM = item.T015_DataDeEmissao.ToString("yyMM"),
                                    CNPJ = item.T015_CPFCNPJ.RemoveIlegalChars(),
                                    cUF = estado.First().C002_GeoCodigo.Substring(0, 2),
                                    mod = item.T015_Modelo,
                                    nNF = item.T015_Numero.ToString(),
                                    serie = item.T015_Serie
                                }
                            });
                        }
                    }

                    // The standalone note keeps the movement text unchanged, so the referenced
                    // numbers stay in it.
                    szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;
                }
                else if (t008.NotasFiscais_Movimentos.S010_ID.Contains("929")) //Cfop de Entrega Futura
                {
                    // Future-delivery CFOPs (S010_ID containing 929) use the linked notes when
                    // there are any, otherwise the fiscal receipts of the sales.
                    nfe.Identificacao.NFReferenciada = new();

                    if (t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada.Any())
                    {
                        // The prefix "Ref. C.F.: " is removed and each referenced number is then
                        // cut from the text, so only the remaining free text stays.
                        szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais
                            .Replace("Ref. C.F.: ", string.Empty);

                        foreach (var item in t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada)
                        {
                            if (item.T015_Modelo.Equals("55") || item.T015_Modelo.Equals("65"))
                            {
                                nfe.Identificacao.NFReferenciada.Add(new() { refNFe = item.T015_ChaveAcesso });

                                // A number followed by a comma is removed together with the comma;
                                // otherwise the bare number is removed. Given "123, 456", note 123
                                // leaves " 456" and note 456 leaves " ". The replace works on
                                // substrings, so 12 would also cut the digits inside 123.
                                if (szInfoAdicionais.Contains(item.T015_Numero + ","))
                                    szInfoAdicionais = szInfoAdicionais.Replace(item.T015_Numero + ",", string.Empty);
                                else if (szInfoAdicionais.Contains(item.T015_Numero.ToString()))
                                    szInfoAdicionais = szInfoAdicionais.Replace(item.T015_Numero.ToString(), string.Empty);
                            }
                            else
                            {
                                var estado = DbContext.C002_Municipios
                                    .Where(c => c.C002_UF == item.T015_UF);

                                if (!estado.Any())
                                    throw new Exception("Dados da unidade da federação informada na nota avulsa não encontrados.");

                                nfe.Identificacao.NFReferenciada.Add(new()
                                {
                                    Modelo1A = new()
                                    {
                                        AAMM = item.T015_DataDeEmissao.ToString("yyMM"),
                                        CNPJ = item.T015_CPFCNPJ.RemoveIlegalChars(),
                                        cUF = estado.First().C002_GeoCodigo.Substring(0, 2),
                                        mod = item.T015_Modelo,
                                        nNF = item.T015_Numero.ToString(),
                                        serie = item.T015_Serie
                                    }
                                });
                            }
                        }
                    } //Caso não exista a nota referenciada
                    else
                    {
                        // The sale codes of the note's items select the sale movements that hold
                        // the receipt number and PDV.
                        var codigoVenda = new List<int>();
                        codigoVenda.AddRange(t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(item => item.Codigo_Venda));

                        // IdVenda.Value in the filter assumes every candidate row has a sale id.
                        var movimentacoesEmVendas = DbContext.Movimentacoes_em_Vendas
                            .Where(m => codigoVenda.Contains(m.IdVenda.Value))
                            .ToList();

                        szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais
                            .Replace("Ref. C.F.: ", string.Empty);

                        //Agrupar as movimentações pela nota e pdv
                        foreach (var movimentacao in movimentacoesEmVendas.GroupBy(m => new
                        {
                            m.Numero_Cupom_Fiscal,
                            m.IdPdv
                        }))
                        {
                            // One reference is added per distinct pair of receipt number and PDV,
                            // so several items from the same receipt give a single reference.
                            nfe.Identificacao.NFReferenciada.Add(new()
                            {
                                ECF = new()
                                {
                                    mod = "2D",
                                    nCOO = movimentacao.Key.Numero_Cupom_Fiscal.Value.ToString("000000"),
                                    nECF = movimentacao.Key.IdPdv.Value.ToString("000"),
                                }
                            });

                            // The same removal rule as for linked notes applies to each receipt
                            // number.
                            if (szInfoAdicionais.Contains(movimentacao.Key.Numero_Cupom_Fiscal.Value + ","))
                                szInfoAdicionais = szInfoAdicionais.Replace(movimentacao.Key.Numero_Cupom_Fiscal.Value + ",", string.Empty);
                            else if (szInfoAdicionais.Contains(movimentacao.Key.Numero_Cupom_Fiscal.Value.ToString()))
                                szInfoAdicionais = szInfoAdicionais.Replace(movimentacao.Key.Numero_Cupom_Fiscal.Value.ToString(), string.Empty);
                        }
                    }
                }
                else
                {
                    // Other model 55 notes keep the movement text unchanged.
                    szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;
                }
            }
            else
            {
                szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;
            }
        }

        /// <summary> Método auxiliar de montagem de produtos, em nós H, I </summary>
        private void Produtos(
            NFe_A nfe,
            T008_Nfe_Solicitacoes t008,
            decimal pCredSn
        )
        {
            // Builds the items (det), sums the ICMS, ST, PIS, COFINS, FCP and DIFAL totals while
            // looping, then writes the totals and transport blocks. The item list is attached to
            // nfe at the end.
            var szProdServ = new List<NFe_H>();

            var obsFisco = string.Empty;

            var vSeg = string.Empty;
            var obsCont = string.Empty;

            #region -- Preenchendo as variáveis --

            // These accumulators collect values parsed back from the formatted tag text, so totals
            // equal the sum of the figures actually written in the items.
            decimal vBC = 0, totalVbc = 0, totalVIcms = 0, vPIS = 0, vCOFINS = 0, vBCST = 0, vICMSST = 0;
            double totalVFcpUFDest = 0, totalVICMSUFDest = 0, totalVICMSUFRemet = 0;
            double pICMSInter = 0, pICMSInterPart = 0;


            // Sums vTotTrib of the items only when the model flag IsImprimirIBPTAX is set.
            var totalTaxa = (decimal)0.00;
            // Interstate rates are looked up only for an interstate note (idDest 2) to a final
            // consumer. indFinal is always 1 from Identificacao, so in practice only idDest
            // decides. This reads Destinatario.Endereco, which Destinatario fills only when the
            // street is not empty.
            if (nfe.Identificacao.idDest == "2" && nfe.Identificacao.indFinal == "1")
            {
                // pICMSInter is the rate from the issuer's UF to the recipient's UF; a missing
                // S057 row gives 0.
                pICMSInter = DbContext.S057_ICMS_AL_OP_Interestaduais.FirstOrDefault(i => i.S057_UF_Origem == nfe.Emitente.Endereco.UF && i.S057_UF_Destino == nfe.Destinatario.Endereco.UF)?.S057_Aliquota ?? 0;
                // pICMSInterPart uses the recipient's UF as both origin and destination, which
                // reads that state's internal rate; it is 0 when missing.
                pICMSInterPart = DbContext.S057_ICMS_AL_OP_Interestaduais.FirstOrDefault(i => i.S057_UF_Origem == nfe.Destinatario.Endereco.UF && i.S057_UF_Destino == nfe.Destinatario.Endereco.UF)?.S057_Aliquota ?? 0;
            }

            // Items come from GetProducts for this note id; each element drives one det entry in
            // the order returned.
            var szProdutos = GetProducts(DbContext, t008.T008_IDNF);
            
            foreach (var item in szProdutos)
            {
                // The expression simplifies to szProdServ.Count() + 1, the 1-based position of the
                // current item: with 5 items and 2 already added it gives 5 - (5 - 3) = 3.
                var setItem = szProdutos.Count() - (szProdutos.Count() - (szProdServ.Count() + 1));
                // A fresh tax object per item; exactly one ICMS group is set on it per path below,
                // and none for an unknown CST.
                var prod = new NFe_M { ICMS = new NFe_N() };

                //Totalizadores de tributos
                if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirIBPTAX && item.vTotTrib > 0)
                {
                    // The item's approximate tax amount is written on the item and added to the
                    // note total.
                    prod.vTotTrib = item.vTotTrib.FormatValue();
                    totalTaxa += item.vTotTrib;
                }

                // A recipient without IE or with ISENTO, under a positive Simples Nacional rate,
                // skips the CST switch: CFOPs in CfopSn get CSOSN 102 and all others get CSOSN
                // 500. These groups add nothing to the ICMS totals.
                if ((string.IsNullOrEmpty(nfe.Destinatario?.IE) || nfe.Destinatario.IE == "ISENTO") && pCredSn > decimal.Zero) //Nota para consumidor final ou destinatario Isento
                {
                    // CfopSn is split on semicolons and compared by whole value, so item.Cfop must
                    // carry the dotted form, e.g. 5.102.
                    if (CfopSn.Split(';').Contains(item.Cfop))
                    {
                        prod.ICMS.ICMSSN102 = new NFe_N10d
                        {
                            CSOSN = "102",
                            orig = item.OrigemDaCompra.ToString(),
                        };
                    }
                    else
                    {
                        // The retained ST values are written as zero; pST is left null so that tag
                        // is omitted.
                        prod.ICMS.ICMSSN500 = new NFe_N10g
                        {
                            CSOSN = "500",
                            orig = item.OrigemDaCompra.ToString(),
                            pST = null,
                            vBCSTRet = decimal.Parse("0").FormatValue(),
                            vICMSSTRet = decimal.Parse("0").FormatValue()
                        };
                    }
                }
                else
                {
                    // Each CST maps to a Simples Nacional CSOSN group when pCredSn is above zero,
                    // otherwise to the regular CST group. An unlisted CST adds no ICMS group and
                    // nothing to the totals.
                    switch (item.CST_ICMS)
                    {
                        case "00":
                            if (pCredSn > decimal.Zero)
                            {
                                // vCredICMSSN is the item ICMS times the credit rate, e.g. VL_Icms
                                // 18.00 at pCredSn 2.5 gives 18.00 × 0.025 = 0.45.
                                prod.ICMS.ICMSSN101 = new NFe_N10c
                                {
                                    CSOSN = "101",
                                    orig = item.OrigemDaCompra.ToString(),
                                    pCredSN = pCredSn.FormatValue(),
                                    vCredICMSSN = (item.VL_Icms.Value * (pCredSn / 100)).FormatValue()
                                };
                            }
                            else
                            {
                                prod.ICMS.ICMS00 = new NFe_N02
                                {
                                    CST = "00",
                                    modBC = "3",
                                    orig = item.OrigemDaCompra.ToString(),
                                    vBC = item.BC_Icms.Value.FormatValue(),
                                    pICMS = item.AL_Icms.Value.FormatValue(),
                                    vICMS = item.VL_Icms.Value.FormatValue()
                                };

                                // The formatted base and tax are re-parsed with the en-us culture,
                                // so the totals add the same rounded numbers that appear in the
                                // tags.
                                vBC = decimal.Parse(prod.ICMS.ICMS00.vBC, new CultureInfo("en-us"));
                                totalVbc += vBC;
                                totalVIcms += decimal.Parse(prod.ICMS.ICMS00.vICMS, new CultureInfo("en-us"));
                            }
                            break;
                        case "10":
                            // CST 10 under Simples Nacional drops the ST values and emits CSOSN
                            // 102 only, so the ST totals are not increased on that path.
                            if (pCredSn > decimal.Zero)
                            {
                                prod.ICMS.ICMSSN102 = new NFe_N10d
                                {
                                    CSOSN = "102",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            else
                            {
                                prod.ICMS.ICMS10 = new NFe_N03
                                {
                                    CST = "10",
                                    modBC = "3",
                                    orig = item.OrigemDaCompra.ToString(),
                                    vBC = item.BC_Icms.Value.FormatValue(),
                                    pICMS = item.AL_Icms.Value.FormatValue(),
                                    vICMS = item.VL_Icms.Value.FormatValue(),
                                    modBCST = "0",
                                    vBCST = item.BC_Icms_ST.Value.FormatValue(),
                                    pICMSST = item.AL_Icms.Value.FormatValue(),
                                    vICMSST = item.VL_Icms_ST.Value.FormatValue()
                                };

                                //Calculando Total
                                vBC = decimal.Parse(prod.ICMS.ICMS10.vBC, new CultureInfo("en-us"));
                                totalVbc += vBC;
                                totalVIcms += decimal.Parse(prod.ICMS.ICMS10.vICMS, new CultureInfo("en-us"));
                                vBCST += decimal.Parse(prod.ICMS.ICMS10.vBCST, new CultureInfo("en-us"));
                                vICMSST += decimal.Parse(prod.ICMS.ICMS10.vICMSST, new CultureInfo("en-us"));
                            }
                            break;
                        case "20":
                            if (pCredSn > decimal.Zero)
                            {
                                // CST 20 under Simples Nacional is written as CSOSN 103 inside the
                                // ICMSSN102 group object.
                                prod.ICMS.ICMSSN102 = new NFe_N10d
                                {
                                    CSOSN = "103",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            else
                            {
                                // pRedBC is the share of the product value left out of the base:
                                // VProd 200.00 with BC_Icms 150.00 gives (200 - 150) / 200 × 100 =
                                // 25.00. A VProd of zero would divide by zero in double
                                // arithmetic.
                                prod.ICMS.ICMS20 = new NFe_N04
                                {
                                    CST = "20",
                                    modBC = "3",
                                    orig = item.OrigemDaCompra.ToString(),
                                    vBC = item.BC_Icms.Value.FormatValue(),
                                    pICMS = item.AL_Icms.Value.FormatValue(),
                                    vICMS = item.VL_Icms.Value.FormatValue(),
                                    pRedBC = ((item.VProd.Value - (double)item.BC_Icms.Value) / item.VProd.Value * 100).FormatValue()
                                };
                                vBC = decimal.Parse(prod.ICMS.ICMS20.vBC, new CultureInfo("en-us"));
                                totalVbc += vBC;
                                totalVIcms += decimal.Parse(prod.ICMS.ICMS20.vICMS, new CultureInfo("en-us"));
                            }
                            break;
                        case "30":
                            if (pCredSn > decimal.Zero)
                            {
                                // CST 30 under Simples Nacional becomes CSOSN 201 with the credit
                                // and ST values; only the ST totals grow, not vBC or vICMS.
                                prod.ICMS.ICMSSN201 = new NFe_N10e
                                {
                                    CSOSN = "201",
                                    orig = item.OrigemDaCompra.ToString(),
                                    modBCST = "4",
                                    vBCST = item.BC_Icms_ST.Value.FormatValue(),
                                    pICMSST = item.AL_Icms.Value.FormatValue(),
                                    vICMSST = item.VL_Icms_ST.Value.FormatValue(),
                                    pCredSN = pCredSn.FormatValue(),
                                    vCredICMSSN = (item.VL_Icms.Value * (pCredSn / 100)).FormatValue()
                                };
                                vBCST += decimal.Parse(prod.ICMS.ICMSSN201.vBCST, new CultureInfo("en-us"));
                                vICMSST += decimal.Parse(prod.ICMS.ICMSSN201.vICMSST, new CultureInfo("en-us"));
                            }
                            else
                            {
                                // The regular CST 30 group has no own-ICMS values, so only the ST
                                // totals are increased.
                                prod.ICMS.ICMS30 = new NFe_N05
                                {
                                    CST = "30",
                                    modBCST = "4",
                                    orig = item.OrigemDaCompra.ToString(),
                                    vBCST = item.BC_Icms_ST.Value.FormatValue(),
                                    pICMSST = item.AL_Icms.Value.FormatValue(),
                                    vICMSST = item.VL_Icms_ST.Value.FormatValue()
                                };
                                vBCST += decimal.Parse(prod.ICMS.ICMS30.vBCST, new CultureInfo("en-us"));
                                vICMSST += decimal.Parse(prod.ICMS.ICMS30.vICMSST, new CultureInfo("en-us"));
                            }
                            break;
                        case "40":
                            // CSTs 40 and 41 map to CSOSN 102 under Simples Nacional; CST 50 maps
                            // to 300 and CST 51 to 400, all through the ICMSSN102 group object.
                            if (pCredSn > decimal.Zero)
                            {
                                prod.ICMS.ICMSSN102 = new NFe_N10d
                                {
                                    CSOSN = "102",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            else
                            {
                                prod.ICMS.ICMS40 = new NFe_N06
                                {
                                    CST = "40",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            break;
                        case "41":
                            if (pCredSn > decimal.Zero)
                            {
                                prod.ICMS.ICMSSN102 = new NFe_N10d
                                {
                                    CSOSN = "102",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            else
                            {
                                prod.ICMS.ICMS40 = new NFe_N06
                                {
                                    CST = "41",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            break;
                        case "50":
                            if (pCredSn > decimal.Zero)
                            {
                                // CST 50 under Simples Nacional is written as CSOSN 300.
                                prod.ICMS.ICMSSN102 = new NFe_N10d
                                {
                                    CSOSN = "300",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            else
                            {
                                prod.ICMS.ICMS40 = new NFe_N06
                                {
                                    CST = "50",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            break;
                        case "51":
                            if (pCredSn > decimal.Zero)
                            {
                                // CST 51 under Simples Nacional is written as CSOSN 400.
                                prod.ICMS.ICMSSN102 = new NFe_N10d
                                {
                                    CSOSN = "400",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            else
                            {
                                prod.ICMS.ICMS51 = new NFe_N07
                                {
                                    CST = "51",
                                    orig = item.OrigemDaCompra.ToString()
                                };
                            }
                            break;
                        case "60":
                            if (pCredSn > decimal.Zero)
                            {
                                // CST 60 keeps zero retained values in both branches; nothing is
                                // added to the totals.
                                prod.ICMS.ICMSSN500 = new NFe_N10g
                                {
                                    CSOSN = "500",
                                    orig = item.OrigemDaCompra.ToString(),
                                    pST = null,
                                    vBCSTRet = decimal.Parse("0").FormatValue(),
                                    vICMSSTRet = decimal.Parse("0").FormatValue()
                                };
                            }
                            else
                            {
                                prod.ICMS.ICMS60 = new NFe_N08
                                {
                                    CST = "60",
                                    orig = item.OrigemDaCompra.ToString(),
                                    vBCSTRet = decimal.Parse("0").FormatValue(),
                                    vICMSSTRet = decimal.Parse("0").FormatValue()
                                };
                            }
                            break;
                        case "70":
                            if (pCredSn > decimal.Zero)
                            {
                                // CST 70 under Simples Nacional uses CSOSN 900 with the full base
                                // reduction, ST and credit values; all four total kinds are
                                // increased.
                                prod.ICMS.ICMSSN900 = new NFe_N10h
                                {
                                    CSOSN = "900",
                                    orig = item.OrigemDaCompra.ToString(),
                                    modBC = "3",
                                    vBC = item.BC_Icms.Value.FormatValue(),
                                    pRedBC = ((item.VProd.Value - (double)item.BC_Icms.Value) / item.VProd.Value * 100).FormatValue(),
                                    pICMS = item.AL_Icms.Value.FormatValue(),
                                    vICMS = item.VL_Icms.Value.FormatValue(),
                                    modBCST = "0",
                                    vBCST = item.BC_Icms_ST.Value.FormatValue(),
                                    pICMSST = item.AL_Icms.Value.FormatValue(),
                                    vICMSST = item.VL_Icms_ST.Value.FormatValue(),
                                    pCredSN = pCredSn.FormatValue(),
                                    vCredICMSSN = (item.VL_Icms.Value * (pCredSn / 100)).FormatValue()
                                };

                                vBC = decimal.Parse(prod.ICMS.ICMSSN900.vBC, new CultureInfo("en-us"));
                                totalVbc += vBC;
                                totalVIcms += decimal.Parse(prod.ICMS.ICMSSN900.vICMS, new CultureInfo("en-us"));
                                vBCST += decimal.Parse(prod.ICMS.ICMSSN900.vBCST, new CultureInfo("en-us"));
                                vICMSST += decimal.Parse(prod.ICMS.ICMSSN900.vICMSST, new CultureInfo("en-us"));
                            }
                            else
                            {
                                prod.ICMS.ICMS70 = new NFe_N09
                                {
                                    CST = "70",
                                    orig = item.OrigemDaCompra.ToString(),
                                    modBC = "3",
                                    pRedBC = ((item.VProd.Value - (double)item.BC_Icms.Value) / item.VProd.Value * 100).FormatValue(),
                                    vBC = item.BC_Icms.Value.FormatValue(),
                                    pICMS = item.AL_Icms.Value.FormatValue(),
                                    vICMS = item.VL_Icms.Value.FormatValue(),
                                    modBCST = "0",
                                    vBCST = item.BC_Icms_ST.Value.FormatValue(),
                                    pICMSST = item.AL_Icms.Value.FormatValue(),
                                    vICMSST = item.VL_Icms_ST.Value.FormatValue()
                                };

                                vBC = decimal.Parse(prod.ICMS.ICMS70.vBC, new CultureInfo("en-us"));
                                totalVbc += vBC;
                                totalVIcms += decimal.Parse(prod.ICMS.ICMS70.vICMS, new CultureInfo("en-us"));
                                vBCST += decimal.Parse(prod.ICMS.ICMS70.vBCST, new CultureInfo("en-us"));
                                vICMSST += decimal.Parse(prod.ICMS.ICMS70.vICMSST, new CultureInfo("en-us"));
                            }
                            break;
                        case "90":
                            if (pCredSn > decimal.Zero)
                            {
                                prod.ICMS.ICMSSN900 = new NFe_N10h
                                {
                                    CSOSN = "900",
                                    orig = item.OrigemDaCompra.ToString(),
                                    modBC = "3",
                                    vBC = item.BC_Icms.Value.FormatValue(),
                                    pICMS = item.AL_Icms.Value.FormatValue(),
                                    vICMS = item.VL_Icms.Value.FormatValue(),
                                    modBCST = "0",
                                    vBCST = item.BC_Icms_ST.Value.FormatValue(),
                                    pICMSST = item.AL_Icms.Value.FormatValue(),
                                    vICMSST = item.VL_Icms_ST.Value.FormatValue(),
                                    pCredSN = pCredSn.FormatValue(),
                                    vCredICMSSN = (item.VL_Icms.Value * (pCredSn / 100)).FormatValue()
                                };

                                vBC = decimal.Parse(prod.ICMS.ICMSSN900.vBC, new CultureInfo("en-us"));
                                totalVbc += vBC;
                                totalVIcms += decimal.Parse(prod.ICMS.ICMSSN900.vICMS, new CultureInfo("en-us"));

                                vBCST += decimal.Parse(prod.ICMS.ICMSSN900.vBCST, new CultureInfo("en-us"));
                                vICMSST += decimal.Parse(prod.ICMS.ICMSSN900.vICMSST, new CultureInfo("en-us"));
                            }
                            else
                            {
                                prod.ICMS.ICMS90 = new NFe_N10
                                {
                                    CST = "90",
                                    orig = item.OrigemDaCompra.ToString(),
                                    modBC = "3",
                                    vBC = item.BC_Icms.Value.FormatValue(),
                                    pICMS = item.AL_Icms.Value.FormatValue(),
                                    vICMS = item.VL_Icms.Value.FormatValue(),
                                    modBCST = "0",
                                    vBCST = item.BC_Icms_ST.Value.FormatValue(),
                                    pICMSST = item.AL_Icms.Value.FormatValue(),
                                    vICMSST = item.VL_Icms_ST.Value.FormatValue()
                                };
                                vBC = decimal.Parse(prod.ICMS.ICMS90.vBC, new CultureInfo("en-us"));
                                totalVbc += vBC;
                                totalVIcms += decimal.Parse(prod.ICMS.ICMS90.vICMS, new CultureInfo("en-us"));
                                vBCST += decimal.Parse(prod.ICMS.ICMS90.vBCST, new CultureInfo("en-us"));
                                vICMSST += decimal.Parse(prod.ICMS.ICMS90.vICMSST, new CultureInfo("en-us"));
                            }
                            break;
                        // Any other CST leaves the ICMS group empty for this item.
                        default:
                            break;
                    }
                }

                #region -- Tag de ICMS UFDest--
                // The DIFAL group (ICMSUFDest) is built only for an outgoing interstate note to a
                // final consumer whose recipient is a non-contributor (indIEDest 9).
                if (nfe.Identificacao.tpNF == "1" && nfe.Identificacao.idDest == "2" && nfe.Identificacao.indFinal == "1")      //OBRIGATORIO NESSE CASO ABAIXO:
                {
                    if (nfe.Destinatario?.indIEDest == "9") //Tag obrigatória quando o destinatário da NF-e for o consumidor final não contribuinte do ICMS (indIEDest=9)
                    {
                        // The recipient UF row supplies the FCP rate; without it the build stops.
                        var getAliqInter_Sql = DbContext.C005_UF.FirstOrDefault(u => u.C005_Sigla == nfe.Destinatario.Endereco.UF);
                        if (getAliqInter_Sql == null)
                        {
                            throw new InvalidOperationException("As informações da UF (" + nfe.Destinatario.Endereco.UF + ") não poderam ser encontradas!");
                        }

                        // Non-fuel items always enter; fuel items enter only if their ANP code is
                        // in Anp_ExcecaoDifal, which is rebuilt as a new array on each access.
                        if (!item.IsCombustivel || (item.IsCombustivel && Anp_ExcecaoDifal.Contains(item.IdAnp)))
                        {
                            var szPorcentagemResultante = default(double);
                            // The share given to the destination depends on the clock year when
                            // the XML is built: three listed years give 40, 60 and 80, and any
                            // other year gives 100.
                            if (DateTime.Now.Year == 2016)
                            {
                                szPorcentagemResultante = 40;
                            }
                            else if (DateTime.Now.Year == 2017)
                            {
                                szPorcentagemResultante = 60;
                            }
                            else if (DateTime.Now.Year == 2018)
                            {
                                szPorcentagemResultante = 80;
                            }
                            else
                            {
                                szPorcentagemResultante = 100;
                            }

                            var pICMSUFDest = 100 - szPorcentagemResultante; //Percentual do Imposto que fica para Empresa

                            double vICMSUFDest = 0, vICMSUFPart = 0, vFcpUFDest2 = 0, vbcUFDest2 = 0;
                            // With a base of zero or null all DIFAL values stay 0, but the group
                            // is still written.
                            if (item.BC_Icms > 0)
                            {
                                vbcUFDest2 = (double)item.BC_Icms.Value;
                                vFcpUFDest2 = vbcUFDest2 * (getAliqInter_Sql.C005_TaxaFCP / 100);
                                // The difference between the destination internal rate and the
                                // interstate rate is applied to the base: BC 100.00 at 18 and 12
                                // gives 6.00. A share of 100 sends all 6.00 to vICMSUFDest and 0
                                // to vICMSUFPart; a share of 60 splits it 3.60 and 2.40. FCP is BC
                                // × C005_TaxaFCP / 100, e.g. 2 on 100.00 gives 2.00.
                                var vICMSSeleciona = (double)item.BC_Icms.Value * ((pICMSInterPart - pICMSInter) / 100); //Valor de Icms
                                vICMSUFPart = vICMSSeleciona * (pICMSUFDest / 100);
                                vICMSUFDest = vICMSSeleciona * (szPorcentagemResultante / 100);
                            }

                            // The tags receive the values as named here: pICMSUFDest gets the
                            // internal rate held in pICMSInterPart, pICMSInterPart gets the year
                            // share, and vICMSUFRemet gets the issuer part.
                            prod.ICMSUFDest = new NFe_NA
                            {
                                vBCUFDest = vbcUFDest2.FormatValue(),
                                vBCFCPUFDest = vbcUFDest2.FormatValue(),
                                pFCPUFDest = getAliqInter_Sql.C005_TaxaFCP.FormatValue(),
                                pICMSUFDest = pICMSInterPart.FormatValue(),
                                pICMSInter = pICMSInter.FormatValue(),
                                pICMSInterPart = szPorcentagemResultante.FormatValue(),
                                vFCPUFDest = vFcpUFDest2.FormatValue(),
                                vICMSUFDest = vICMSUFDest.FormatValue(),
                                vICMSUFRemet = vICMSUFPart.FormatValue()
                            };

                            // These totals are kept as double and are written to the note totals
                            // after the loop.
                            totalVFcpUFDest += vFcpUFDest2;
                            totalVICMSUFDest += vICMSUFDest;
                            totalVICMSUFRemet += vICMSUFPart;
                        }
                    }
                }
                #endregion

                #region Pis
                // Every item must have a PIS CST listed here; any other value stops the build with
                // NotImplementedException.
                switch (item.CstPis)
                {
                    case "01":
                    case "02":
                        prod.PIS = new NFe_Q
                        {
                            Q02 = new NFe_Q02
                            {
                                CST = item.CstPis,
                                pPIS = item.AlPis.Value.FormatValue(),
                                vBC = item.BcPis.Value.FormatValue(),
                                vPIS = item.VlPis.Value.FormatValue()
                            }
                        };
                        // Only CSTs 01 and 02 add to the PIS total, using the formatted value
                        // re-parsed with the en-us culture.
                        vPIS += decimal.Parse(prod.PIS.Q02.vPIS, new CultureInfo("en-us"));    
                        break;

                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        prod.PIS = new NFe_Q
                        {
                            Q04 = new NFe_Q04
                            {
                                CST = item.CstPis
                            }
                        };
                        break;
                    // CST 05 is written as 08 in the non-taxed group.
                    case "05":
                        prod.PIS = new NFe_Q
                        {
                            Q04 = new NFe_Q04
                            {
                                CST = "08"
                            }
                        };
                        break;
                    case "49":
                    case "70":
                    case "73":
                    case "75":
                    case "98":
                    case "99":
                        // These CSTs are written with zero rate and zero value but use the product
                        // value as base.
                        prod.PIS = new NFe_Q
                        {
                            Q05 = new NFe_Q05
                            {
                                CST = item.CstPis,
                                pPIS = decimal.Parse("0").FormatValue(),
                                vBC = item.VProd.Value.FormatValue(),
                                vPIS = decimal.Parse("0").FormatValue()
                            }
                        };
                        break;
                    // The exception names the CST, so the offending product setting can be
                    // located.
                    default:
                        throw new NotImplementedException("CST do Pis " + item.CstPis + " não implementado.");
                }
                #endregion

                #region Cofins
                // COFINS follows the same CST mapping as PIS, including 05 written as 08 and the
                // same exception for unlisted codes.
                switch (item.CstCofins)
                {
                    case "01":
                    case "02":
                        prod.COFINS = new NFe_S
                        {
                            S02 = new NFe_S02
                            {
                                CST = item.CstCofins,
                                pCOFINS = item.AlCofins.Value.FormatValue(),
                                vBC = item.BcCofins.Value.FormatValue(),
                                vCOFINS = item.VlCofins.Value.FormatValue()
                            }
                        };
                        // Only CSTs 01 and 02 add to the COFINS total.
                        vCOFINS += decimal.Parse(prod.COFINS.S02.vCOFINS, new CultureInfo("en-us"));
                        break;

                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        prod.COFINS = new NFe_S
                        {
                            S04 = new NFe_S04
                            {
                                CST = item.CstCofins
                            }
                        };
                        break;
                    case "05":
                        prod.COFINS = new NFe_S
                        {
                            S04 = new NFe_S04
                            {
                                CST = "08"
                            }
                        };
                        break;
                    case "49":
                    case "70":
                    case "73":
                    case "75":
                    case "98":
                    case "99":
                        prod.COFINS = new NFe_S
                        {
                            S05 = new NFe_S05
                            {
                                CST = item.CstCofins,
                                pCOFINS = decimal.Parse("0").FormatValue(),
                                vBC = item.VProd.Value.FormatValue(),
                                vCOFINS = decimal.Parse("0").FormatValue()
                            }
                        };
                        break;
                    default:
                        throw new NotImplementedException("CST do Cofins " + item.CstCofins + " não implementado.");
                }
                #endregion

                // IPI is emitted only for items with a positive IPI value, always as CST 99 with
                // enquadramento 999.
                if (item.VL_Ipi > 0)
                {
                    prod.IPI = new NFe_O
                    {
                        cEnq = "999",
                        IPITrib = new NFe_O07
                        {
                            CST = "99",
                            vBC = item.BC_Ipi.Value.FormatValue(),
                            pIPI = item.AL_Ipi.Value.FormatValue(),
                            vIPI = item.VL_Ipi.Value.FormatValue()
                        }
                    };
                }

                // Despite the names, vSeg carries the item's vOutro and obsFisco carries its
                // discount. Values of 0.005 or less give null, so the tag is omitted.
                vSeg = item.vOutro != null && item.vOutro.Value > 0.005 ? item.vOutro.Value.FormatValue() : null;
                obsFisco = item.VDesc != null && item.VDesc.Value > 0.005 ? item.VDesc.Value.FormatValue() : null;

                #region -- Fixer para verificar se a notação de objeto tem CFOP inválido --
                // The CFOP must exist in S010; its S010_IsExigeL101NFe flag decides below whether
                // the fuel group is written.
                var s010 = DbContext.S010_CFOP.FirstOrDefault(c => c.S010_ID == item.Cfop);
                if (s010 == null)
                {
                    // The message uses the 1-based item position from setItem.
                    throw new InvalidOperationException("Código C.F.O.P. (" + item.Cfop + ") para o item " + setItem + " não encontrado na base de dados.");
                }
                #endregion

                //##LA - Tag de Classificação para COMBUSTIVEL LIQUIDO E GÁS NATURAL
                var nfeArma = default(NFe_LA01);
                // The fuel group needs an ANP code on the item and a CFOP that asks for it; UFCons
                // is the recipient's UF when an address exists, otherwise the issuer's UF.
                if (!string.IsNullOrEmpty(item.IdAnp) && s010.S010_IsExigeL101NFe)
                {
                    nfeArma = new NFe_LA01
                    {
                        cProdANP = item.IdAnp,
                        descANP = null,
                        UFCons = nfe.Destinatario?.Endereco != null ? nfe.Destinatario?.Endereco.UF : nfe.Emitente.Endereco.UF
                    };
                    //Encerrante adicionado apenas para produtos Combustiveis das CFOP 5667 e 5656
                    if (item.IsCombustivel && "5.667,5.656".Contains(item.Cfop) && !item.IsOcultarLMC)
                    {
                        // The pump meter data comes from the item's own tank and nozzle when a
                        // tank is set; otherwise from the first pump of an active tank for the
                        // product.
                        if (!string.IsNullOrEmpty(item.Tanque))
                        {
                            // The pump is matched by tank and nozzle code; none found stops the
                            // build.
                            var bombaAtual = DbContext.Bombas.FirstOrDefault(b => b.Tanque == item.Tanque && b.Codigo == item.Bico);

                            if (bombaAtual == null)
                            {
                                throw new InvalidDataException($"O tanque para o produto {item.CProd}-{item.XProd} não possui bicos/bombas ativos!");
                            }

                            // With a final reading, the start reading is derived from the sold
                            // quantity: a final 1050.5 and quantity 50.5 give a start of 1000.0.
                            if (item.vEncFin > 0)
                            {
                                double val =  item.vEncFin - item.QCom.Value;
                                nfeArma.encerrante = new NFe_LA11
                                {
                                    nBico = item.Bico,
                                    nBomba = bombaAtual.IDBomba,
                                    nTanque = item.Tanque,
                                    vEncIni = val.FormatEncerrante(),
                                    vEncFin = item.vEncFin.FormatEncerrante()
                                };
                            }
                            else
                            {
                                // Without a final reading the pump's own codes are used and fixed
                                // readings of 0 and 1 are written.
                                nfeArma.encerrante = new NFe_LA11
                                {
                                    nBico = bombaAtual.Codigo,
                                    nBomba = bombaAtual.Codigo,
                                    nTanque = bombaAtual.Tanque,
                                    vEncIni = 0D.FormatEncerrante(),
                                    vEncFin = 1.0D.FormatEncerrante()
                                };
                            }
                        }
                        else
                        {
                            // FirstOrDefault on tanks and then on pumps is dereferenced directly,
                            // so a product without an active tank or pump throws here.
                            var bombaAtual = DbContext.Tanques.FirstOrDefault(t => t.IDCombustivel == item.CProd && t.Desativado.Value == false).Bombas.FirstOrDefault();

                            nfeArma.encerrante = new NFe_LA11
                            {
                                nBico = bombaAtual.Codigo,
                                nBomba = bombaAtual.Codigo,
                                nTanque = bombaAtual.Tanque,
                                vEncIni = 0D.FormatEncerrante(),
                                vEncFin = 1.0D.FormatEncerrante()
                            };
                        } 
                    }
                }

                // In environment 2 the first item's description is replaced by a fixed text; every
                // other item uses its own description.
                if (setItem == 1 && FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Dfe_Ambiente == 2)
                    obsCont = ("NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                else
                    obsCont = item.XProd.RemoveIlegalChars();

                // Units and quantity for tax mirror the commercial ones. vUnTrib is VProd / QCom,
                // e.g. 100.00 over 4 units gives 25.00. Freight and insurance are written only
                // when positive.
                szProdServ.Add(new NFe_H
                {
                    nItem = setItem.ToString(),
                    Produto = new NFe_I
                    {
                        cProd = item.CProd,
                        cEAN = string.IsNullOrEmpty(item.CEan) ? string.Empty : item.CEan,
                        xProd = obsCont,
                        NCM = item.Ncm,
                        CFOP = item.Cfop.RemoveIlegalChars(),
                        uCom = item.UCom,
                        qCom = item.QCom.Value.FormatQtd(),
                        vUnCom = item.ValorUnitario.FormatUnitValue(),
                        vProd = item.VProd.Value.FormatValue(),
                        vDesc = obsFisco,
                        cEANTrib = string.IsNullOrEmpty(item.CEan) ? string.Empty : item.CEan,
                        uTrib = item.UCom,
                        qTrib = item.QCom.Value.FormatQtd(),
                        vUnTrib = (item.VProd.Value / item.QCom.Value).FormatUnitValue(),
                        indTot = "1",
                        vOutro =vSeg,
                        vFrete = (item.vFrete > 0) ? item.vFrete.Value.FormatValue() : null,
                        vSeg = (item.vSeguro > 0) ? item.vSeguro.Value.FormatValue() : null,                       

                        Combustiveis = nfeArma, //##Tag de L101
                        CEST = item.Cest
                    },

                    Imposto = prod
                });
            }

            // Under Simples Nacional with a recipient without IE or with ISENTO, the ICMS base and
            // value on the movement are set to zero and the ICMS total drops to zero. The movement
            // entity is changed here, not only the XML.
            if (string.IsNullOrEmpty(nfe.Destinatario?.IE) || nfe.Destinatario.IE == "ISENTO")
            {
                if (pCredSn > decimal.Zero)
                {
                    t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS = decimal.Zero;
                    t008.NotasFiscais_Movimentos.ValorDoICMS = decimal.Zero;
                    totalVIcms = decimal.Zero;
                }
            }
            #endregion

            #region -- Totais da NF-e --

            // Base, ST, PIS, COFINS, ICMS and DIFAL totals come from the loop; products, discount,
            // freight, insurance, IPI, other costs and the note total come from the movement
            // fields.
            nfe.Totais = new NFe_W { ICMSTot = new NFe_W02() };
            
            nfe.Totais.ICMSTot.vBC = totalVbc.FormatValue();
            nfe.Totais.ICMSTot.vBCST = vBCST.FormatValue();
            nfe.Totais.ICMSTot.vCOFINS = vCOFINS.FormatValue();
            // The discount, freight and other totals are taken from the movement, not summed from
            // the item tags.
            nfe.Totais.ICMSTot.vDesc = t008.NotasFiscais_Movimentos.ValorDesconto.FormatValue();
            nfe.Totais.ICMSTot.vFrete = t008.NotasFiscais_Movimentos.ValorFrete.FormatValue();
            nfe.Totais.ICMSTot.vICMS = totalVIcms.FormatValue();
            nfe.Totais.ICMSTot.vII = decimal.Parse("0").FormatValue();
            nfe.Totais.ICMSTot.vIPI = t008.NotasFiscais_Movimentos.ValorIPI.FormatValue();
            nfe.Totais.ICMSTot.vIPIDevol = null;
            // vNF is the movement's stored total; the payment values in FormasPgto and the QR code
            // also use it.
            nfe.Totais.ICMSTot.vNF = t008.NotasFiscais_Movimentos.ValorTotalDaNota.FormatValue();
            nfe.Totais.ICMSTot.vOutro = t008.NotasFiscais_Movimentos.ValorOutrasDespesasAcessorias.FormatValue();
            nfe.Totais.ICMSTot.vPIS = vPIS.FormatValue();
            nfe.Totais.ICMSTot.vProd = t008.NotasFiscais_Movimentos.ValorTotalDosProdutos.FormatValue();
            nfe.Totais.ICMSTot.vSeg = t008.NotasFiscais_Movimentos.ValorSeguro.FormatValue();

            // vST is the sum of the ICMS ST values from the items.
            nfe.Totais.ICMSTot.vST = vICMSST.FormatValue();
            nfe.Totais.ICMSTot.vFCPUFDest = totalVFcpUFDest.FormatValue();            
            nfe.Totais.ICMSTot.vICMSUFDest = totalVICMSUFDest.FormatValue();
            nfe.Totais.ICMSTot.vICMSUFRemet = totalVICMSUFRemet.FormatValue();
            nfe.Totais.ICMSTot.vICMSDeson = decimal.Zero.FormatValue();
            // Abstração, envolve valores de FCP que são recolhidos por ICMS e/ou substituição tributária (ICMSST). Informar sem destaque
            nfe.Totais.ICMSTot.vFCP = null;
            // Valor total do St FCP com destaque (todos o itens)
            nfe.Totais.ICMSTot.vFCPST = null;
            // Valor total do St FCP com destaque (retido anteriormente, todos os itens)
            nfe.Totais.ICMSTot.vFCPSTRet = null;
            // vTotTrib is written only under the same flag that let items add to totalTaxa, so the
            // total matches the item tags.
            if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirIBPTAX)
            {
                nfe.Totais.ICMSTot.vTotTrib = totalTaxa.FormatValue();
            }
            #endregion

            #region -- Tag de transporte --

            // Only the first transporter of the movement is used.
            var transportes = t008.NotasFiscais_Movimentos.T013_NFSaida_Transportadores;

            // With no transporter the freight mode is 9 and no carrier block exists, which the
            // fuel check below relies on.
            if (!transportes.Any())
            {
                nfe.Transporte = new NFe_X { modFrete = "9" };
            }
            else
            {
                var szTipoCpfCnpj = string.Empty;
                var szDocumento = string.Empty;
                var nfTransp = transportes.First();
                // Quantity zero and non-positive weights give null so those tags are omitted;
                // weights are converted to whole numbers with Convert.ToInt32, which rounds.
                var volume = new NFe_X26
                {
                    qVol = (nfTransp.T013_Volume_Quantidade.Value != 0) ? nfTransp.T013_Volume_Quantidade.Value.ToString() : null,
                    esp = nfTransp.T013_Volume_Especie.RemoveIlegalChars(),
                    marca = nfTransp.T013_Volume_Marca.RemoveIlegalChars(),
                    nVol = nfTransp.T013_Volume_Numero.RemoveIlegalChars(),
                    pesoB = (nfTransp.T013_Volume_PesoBruto.Value > 0) ? Convert.ToInt32(transportes.First().T013_Volume_PesoBruto.Value).ToString() : null,
                    pesoL = (nfTransp.T013_Volume_PesoLiquido.Value > 0) ? Convert.ToInt32(transportes.First().T013_Volume_PesoLiquido.Value).ToString() : null
                };

                // The variable names are crossed: szTipoCpfCnpj receives a CPF and szDocumento a
                // CNPJ, and they are assigned to CPF and CNPJ accordingly below.
                switch (nfTransp.T013_Transportador_CPFCNPJ.GetIdentificationDocType())
                {
                    case TipoDeDocumentoIDEnum.Cnpj:
                        szTipoCpfCnpj = null;
                        szDocumento = nfTransp.T013_Transportador_CPFCNPJ.RemoveIlegalChars();
                        break;
                    case TipoDeDocumentoIDEnum.Cpf:
                        szTipoCpfCnpj = nfTransp.T013_Transportador_CPFCNPJ.RemoveIlegalChars();
                        szDocumento = null;
                        break;
                    case TipoDeDocumentoIDEnum.Nulo:
                        throw new InvalidOperationException("O número informado para CPF/CNPJ do Transporador é ínválido! [" + (string.IsNullOrEmpty(nfe.Destinatario?.CNPJ) ? nfe.Destinatario?.CPF : nfe.Destinatario?.CNPJ) + "]");
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The freight mode is the movement's enum value as text; a null mode makes .Value
                // throw.
                var transp = new NFe_X
                {
                    modFrete = nfTransp.T013_ModalidadeDoFrete.Value.ToString(),
                    Transportador = new NFe_X03
                    {
                        CPF = szTipoCpfCnpj,
                        CNPJ = szDocumento,
                        IE = nfTransp.T013_Transportador_IE.RemoveIlegalChars(),
                        UF = nfTransp.T013_Transportador_UF.RemoveIlegalChars(),
                        xEnder = nfTransp.T013_Transportador_Endereco.RemoveIlegalChars(),
                        xMun = nfTransp.T013_Transportador_Municipio.RemoveIlegalChars(),
                        xNome = nfTransp.T013_Transportador_RazaoSocial.RemoveIlegalChars()
                    },
                    Volumes = new List<NFe_X26>()
                };
                nfe.Transporte = transp;

                // The vehicle block is written only when a plate is filled.
                if (!string.IsNullOrEmpty(nfTransp.T013_Transportador_Placa))
                {
                    nfe.Transporte.Veiculo = new NFe_X18
                    {
                        placa = nfTransp.T013_Transportador_Placa.RemoveIlegalChars(),
                        UF = nfTransp.T013_Transportador_PlacaUF.RemoveIlegalChars(),
                        RNTC = nfTransp.T013_Transportador_CodigoANTT.RemoveIlegalChars()
                        // Registro Nacional de Transportador de Carga (ANTT), opcional.
                    };
                }
                // One volume entry is added, built from the first transporter's data.
                nfe.Transporte.Volumes.Add(volume);
            }

            // Model 55 notes with an item that requires a transporter but no carrier block get the
            // recipient's CPF or CNPJ as the transporter.
            if (szProdutos.Any(p => p.IsExigeTransportador) && nfe.Transporte.Transportador == null && nfe.Identificacao.mod.Equals("55"))
            {
                // Without a recipient there is no document to use, so the build stops.
                if (nfe.Destinatario == null)
                    throw new Exception("É obrigatório informar o TRANSPORTADOR para notas fiscais de COMBUSTÍVEL E/OU LUBRIFICANTES!");
                nfe.Transporte.Transportador = new NFe_X03
                {
                    CPF = nfe.Destinatario.CPF,
                    CNPJ = nfe.Destinatario.CNPJ
                };
            }
            #endregion

            // Items are attached last, after the totals and transport were worked out.
            nfe.ProdutosServicos = szProdServ;
        }

        /// <summary> Método auxiliar de montagem de informações adicionais  </summary>
        private void InformacoesAdicionais(
            NFe_A nfe,
            T008_Nfe_Solicitacoes t008,
            string szInfoAdicionais
        )
        {
            // With no text, no additional-information block is written at all, even when the
            // nominal coupon data exists.
            if (!string.IsNullOrEmpty(szInfoAdicionais))
            {
                var ids = new List<int>();
                var i = new NFe_Z();

                // The note's sale codes select the nominal coupon whose vehicle data becomes
                // contributor fields.
                ids.AddRange(t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(item => item.Codigo_Venda));

                // Only the first matching coupon is used when several sales have one.
                var tmpCupom = DbContext.T006_CupomNominalPorMovimento.FirstOrDefault(m => ids.Contains(m.IDVenda.Value));
                var campoAux = new List<NFe_Z04>();

                if (tmpCupom != null)
                {
                    if (!string.IsNullOrEmpty(tmpCupom.T006_Placa))
                        campoAux.Add(new NFe_Z04 { xCampo = "placa", xTexto = tmpCupom.T006_Placa });

                    // The odometer is written only when positive.
                    if (tmpCupom.T006_KM > 0)
                        campoAux.Add(new NFe_Z04 { xCampo = "hodometro", xTexto = tmpCupom.T006_KM.ToString() });

                    if (!string.IsNullOrEmpty(tmpCupom.T006_Motorista))
                        campoAux.Add(new NFe_Z04 { xCampo = "motorista", xTexto = tmpCupom.T006_Motorista });

                    if (!string.IsNullOrEmpty(tmpCupom.T006_Carro))
                        campoAux.Add(new NFe_Z04 { xCampo = "carro", xTexto = tmpCupom.T006_Carro });
                }

                i.infCpl = szInfoAdicionais;
                // An empty list becomes null so no empty obsCont elements are serialized.
                i.ObservacaoContribuiente = campoAux.Any() ? campoAux : null;

                nfe.InformacoesAdicionais = i;
            }
        }

        /// <summary> Método auxiliar de montagem de Fatura </summary>
        private void Faturas(NFe_A nfe, T008_Nfe_Solicitacoes t008)
        {
            // Billing is written only when the model flag IsImprimirFPGT is set.
            if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirFPGT)
            {
                if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirFPGT)
                {
                    var itens = DbContext.NotasFiscais_Itens;
                    var contas = DbContext.Contas_a_Receber;

                    // Each note item is joined to the receivables of its sale, so each receivable
                    // appears once per matching item row.
                    var query =
                        from nfiI in itens
                        join crb in contas
                        on nfiI.Codigo_Venda equals crb.Código_Venda.Value
                        where nfiI.Codigo_NF == t008.T008_IDNF
                        select new
                        {
                            Codigo_Nf = nfiI.Codigo_Venda,                                  //NFIVenda
                            Numero_Fatura = crb.Número_Fatura,                              //Fatura - Descrição
                            Data_Vencimento = crb.Data_Vencimento,                          //Fatura - Dt Venc
                            Valor_Fatura = crb.Valor.Value                                  //Fatura - Valor da Celula
                        };
                    // Without matching receivables no billing block is written.
                    if (query.Any())
                    {
                        // A single invoice 001 is written whose original and net value are both
                        // the sum of the joined receivables; the discount is always zero.
                        nfe.Cobranca = new NFe_Y
                        {
                            Fatura = new NFe_Y02
                            {
                                nFat = "001",
                                vOrig = query.Sum(f => f.Valor_Fatura).FormatValue(),
                                vDesc = 0.00.FormatValue(),
                                vLiq = query.Sum(f => f.Valor_Fatura).FormatValue()
                            }
                        };
                    }
                }
            }
        }

        /// <summary> Método auxiliar de montagem de formas de pagamento </summary>
        private void FormasPgto(NFe_A nfe, T008_Nfe_Solicitacoes t008)
        {
            // Payment detail is built only for model 65; NF-e notes keep Pagamento310 null here.
            if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo.Equals("65"))
            {
                nfe.Pagamento310 = new List<NFe_YA>();

                // The sale codes of the note's items select the payment records.
                var idsVenda = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(e => e.Codigo_Venda);

                // Payment records are grouped by sale and payment form, summing percentage and
                // value, so repeated records of one form in a sale become one entry.
                var movDeCarPorVenda = DbContext.T011_ImagemDosMeiosDePagtoUtilizados
                    .Where(fp => idsVenda.Contains(fp.IDVenda.Value))
                    .GroupBy(g => new
                    {
                        g.IDVenda,
                        g.T011_FormaDePagto
                    })
                    .Select(e => new
                    {
                        e.Key.IDVenda,
                        FormaDePagto = e.Key.T011_FormaDePagto,
                        Percentual = e.Sum(p => p.T011_Percentual),
                        Valor = e.Sum(p => p.T011_Valor)
                    });

                foreach (var item in movDeCarPorVenda)
                {
                    // The test for card forms is case-sensitive on the word Cartão.
                    if (item.FormaDePagto.Contains("Cartão"))
                    {
                        var detPag = new NFe_YA();
                        // Every card movement of the sale is visited, and each one overwrites tPag
                        // and card on the same detPag, so the last movement decides what is
                        // written.
                        var movCartaoSql = DbContext.Movimentacoes_em_Cartoes_de_Credito.Where(cc => cc.Código_Venda == item.IDVenda).ToList();

                        foreach (var movCartao in movCartaoSql)
                        {
                            // Joins the card to its supplier to get the acquirer CNPJ, the debit
                            // flag and the brand code.
                            var dadosCartao = (from cc in DbContext.Cartoes_de_Credito
                                               join f in DbContext.Fornecedores on cc.IDFornecedor equals f.Codigo
                                               where (int?)cc.Codigo == movCartao.Cartão
                                               select new
                                               {
                                                   f.CGC,
                                                   cc.IsCartaoDeDebito,
                                                   cc.S051_ID
                                               });

                            if (dadosCartao.Any())
                            {
                                // The brand code is required for the card group.
                                if (string.IsNullOrEmpty(dadosCartao.First().S051_ID))
                                {
                                    throw new Exception("Código da Bandeira da operadora de cartão de crédito e/ou débito não informado.");
                                }
                                // A debit card gives 04 and any other card gives 03.
                                detPag.tPag = !dadosCartao.First().IsCartaoDeDebito ? "03" : "04";
                                // tpIntegra is 1 when an NSU exists and 2 otherwise.
                                detPag.card = new NFe_YA04
                                {
                                    tpIntegra = string.IsNullOrEmpty(movCartao.CodigoNSU) ? "2" : "1",
                                    CNPJ = dadosCartao.First().CGC.RemoveIlegalChars(),
                                    tBand = dadosCartao.First().S051_ID,
                                    cAut = movCartao.CodigoAUT
                                };
                            }
                            else
                            {
                                throw new Exception(
                                    $"Informações do cartão não encontradas. Id de Venda: {item.IDVenda} Id Cartão: {movCartao.Cartão}");
                            }
                        }

                        // The paid value is the note total times the summed percentage: total
                        // 200.00 at 25 % gives 50.00.
                        var vPag = t008.NotasFiscais_Movimentos.ValorTotalDaNota * (decimal)(item.Percentual / 100);
                        detPag.vPag = vPag.FormatValue();
                        nfe.Pagamento310.Add(detPag);
                    }
                    else
                    {
                        var detPag = new NFe_YA();

                        // The form name is lowered and tested against keywords in order, so the
                        // first match wins; a name with no keyword gets 99.
                        if (item.FormaDePagto.ToLower().Contains("dinheiro"))
                            detPag.tPag = "01";
                        else if (item.FormaDePagto.ToLower().Contains("cheque"))
                            detPag.tPag = "02";
                        else if (item.FormaDePagto.ToLower().Contains("crédito"))
                            detPag.tPag = "05";
                        else if (item.FormaDePagto.ToLower().Contains("alimentação"))
                            detPag.tPag = "10";
                        else if (item.FormaDePagto.ToLower().Contains("refeição"))
                            detPag.tPag = "11";
                        else if (item.FormaDePagto.ToLower().Contains("presente"))
                            detPag.tPag = "12";
                        else if (item.FormaDePagto.ToLower().Contains("combustível"))
                            detPag.tPag = "13";
                        else
                            detPag.tPag = "99";

                        // Non-card entries use the same percentage rule as cards.
                        var vPag = t008.NotasFiscais_Movimentos.ValorTotalDaNota * (decimal)(item.Percentual / 100);
                        detPag.vPag = vPag.FormatValue();
                        nfe.Pagamento310.Add(detPag);
                    }
                }
            }
        }

        /// <summary> Método auxiliar de finalização e criação da chave, montando a Id da tag </summary>
        private void FinalizacaoDF(NFe_A nfe, T008_Nfe_Solicitacoes t008)
        {
            //Montagem da ID
            var ID = new StringBuilder();
            // dhEmi is preferred; dEmi is used only when dhEmi is null. The year and month of the
            // parsed date enter the key.
            var iEmi = DateTime.Parse(nfe.Identificacao.dhEmi ?? nfe.Identificacao.dEmi);

            // The Id is "NFe" followed by the 44-digit key: UF (2), year and month (4), CNPJ (14),
            // model (2), series (3), number (9), tpEmis (1), cNF (8) and check digit (1).
            ID.Append("NFe"); //Dizendo que é NFe
            ID.Append(nfe.Identificacao.cUF);
            ID.Append(iEmi.ToString("yyMM"));
            ID.Append(nfe.Emitente.CNPJ);
            ID.Append(nfe.Identificacao.mod);
            // Series and number are parsed and zero-padded, e.g. series 1 and number 1234 give 001
            // and 000001234; non-numeric values throw.
            ID.Append(int.Parse(nfe.Identificacao.serie).ToString("000"));
            ID.Append(int.Parse(nfe.Identificacao.nNF).ToString("000000000"));
            ID.Append(nfe.Identificacao.tpEmis);
            ID.Append(nfe.Identificacao.cNF);
            // The check digit is computed over the 43 digits after the "NFe" prefix and then
            // appended.
            nfe.Identificacao.cDV = CalculatingDv(ID.ToString().Substring(3));
            ID.Append(nfe.Identificacao.cDV);

            // The key without the prefix is written back onto T008, which MakeXml_Evento and
            // UpdateXml_Envia later read by position.
            t008.T008_ChaveAcesso = ID.ToString().Substring(3);

            //Finalizando a tag A de Dados da NFE
            nfe.Id = ID.ToString();
            // The infNFe version is this class's fixed constant.
            nfe.versao = INfe_Nfce_v310.CONST_Versao;
        }

        /// <summary> Cria o xml de envio passando a assinarura eletrônica </summary>
        private string UpdateXml_Envia(ParametersMakeXml parameters)
        {
            #region Busca o xml criado e ajusta o arquivo

            // Works on the XML stored from the earlier submission, not on a new build from the
            // database.
            var docProc = XElement.Parse(parameters.NFeNFCe_Fiscal.Envio.Xml);
            docProc.LastNode.Remove(); //Quebra a assinatura, sempre depois do evento de assinar deve ser removido

            //horario de brasilia
            var szXml = parameters.T008.T008_DataHora.ToString("yyyy-MM-ddTHH:mm:ss") + (parameters.T008.T008_Modelo == "55" ? BaseControllerSvc.TimeZoneNfe : BaseControllerSvc.TimeZoneNfce);
            // dhEmi is reset to T008_DataHora with the model's time zone. The next statement reads
            // tpEmis from character 34 of the stored key, the position FinalizacaoDF gives it.
            docProc.Element(this.Doc.GetXName("infNFe"))?.Element(Doc.GetXName("ide"))?.Element(Doc.GetXName("dhEmi"))?.SetValue(szXml);

            // Obtendo tpEmis pela chave de acesso
            docProc.Element(this.Doc.GetXName("infNFe"))?.Element(Doc.GetXName("ide"))?.Element(Doc.GetXName("tpEmis"))?.SetValue(parameters.T008.T008_ChaveAcesso.Substring(34, 1));

            // When a situation query returned a key, its cNF (characters 35 to 42) and number (25
            // to 33) are compared with the built note.
            if (parameters.NFeNFCe_Fiscal.ProtocoloConsultaSituacao != null)
            {
                // Both parts are compared as integers, so leading zeros make no difference.
                var chNXMl = int.Parse(parameters.NFeNFCe_Fiscal.ProtocoloConsultaSituacao.ChaveAcesso.Substring(35, 8));
                var nNXml = int.Parse(parameters.NFeNFCe_Fiscal.ProtocoloConsultaSituacao.ChaveAcesso.Substring(25, 9));

                // Only when both match is the infNFe Id replaced with "NFe" plus the T008 key,
                // which keeps the Id in step with the key found by the query.
                if (chNXMl == int.Parse(parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.cNF) && nNXml == int.Parse(parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.nNF))
                {
                    // FirstAttribute is taken to be the Id attribute of infNFe.
                    docProc.Element(Doc.GetXName("infNFe")).FirstAttribute.SetValue("NFe" + parameters.T008.T008_ChaveAcesso);
                }
            }

            #endregion

            // Signs again with the same certificate and element names as MakeXml_Envia.
            return XmlTools.Sign(docProc.ToString(), Certificado, "infNFe", "NFe", IsCertificateBD);
        }

        #region QrCode

        /// <summary> Monta a URL do QRCode da NFC-e </summary>
        private string QrCode(ParametersMakeXml parameters, string DigVal, string UrlConsulta)
        {
            #region QrCode

            // The key is the built Id without its "NFe" prefix.
            var chNFe = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Id.Substring(3);
            var tpAmb = SettingFileStatic.Config_Dfe_Ambiente.ToString();
            var dhEmi = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.dhEmi;
            var vNF = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Totais.ICMSTot.vNF;
            var vICMS = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Totais.ICMSTot.vICMS;
            var cDest = string.Empty;

            // A recipient adds its CNPJ, or its CPF when the CNPJ is null; without a recipient the
            // field stays empty.
            if (parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Destinatario != null)
                cDest = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Destinatario.CNPJ ?? parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Destinatario.CPF;

            // The QR parameters come from the signed note's digest and totals plus the CSC data in
            // the parameters.
            var sQrCode = FenteDex.Services.Dfe.Communication.Utils.QRCode.GetUrlQrCode(
                chNFe,
                "100", tpAmb, cDest, dhEmi, vNF, vICMS, DigVal,
                parameters.DadosCscNFce);
            // The result is the consultation URL, a question mark and the parameter string.
            return UrlConsulta + "?" + sQrCode;

            #endregion
        }

        #endregion

        #endregion
    }
}

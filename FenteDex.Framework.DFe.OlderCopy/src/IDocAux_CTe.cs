/*
 * Reads a cteProc XML into a DanfeViewModel and supplies the pieces that draw it as a DACTE.
 * ReadXml deserialises the text into CTeProc_Root and passes it to CTe_ReadXml. Bloco_Todos,
 * Bloco_Canhoto, Bloco_Produtos and Bloco_Eventos then build the layout blocks from that model.
 * BaseDoc and EstiloModificado are static and created on first use, and the constructor clears
 * both, so each new instance starts on a fresh PDF document. EstiloModificado reads the backing
 * field rather than the property, so BaseDoc must be read first; Bloco_Todos does this on its
 * first line.
 */
using org.pdfclown.documents;
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.Base.Utils;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.CT;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        #region Variaveis Internas

        /// <summary>
        /// Model code that both Read_CTe overloads compare with the identification's Modelo; any
        /// other value makes them throw NotSupportedException.
        /// </summary>
        private const string Modelo = "57";
        /// <summary>
        /// Written into Vm_CTe.UrlConsultaChaveAcesso by both Read_CTe overloads.
        /// </summary>
        private const string UrlSiteCTe = "www.cte.fazenda.gov.br/portal";

        #endregion

        #region Propriedades

        /// <summary>
        /// Portrait is the only orientation listed, and Bloco_Todos throws
        /// InvalidOperationException for any other. A new list is built on every read, so callers
        /// cannot change the stored set.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis
        {
            get
            {
                return new List<Orientacao>
                {
                    Orientacao.Retrato
                };
            }
        }
        /// <summary>
        /// Only Autorizacao is listed. Xml also answers Cancelamento and Evento, but returns an
        /// empty string for both.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis
        {
            get
            {
                return new List<StatusXML>
                {
                    StatusXML.Autorizacao
                };
            }
        }

        /// <summary>
        /// Static, so every instance shares them. The constructor sets both to null, and the
        /// getters rebuild them on the next read.
        /// </summary>
        private static Estilo _EstiloModificado;
        private static BaseDocAux _BaseDoc;

        /// <summary>
        /// Creates the BaseDocAux, passing false, on the first read. Later reads return that same
        /// object until another IDocAux_CTe is constructed.
        /// </summary>
        public BaseDocAux BaseDoc
        {
            get
            {
                if (_BaseDoc == null)
                {
                    _BaseDoc = new BaseDocAux(false);
                }
                return _BaseDoc;
            }
        }

        /// <summary>
        /// Builds a style on _BaseDoc.PdfDocument with the arguments false, 6 and 6. It reads the
        /// field, not the BaseDoc property, so BaseDoc must have been read since the last
        /// construction. Bloco_Todos reads it before CTe_BlocoComponentesValor asks for this style.
        /// </summary>
        internal static Estilo EstiloModificado
        {
            get
            {
                if (_EstiloModificado == null)
                {
                    _EstiloModificado = Utils.CriarEstiloNew(_BaseDoc.PdfDocument, false, 6f, 6f);
                }
                return _EstiloModificado;
            }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Returns the built-in XML for the given status. Only Autorizacao yields content;
        /// Cancelamento, Evento and any unknown value give an empty string.
        /// </summary>
        public string Xml(StatusXML status)
        {
            switch (status)
            {
                case StatusXML.Autorizacao:
                    return Xml_Autorizacao();
                case StatusXML.Cancelamento:
                    return Xml_Cancelamento();
                case StatusXML.Evento:
                    return Xml_Evento();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Always true for this modality.
        /// </summary>
        public bool IsExist_Evento
        {
            get
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Resets the shared static document and style. The next read of BaseDoc creates a new
        /// BaseDocAux, so blocks built after this draw on a new PDF document.
        /// </summary>
        public IDocAux_CTe()
        {
            _BaseDoc = null;
            _EstiloModificado = null;
        }

        /// <summary>
        /// Builds fourteen blocks in this fixed order, each through Utils.AdicionarBloco. Creating
        /// the two local styles reads BaseDoc.PdfDocument, which sets _BaseDoc before
        /// CTe_BlocoComponentesValor reads EstiloModificado. The additional-data, modal and
        /// observation blocks share the 5.75/6 style, the tax block gets the 4.75/8 style, and the
        /// rest use BaseDoc.EstiloPadrao.
        /// </summary>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel)
        {
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                Estilo calcImpostosEstilo = Utils.CriarEstiloNew(BaseDoc.PdfDocument, false, 4.75f, 8f);
                Estilo outrasInfosEstilo = Utils.CriarEstiloNew(BaseDoc.PdfDocument, false, 5.75f, 6);
                return new List<BlocoBase>
                        {
                            Utils.AdicionarBloco<CTe_BlocoIdentificacao>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoRemetente>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoDestinatario>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoExpedidor>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoRecebedor>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoTomador>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoCarga>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoDadosAdicionais>(viewModel, outrasInfosEstilo),
                            Utils.AdicionarBloco<CTe_BlocoModal>(viewModel, outrasInfosEstilo),
                            Utils.AdicionarBloco<CTe_BlocoObservacoes>(viewModel, outrasInfosEstilo),
                            Utils.AdicionarBloco<CTe_BlocoEventos>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoDadosAdicionaisEventos>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoComponentesValor>(viewModel, BaseDoc.EstiloPadrao),
                            Utils.AdicionarBloco<CTe_BlocoCalculoImposto>(viewModel, calcImpostosEstilo),
                        };
            }
            // Reached whenever the view model's orientation is not in OrientacaosDisponiveis.
            throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade CTe!");
        }
        /// <summary>
        /// The stub is not part of Bloco_Todos; it is built on its own with the default style.
        /// </summary>
        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel)
        {
            return Utils.AdicionarBloco<CTe_BlocoCanhoto>(viewModel, BaseDoc.EstiloPadrao);
        }
        /// <summary>
        /// Returns the originating-documents table in the product-table slot, built fresh on each
        /// call from Vm_CTe.Documentos.
        /// </summary>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel)
        {
            return new CTe_BlocoTabelaDocumentos(viewModel, BaseDoc.EstiloPadrao);
        }
        /// <summary>
        /// The events table element uses the default style, and a new element is built on every
        /// call.
        /// </summary>
        public ElementoBase Bloco_Eventos(DanfeViewModel viewModel)
        {
            return new CTe_BlocoTabelaEventos(viewModel, BaseDoc.EstiloPadrao);
        }

        /// <summary>
        /// Deserialises with Utils.UnSerializer, then a new CTe_ReadXml maps the root onto a new
        /// DanfeViewModel. The model check and every parse failure reach the caller as exceptions
        /// from this call.
        /// </summary>
        public DanfeViewModel ReadXml(string xml)
        {
            CTeProc_Root cteProc = Utils.UnSerializer<CTeProc_Root>(xml);
            CTe_ReadXml leitor = new CTe_ReadXml();
            return leitor.ReadXml(cteProc);
        }

        /// <summary>
        /// Returns a fixed cteProc literal: a signed model 57 CT-e with road modal data, one
        /// freight component, two load quantities and two referenced NF-e keys, followed by its
        /// protCTe element.
        /// </summary>
        private string Xml_Autorizacao()
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><cteProc xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe52200711222333000181570010000000031632224120\" versao=\"3.00\"><ide><cUF>52</cUF><cCT>63222412</cCT><CFOP>5353</CFOP><natOp>Prestacao de servico de transporte a estabelecimento comerci</natOp><mod>57</mod><serie>1</serie><nCT>3</nCT><dhEmi>2020-07-08T12:01:14-03:00</dhEmi><tpImp>1</tpImp><tpEmis>1</tpEmis><cDV>0</cDV><tpAmb>1</tpAmb><tpCTe>0</tpCTe><procEmi>0</procEmi><verProc>2.0</verProc><cMunEnv>5218805</cMunEnv><xMunEnv>RIO VERDE</xMunEnv><UFEnv>GO</UFEnv><modal>01</modal><tpServ>0</tpServ><cMunIni>5218805</cMunIni><xMunIni>RIO VERDE</xMunIni><UFIni>GO</UFIni><cMunFim>5208707</cMunFim><xMunFim>GOIANIA</xMunFim><UFFim>GO</UFFim><retira>1</retira><indIEToma>1</indIEToma><toma3><toma>0</toma></toma3></ide><compl><xObs>(Documento emitido por ME e EPP Optante Pelo Simples Nacional, nao gera direito a credito fiscal de ICMS, IPI e ISS CCF. LC 123-2006) - conf. Art 7, Inciso XLI, Anexo IX, do RCTE</xObs><ObsCont xCampo=\"RASTREADO\"><xTexto>N</xTexto></ObsCont></compl><emit><CNPJ>11222333000181</CNPJ><IE>100000001</IE><xNome>TRANSPORTADORA EXEMPLO LTDA</xNome><xFant>TRANSPORTADORA EXEMPLO LTDA</xFant><enderEmit><xLgr>RUA EXEMPLO SALA 01</xLgr><nro>100</nro><xBairro>SETOR CENTRAL</xBairro><cMun>5218805</cMun><xMun>RIO VERDE</xMun><CEP>75900000</CEP><UF>GO</UF><fone>6400000000</fone></enderEmit></emit><rem><CNPJ>44555666000172</CNPJ><IE>100000002</IE><xNome>COOPERATIVA EXEMPLO</xNome><enderReme><xLgr>AV. EXEMPLO, 200</xLgr><nro>S/N</nro><xBairro>BAIRRO EXEMPLO</xBairro><cMun>5218805</cMun><xMun>RIO VERDE</xMun><CEP>75900001</CEP><UF>GO</UF></enderReme></rem><dest><CNPJ>77888999000155</CNPJ><IE>100000003</IE><xNome>DESTINATARIO EXEMPLO LTDA</xNome><fone>6200000000</fone><enderDest><xLgr>RUA EXEMPLO 2, S/N</xLgr><nro>S/N</nro><xBairro>BAIRRO EXEMPLO 2</xBairro><cMun>5208707</cMun><xMun>GOIANIA</xMun><CEP>74000000</CEP><UF>GO</UF></enderDest></dest><vPrest><vTPrest>120</vTPrest><vRec>120</vRec><Comp><xNome>FRETE VALOR</xNome><vComp>120</vComp></Comp></vPrest><imp><ICMS><ICMSSN><CST>90</CST><indSN>1</indSN></ICMSSN></ICMS></imp><infCTeNorm><infCarga><vCarga>3000</vCarga><proPred>DIVERSOS</proPred><infQ><cUnid>01</cUnid><tpMed>PESO DECLARADO</tpMed><qCarga>10</qCarga></infQ><infQ><cUnid>03</cUnid><tpMed>UNIDADE</tpMed><qCarga>2</qCarga></infQ></infCarga><infDoc><infNFe><chave>52200744555666000172550020009796621001316304</chave></infNFe><infNFe><chave>52200744555666000172550020009798161001316302</chave></infNFe></infDoc><infModal versaoModal=\"3.00\"><rodo><RNTRC>00000000</RNTRC></rodo></infModal></infCTeNorm></infCte><infCTeSupl><qrCodCTe>https://dfe-portal.svrs.rs.gov.br/cte/qrCode?chCTe=52200711222333000181570010000000031632224120&amp;tpAmb=1</qrCodCTe></infCTeSupl><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\"/><Reference URI=\"#CTe52200711222333000181570010000000031632224120\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\"/><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\"/><DigestValue>DIGEST_VALUE_PLACEHOLDER</DigestValue></Reference></SignedInfo><SignatureValue>SIGNATURE_VALUE_PLACEHOLDER</SignatureValue><KeyInfo><X509Data><X509Certificate>X509_CERTIFICATE_PLACEHOLDER</X509Certificate></X509Data></KeyInfo></Signature></CTe><protCTe versao=\"3.00\"><infProt Id=\"CTe352200020804569\"><tpAmb>1</tpAmb><verAplic>RS20200625174630</verAplic><chCTe>52200711222333000181570010000000031632224120</chCTe><dhRecbto>2020-07-08T12:01:16-03:00</dhRecbto><nProt>352200020804569</nProt><digVal>DIGEST_VALUE_PLACEHOLDER</digVal><cStat>100</cStat><xMotivo>Autorizado o uso do CT-e</xMotivo></infProt></protCTe></cteProc>";
        }
        /// <summary>
        /// No cancellation document is built in; Xml returns this empty string for Cancelamento.
        /// </summary>
        private string Xml_Cancelamento()
        {
            return string.Empty;
        }
        private string Xml_Evento()
        {
            return string.Empty;
        }
    }
}

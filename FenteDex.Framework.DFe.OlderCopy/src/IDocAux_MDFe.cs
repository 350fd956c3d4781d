/*
 * Implements the MDF-e auxiliary document. ReadXml turns an XML string into a DanfeViewModel,
 * Bloco_Todos turns that model into the ordered list of page blocks, and Bloco_Produtos supplies
 * the table of transported documents. ReadXml must run first, because Bloco_Todos parses IdModal
 * and checks the road lists that the conversion fills. Every block is created with the
 * EstiloPadrao of one lazily created BaseDocAux. Xml returns bundled sample documents, and only
 * portrait orientation is accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.MDF;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra.Extensions;

using Environment = System.Environment;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Representa o Documento Auxiliar do Manifesto Eletrônico de Documentos Fiscais.
    /// </summary>
    public partial class IDocAux_MDFe : IDocAux
    {
        /// <summary>
        /// Modelo do Documento
        /// </summary>
        private const string Modelo = "58";

        /// <summary>
        /// Url do site MDFe da Sefaz
        /// </summary>
        private const string UrlSiteMDFe = "https://dfe-portal.svrs.rs.gov.br/MDFE/Consulta";

        /// <summary>
        /// Representa a lista disponíveis de orientações para impressão do documento.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis => new List<Orientacao> { Orientacao.Retrato };

        /// <summary>
        /// Representa a Lista de Xmls Disponíveis para essa modalidade.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis => new List<StatusXML>
        {
            StatusXML.Autorizacao,
            StatusXML.Evento
        };

        /// <summary>
        /// Backing field for BaseDoc; it stays null until the first BaseDoc access.
        /// </summary>
        private BaseDocAux _BaseDoc;
        /// <summary>
        /// Base para geração do PDF.
        /// </summary>
        public BaseDocAux BaseDoc
        {
            get
            {
                // Created on first use with BaseDocAux(false) and reused afterwards, so every
                // block from this instance gets its style from the same BaseDocAux.
                if (_BaseDoc == null)
                {
                    _BaseDoc = new BaseDocAux(false);
                }

                // Every later call returns the same instance; there is no setter to replace it.
                return _BaseDoc;
            }
        }

        /// <summary>
        /// Informa se contém evento, caso positivo o documento é em formato de relatorio.
        /// </summary>
        public bool IsExist_Evento => false;

        /// <summary>
        /// Construtor Base
        /// </summary>
        public IDocAux_MDFe()
        {
            // Starting from null makes the first BaseDoc access create the document base.
            _BaseDoc = null;
        }

        /// <summary>
        /// Retorna todos os blocos que serão gerados
        /// </summary>
        /// <param name="viewModel">Objeto com os dados a serem impressos</param>
        /// <returns>Lista de blocos</returns>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel)
        {
            // OrientacaosDisponiveis builds a new list on each access and holds only Retrato, so
            // any other Orientacao value goes straight to the exception below.
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                // Identification and modal summary are always the first two blocks, in that order.
                var colecaoBloco = new List<BlocoBase>
                {
                    Utils.AdicionarBloco<MDFe_BlocoIdentificacao>(viewModel, BaseDoc.EstiloPadrao),
                    Utils.AdicionarBloco<MDFe_BlocoModal>(viewModel, BaseDoc.EstiloPadrao)
                };

                // Mirrors the switch in MDFe_ReadXml.ReadXml: IdModal "1" parses to 1 and lands in
                // default, the road case, as does any value other than 2, 3 or 4. int.Parse throws
                // if IdModal is null or non-numeric.
                switch (int.Parse(viewModel.Vm_MDFe.IdModal))
                {
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;

                    default:
                        // Each road list block is added only when its list has entries. A manifest
                        // with one tração vehicle and one driver but no contratantes or vouchers
                        // gets only the vehicles and condutor blocks. The order vehicles,
                        // condutores, contratantes, pedágios is the print order.
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Veiculos.Any()) colecaoBloco.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Veiculos>(viewModel, BaseDoc.EstiloPadrao));
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Condutores.Any()) colecaoBloco.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Condutor>(viewModel, BaseDoc.EstiloPadrao));
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Contratantes.Any()) colecaoBloco.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Contratantes>(viewModel, BaseDoc.EstiloPadrao));
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Pedagios.Any()) colecaoBloco.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Pedagios>(viewModel, BaseDoc.EstiloPadrao));

                        break;
                }

                // Observations and insurance close the list and sit at the base position. They are
                // added for every modal, even with no data, since each prints a fallback text.
                colecaoBloco.Add(Utils.AdicionarBloco<MDFe_BlocoDadosObservacoes>(viewModel, BaseDoc.EstiloPadrao));
                colecaoBloco.Add(Utils.AdicionarBloco<MDFe_BlocoDadosSeguradora>(viewModel, BaseDoc.EstiloPadrao));
                // The caller always receives at least four blocks: the two leading ones and the
                // two base ones.
                return colecaoBloco;
            }

            // Reached for any orientation not in OrientacaosDisponiveis.
            throw new InvalidOperationException($"Orientação de Documento Auxiliar não existente para essa modalidade MDFe!");
        }

        /// <summary>
        /// Retorna o bloco Canhoto
        /// </summary>
        /// <param name="viewModel">Objeto com os dados a serem impressos</param>
        /// <returns>Lista de bloco</returns>
        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel) => null;

        /// <summary>
        /// Retorna o bloco de Produtos/Serviços
        /// </summary>
        /// <param name="viewModel">Objeto com os dados a serem impressos</param>
        /// <returns>Lista de bloco</returns>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel) => new MDFe_BlocoTabelaDocumentos(viewModel, BaseDoc.EstiloPadrao);

        /// <summary>
        /// Converte o xml do documento para o objeto com os dados a serem impressos.
        /// </summary>
        /// <param name="xml">Xml do documento</param>
        /// <returns>Objeto com os dados a serem impressos</returns>
        public DanfeViewModel ReadXml(string xml)
        {
            // Deserializes into MDFeProc_Root before conversion; the typed root is what
            // MDFe_ReadXml walks.
            var documento = Utils.UnSerializer<MDFeProc_Root>(xml);
            // Each call builds a fresh converter, which has no fields, so separate calls share
            // nothing through it.
            return new MDFe_ReadXml().ReadXml(documento);
        }

        /// <summary>
        /// Retorna o xml de exemplo da situação informada.
        /// </summary>
        /// <param name="status">Situação do xml</param>
        /// <returns>Xml de exemplo</returns>
        public string Xml(StatusXML status)
        {
            // Returns the bundled sample for Autorizacao and Evento, the two statuses
            // XmlsDisponiveis advertises; Cancelamento and any other status produce an empty
            // string.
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
        /// Sample of an authorized road-modal manifest with one tração vehicle and one driver. Its
        /// discharge municipality lists NF-e, CT-e and MDF-e keys, so ReadXml fills all three
        /// document types plus the vehicles and condutor lists.
        /// </summary>
        private string Xml_Autorizacao()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><mdfeProc versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><MDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><infMDFe Id=\"MDFe52200307842947000199580010000001181240276847\" versao=\"3.00\"><ide><cUF>52</cUF><tpAmb>1</tpAmb><tpEmit>2</tpEmit><mod>58</mod><serie>1</serie><nMDF>118</nMDF><cMDF>24027684</cMDF><cDV>7</cDV><modal>1</modal><dhEmi>2020-03-02T13:58:00-03:00</dhEmi><tpEmis>1</tpEmis><procEmi>0</procEmi><verProc>5.8.10.165</verProc><UFIni>GO</UFIni><UFFim>GO</UFFim><infMunCarrega><cMunCarrega>5218805</cMunCarrega><xMunCarrega>RIO VERDE</xMunCarrega></infMunCarrega><dhIniViagem>2020-03-02T13:58:00-03:00</dhIniViagem></ide><emit><CNPJ>07842947000199</CNPJ><IE>103978950</IE><xNome>EMPRESA EXEMPLO UM</xNome><xFant>EMPRESA EXEMPLO UM</xFant><enderEmit><xLgr>Rua Exemplo</xLgr><nro>S/N</nro><xCpl>Sala 1</xCpl><xBairro>Centro</xBairro><cMun>5218805</cMun><xMun>RIO VERDE</xMun><CEP>00000000</CEP><UF>GO</UF><fone>0000000000</fone><email>contato@empresa-um.example</email></enderEmit></emit><infModal versaoModal=\"3.00\"><rodo><veicTracao><placa>ONK4927</placa><RENAVAM>00595151841</RENAVAM><tara>0</tara><capKG>10000</capKG><capM3>0</capM3><condutor><xNome>CONDUTOR EXEMPLO UM</xNome><CPF>00000000000</CPF></condutor><tpRod>01</tpRod><tpCar>03</tpCar><UF>GO</UF></veicTracao></rodo></infModal><infDoc><infMunDescarga><cMunDescarga>5216403</cMunDescarga><xMunDescarga>PARAUNA</xMunDescarga><infNFe><chNFe>52191207842947000199550010000119971602814518</chNFe></infNFe><infNFe><chNFe>52191207842947000199550010000119971602814517</chNFe></infNFe><infCTe><chCTe>52191207842947000199550010000119971602814516</chCTe></infCTe><infMDFe><chMDFe>52191207842947000199550010000119971602814515</chMDFe></infMDFe></infMunDescarga></infDoc><tot><qNFe>1</qNFe><vCarga>120000.00</vCarga><cUnid>01</cUnid><qCarga>9650.0000</qCarga></tot></infMDFe><infMDFeSupl><qrCodMDFe>https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode?chMDFe=52200307842947000199580010000001181240276847&amp;tpAmb=1</qrCodMDFe></infMDFeSupl><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" /><Reference URI=\"#MDFe52200307842947000199580010000001181240276847\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\" /><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" /><DigestValue>qIvkC+a+XsYnYyuMTbE3cgzFTUk=</DigestValue></Reference></SignedInfo><SignatureValue>DP+aNTCtYChLInJmw7OlwfB0gdZF9bKesSQ/EOnKN9bTTrgxgYDCAz5Ta+qYszvIqEj7vN92swDuTZvFKbrMm0G6ju9CoXBJ3z3Ia0tWQSm7wXE/GMxNAqgHLSC/NY9mqzklHekx92YJRadJVg5D5oW3U8oexhap+9SHlaa79OWsPLQoWvJkmHNfcPNS0QXPooTvpvhmQajf2WqUIareBiu6jDc8fSqdUAzthrhJXSaYy5oB9rY0I5fg9ABhgqIFzFVq/pUTOlk3dY6ViOBMJ7at+Sb6T/C6mOiERcFv09rIPtSv9/PnPd97i2L3JNebwtHlxQn/pzVfxdrEnvJzQg==</SignatureValue><KeyInfo><X509Data><X509Certificate>CERTIFICADO_PLACEHOLDER</X509Certificate></X509Data></KeyInfo></Signature></MDFe><protMDFe versao=\"3.00\"><infProt Id=\"MDFe952200001221966\"><tpAmb>1</tpAmb><verAplic>RS20200221115018</verAplic><chMDFe>52200307842947000199580010000001181240276847</chMDFe><dhRecbto>2020-03-02T14:01:27-03:00</dhRecbto><nProt>952200001221966</nProt><digVal>qIvkC+a+XsYnYyuMTbE3cgzFTUk=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso do MDF-e</xMotivo></infProt></protMDFe></mdfeProc>";
        }

        private string Xml_Cancelamento()
        {
            return string.Empty;
        }

        /// <summary>
        /// Sample of an authorized manifest followed by a procEventoMDFe whose tpEvento is 110112,
        /// so ReadXml sets IsEncerrado. Its agency node carries an RNTRC, so the vehicle row gets a
        /// CodigoAntt.
        /// </summary>
        private string Xml_Evento()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><mdfeProc versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><MDFe><infMDFe Id=\"MDFe52210725196499000185580010000001471000056947\" versao=\"3.00\"><ide><cUF>52</cUF><tpAmb>2</tpAmb><tpEmit>2</tpEmit><mod>58</mod><serie>1</serie><nMDF>147</nMDF><cMDF>00005694</cMDF><cDV>7</cDV><modal>1</modal><dhEmi>2021-07-29T23:21:02-03:00</dhEmi><tpEmis>1</tpEmis><procEmi>0</procEmi><verProc>BeltaDex v6.1.20</verProc><UFIni>BA</UFIni><UFFim>GO</UFFim><infMunCarrega><cMunCarrega>2919553</cMunCarrega><xMunCarrega>Luis Eduardo Magalhaes</xMunCarrega></infMunCarrega><infPercurso><UFPer>TO</UFPer></infPercurso><dhIniViagem>2021-07-29T00:00:00-03:00</dhIniViagem></ide><emit><CNPJ>25196499000185</CNPJ><IE>106760220</IE><xNome>Empresa Exemplo Dois</xNome><xFant>Empresa Exemplo Dois</xFant><enderEmit><xLgr>Rua Exemplo</xLgr><nro>SN</nro><xCpl>Sala 1</xCpl><xBairro>Centro</xBairro><cMun>5204904</cMun><xMun>Campos Belos</xMun><CEP>00000000</CEP><UF>GO</UF><fone>0000000000</fone></enderEmit></emit><infModal versaoModal=\"3.00\"><rodo><infANTT><RNTRC>51640822</RNTRC><InfContratante /></infANTT><veicTracao><placa>ADT1231</placa><tara>8670</tara><capKG>0</capKG><capM3>0</capM3><condutor><xNome>CONDUTOR EXEMPLO DOIS</xNome><CPF>11111111111</CPF></condutor><tpRod>06</tpRod><tpCar>02</tpCar><UF>GO</UF></veicTracao></rodo></infModal><infDoc><infMunDescarga><cMunDescarga>5204904</cMunDescarga><xMunDescarga>Campos Belos</xMunDescarga><infNFe><chNFe>51210311034176000180550010000184541001713598</chNFe></infNFe></infMunDescarga></infDoc><tot><qNFe>1</qNFe><vCarga>78652.40</vCarga><cUnid>01</cUnid><qCarga>12672.0000</qCarga></tot><autXML><CNPJ>04539073000107</CNPJ></autXML><infRespTec><CNPJ>04539073000107</CNPJ><xContato>Contato Exemplo</xContato><email>desenvolvimento@fornecedor.example</email><fone>0000000000</fone></infRespTec></infMDFe><infMDFeSupl><qrCodMDFe>https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode?chMDFe=52210725196499000185580010000001471000056947&amp;tpAmb=2</qrCodMDFe></infMDFeSupl></MDFe><protMDFe versao=\"3.00\"><infProt Id=\"MDFe952210000004916\"><tpAmb>2</tpAmb><verAplic>RS20210602180108</verAplic><chMDFe>52210725196499000185580010000001471000056947</chMDFe><dhRecbto>2021-07-29T23:21:03-03:00</dhRecbto><nProt>952210000004916</nProt><digVal>cmfBsR69RTlQAh9u8NS1WYnYd9A=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso do MDF-e</xMotivo></infProt></protMDFe><procEventoMDFe><eventoMDFe versao=\"3.00\"><infEvento Id=\"ID1101125221072519649900018558001000000147100005694701\"><cOrgao>52</cOrgao><tpAmb>2</tpAmb><CNPJ>25196499000185</CNPJ><chMDFe>52210725196499000185580010000001471000056947</chMDFe><dhEvento>2021-07-29T23:21:32-03:00</dhEvento><tpEvento>110112</tpEvento><nSeqEvento>1</nSeqEvento><detEvento versaoEvento=\"3.00\"><evEncMDFe><descEvento>Encerramento</descEvento><nProt>952210000004916</nProt><dtEnc>2021-07-29</dtEnc><cUF>52</cUF><cMun>5204904</cMun></evEncMDFe></detEvento></infEvento></eventoMDFe><retEventoMDFe><infEvento Id=\"ID952210000004917\"><tpAmb>2</tpAmb><verAplic>RS20210506134413</verAplic><cOrgao>52</cOrgao><cStat>135</cStat><xMotivo>Evento registrado e vinculado ao MDF-e</xMotivo><chMDFe>52210725196499000185580010000001471000056947</chMDFe><tpEvento>110112</tpEvento><xEvento>Encerramento</xEvento><nSeqEvento>1</nSeqEvento><dhRegEvento>2021-07-29T23:21:40-03:00</dhRegEvento><nProt>952210000004917</nProt></infEvento></retEventoMDFe></procEventoMDFe></mdfeProc>";
        }
    }
}

/*
 * Builds the auxiliary PDF for an MDF-e cargo manifest, the one titled "DAMDFE", from processed
 * MDF-e XML. ReadXml recreates the shared PDF file, document and default style, deserializes the
 * XML and hands it to the nested MDFe_ReadXml, which fills a DanfeViewModel. Bloco_Todos then
 * turns that view model into an ordered list of page blocks: identification, modal summary, the
 * non-empty road lists, notes and insurance. Bloco_Produtos supplies the paged table of linked
 * fiscal documents. Because every block takes EstiloPadrao, ReadXml or RecreatePdfDocument must
 * run before any block is built. Xml returns built-in sample XML for some statuses.
 */
namespace FenteDex.Framework.DFe
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using System.Globalization;
    using System.Text;

    using FenteDex.Framework.DFe.Blocos;
    using FenteDex.Framework.DFe.Elementos;
    using FenteDex.Framework.DFe.Graphics;
    using FenteDex.Framework.DFe.Modelo;

    using FenteDex.Framework.DFe.MDF;
    using FenteDex.Framework.InfraStandard.Commons.Extensions;

    /// <summary>
    /// Implements IDocAux for the manifest, so callers reach parsing, block building and sample XML
    /// through the shared interface. The instance holds the current PDF file, its document and the
    /// style, so one instance serves one document at a time.
    /// </summary>
    public class IDocAux_MDFe : IDocAux
    {
        private const string Modelo = "58";
        /// <summary>
        /// Address embedded in the consultation sentence on the identification block's first line.
        /// It is only printed and is never requested.
        /// </summary>
        private const string UrlSiteMDFe = "https://dfe-portal.svrs.rs.gov.br/MDFE/Consulta";

        #region Propriedade(s) de IDocAux

        /// <summary>
        /// A new single-item list is built on each read. Bloco_Todos checks the view model's
        /// orientation against it, so adding an orientation here is what lets the block list be
        /// built for that orientation.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis
        {
            get => new List<Orientacao> { Orientacao.Retrato };
        }

        /// <summary>
        /// Stays null until RecreatePdfDocument runs. It is passed to every block and to the
        /// documents table, so building blocks on a fresh instance hands them a null style.
        /// </summary>
        private Estilo EstiloPadrao { get; set; }

        /// <summary>
        /// Replaced on each RecreatePdfDocument call, together with PdfDocument and EstiloPadrao.
        /// Earlier instances are not kept.
        /// </summary>
        public org.pdfclown.files.File File { get; private set; }
        public org.pdfclown.documents.Document PdfDocument { get; private set; }
        /// <summary>
        /// Cancelamento is not listed, which matches Xml returning an empty string for that status.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis => new List<StatusXML> { StatusXML.Autorizacao, StatusXML.Evento };

        #endregion

        #region Construtor(es)
        /// <summary>
        /// Nothing is set up here. The PDF objects and the style appear only after ReadXml or
        /// RecreatePdfDocument.
        /// </summary>
        public IDocAux_MDFe()
        {
        }
        #endregion

        #region Método(s) público(s)  de IDocAux

        #region Bloco(s)
        /// <summary>
        /// Returns the blocks in the order they are added: identification, modal summary,
        /// road-specific lists, then notes and insurance. Each block receives the same view model,
        /// the current EstiloPadrao and the sheet width. The view model is expected to come from
        /// ReadXml, because the road lists and IdModal are read from it.
        /// </summary>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel, float widhtFolha)
        {
            // Only portrait is offered. Any other orientation throws instead of producing a
            // partial layout.
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                // Identification and modal summary are present for every modal. They are created
                // first, so they lead the list.
                var blocos = new List<BlocoBase>
                {
                    Utils.AdicionarBloco<MDFe_BlocoIdentificacao>(viewModel, this.EstiloPadrao, widhtFolha, true),
                    Utils.AdicionarBloco<MDFe_BlocoModal>(viewModel, this.EstiloPadrao, widhtFolha, true)
                };

                // int.Parse throws if IdModal is empty or not numeric. Any code other than air,
                // waterway or rail falls into the road branch, which adds only the road lists that
                // have entries.
                switch (int.Parse(viewModel.Vm_MDFe.IdModal))
                {
                    // The air, waterway and rail cases add nothing here. Documents with those
                    // modal codes get only the common blocks listed before and after this switch.
                    case (int)vm_MDFe.tpModal.Aereo:
                        // Não implementado
                        break;
                    case (int)vm_MDFe.tpModal.Aquaviario:
                        // Não implementado
                        break;
                    case (int)vm_MDFe.tpModal.Ferroviario:
                        // Não implementado
                        break;
                    default:
                        // The road lists are filled by MDFe_ReadXml.Modal_Rodoviario. Each block
                        // is added only when its list has at least one entry, so an MDF-e with no
                        // tolls, for example, has no toll block at all.
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Veiculos.Any())
                            blocos.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Veiculos>(viewModel, this.EstiloPadrao, widhtFolha, true));
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Condutores.Any())
                            blocos.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Condutor>(viewModel, this.EstiloPadrao, widhtFolha, true));
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Contratantes.Any())
                            blocos.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Contratantes>(viewModel, this.EstiloPadrao, widhtFolha, true));
                        if (viewModel.Vm_MDFe.Modal_Rodoviario_Pedagios.Any())
                            blocos.Add(Utils.AdicionarBloco<MDFe_BlocoModal_Rodoviario_Pedagios>(viewModel, this.EstiloPadrao, widhtFolha, true));
                        break;
                }

                // Notes and insurance are always added, even when empty. Their blocks then print a
                // default text such as "Carga sem observações".
                blocos.Add(Utils.AdicionarBloco<MDFe_BlocoDadosObservacoes>(viewModel, this.EstiloPadrao, widhtFolha, true));
                // Insurance follows notes in the list. Both report Base as their position.
                blocos.Add(Utils.AdicionarBloco<MDFe_BlocoDadosSeguradora>(viewModel, this.EstiloPadrao, widhtFolha, true));

                // At least four blocks come back: identification, modal, notes and insurance. Up
                // to four road blocks can be added between them.
                return blocos;
            }
            else
                throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade MDFe!");
        }

        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel, float widhtFolha)
        {
            // This document type has no stub, so callers get null here.
            return null;
        }
        #endregion

        #region Geral
        /// <summary>
        /// A new element is built on each call from the current view model, so its rows are
        /// whatever Documentos held at that moment. The sheet width argument is not used.
        /// </summary>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel, float widhtFolha)
        {
            // The document table is returned as the "products" element, so it flows through the
            // same paging path as product tables.
            return new MDFe_BlocoTabelaDocumentos(viewModel, this.EstiloPadrao);
        }
        /// <summary>
        /// Every call throws, whatever the input. Event data reaches the model only as the
        /// IsCancelada and IsEncerrado flags set while reading the XML.
        /// </summary>
        public ElementoBase Bloco_Eventos(DanfeViewModel viewModel, float widhtFolha)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Turns a full mdfeProc XML string into a view model for the given orientation. The same
        /// orientation drives both the new style and the model, so the two always agree.
        /// </summary>
        public DanfeViewModel ReadXml(string xml, Orientacao orientacao)
        {
            // The PDF file and the style are rebuilt before parsing. EstiloPadrao is created
            // against this PdfDocument, so blocks built later must use the document made by this
            // call.
            this.RecreatePdfDocument(orientacao);

            // The whole processed envelope is deserialized into MDFeProc_Root: the manifest, its
            // protocol list and the optional event list. Malformed XML fails here, before any view
            // model exists.
            var evt = Utils.UnSerializer<MDFeProc_Root>(xml);
            // The nested reader holds no state, so a new one per call is enough. The returned
            // model is independent of this instance's PDF objects.
            return new MDFe_ReadXml().ReadXml(evt, orientacao);
        }

        /// <summary>
        /// Replaces File, PdfDocument and EstiloPadrao together. Blocks created before a later call
        /// keep the style object they were given, so blocks and the current document should come
        /// from the same call.
        /// </summary>
        public void RecreatePdfDocument(Orientacao orientacao)
        {
            // A new, empty PDF file. Its Document becomes the target for the style's fonts.
            this.File = new org.pdfclown.files.File();
            this.PdfDocument = this.File.Document;
            // The boolean selects the 80 mm layout only for orientations listed in
            // Utils.Orientacao80mm. The two numbers are passed through to CriarEstiloNew.
            this.EstiloPadrao = Utils.CriarEstiloNew(this.PdfDocument, Utils.Orientacao80mm.Contains(orientacao), 6, 8);
        }
        #endregion

        #region XML
        /// <summary>
        /// Returns a built-in sample XML for the status. Autorizacao and Evento return full
        /// mdfeProc documents, while Cancelamento and any other value return an empty string.
        /// </summary>
        public string Xml(StatusXML status)
        {
            switch (status)
            {
                case StatusXML.Autorizacao:
                    return this.Xml_Autorizacao();
                case StatusXML.Cancelamento:
                    return this.Xml_Cancelamento();
                case StatusXML.Evento:
                    return this.Xml_Evento();
                default:
                    // Any status without a case, including values outside the enum, yields an
                    // empty string rather than an exception.
                    return string.Empty;
            }
        }

        /// <summary>
        /// A fixed processed manifest with one authorization protocol, in the shape ReadXml
        /// expects: an mdfeProc root holding MDFe and protMDFe, with road modal data and several
        /// linked document keys.
        /// </summary>
        private string Xml_Autorizacao()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><mdfeProc versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><MDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><infMDFe Id=\"MDFe52200307842947000199580010000001181240276847\" versao=\"3.00\"><ide><cUF>52</cUF><tpAmb>1</tpAmb><tpEmit>2</tpEmit><mod>58</mod><serie>1</serie><nMDF>118</nMDF><cMDF>24027684</cMDF><cDV>7</cDV><modal>1</modal><dhEmi>2020-03-02T13:58:00-03:00</dhEmi><tpEmis>1</tpEmis><procEmi>0</procEmi><verProc>5.8.10.165</verProc><UFIni>GO</UFIni><UFFim>GO</UFFim><infMunCarrega><cMunCarrega>5218805</cMunCarrega><xMunCarrega>RIO VERDE</xMunCarrega></infMunCarrega><dhIniViagem>2020-03-02T13:58:00-03:00</dhIniViagem></ide><emit><CNPJ>07842947000199</CNPJ><IE>103978950</IE><xNome>EMPRESA EXEMPLO LTDA</xNome><xFant>EMPRESA EXEMPLO LTDA</xFant><enderEmit><xLgr>Rua Exemplo</xLgr><nro>S/N</nro><xCpl>Sala 1</xCpl><xBairro>Centro</xBairro><cMun>5218805</cMun><xMun>RIO VERDE</xMun><CEP>75900000</CEP><UF>GO</UF><fone>6400000000</fone><email>contato@empresa.example</email></enderEmit></emit><infModal versaoModal=\"3.00\"><rodo><veicTracao><placa>ABC1234</placa><RENAVAM>00000000000</RENAVAM><tara>0</tara><capKG>10000</capKG><capM3>0</capM3><condutor><xNome>CONDUTOR EXEMPLO</xNome><CPF>00000000000</CPF></condutor><tpRod>01</tpRod><tpCar>03</tpCar><UF>GO</UF></veicTracao></rodo></infModal><infDoc><infMunDescarga><cMunDescarga>5216403</cMunDescarga><xMunDescarga>PARAUNA</xMunDescarga><infNFe><chNFe>52191207842947000199550010000119971602814518</chNFe></infNFe><infNFe><chNFe>52191207842947000199550010000119971602814517</chNFe></infNFe><infCTe><chCTe>52191207842947000199550010000119971602814516</chCTe></infCTe><infMDFe><chMDFe>52191207842947000199550010000119971602814515</chMDFe></infMDFe></infMunDescarga></infDoc><tot><qNFe>1</qNFe><vCarga>120000.00</vCarga><cUnid>01</cUnid><qCarga>9650.0000</qCarga></tot></infMDFe><infMDFeSupl><qrCodMDFe>https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode?chMDFe=52200307842947000199580010000001181240276847&amp;tpAmb=1</qrCodMDFe></infMDFeSupl><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" /><Reference URI=\"#MDFe52200307842947000199580010000001181240276847\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\" /><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" /><DigestValue>qIvkC+a+XsYnYyuMTbE3cgzFTUk=</DigestValue></Reference></SignedInfo><SignatureValue>DP+aNTCtYChLInJmw7OlwfB0gdZF9bKesSQ/EOnKN9bTTrgxgYDCAz5Ta+qYszvIqEj7vN92swDuTZvFKbrMm0G6ju9CoXBJ3z3Ia0tWQSm7wXE/GMxNAqgHLSC/NY9mqzklHekx92YJRadJVg5D5oW3U8oexhap+9SHlaa79OWsPLQoWvJkmHNfcPNS0QXPooTvpvhmQajf2WqUIareBiu6jDc8fSqdUAzthrhJXSaYy5oB9rY0I5fg9ABhgqIFzFVq/pUTOlk3dY6ViOBMJ7at+Sb6T/C6mOiERcFv09rIPtSv9/PnPd97i2L3JNebwtHlxQn/pzVfxdrEnvJzQg==</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIH3zCCBcegAwIBAgIILTMZBzE/ghIwDQYJKoZIhvcNAQELBQAwgYkxCzAJBgNVBAYTAkJSMRMwEQYDVQQKEwpJQ1AtQnJhc2lsMTQwMgYDVQQLEytBdXRvcmlkYWRlIENlcnRpZmljYWRvcmEgUmFpeiBCcmFzaWxlaXJhIHYyMRIwEAYDVQQLEwlBQyBTT0xVVEkxGzAZBgNVBAMTEkFDIFNPTFVUSSBNdWx0aXBsYTAeFw0xOTA4MDExODM4MjZaFw0yMDA3MzExODM4MjZaMIHtMQswCQYDVQQGEwJCUjETMBEGA1UEChMKSUNQLUJyYXNpbDE0MDIGA1UECxMrQXV0b3JpZGFkZSBDZXJ0aWZpY2Fkb3JhIFJhaXogQnJhc2lsZWlyYSB2MjESMBAGA1UECxMJQUMgU09MVVRJMRswGQYDVQQLExJBQyBTT0xVVEkgTXVsdGlwbGExFzAVBgNVBAsTDjEyMjkwMjc0MDAwMTQxMRowGAYDVQQLExFDZXJ0aWZpY2FkbyBQSiBBMTEtMCsGA1UEAxMkQ0FSQUlCQSBTRU1FTlRFUyBMVERBOjA3ODQyOTQ3MDAwMTk5MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAkiEdkuUqsNd0QMgP1nG0JxgLh28ELYVGwcieg0i7vtH93YFfvhzXYnOnJDuabu2r7LmhLjl4JOT9BXSPDcNRlkvxdm8C74bMgKzpf9Ivxl62C3mFiWdsQ5BhTypWjsKav2GNP7OdeZkh53OCpRRr/3DO/46csBg3xgTWFy17IHE7s7TnN0EJWpNMS6iAHTTPryUBJGX/WKrfwGSdtnpQKbwhQyLMSNLIiTlhSiD+gOYGLYhw8sCSpnnab5PuyiL8SQMedBClMcDSHrxCsuIJL5ibFa0+XUJYEgVRPpe8KX3nfPxZIliBVjwt7rCMiILY8TczgdcAxyfk1QQI31OyUQIDAQABo4IC4zCCAt8wVAYIKwYBBQUHAQEESDBGMEQGCCsGAQUFBzAChjhodHRwOi8vY2NkLmFjc29sdXRpLmNvbS5ici9sY3IvYWMtc29sdXRpLW11bHRpcGxhLXYxLnA3YjAdBgNVHQ4EFgQUAihT8G8EET9oYu6d1FWxNRKK2AkwCQYDVR0TBAIwADAfBgNVHSMEGDAWgBQ1rjEU9l7Sek9Y/jSoGmeXCsSbBzBeBgNVHSAEVzBVMFMGBmBMAQIBJjBJMEcGCCsGAQUFBwIBFjtodHRwczovL2NjZC5hY3NvbHV0aS5jb20uYnIvZG9jcy9kcGMtYWMtc29sdXRpLW11bHRpcGxhLnBkZjCB3gYDVR0fBIHWMIHTMD6gPKA6hjhodHRwOi8vY2NkLmFjc29sdXRpLmNvbS5ici9sY3IvYWMtc29sdXRpLW11bHRpcGxhLXYxLmNybDA/oD2gO4Y5aHR0cDovL2NjZDIuYWNzb2x1dGkuY29tLmJyL2xjci9hYy1zb2x1dGktbXVsdGlwbGEtdjEuY3JsMFCgTqBMhkpodHRwOi8vcmVwb3NpdG9yaW8uaWNwYnJhc2lsLmdvdi5ici9sY3IvQUNTT0xVVEkvYWMtc29sdXRpLW11bHRpcGxhLXYxLmNybDAOBgNVHQ8BAf8EBAMCBeAwHQYDVR0lBBYwFAYIKwYBBQUHAwIGCCsGAQUFBwMEMIHLBgNVHREEgcMwgcCBI3N1ZWxpLmFyYXVqb0BjYXJhaWJhZ2VuZXRpY2EuY29tLmJyoCsGBWBMAQMCoCITIE1BUklMQU5FIENSVVZJTkVMIFJJQkVJUk8gQlVGRk9OoBkGBWBMAQMDoBATDjA3ODQyOTQ3MDAwMTk5oDgGBWBMAQMEoC8TLTExMDgxOTY0Mzc0OTIwODAxODIwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMKAXBgVgTAEDB6AOEwwwMDAwMDAwMDAwMDAwDQYJKoZIhvcNAQELBQADggIBAJVc17xIzQxE32tGRCr2drjmaN51tLieJCH6Qzshn7OGWaSx8402gb5rSx26dhRyDaSsfHce3atGqWFwVbqutMEBfoaOYRZfBIxZdkQhZilgyIfy9iuwlL21WVZTQj8Hhj6ZMh++V/HpGeCx6CFUx0oii9AxYpYq4uN6gQ7BHQqJZf8xGBZLFIVPZClj2vIeFr0KXbnKHtU9LlVsjrJWZaqp0UulUzuFQ6rC7eZyInSrH8CtgVKUHEYA05rgrQ2Dhz30vpsoSZcD4NSm73mMSgVxMFKVldY02L6TtSJaWig205s5TTZBTigOkrYF3D5SPZsUYbAcfIOVVCPICzj1oESekqga/DkIs7/JDqutxWHrlKK9rf+j7GG+/F446WN9bjqotci+N2AkXVMkfdeCqFpMfkaiaa7va5qts+xou49ddNqyMsrgkLv3wNbU5y2lnxPFWObjQ8xgLWJFFpAlDNeJNhQo4VtwA0c/+kQEwNdzvAM90yswKajId/xy9JyNl+7hQPsKC6oHipKAluXvn76YJrtAdAUfd9hLELnU6iSOYzm1lVH6mGDQDPhBUeNMzlEt2DgIxT2RB22yDYfklYMYdwggoCA9QU72XNFjt271VRVfivWHQg/rREcK/PvxAfBQHHQDECxmmC/dLYkRVSRdIfMWSlIBksc5CHRozu8O</X509Certificate></X509Data></KeyInfo></Signature></MDFe><protMDFe versao=\"3.00\"><infProt Id=\"MDFe952200001221966\"><tpAmb>1</tpAmb><verAplic>RS20200221115018</verAplic><chMDFe>52200307842947000199580010000001181240276847</chMDFe><dhRecbto>2020-03-02T14:01:27-03:00</dhRecbto><nProt>952200001221966</nProt><digVal>qIvkC+a+XsYnYyuMTbE3cgzFTUk=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso do MDF-e</xMotivo></infProt></protMDFe></mdfeProc>";
        }
        /// <summary>
        /// Always empty, so Xml(StatusXML.Cancelamento) returns an empty string. XmlsDisponiveis
        /// does not offer this status.
        /// </summary>
        private string Xml_Cancelamento()
        {
            return string.Empty;
        }
        /// <summary>
        /// Like the authorization sample, but the root also carries a procEventoMDFe section with
        /// one registered event. This gives ReadXml's event checks data to compare.
        /// </summary>
        private string Xml_Evento()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><mdfeProc versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><MDFe><infMDFe Id=\"MDFe52210725196499000185580010000001471000056947\" versao=\"3.00\"><ide><cUF>52</cUF><tpAmb>2</tpAmb><tpEmit>2</tpEmit><mod>58</mod><serie>1</serie><nMDF>147</nMDF><cMDF>00005694</cMDF><cDV>7</cDV><modal>1</modal><dhEmi>2021-07-29T23:21:02-03:00</dhEmi><tpEmis>1</tpEmis><procEmi>0</procEmi><verProc>BeltaDex v6.1.20</verProc><UFIni>BA</UFIni><UFFim>GO</UFFim><infMunCarrega><cMunCarrega>2919553</cMunCarrega><xMunCarrega>Luis Eduardo Magalhaes</xMunCarrega></infMunCarrega><infPercurso><UFPer>TO</UFPer></infPercurso><dhIniViagem>2021-07-29T00:00:00-03:00</dhIniViagem></ide><emit><CNPJ>25196499000185</CNPJ><IE>106760220</IE><xNome>Posto Exemplo Ltda</xNome><xFant>Posto Exemplo</xFant><enderEmit><xLgr>Av Exemplo</xLgr><nro>SN</nro><xCpl>Quadra 1 Lote 1</xCpl><xBairro>Centro</xBairro><cMun>5204904</cMun><xMun>Campos Belos</xMun><CEP>73840000</CEP><UF>GO</UF><fone>6200000000</fone></enderEmit></emit><infModal versaoModal=\"3.00\"><rodo><infANTT><RNTRC>00000000</RNTRC><InfContratante /></infANTT><veicTracao><placa>XYZ9876</placa><tara>8670</tara><capKG>0</capKG><capM3>0</capM3><condutor><xNome>MOTORISTA EXEMPLO</xNome><CPF>00000000000</CPF></condutor><tpRod>06</tpRod><tpCar>02</tpCar><UF>GO</UF></veicTracao></rodo></infModal><infDoc><infMunDescarga><cMunDescarga>5204904</cMunDescarga><xMunDescarga>Campos Belos</xMunDescarga><infNFe><chNFe>51210311034176000180550010000184541001713598</chNFe></infNFe></infMunDescarga></infDoc><tot><qNFe>1</qNFe><vCarga>78652.40</vCarga><cUnid>01</cUnid><qCarga>12672.0000</qCarga></tot><autXML><CNPJ>04539073000107</CNPJ></autXML><infRespTec><CNPJ>04539073000107</CNPJ><xContato>Contato Exemplo</xContato><email>suporte@fornecedor.example</email><fone>6400000001</fone></infRespTec></infMDFe><infMDFeSupl><qrCodMDFe>https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode?chMDFe=52210725196499000185580010000001471000056947&amp;tpAmb=2</qrCodMDFe></infMDFeSupl></MDFe><protMDFe versao=\"3.00\"><infProt Id=\"MDFe952210000004916\"><tpAmb>2</tpAmb><verAplic>RS20210602180108</verAplic><chMDFe>52210725196499000185580010000001471000056947</chMDFe><dhRecbto>2021-07-29T23:21:03-03:00</dhRecbto><nProt>952210000004916</nProt><digVal>cmfBsR69RTlQAh9u8NS1WYnYd9A=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso do MDF-e</xMotivo></infProt></protMDFe><procEventoMDFe><eventoMDFe versao=\"3.00\"><infEvento Id=\"ID1101125221072519649900018558001000000147100005694701\"><cOrgao>52</cOrgao><tpAmb>2</tpAmb><CNPJ>25196499000185</CNPJ><chMDFe>52210725196499000185580010000001471000056947</chMDFe><dhEvento>2021-07-29T23:21:32-03:00</dhEvento><tpEvento>110112</tpEvento><nSeqEvento>1</nSeqEvento><detEvento versaoEvento=\"3.00\"><evEncMDFe><descEvento>Encerramento</descEvento><nProt>952210000004916</nProt><dtEnc>2021-07-29</dtEnc><cUF>52</cUF><cMun>5204904</cMun></evEncMDFe></detEvento></infEvento></eventoMDFe><retEventoMDFe><infEvento Id=\"ID952210000004917\"><tpAmb>2</tpAmb><verAplic>RS20210506134413</verAplic><cOrgao>52</cOrgao><cStat>135</cStat><xMotivo>Evento registrado e vinculado ao MDF-e</xMotivo><chMDFe>52210725196499000185580010000001471000056947</chMDFe><tpEvento>110112</tpEvento><xEvento>Encerramento</xEvento><nSeqEvento>1</nSeqEvento><dhRegEvento>2021-07-29T23:21:40-03:00</dhRegEvento><nProt>952210000004917</nProt></infEvento></retEventoMDFe></procEventoMDFe></mdfeProc>";
        }
        #endregion
        #endregion

        #region Classe(s) Auxiliar(es)
        /// <summary>
        /// Maps the deserialized MDFeProc_Root onto a DanfeViewModel. It has no fields, so each
        /// call depends only on its arguments.
        /// </summary>
        private class MDFe_ReadXml
        {
            /// <summary>
            /// Fills the model in a fixed order: protocol, event flags, identification, issuer,
            /// dates, totals, QR URL, insurance text, document rows, then modal data. Numeric
            /// fields are read with int.Parse, long.Parse and double.Parse, so a missing or
            /// non-numeric value throws instead of leaving a default.
            /// </summary>
            public DanfeViewModel ReadXml(MDFeProc_Root Documento, Orientacao orientacao)
            {
                // infMDFe is read through Documento.MDFe.Dados with no null check, so a root
                // without a manifest fails here.
                var infMdfe = Documento.MDFe.Dados;

                // Lê os dados do XML
                var model = new DanfeViewModel(orientacao);

                // Only the first protocol is used. Any further protocol entries are ignored.
                if (Documento.Protocolo.Any())
                {
                    // Any() has already confirmed a first element exists, so FirstOrDefault cannot
                    // return null at this point.
                    var infProt = Documento.Protocolo.FirstOrDefault();
                    model.Vm_MDFe.Protocolo = infProt.infProt.Protocolo;
                    // DateTime.Parse uses the current culture. An ISO timestamp with an offset,
                    // such as "…T14:01:27-03:00", comes back converted to the machine's local
                    // time.
                    model.Vm_MDFe.DataHoraRecebimento = DateTime.Parse(infProt.infProt.DataRecebimento);
                    // Protocolo is overwritten with "nProt - formatted receipt date". The value
                    // set two lines above is only the first half of this text.
                    model.Vm_MDFe.Protocolo = string.Format(Formatador.Cultura, "{0} - {1}", model.Vm_MDFe.Protocolo, Formatador.FormatarDataHora(model.Vm_MDFe.DataHoraRecebimento));
                }

                // When the XML has no event section, Eventos is null and both flags are left as
                // the model already had them.
                if (Documento.Eventos != null)
                {
                    // The event type is compared as text against the enum value turned into a
                    // string, so the XML must hold the bare numeric code with no padding or
                    // spaces.
                    model.IsCancelada = Documento.Eventos.Any(a => a.Evento.infEvento.Tipo_Evento == ((int)vm_MDFe.tpEvento.Cancelamento).ToString());
                    // Uses the same textual comparison as the cancellation check, so any number of
                    // events of other types leaves both flags untouched.
                    model.IsEncerrado = Documento.Eventos.Any(a => a.Evento.infEvento.Tipo_Evento == ((int)vm_MDFe.tpEvento.Encerramento).ToString());
                }

                // Throws FormatException on an empty or non-numeric environment code. A sample
                // value of "1" becomes 1.
                model.TipoAmbiente = int.Parse(infMdfe.Identificacao.Ambiente);
                // TipoNF receives the emitter type code from the identification group.
                model.TipoNF = int.Parse(infMdfe.Identificacao.TipoEmitente);
                // The version attribute of infMDFe and the issuing software version are kept as
                // text.
                model.VersionXml = infMdfe.Versao;
                model.Sistema = infMdfe.Identificacao.VersaoProcesso;

                // The Id attribute carries a four-character prefix before the 44-digit key (as in
                // the sample, "MDFe5220…"), so the first four characters are dropped to get the
                // bare access key used for the barcode and the formatted key.
                model.Vm_MDFe.ChaveAcesso = infMdfe.Id.Substring(4);
                // The model code stays a string, so it prints exactly as it appears in the XML.
                model.Vm_MDFe.Modelo = infMdfe.Identificacao.Modelo;
                // Serie and Numero become long, so leading zeros are dropped. For example, "0118"
                // would print as 118 in the identification block.
                model.Vm_MDFe.Serie = long.Parse(infMdfe.Identificacao.Serie);
                model.Vm_MDFe.Numero = long.Parse(infMdfe.Identificacao.Numero);
                model.Vm_MDFe.UFCargamento = infMdfe.Identificacao.UfCarregamento;
                model.Vm_MDFe.UFDescargamento = infMdfe.Identificacao.UfDescarregamento;
                // Modal feeds the modal block header, while IdModal is the string both modal
                // switches parse with int.Parse.
                model.Vm_MDFe.Modal = infMdfe.Identificacao.NomeModalidade;
                model.Vm_MDFe.IdModal = infMdfe.Identificacao.Modalidade;
                // Nothing in this reader fills Observacoes, so the notes block shows its default
                // text. Seguros starts empty so the loop below can append to it with +=.
                model.Vm_MDFe.Observacoes = string.Empty;
                model.Vm_MDFe.Seguros = string.Empty;

                // Fills model.Emitente only when the issuer group exists. The identification block
                // later reads Emitente fields with no null check.
                this.Emitente_From(model.Vm_MDFe, infMdfe.Emitente);
                // Sets DataHoraEmissao only when the emission timestamp is present.
                this.ExtrairDatas_DFe_From(model.Vm_MDFe, infMdfe.Identificacao);

                // The XML decimal uses a dot, so it is parsed with the invariant culture and
                // "9650.0000" reads as 9650 whatever the current culture is.
                model.Vm_MDFe.PesoTotal = double.Parse(infMdfe.Totalizacao.CargaTotal, CultureInfo.InvariantCulture);
                // Same invariant parsing as the weight, so "120000.00" reads as 120000.
                model.Vm_MDFe.ValorTotal = double.Parse(infMdfe.Totalizacao.ValorCarga, CultureInfo.InvariantCulture);

                // The null-conditional guards a missing supplement group. Without a QR URL,
                // UrlConsultaQrCode keeps its prior value and the QR cell draws empty.
                if (!string.IsNullOrEmpty(Documento.MDFe.InfSuplementar?.QrCode))
                {
                    model.Vm_MDFe.UrlConsultaQrCode = Documento.MDFe.InfSuplementar?.QrCode;
                }

                // Each insurance group becomes at most one text line in Seguros. Groups with no
                // parts produce nothing. Seguro itself must not be null, or the loop throws.
                foreach (var seguro in infMdfe.Seguro)
                {
                    // A new builder per group keeps one policy's parts from running into the next
                    // line.
                    var sb = new StringBuilder();

                    if (seguro.InformacaoResponsavel != null)
                    {
                        // Cnpj and Cpf are concatenated with no separator, so the bracket shows
                        // whichever one is filled. If both were filled they would print run
                        // together.
                        sb.Append("Resp: " + seguro.InformacaoResponsavel.ResponsavelSeguro + " [" + seguro.InformacaoResponsavel.Cnpj + seguro.InformacaoResponsavel.Cpf + "]" + " | ");
                    }
                    if (seguro.InformacaoSeguradora != null)
                    {
                        // Insurer name and CNPJ, in the same "label [id] | " pattern as the
                        // responsible party.
                        sb.Append("Seg: " + seguro.InformacaoSeguradora.NomeSeguradora + " [" + seguro.InformacaoSeguradora.CNPJ + "]" + " | ");
                    }
                    if (!string.IsNullOrEmpty(seguro.NumeroApolice))
                    {
                        sb.Append("Apólice: " + seguro.NumeroApolice + " | ");
                    }
                    if (seguro.NumeroAverbacao != null && seguro.NumeroAverbacao.Any())
                    {
                        // Several endorsement numbers are joined with "; ". For example, two
                        // numbers A and B give "Averbação: A; B | ".
                        sb.Append("Averbação: " + string.Join("; ", seguro.NumeroAverbacao) + " | ");
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        // Each part appended above ends with " | ", so the last three characters
                        // are cut to drop the trailing separator. For example, "Apólice: 123 | "
                        // becomes "Apólice: 123". The empty check above keeps Substring from
                        // getting a negative length when no part was present.
                        model.Vm_MDFe.Seguros += sb.ToString().Substring(0, sb.ToString().Length - 3) + Environment.NewLine;
                    }
                }

                // Walks each unloading municipality. Its Nfes, CTes and Mdfes collections are
                // iterated directly, so each must be non-null even when empty.
                foreach (var docs in infMdfe.InformacaoDocumentos.MunicipioDescarga)
                {
                    foreach (var nfe in docs.Nfes)
                    {
                        // CpfCnpj carries the document kind ("NFe", "CTe", "MDFe"), not a tax id.
                        // MDFe_BlocoModal counts documents by these exact strings, so both places
                        // must spell them the same way. Rows are listed per unloading municipality
                        // in the order NF-e, then CT-e, then MDF-e.
                        model.Vm_MDFe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = docs.Codigo + " - " + docs.Nome,
                            CpfCnpj = "NFe",
                            SerieNumeroDoc = nfe.ChaveAcesso
                        });
                    }

                    // CT-e rows carry the same municipality label as the NF-e rows above them.
                    foreach (var cte in docs.CTes)
                    {
                        model.Vm_MDFe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = docs.Codigo + " - " + docs.Nome,
                            CpfCnpj = "CTe",
                            SerieNumeroDoc = cte.ChaveAcesso
                        });
                    }

                    // Linked MDF-e keys come last for each municipality, marked "MDFe" so the
                    // modal block can count them.
                    foreach (var mdfe in docs.Mdfes)
                    {
                        model.Vm_MDFe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = docs.Codigo + " - " + docs.Nome,
                            CpfCnpj = "MDFe",
                            SerieNumeroDoc = mdfe.ChaveAcesso
                        });
                    }
                }

                // The same mapping as in Bloco_Todos applies here: any modal code not matched by
                // these cases is read as road. Road data is then cast from InformacaoModal, so its
                // type must be the road modal.
                switch (int.Parse(model.Vm_MDFe.IdModal))
                {
                    // Non-road modals call their own mapper, but only the road mapper fills the
                    // lists that Bloco_Todos turns into blocks.
                    case (int)vm_MDFe.tpModal.Aereo:
                        this.Modal_Aero(model.Vm_MDFe, infMdfe.InformacaoModal);
                        break;
                    case (int)vm_MDFe.tpModal.Aquaviario:
                        this.Modal_Aquaviario(model.Vm_MDFe, infMdfe.InformacaoModal);
                        break;
                    case (int)vm_MDFe.tpModal.Ferroviario:
                        this.Modal_Ferroviario(model.Vm_MDFe, infMdfe.InformacaoModal);
                        break;
                    default:
                        // Every code not matched above, including unknown ones, is read as road,
                        // matching the default branch in Bloco_Todos.
                        this.Modal_Rodoviario(model.Vm_MDFe, infMdfe.InformacaoModal);
                        break;
                }

                // The returned model is detached from the XML objects. Its road lists, documents
                // and text fields are ready for block building.
                return model;
            }

            /// <summary>
            /// Cria e valida os dados do emitente do model a partir da entidade da NF-e
            /// </summary>
            private void Emitente_From(vm_MDFe model, Emitente entidade)
            {
                // With no issuer group, model.Emitente is left unset and nothing in this method
                // throws.
                if (entidade != null)
                {
                    // CNPJ takes priority. A blank or whitespace-only CNPJ falls back to the CPF,
                    // so a natural-person issuer still shows an identifier. Email is always set to
                    // empty, even when the XML carries one.
                    model.Emitente = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.RazaoSocial,
                        CnpjCpf = !string.IsNullOrWhiteSpace(entidade.Cnpj) ? entidade.Cnpj : entidade.Cpf,
                        Ie = entidade.InscricaoEstadual,
                        Email = string.Empty,
                    };

                    // Address fields are copied only when the address group exists. Otherwise the
                    // issuer keeps only name, document and state registration.
                    Endereco enderecoEntidade = entidade.Endereco;
                    if (enderecoEntidade != null)
                    {
                        model.Emitente.EnderecoLogadrouro = enderecoEntidade.Logradouro;
                        model.Emitente.EnderecoNumero = enderecoEntidade.Numero;
                        model.Emitente.EnderecoBairro = enderecoEntidade.Bairro;
                        model.Emitente.Municipio = enderecoEntidade.NomeMunicipio;
                        model.Emitente.EnderecoUf = enderecoEntidade.Uf;
                        model.Emitente.EnderecoCep = enderecoEntidade.Cep;
                        // The phone number comes from the address group in the XML, so it is set
                        // only when that group is present.
                        model.Emitente.Telefone = enderecoEntidade.Telefone;
                    }
                }
            }

            /// <summary>
            /// Cria e valida os dados do model a partir da entidade da NF-e
            /// </summary>
            private void ExtrairDatas_DFe_From(vm_MDFe model, Identificacao infMdfe)
            {
                {
                    // An empty or null timestamp leaves DataHoraEmissao at whatever the model
                    // holds. A present one is parsed like the receipt date, with offset conversion
                    // to local time.
                    if (!string.IsNullOrEmpty(infMdfe.DataHoraEmissao))
                        model.DataHoraEmissao = DateTime.Parse(infMdfe.DataHoraEmissao);
                }
            }

            /// <summary>
            /// Turns the road modal into the four display lists. Traction vehicles feed vehicles,
            /// drivers and owners; trailers feed vehicles and owners. The regulatory-agency group
            /// feeds tolls and contractors. Rows follow the XML order within each list.
            /// </summary>
            private void Modal_Rodoviario(vm_MDFe data, InformacoesModal modal)
            {
                // With "as", a modal of another type yields null, and the loop below would then
                // fail on modalEsp.
                var modalEsp = modal.ModalTransporte as ModalRodoviario;
                // For each traction vehicle, its vehicle row is added first, then its drivers,
                // then its owner. Drivers and owners of one vehicle therefore sit together in the
                // drivers list.
                foreach (var raw in modalEsp.VeiculoTracao)
                {
                    var transportadora = new TransportadoraViewModel
                    {
                        TipoVeiculo = "Tração",
                        Placa = raw.Placa
                    };

                    // The one RNTRC from the regulatory-agency group is repeated on every vehicle
                    // row. Traction vehicles get it only when it is non-empty; otherwise it stays
                    // unset.
                    if (!string.IsNullOrEmpty(modalEsp.InfAgenciaReguladora?.RNTRC))
                        transportadora.CodigoAntt = modalEsp.InfAgenciaReguladora?.RNTRC;

                    data.Modal_Rodoviario_Veiculos.Add(transportadora);

                    // Condutor is iterated directly, so a traction vehicle must carry a non-null
                    // driver collection.
                    foreach (var condutor in raw.Condutor)
                    {
                        data.Modal_Rodoviario_Condutores.Add(new EmpresaViewModel
                        {
                            NomeFantasia = "Condutor",
                            RazaoSocial = condutor.NomeCondutor,
                            CnpjCpf = condutor.Cpf
                        });
                    }

                    // Owners go into the drivers list and are told apart by NomeFantasia
                    // "Proprietario". This is why the driver block's first column shows
                    // NomeFantasia as the type.
                    if (raw.Proprietarios != null)
                    {
                        data.Modal_Rodoviario_Condutores.Add(new EmpresaViewModel
                        {
                            NomeFantasia = "Proprietario",
                            RazaoSocial = raw.Proprietarios.RazaoSocialOuNomeProp,
                            CnpjCpf = raw.Proprietarios.Cnpj + raw.Proprietarios.Cpf
                        });
                    }
                }

                // Trailers add vehicle and owner rows but never driver rows. VeiculoReboque must
                // be non-null for this loop.
                foreach (var raw in modalEsp.VeiculoReboque)
                {
                    var transportadora = new TransportadoraViewModel
                    {
                        TipoVeiculo = "Reboque",
                        CodigoAntt = string.IsNullOrEmpty(modalEsp.InfAgenciaReguladora?.RNTRC) ? null : modalEsp.InfAgenciaReguladora?.RNTRC,
                        Placa = raw.Placa
                    };

                    // Trailer rows follow all traction rows, so the vehicles block lists traction
                    // vehicles before trailers.
                    data.Modal_Rodoviario_Veiculos.Add(transportadora);

                    if (raw.Proprietarios != null)
                    {
                        data.Modal_Rodoviario_Condutores.Add(new EmpresaViewModel
                        {
                            NomeFantasia = "Proprietario",
                            RazaoSocial = raw.Proprietarios.RazaoSocialOuNomeProp,
                            CnpjCpf = raw.Proprietarios.Cnpj + raw.Proprietarios.Cpf
                        });
                    }
                }

                // Tolls are read only when the agency group and its toll group both exist.
                // Otherwise the toll list stays empty and no toll block is added.
                if (modalEsp.InfAgenciaReguladora?.ValePedagio != null)
                {
                    // Each toll device becomes one row. Payer CNPJ and CPF are joined with no
                    // separator, like the owner documents above.
                    foreach (var disp in modalEsp.InfAgenciaReguladora.ValePedagio.disp)
                    {
                        // The toll view model reuses EmpresaViewModel fields. CnpjCpf holds the
                        // payer, Ie holds the supplier CNPJ and CRT holds the purchase voucher
                        // number. MDFe_BlocoModal_Rodoviario_Pedagios reads them back in that
                        // order.
                        data.Modal_Rodoviario_Pedagios.Add(new EmpresaViewModel
                        {
                            CnpjCpf = disp.CnpjPagamento + disp.CpfPagamento,
                            Ie = disp.CnpjFornecedora,
                            CRT = disp.NumeroComprovanteCompra
                        });
                    }
                }

                // Without an agency group there are no contractors. With one, InfContratante is
                // iterated directly, and each contractor keeps only its joined CNPJ/CPF.
                if (modalEsp.InfAgenciaReguladora != null)
                    foreach (var contratante in modalEsp.InfAgenciaReguladora.InfContratante)
                    {
                        data.Modal_Rodoviario_Contratantes.Add(new EmpresaViewModel
                        {
                            CnpjCpf = contratante.Cnpj + contratante.Cpf
                        });
                    }
            }

            private void Modal_Aero(vm_MDFe model, InformacoesModal modal)
            {
                var modalEsp = modal.ModalTransporte as ModalAereo;
            }

            private void Modal_Aquaviario(vm_MDFe model, InformacoesModal modal)
            {
                var modalEsp = modal.ModalTransporte as ModalAquaviario;
            }

            private void Modal_Ferroviario(vm_MDFe model, InformacoesModal modal)
            {
                var modalEsp = modal.ModalTransporte as ModalFerroviario;
            }
        }

        /// <summary>
        /// The top block, drawn on every page. It lays out three columns: issuer data with loading
        /// states and protocol, then title with model line, barcode and key, then the QR code.
        /// </summary>
        private class MDFe_BlocoIdentificacao : BlocoBase
        {
            public const float LarguraCampoChaveNFe = 93f;
            /// <summary>
            /// Height budget of the first line, shared by the barcode height and the QR image size.
            /// </summary>
            public const float AlturaLinha1 = 30f;

            private readonly MDFe_NumeroEmitente idMDFe;
            private readonly MDFe_IdentificacaoEmitente idEmitente;

            /// <summary>
            /// Top position and no first-page-only flag together repeat the header on every page.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            public override bool VisivelSomentePrimeiraPagina => false;

            /// <summary>
            /// Before idMDFe has drawn, this is an empty rectangle at the origin, not null, because
            /// a RectangleF is wrapped into the nullable.
            /// </summary>
            public override RectangleF? RetanguloNumeroFolhas => this.idMDFe.RetanguloNumeroFolhas;

            /// <summary>
            /// Builds the whole layout here. Drawing later only places what these stacks hold, so
            /// values read from the view model are fixed when the block is created.
            /// </summary>
            public MDFe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                this.idEmitente = new MDFe_IdentificacaoEmitente(this.Estilo, this.ViewModel);
                // Height 8 holds the "DAMDFE" title and subtitle drawn by MDFe_NumeroEmitente.
                this.idMDFe = new MDFe_NumeroEmitente(this.Estilo, this.ViewModel) { Height = 8f };

                // 1° Linha
                var labelConsultaDoucmentoFiscalEletronico = new TextoSimples(viewModel, this.Estilo, $"Consulta de autenticidade no portal nacional do MDF-e {UrlSiteMDFe} ou no site da Sefaz Autorizadora")
                {
                    Height = 6.75f,
                    AlinhamentoHorizontal = AlinhamentoHorizontal.Centro,
                    AlinhamentoVertical = AlinhamentoVertical.Centro,
                    TamanhoFonte = 7f,
                };

                // The raw key feeds the barcode, and Formatador.FormatarChaveAcesso groups it for
                // reading. Both come from the key taken from the Id attribute.
                var labelChaveDeAcesso = new Campo(viewModel, "Chave de Acesso", Formatador.FormatarChaveAcesso(this.ViewModel.Vm_MDFe.ChaveAcesso), this.Estilo, AlinhamentoHorizontal.Centro)
                {
                    Height = 6.75f
                };

                // The barcode fills what is left of the 30-unit first line: 30 − 6.75 − 6.75 =
                // 16.5.
                var barCode = new Barcode128C(viewModel, this.ViewModel.Vm_MDFe.ChaveAcesso, Estilo, 75f)
                {
                    Height = AlturaLinha1 - labelConsultaDoucmentoFiscalEletronico.Height - labelChaveDeAcesso.Height,
                };

                var campoModelo = new Campo(viewModel, "Modelo", this.ViewModel.Vm_MDFe.Modelo, Estilo, AlinhamentoHorizontal.Centro);
                var campoSerie = new Campo(viewModel, "Serie", this.ViewModel.Vm_MDFe.Serie.ToString(), Estilo, AlinhamentoHorizontal.Centro);
                var campoNumero = new Campo(viewModel, "Numero", this.ViewModel.Vm_MDFe.Numero.ToString(), Estilo, AlinhamentoHorizontal.Centro);
                // Folha has an empty value. The page-number area is exposed separately through
                // RetanguloNumeroFolhas.
                var campoFolha = new Campo(viewModel, "Folha", "", Estilo, AlinhamentoHorizontal.Centro);
                // Emission time printed with the same formatter as the protocol's receipt time.
                var campoEmissao = new Campo(viewModel, "Data e Hora Emissao", Formatador.FormatarDataHora(this.ViewModel.Vm_MDFe.DataHoraEmissao), Estilo, AlinhamentoHorizontal.Centro);
                // Model, series, number, sheet and emission date sit in one 6.75-high row. The
                // emission date gets the last slot, whose width is 0 as in the final column of
                // every row in this file.
                var linhaCaminho = new FlexibleLine(viewModel)
                {
                    Height = 6.75f
                }.ComElemento(campoModelo)
                .ComElemento(campoSerie)
                .ComElemento(campoNumero)
                .ComElemento(campoFolha)
                .ComElemento(campoEmissao)
                .ComLarguras(14.3f, 12.9f, 19f, 13f, 0);

                var stackCampoValorEAlimentosBarCode = new VerticalStack(viewModel);
                // The stack order sets the drawing top to bottom: title, model line, barcode, key,
                // then the consultation text.
                stackCampoValorEAlimentosBarCode.Add(new DrawableBase[] { this.idMDFe, linhaCaminho, barCode, labelChaveDeAcesso, labelConsultaDoucmentoFiscalEletronico });

                // 2° Linha
                var linhaProtocolo = new Elementos.LinhaCampos(viewModel, this.Estilo)
                {
                    Height = 6.75f,
                }.ComCampo("Protocolo de autorização", this.ViewModel.Vm_MDFe.Protocolo, AlinhamentoHorizontal.Centro)
                .ComLarguras(0);

                // Loading and unloading states, copied from the identification group by ReadXml.
                var ufCarg = new Campo(viewModel, "UF Carg.", this.ViewModel.Vm_MDFe.UFCargamento, this.Estilo, AlinhamentoHorizontal.Centro);
                var ufDesc = new Campo(viewModel, "UF Desc.", this.ViewModel.Vm_MDFe.UFDescargamento, this.Estilo, AlinhamentoHorizontal.Centro);

                // The loading-state field is given width 50, and the unloading field takes the
                // final slot with width 0.
                var linhaUfCargaDesc = new FlexibleLine(viewModel)
                {
                    Height = 6.75f
                }.ComElemento(ufCarg)
                .ComElemento(ufDesc)
                .ComLarguras(50f, 0);

                // The issuer box is sized to match the left column beside it: 8 (number/title) +
                // 6.75 (model/series line) + 16.5 (barcode) = 31.25. This keeps the two stacks
                // level.
                this.idEmitente.Height = this.idMDFe.Height + linhaCaminho.Height + barCode.Height;
                // The issuer box is first, so it lines up with the title at the top of the
                // neighbouring column.
                var stackEnteEAlimentos = new VerticalStack(viewModel);
                // Heights set here add up to 31.25 + 6.75 + 6.75 = 44.75. The middle stack also
                // gives 8 + 6.75 + 16.5 + 6.75 + 6.75 = 44.75.
                stackEnteEAlimentos.Add(new DrawableBase[] { this.idEmitente, linhaUfCargaDesc, linhaProtocolo});

                // 2° Linha
                var lineQrCode = new FlexibleLine(viewModel)
                {
                    Height = stackEnteEAlimentos.Height
                }.ComElemento(new MDFe_QrCode(this.ViewModel, this.ViewModel.Vm_MDFe.UrlConsultaQrCode, this.Estilo))
                    .ComLarguras(0);

                // The outer row's height comes from the issuer stack. Columns get widths 0, 39 and
                // 16, in the order issuer, number/barcode, QR.
                this.MainVerticalStack.Add(
                    new FlexibleLine(viewModel)
                    {
                        Height = stackEnteEAlimentos.Height
                    }.ComElemento(stackEnteEAlimentos)
                     .ComElemento(stackCampoValorEAlimentosBarCode)
                     .ComElemento(lineQrCode)
                     .ComLarguras(0, 39, 16));
            }

            #region Id Emitente
            /// <summary>
            /// Draws the issuer box: an optional logo on the left, name lines at the top and tax
            /// ids at the bottom of the same rectangle.
            /// </summary>
            private class MDFe_IdentificacaoEmitente : ElementoBase
            {
                public MDFe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel) { }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    // The box is inset by 0.75, so text and logo keep clear of the border.
                    var retangleIdEmitente = this.BoundingBox.InflatedRetangle(0.75f);
                    // Bold 12 is used for the trade name, bold 8 for the legal name and regular 8
                    // for the address and tax ids.
                    var fontEmpresa = this.Estilo.CriarFonteNegrito(12);
                    var fontBody = this.Estilo.CriarFonteNegrito(8);
                    var fontBody2 = this.Estilo.CriarFonteRegular(8);

                    // Without a logo, the text uses the full inset width.
                    if (this.ViewModel.LogoMarca != null)
                    {
                        // The logo takes a square as wide as the box is tall, and the text area is
                        // narrowed by the same amount so the two do not overlap.
                        var retanguleLogo = new RectangleF(retangleIdEmitente.X, retangleIdEmitente.Y, retangleIdEmitente.Height, retangleIdEmitente.Height);
                        retangleIdEmitente = retangleIdEmitente.CutLeft(retangleIdEmitente.Height);

                        // The image is loaded from the view model on each draw and placed in the
                        // square reserved above.
                        gfx.ShowXObject(Utils.LoadImageFile(this.ViewModel), retanguleLogo);
                    }

                    // Imprimindo em texto
                    var textoTopo = new TextStack(this.ViewModel, retangleIdEmitente)
                    {
                        LineHeightScale = 1f
                    };

                    // Names are wrapped at 35 characters per line, and each resulting line is
                    // added separately so the text stack can measure its height.
                    foreach (string _trim in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(this.ViewModel.Vm_MDFe.Emitente.NomeFantasia), 35).Split('\n'))
                        textoTopo.AddLine(_trim, fontEmpresa);

                    // The legal name wraps the same way as the trade name, but in the smaller bold
                    // font.
                    foreach (string _trim in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(this.ViewModel.Vm_MDFe.Emitente.RazaoSocial), 35).Split('\n'))
                        textoTopo.AddLine(_trim, fontBody);

                    // Three address lines follow the names. Each is trimmed, so a null address
                    // line throws here.
                    textoTopo.AddLine(this.ViewModel.Vm_MDFe.Emitente.EnderecoLinha1.Trim(), fontBody2)
                         .AddLine(this.ViewModel.Vm_MDFe.Emitente.EnderecoLinha2.Trim(), fontBody2)
                         .AddLine(this.ViewModel.Vm_MDFe.Emitente.EnderecoLinha3.Trim(), fontBody2);

                    // Alignment is set after the lines are added and before Draw, which is when it
                    // takes effect.
                    textoTopo.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    textoTopo.AlinhamentoVertical = AlinhamentoVertical.Topo;
                    textoTopo.Draw(gfx);

                    // Imprimindo em texto a parte de baixo
                    var textoBase = new TextStack(this.ViewModel, retangleIdEmitente)
                    {
                        LineHeightScale = 1f
                    };

                    // The upper text is anchored to the top and this one to the bottom of the same
                    // rectangle, so long names can grow down toward the CNPJ/IE lines.
                    textoBase.AddLine("CNPJ: " + Formatador.FormatarCpfCnpj(this.ViewModel.Vm_MDFe.Emitente.CnpjCpf.Trim()), fontBody2)
                        .AddLine("IE: " + Formatador.FormatarCpfCnpj(this.ViewModel.Vm_MDFe.Emitente.Ie.Trim()), fontBody2);
                    // The lower text is centred horizontally like the upper text but anchored to
                    // the base, so its two lines hug the bottom edge.
                    textoBase.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    textoBase.AlinhamentoVertical = AlinhamentoVertical.Base;

                    textoBase.Draw(gfx);
                }
            }
            #endregion

            #region Número e Folha
            /// <summary>
            /// Draws the title and subtitle in the middle column and records where the page number
            /// should go.
            /// </summary>
            private class MDFe_NumeroEmitente : ElementoBase
            {
                /// <summary>
                /// Only Draw sets this property, so it holds an empty rectangle until the element
                /// has been drawn.
                /// </summary>
                public RectangleF RetanguloNumeroFolhas { get; private set; }

                public MDFe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel) { }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    // The title "DAMDFE" is drawn first, and the rectangle is then cut by one line
                    // height plus 0.5 so the subtitle sits right below it.
                    var retangleNumeroEmitente = this.BoundingBox.InflatedRetangle(1, 0.5f, 2.5f);
                    var rec = retangleNumeroEmitente;
                    var fontLayout = this.Estilo.CriarFonteNegrito(12);
                    // Taken from the title font. It decides how far the rectangle is cut before
                    // the subtitle.
                    var alturaLinha = fontLayout.AlturaLinha;

                    // The title is centred at the top of the inset rectangle.
                    gfx.DrawString("DAMDFE", rec, fontLayout, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
                    rec = rec.CutTop(alturaLinha + 0.5f);

                    var fontLayoutPequneoSemiNegrito = this.Estilo.CriarFonteRegular(7);
                    // The subtitle uses regular 7 and starts right below the title in the cut
                    // rectangle.
                    new TextStack(this.ViewModel, rec)
                    {
                        AlinhamentoVertical = AlinhamentoVertical.Topo,
                    }.AddLine("Documento Auxiliar de Manifesto de Documentos Fiscais", fontLayoutPequneoSemiNegrito).Draw(gfx);

                    // This rectangle exists only after Draw has run. RetanguloNumeroFolhas on the
                    // block reads it, so the page number can only be placed after this element has
                    // been drawn.
                    this.RetanguloNumeroFolhas = new RectangleF(
                        retangleNumeroEmitente.Left + 1.5f,
                        retangleNumeroEmitente.Bottom - this.Estilo.FonteNumeroFolhas.AlturaLinha + retangleNumeroEmitente.Height,
                        retangleNumeroEmitente.Width,
                        this.Estilo.FonteNumeroFolhas.AlturaLinha);
                }
            }
            #endregion

            #region QRCode
            /// <summary>
            /// Draws the query-URL QR code inside the right column of the identification block.
            /// </summary>
            private class MDFe_QrCode : ElementoBase
            {
                public string Code { get; private set; }

                public MDFe_QrCode(DanfeViewModel viewModel, string code, Estilo estilo) : base(estilo, viewModel)
                {
                    // The URL is stored as given. Null or empty means no QR is drawn.
                    this.Code = code;
                }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    // The border is drawn by base.Draw, and the image works inside a 0.75 inset.
                    var area = this.BoundingBox.InflatedRetangle(0.75f);

                    // When the XML has no qrCodMDFe the URL stays null, and the QR cell is drawn
                    // as an empty bordered box.
                    if (!string.IsNullOrEmpty(this.Code))
                    {
                        var qrcode = new QrCode(this.ViewModel, this.Code, this.Estilo, false);
                        // When QrCode yields no image, the cell stays empty even though a URL
                        // exists.
                        if (qrcode.Logo != null)
                        {
                            // The QR image is a square of AlturaLinha1 (30) placed 30 − 23.5 = 6.5
                            // below the top of the cell, tied to the identification block's
                            // first-line height.
                            var areaQrCode = new RectangleF(
                                area.X + 0.5f,
                                area.Y + MDFe_BlocoIdentificacao.AlturaLinha1 - 23.5f,
                                MDFe_BlocoIdentificacao.AlturaLinha1,
                                MDFe_BlocoIdentificacao.AlturaLinha1);

                            area = area.CutLeft(0);

                            // The image is drawn at the square computed above, whatever the cell's
                            // width.
                            gfx.ShowXObject(qrcode.Logo, areaQrCode);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Notes block at the page base, shown on every page. It also carries the document footer.
        /// </summary>
        private class MDFe_BlocoDadosObservacoes : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Base;
            public override bool VisivelSomentePrimeiraPagina => false;
            /// <summary>
            /// The text is used as the block header, shown above the notes field.
            /// </summary>
            public override string Cabecalho => "Observações";

            public MDFe_BlocoDadosObservacoes(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var observacoes = string.IsNullOrEmpty(viewModel.Vm_MDFe.Observacoes) ? "Carga sem observações" : viewModel.Vm_MDFe.Observacoes;
                var campo = new CampoMultilinha(viewModel, string.Empty, observacoes, this.Estilo, AlinhamentoHorizontal.Esquerda);
                // The row height comes from Utils.CalculeHeight over the text actually printed, so
                // longer notes make a taller block.
                var linha = new FlexibleLine(viewModel)
                {
                    Height = Utils.CalculeHeight(observacoes, 143),
                }.ComElemento(campo)
                .ComLarguras(0);

                // The notes row is added before the footer, so the footer sits under the notes.
                this.MainVerticalStack.Add(linha);

                // Base Documento
                var area = BoundingBox.InflatedRetangle(0.75f);
                // The document footer is added inside the notes block, so it appears wherever this
                // block is placed at the bottom of the page.
                var rodape = Utils.CreateRodape(viewModel, area, this.Estilo.CriarFonteNegrito(6));
                this.MainVerticalStack.Add(rodape);
            }

            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);
            }
        }

        /// <summary>
        /// Insurance block at the page base, shown on every page, built the same way as the notes
        /// block.
        /// </summary>
        private class MDFe_BlocoDadosSeguradora : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Base;
            public override bool VisivelSomentePrimeiraPagina => false;
            public override string Cabecalho => "Seguro";

            public MDFe_BlocoDadosSeguradora(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                // Falls back to "Carga sem seguros" when ReadXml produced no insurance line.
                var seguros = string.IsNullOrEmpty(viewModel.Vm_MDFe.Seguros) ? "Carga sem seguros" : viewModel.Vm_MDFe.Seguros;
                var campo = new CampoMultilinha(viewModel, string.Empty, seguros, this.Estilo, AlinhamentoHorizontal.Esquerda);

                // Height comes from Utils.CalculeHeight with the same arguments as in the notes
                // block. Each policy line in Seguros ends with a newline.
                var linha = new FlexibleLine(viewModel)
                {
                    Height = Utils.CalculeHeight(seguros, 143)
                }.ComElemento(campo)
                 .ComLarguras(0);

                this.MainVerticalStack.Add(linha);
            }

            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);
            }
        }

        /// <summary>
        /// Summary row of document counts and cargo totals under the identification block. It does
        /// not override VisivelSomentePrimeiraPagina, so the base class decides repetition.
        /// </summary>
        private class MDFe_BlocoModal : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            /// <summary>
            /// Built from the modal name read from the XML. For example, Modal "X" gives "Modal X
            /// de Carga".
            /// </summary>
            public override string Cabecalho => "Modal " + this.ViewModel.Vm_MDFe.Modal + " de Carga";

            public MDFe_BlocoModal(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                // The five columns get 20 each, an equal split across the row. The counts rely on
                // the kind strings set in ReadXml.
                this.AdicionarLinhaCampos()
                    .ComCampo("Quantidade CT-e", this.ViewModel.Vm_MDFe.Documentos.Count(a => a.CpfCnpj == "CTe").ToString(), AlinhamentoHorizontal.Centro)
                    .ComCampo("Quantidade NF-e", this.ViewModel.Vm_MDFe.Documentos.Count(a => a.CpfCnpj == "NFe").ToString(), AlinhamentoHorizontal.Centro)
                    .ComCampo("Quantidade MDF-e", this.ViewModel.Vm_MDFe.Documentos.Count(a => a.CpfCnpj == "MDFe").ToString(), AlinhamentoHorizontal.Centro)
                    .ComCampo("Peso Total (KG)", Formatador.FormatarCasaDecimal(this.ViewModel.Vm_MDFe.PesoTotal, 2), AlinhamentoHorizontal.Direita)
                    .ComCampo("Valor Total da Carga", Formatador.FormatarCasaDecimal(this.ViewModel.Vm_MDFe.ValorTotal, 2), AlinhamentoHorizontal.Direita)
                    .ComLarguras(new float[] { 20, 20, 20, 20, 20 });
            }
        }

        /// <summary>
        /// Table of traction vehicles and trailers: one 4-high header row, then one 4-high row per
        /// entry, in list order. Columns are 33.3, 33.3 and the last slot.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Veiculos : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            public override string Cabecalho => "Veiculo de tração e Reboque";

            public MDFe_BlocoModal_Rodoviario_Veiculos(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                this.MainVerticalStack.Add(
                    new DrawableBase[]
                    {
                        new FlexibleLine(viewModel)
                        {
                            Height = 4f
                        }.ComElemento(new CampoAlinhado(viewModel, string.Empty, "Tipo de Veiculo", this.Estilo) { Height = 4f })
                         .ComElemento(new CampoAlinhado(viewModel, string.Empty, "Placa", this.Estilo) { Height = 4f })
                         .ComElemento(new CampoAlinhado(viewModel, string.Empty, "RNTC", this.Estilo) { Height = 4f })
                         .ComLarguras(33.3f, 33.3f, 0)
                    });

                // One row per vehicle from the road mapper. Traction vehicles come first, then
                // trailers.
                foreach (var info in this.ViewModel.Vm_MDFe.Modal_Rodoviario_Veiculos)
                {
                    var tipoVeiculo = new CampoAlinhado(viewModel, string.Empty, info.TipoVeiculo, this.Estilo) { Height = 4f, IsNegrito = true };
                    // Plates go through Formatador.FormatarPlaca before printing.
                    var placa = new CampoAlinhado(viewModel, string.Empty, Formatador.FormatarPlaca(info.Placa), this.Estilo) { Height = 4f, IsNegrito = true };
                    // CodigoAntt is null when the agency group has no RNTRC, so the third column
                    // shows that value as given.
                    var rntrc = new CampoAlinhado(viewModel, string.Empty, info.CodigoAntt, this.Estilo) { Height = 4f, IsNegrito = true };

                    this.MainVerticalStack.Add(
                        new DrawableBase[]
                        {
                            new FlexibleLine(viewModel)
                            {
                                Height = 4f
                            }.ComElemento(tipoVeiculo)
                             .ComElemento(placa)
                             .ComElemento(rntrc)
                             .ComLarguras(33.3f, 33.3f, 0f)
                        });
                }
            }
        }

        /// <summary>
        /// Drivers and owners in one table. The first column shows "Condutor" or "Proprietario", as
        /// set in ReadXml.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Condutor : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            public override string Cabecalho => "Condutor/Proprietario";

            public MDFe_BlocoModal_Rodoviario_Condutor(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                this.MainVerticalStack.Add(
                    new DrawableBase[]
                    {
                        new FlexibleLine(viewModel)
                        {
                            Height = 4f
                        }.ComElemento(new CampoAlinhado(viewModel, string.Empty, "Tipo", this.Estilo) { Height = 4f })
                         .ComElemento(new CampoAlinhado(viewModel, string.Empty, "CPF/CNPJ", this.Estilo) { Height = 4f })
                         .ComElemento(new CampoAlinhado(viewModel, string.Empty, "Nome/Razão Social", this.Estilo) { Height = 4f })
                         .ComLarguras(15, 15, 0)
                    });

                // Rows follow the list order from the road mapper: each vehicle's drivers, then
                // that vehicle's owner.
                foreach (var cond in this.ViewModel.Vm_MDFe.Modal_Rodoviario_Condutores)
                {
                    var tipoDado = new CampoAlinhado(viewModel, string.Empty, cond.NomeFantasia, this.Estilo) { Height = 4f, IsNegrito = true };
                    // ToCPFCNPJ formats whatever digits were joined from Cnpj and Cpf in ReadXml.
                    var cnpjCpf = new CampoAlinhado(viewModel, string.Empty, cond.CnpjCpf.ToCPFCNPJ(), this.Estilo) { Height = 4f, IsNegrito = true };
                    // Nome/Razão Social takes the final slot, so long names get the widest column.
                    var razaoSocial = new CampoAlinhado(viewModel, string.Empty, cond.RazaoSocial, this.Estilo) { Height = 4f, IsNegrito = true };

                    this.MainVerticalStack.Add(
                        new DrawableBase[]
                        {
                            new FlexibleLine(viewModel)
                            {
                                Height = 4f
                            }.ComElemento(tipoDado)
                             .ComElemento(cnpjCpf)
                             .ComElemento(razaoSocial)
                             .ComLarguras(15, 15, 0)
                        });
                }
            }
        }

        /// <summary>
        /// Single-column list of contractor CNPJ/CPF values, one 4-high row each.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Contratantes : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            public override string Cabecalho => "Condutor/Proprietario";

            public MDFe_BlocoModal_Rodoviario_Contratantes(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                this.MainVerticalStack.Add(
                    new DrawableBase[]
                    {
                        new FlexibleLine(viewModel)
                        {
                            Height = 4f
                        }.ComElemento(new CampoAlinhado(viewModel, string.Empty, "CPF/CNPJ", this.Estilo) { Height = 4f })
                        .ComLarguras(0f)
                    });

                // Contractors appear in the order of the agency group's InfContratante entries.
                foreach (var cond in this.ViewModel.Vm_MDFe.Modal_Rodoviario_Contratantes)
                {
                    // CnpjCpf joins the contractor's CNPJ and CPF, and ToCPFCNPJ formats the
                    // joined digits.
                    var cnpjCpf = new CampoAlinhado(viewModel, string.Empty, cond.CnpjCpf.ToCPFCNPJ(), this.Estilo) { Height = 4f, IsNegrito = true };

                    this.MainVerticalStack.Add(
                        new DrawableBase[]
                        {
                            new FlexibleLine(viewModel)
                            {
                                Height = 4f
                            }.ComElemento(cnpjCpf)
                             .ComLarguras(0f)
                        });
                }
            }
        }

        /// <summary>
        /// Toll table with payer, supplier CNPJ and voucher number, laid out like the vehicles
        /// table.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Pedagios : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            public override string Cabecalho => "Vale Pedágio";

            public MDFe_BlocoModal_Rodoviario_Pedagios(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                this.MainVerticalStack.Add(
                    new DrawableBase[]
                    {
                        new FlexibleLine(viewModel)
                        {
                            Height = 4f
                        }.ComElemento(new CampoAlinhado(viewModel, string.Empty, "Responsavel CPF/CNPJ", this.Estilo) { Height = 4f })
                         .ComElemento(new CampoAlinhado(viewModel, string.Empty, "Fornecedor CNPJ", this.Estilo) { Height = 4f })
                         .ComElemento(new CampoAlinhado(viewModel, string.Empty, "N Comprovante", this.Estilo) { Height = 4f })
                         .ComLarguras(33.3f, 33.3f, 0f)
                    });

                foreach (var info in this.ViewModel.Vm_MDFe.Modal_Rodoviario_Pedagios)
                {
                    // Only the payer value passes through ToCPFCNPJ. The supplier CNPJ and voucher
                    // number print exactly as stored.
                    var respCpfCnpj = new CampoAlinhado(viewModel, string.Empty, info.CnpjCpf.ToCPFCNPJ(), this.Estilo) { Height = 4f, IsNegrito = true };
                    var fornCnpj = new CampoAlinhado(viewModel, string.Empty, info.Ie, this.Estilo) { Height = 4f, IsNegrito = true };
                    var numComprovante = new CampoAlinhado(viewModel, string.Empty, info.CRT, this.Estilo) { Height = 4f, IsNegrito = true };

                    this.MainVerticalStack.Add(
                        new DrawableBase[]
                        {
                            new FlexibleLine(viewModel)
                            {
                                Height = 4f
                            }.ComElemento(respCpfCnpj)
                             .ComElemento(fornCnpj)
                             .ComElemento(numComprovante)
                             .ComLarguras(33.3f, 33.3f, 0f)
                        });
                }
            }
        }

        /// <summary>
        /// The paged table of linked documents, returned by Bloco_Produtos. It has its own header
        /// bar drawn above the rows.
        /// </summary>
        private class MDFe_BlocoTabelaDocumentos : ElementoBase
        {
            /// <summary>
            /// Holds every row from construction onward. Paging reads its current row to decide
            /// when drawing is done.
            /// </summary>
            public override Blocos.Tabela Tabela { get; set; }

            /// <summary>
            /// Header with the "Relação dos Documentos Fiscais Eletrônicos" title and left
            /// alignment, placed at the element's top left on each draw.
            /// </summary>
            public CabecalhoBloco CabecalhoBloco { get; private set; }

            /// <summary>
            /// The table area is the element's box with the header's height cut from the top, so
            /// rows start below the header.
            /// </summary>
            public RectangleF RetanguloTabela => this.BoundingBox.CutTop(this.CabecalhoBloco.Height);

            /// <summary>
            /// The table counts as complete only when its current row has reached the number of
            /// documents. Paging keeps asking for more pages until then.
            /// </summary>
            public override bool CompletamenteDesenhada => this.Tabela.LinhaAtual == this.ViewModel.Vm_MDFe.Documentos.Count;

            /// <summary>
            /// Columns and rows are set up once here, and Draw only positions and paints them.
            /// </summary>
            public MDFe_BlocoTabelaDocumentos(DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
            {
                // The table and header share the element's style, so the fonts match the other
                // blocks.
                this.Tabela = new Blocos.Tabela(viewModel, this.Estilo);
                this.CabecalhoBloco = new CabecalhoBloco(viewModel, this.Estilo, "Relação dos Documentos Fiscais Eletrônicos", AlinhamentoHorizontal.Esquerda);

                // Columns follow the row layout below: municipality code and name, document kind,
                // then the 44-digit key, with widths 0, 10 and 30.
                this.Tabela.ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, "Codigo IBGE - Cidade")
                    .ComColuna(10, AlinhamentoHorizontal.Centro, 0, false, "Tipo Documento")
                    .ComColuna(30f, AlinhamentoHorizontal.Centro, 0, false, "Chave Acesso");

                // Column widths are fitted before any rows are added, so they depend on the
                // headers and given widths, not on the row contents.
                this.Tabela.AjustarLarguraColunas();

                // One row per document in ReadXml order: per municipality, NF-e rows, then CT-e,
                // then MDF-e.
                foreach (var item in this.ViewModel.Vm_MDFe.Documentos)
                {
                    // The three cells are the municipality label held in TipoDocumento, the kind
                    // held in CpfCnpj and the key held in SerieNumeroDoc.
                    this.Tabela.AdicionarLinha(new List<string> { item.TipoDocumento, item.CpfCnpj, item.SerieNumeroDoc });
                }
            }

            /// <summary>
            /// Places and paints the table in the area below the header, then paints the header
            /// across the full element width.
            /// </summary>
            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);

                // Tabela dos Documentos
                this.Tabela.SetPosition(this.RetanguloTabela.Location);
                // Size and position are reset on every draw, so each page's element box decides
                // the table area.
                this.Tabela.SetSize(this.RetanguloTabela.Size);
                // The table draws from its current row. CompletamenteDesenhada compares that row
                // with the document count to know when paging is finished.
                this.Tabela.Draw(gfx);

                // Cabeçalho
                this.CabecalhoBloco.SetPosition(this.X, this.Y);
                // The header spans the full element width, while its height is whatever
                // CabecalhoBloco defines and RetanguloTabela cuts off.
                this.CabecalhoBloco.Width = this.Width;
                // The header is drawn after the table, on every page the element appears on.
                this.CabecalhoBloco.Draw(gfx);
            }
        }
        #endregion
    }
}

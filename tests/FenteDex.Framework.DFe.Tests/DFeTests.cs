/*
 * Checks the DFe library end to end: DANFE and DANFCE PDFs are rendered and read back as text with
 * PdfPig, a signed NF-e is verified with SignedXml, the NF-e, CT-e, MDF-e and NFS-e models are
 * round-tripped through XmlSerializer, shipped schemas are validated, and SAT replies and amounts
 * are parsed. xUnit builds a new instance per test, so each test starts under pt-BR and Dispose
 * restores the thread's earlier culture afterwards, even when a test switches culture itself.
 * NFe55 builds the sample NF-e text that several tests share, Pdf turns a view model into PDF
 * bytes, and Texto flattens a PDF into searchable text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Xml;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.NF;
using UglyToad.PdfPig;
using Xunit;

namespace FenteDex.Framework.DFe.Tests
{
    public class DFeTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures the culture in
        /// force before pt-BR is set.
        /// </summary>
        private readonly CultureInfo _old = Thread.CurrentThread.CurrentCulture;

        public DFeTests()
        {
            // The XML readers parse numbers the way the stations do, under pt-BR.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Also undoes a test's own switch of culture, such as the en-US one below, so later tests
        /// on this thread are unaffected.
        /// </summary>
        public void Dispose() => Thread.CurrentThread.CurrentCulture = _old;

        /// <summary>
        /// The same 44-digit key is used twice in NFe55: after the "NFe" prefix in the infNFe Id
        /// and in the protocol's chNFe.
        /// </summary>
        private const string Chave = "35240111222333000144550010000012341000012345";

        /// <summary>A small authorised model-55 NF-e with two items.</summary>
        private static string NFe55(int itens = 2) =>
            "<nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe><infNFe Id=\"NFe" + Chave + "\" versao=\"4.00\">" +
            "<ide><cUF>35</cUF><cNF>00001234</cNF><natOp>VENDA DE MERCADORIA</natOp><mod>55</mod><serie>1</serie><nNF>1234</nNF>" +
            "<dhEmi>2024-01-15T10:30:00-03:00</dhEmi><tpNF>1</tpNF><idDest>1</idDest><cMunFG>3550308</cMunFG><tpImp>1</tpImp><tpEmis>1</tpEmis>" +
            "<cDV>5</cDV><tpAmb>2</tpAmb><finNFe>1</finNFe><indFinal>1</indFinal><indPres>1</indPres><procEmi>0</procEmi><verProc>T1</verProc></ide>" +
            "<emit><CNPJ>11222333000144</CNPJ><xNome>POSTO EXEMPLO LTDA</xNome><enderEmit><xLgr>AV EXEMPLO</xLgr><nro>100</nro><xBairro>CENTRO</xBairro>" +
            "<cMun>3550308</cMun><xMun>SAO PAULO</xMun><UF>SP</UF><CEP>01001000</CEP></enderEmit><IE>111222333444</IE><CRT>3</CRT></emit>" +
            "<dest><CNPJ>22333444000155</CNPJ><xNome>CLIENTE TESTE SA</xNome><enderDest><xLgr>RUA B</xLgr><nro>5</nro><xBairro>JARDIM</xBairro>" +
            "<cMun>3550308</cMun><xMun>SAO PAULO</xMun><UF>SP</UF><CEP>01002000</CEP></enderDest><indIEDest>9</indIEDest></dest>" +
            string.Concat(Enumerable.Range(1, itens).Select(i =>
                "<det nItem=\"" + i + "\"><prod><cProd>" + i + "</cProd><cEAN>SEM GTIN</cEAN><xProd>GASOLINA COMUM ITEM " + i + "</xProd><NCM>27101259</NCM>" +
                "<CFOP>5656</CFOP><uCom>LT</uCom><qCom>10.0000</qCom><vUnCom>5.5000</vUnCom><vProd>55.00</vProd><cEANTrib>SEM GTIN</cEANTrib>" +
                "<uTrib>LT</uTrib><qTrib>10.0000</qTrib><vUnTrib>5.5000</vUnTrib><indTot>1</indTot></prod>" +
                "<imposto><ICMS><ICMS00><orig>0</orig><CST>00</CST><modBC>3</modBC><vBC>55.00</vBC><pICMS>18.00</pICMS><vICMS>9.90</vICMS></ICMS00></ICMS></imposto></det>")) +
            "<total><ICMSTot><vBC>110.00</vBC><vICMS>19.80</vICMS><vBCST>0.00</vBCST><vST>0.00</vST><vProd>110.00</vProd><vFrete>0.00</vFrete><vSeg>0.00</vSeg>" +
            "<vDesc>0.00</vDesc><vII>0.00</vII><vIPI>0.00</vIPI><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vOutro>0.00</vOutro><vNF>110.00</vNF></ICMSTot></total>" +
            "<transp><modFrete>9</modFrete></transp><infAdic><infCpl>OBSERVACAO DE TESTE</infCpl></infAdic></infNFe></NFe>" +
            "<protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><chNFe>" + Chave + "</chNFe><dhRecbto>2024-01-15T10:31:00-03:00</dhRecbto>" +
            "<nProt>135240000012345</nProt><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></nfeProc>";

        /// <summary>
        /// Gerar has to draw the document before Salvar writes it; the bytes are copied out of the
        /// memory stream before both are disposed.
        /// </summary>
        private static byte[] Pdf(DanfeViewModel vm)
        {
            using (var danfe = new Danfe(vm))
            using (var ms = new MemoryStream())
            {
                danfe.Gerar();
                danfe.Salvar(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Words are joined with single spaces and pages with newlines, so a phrase such as "POSTO
        /// EXEMPLO LTDA" matches even when the PDF holds it as separate words.
        /// </summary>
        private static string Texto(PdfDocument pdf) => string.Join("\n", pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));

        [Fact]
        public void Danfe_of_an_NFe_has_its_key_issuer_and_items()
        {
            // The document type is taken from the XML itself; this sample must be recognised as an
            // NF-e.
            var vm = DanfeViewModelCreator.CriarDeStringXml(NFe55(), Orientacao.Retrato);
            Assert.Equal(Documento.NFe, vm.Documento);

            using (var pdf = PdfDocument.Open(Pdf(vm)))
            {
                Assert.Equal(1, pdf.NumberOfPages);
                var texto = Texto(pdf);
                Assert.Contains("POSTO EXEMPLO LTDA", texto);
                // The key is printed in groups of four digits: its first twenty digits,
                // 35240111222333000144, read as "3524 0111 2223 3300 0144".
                Assert.Contains("3524 0111 2223 3300 0144", texto);
                Assert.Contains("ITEM 2", texto);
                // The XML's vNF of 110.00 must appear with a comma as decimal separator.
                Assert.Contains("110,00", texto);
                Assert.Contains("135240000012345", texto);
            }
        }

        [Fact]
        public void Danfe_continues_the_item_table_on_more_sheets()
        {
            // 120 items cannot fit in the item table of one sheet, which forces continuation
            // sheets.
            var vm = DanfeViewModelCreator.CriarDeStringXml(NFe55(120), Orientacao.Retrato);

            using (var pdf = PdfDocument.Open(Pdf(vm)))
            {
                Assert.True(pdf.NumberOfPages > 1);
                var texto = Texto(pdf);
                // A space is appended so "ITEM 1 " still matches when it is the last word, while
                // "ITEM 10" or "ITEM 11" cannot satisfy it.
                Assert.Contains("ITEM 1 ", texto + " ");
                Assert.Contains("ITEM 120", texto);
                // The sheet label carries the page total, e.g. "Folha 1/3" when the PDF has three
                // pages.
                Assert.Contains("Folha 1/" + pdf.NumberOfPages, texto);
            }
        }

        [Fact]
        public void Danfce_of_the_sample_NFCe_is_one_continuous_page()
        {
            // Sample authorised NF-C-e from the shared test helpers; the 80 mm continuous layout
            // must produce a single page however long the receipt is.
            var xml = new IDocAux_NFCe().Xml(StatusXML.Autorizacao);
            var vm = DanfeViewModelCreator.CriarDeStringXml(xml, Orientacao.Continuo_80mm);

            using (var pdf = PdfDocument.Open(Pdf(vm)))
            {
                Assert.Equal(1, pdf.NumberOfPages);
                var texto = Texto(pdf);
                Assert.Contains("DANFCE", texto);
                Assert.Contains("OLEO DIESEL", texto);
            }
        }

        [Fact]
        public void Signed_NFe_verifies_with_SignedXml_and_fails_once_changed()
        {
            using (var rsa = RSA.Create(2048))
            {
                // A throwaway 2048-bit RSA key and a self-signed SHA-256 certificate; validity
                // starts a day back so it is already valid when used.
                var req = new CertificateRequest("CN=POSTO EXEMPLO LTDA:11222333000144", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (var cert = req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                {
                    var nfe = XmlTools_NFe();
                    // Only the bare NFe element is signed, as produced by XmlTools_NFe, not the
                    // nfeProc wrapper with its protocol.
                    var signed = XmlTools.Sign(nfe, cert, "infNFe", "NFe", false);

                    // Whitespace is not preserved on reload, so the signature must still verify
                    // after the XML is parsed again this way.
                    var doc = new XmlDocument { PreserveWhitespace = false };
                    doc.LoadXml(signed);
                    Assert.True(Verificar(doc, cert));

                    // vNF lies inside the signed content, so changing it alters the digest and the
                    // same check must now fail.
                    doc.GetElementsByTagName("vNF")[0].InnerText = "999.00";
                    Assert.False(Verificar(doc, cert));
                }
            }
        }

        /// <summary>
        /// Builds a one-item NF-e and returns the NFe element's markup, leaving out the nfeProc
        /// wrapper and protNFe.
        /// </summary>
        private static string XmlTools_NFe()
        {
            var xml = new XmlDocument();
            xml.LoadXml(NFe55(1));
            return xml.GetElementsByTagName("NFe")[0].OuterXml;
        }

        private static bool Verificar(XmlDocument doc, X509Certificate2 cert)
        {
            var signed = new SignedXml(doc);
            // Takes the first Signature in the XML-DSig namespace; passing true to CheckSignature
            // checks the signature with the certificate's key only, without building a chain,
            // which a self-signed certificate would not pass.
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            return signed.CheckSignature(cert, true);
        }

        [Fact]
        public void NFe_model_round_trips_through_XmlSerializer()
        {
            // One item only, so ProdutosServicos has a single entry and Single below is valid
            // after the round trip.
            var proc = Utils_UnSerializer(NFe55(1));
            Assert.Equal("55", proc.NFe.Dados.Identificacao.mod);
            Assert.Equal("POSTO EXEMPLO LTDA", proc.NFe.Dados.Emitente.xNome);
            Assert.Equal("01001000", proc.NFe.Dados.Emitente.Endereco.CEP);
            // The ICMS group exposes one property per tax variant and only the one present in the
            // XML is set; reflection takes the first non-null value that is an ICMS_Base, here
            // ICMS00 with vICMS "9.90", kept as text rather than parsed.
            Assert.Equal("9.90", proc.NFe.Dados.ProdutosServicos[0].Imposto.ICMS.GetType().GetProperties()
                .Select(p => p.GetValue(proc.NFe.Dados.ProdutosServicos[0].Imposto.ICMS) as ICMS_Base).First(i => i != null).vICMS);

            var ser = new System.Xml.Serialization.XmlSerializer(typeof(NFeProc_Root));
            var sw = new StringWriter();
            // The model is written back to text and read again, so each value checked below has
            // survived both directions.
            ser.Serialize(sw, proc);
            var again = Utils_UnSerializer(sw.ToString());

            Assert.Equal(proc.NFe.Dados.Id, again.NFe.Dados.Id);
            Assert.Equal("110.00", again.NFe.Dados.Totais.ICMSTot.vNF);
            Assert.Equal("1", again.NFe.Dados.ProdutosServicos.Single().nItem);
            // Protocolo is a collection; Single requires exactly one protocol after the round
            // trip.
            Assert.Equal("135240000012345", again.Protocolo.Single().infProt.Protocolo);
        }

        /// <summary>
        /// The shipped schemas the service validates against before sending: each accepts the request
        /// the service writes and rejects it once a required element is gone.
        /// </summary>
        [Theory]
        [InlineData("inutNFe_v4.00", Documento.NFe, "<inutNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infInut Id=\"ID41261122233300018155001000000503000000503\"><tpAmb>2</tpAmb><xServ>INUTILIZAR</xServ><cUF>41</cUF><ano>26</ano><CNPJ>11222333000181</CNPJ><mod>55</mod><serie>1</serie><nNFIni>503</nNFIni><nNFFin>503</nNFFin><xJust>Numero pulado por falha</xJust></infInut>{0}</inutNFe>", "<xJust>Numero pulado por falha</xJust>")]
        [InlineData("distDFeInt_v1.01", Documento.NFe, "<distDFeInt versao=\"1.01\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><tpAmb>2</tpAmb><cUFAutor>41</cUFAutor><CNPJ>11222333000181</CNPJ><distNSU><ultNSU>000000000000000</ultNSU></distNSU></distDFeInt>", "<CNPJ>11222333000181</CNPJ>")]
        [InlineData("consReciNFe_v4.00", Documento.NFe, "<consReciNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><tpAmb>2</tpAmb><nRec>410000000000001</nRec></consReciNFe>", "<nRec>410000000000001</nRec>")]
        [InlineData("cte_v4.00", Documento.CTe, "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte versao=\"4.00\" Id=\"CTe41261211222333000181570010000006011234567890\"><ide /></infCte>{0}</CTe>", "{0}")]
        [InlineData("consStatServCTe_v4.00", Documento.CTe, "<consStatServCte versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><tpAmb>2</tpAmb><xServ>STATUS</xServ></consStatServCte>", "<tpAmb>2</tpAmb>")]
        [InlineData("eventoCTe_v4.00", Documento.CTe, "<eventoCTe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><infEvento Id=\"ID1101114126121122233300018157001000000601123456789000\"><cOrgao>41</cOrgao></infEvento>{0}</eventoCTe>", "{0}")]
        [InlineData("eventoCTe_v4.00", Documento.CTeOs, "<eventoCTe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><infEvento Id=\"ID1101114126121122233300018167001000000601123456789000\"><cOrgao>41</cOrgao></infEvento>{0}</eventoCTe>", "{0}")]
        [InlineData("mdfe_v3.00", Documento.MDFe, "<MDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><infMDFe versao=\"3.00\" Id=\"MDFe41261211222333000181580010000007011345678901\"><ide /></infMDFe>{0}</MDFe>", "{0}")]
        [InlineData("consStatServMDFe_v3.00", Documento.MDFe, "<consStatServMDFe versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><tpAmb>2</tpAmb><xServ>STATUS</xServ></consStatServMDFe>", "<xServ>STATUS</xServ>")]
        [InlineData("eventoMDFe_v3.00", Documento.MDFe, "<eventoMDFe versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><infEvento Id=\"ID1101124126121122233300018158001000000701134567890101\"><cOrgao>41</cOrgao></infEvento>{0}</eventoMDFe>", "{0}")]
        public void Shipped_schema_accepts_the_request_and_rejects_a_missing_element(string schema, Documento doc, string xml, string required)
        {
            // A minimal Signature element dropped into the {0} slot, so templates whose schema
            // requires a signature can pass; templates without {0} come out of string.Format
            // unchanged.
            const string signature = "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo /></Signature>";
            // The schema set is looked up by file name and document type, so the same eventoCTe
            // schema is tried for both CT-e and CT-e OS.
            var set = XmlTools.GetXmlSchemaSet(schema, doc);

            // Validate returns true for a valid request; for an invalid one the test expects it to
            // throw rather than return false.
            Assert.True(InfraStandard.Commons.XmlHandler.Validate(string.Format(xml, signature), set));
            // When required is "{0}", the placeholder is removed before formatting, so the
            // signature itself becomes the missing element; otherwise the named element is cut out
            // and the signature still inserted.
            Assert.ThrowsAny<Exception>(() => InfraStandard.Commons.XmlHandler.Validate(string.Format(xml.Replace(required, ""), signature), set));
        }

        /// <summary>A SAT reply cut short after its codes carries no document: no exception, no document.</summary>
        [Fact]
        public void Sat_replies_without_their_document_fields_give_no_document()
        {
            // Pipe-separated reply whose second field takes the code passed in and which ends with
            // three empty fields; each reply class must give a null document rather than throw.
            const string curta = "1|{0}|0000|Resposta|||";
            Assert.Null(new VendaSatResposta(string.Format(curta, "06000"), "EnviarDadosVenda", System.Text.Encoding.UTF8).Resposta);
            Assert.Null(new CancelamentoSatResposta(string.Format(curta, "07000"), "CancelarUltimaVenda", System.Text.Encoding.UTF8).Resposta);
            Assert.Null(new ConsultaSessaoResposta(string.Format(curta, "06000"), "ConsultarNumeroSessao", System.Text.Encoding.UTF8).Venda);
            Assert.Null(new ConsultaSessaoResposta(string.Format(curta, "07000"), "ConsultarNumeroSessao", System.Text.Encoding.UTF8).Cancelamento);
        }

        [Fact]
        public void CTe_and_MDFe_amounts_are_read_alike_under_a_dot_decimal_culture()
        {
            // Switched here on purpose; Dispose restores the previous culture after the test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // The integer amounts of the sample are rewritten with a dot and two decimals, so
            // 3000.50 and 120.25 must be read as those values and not misread.
            var cte = DanfeViewModelCreator.CriarDeStringXml(new IDocAux_CTe().Xml(StatusXML.Autorizacao)
                .Replace("<vCarga>3000</vCarga>", "<vCarga>3000.50</vCarga>").Replace("<vComp>120</vComp>", "<vComp>120.25</vComp>"), Orientacao.Retrato);
            var mdfe = DanfeViewModelCreator.CriarDeStringXml(new IDocAux_MDFe().Xml(StatusXML.Autorizacao), Orientacao.Retrato);

            Assert.Equal((3000.5, 120.25), (cte.Vm_CTe.ValorDaCarga, cte.Vm_CTe.ComposicaoServico[0].Valor));
            // The MDF-e sample's weight and total must come out as 9650 and 120000 under the same
            // culture.
            Assert.Equal((9650d, 120000d), (mdfe.Vm_MDFe.PesoTotal, mdfe.Vm_MDFe.ValorTotal));
        }

        [Fact]
        public void Sat_extract_of_a_cancellation_shows_the_cancelled_coupon_under_its_own_key()
        {
            // Sample SAT cancellation printed on the 80 mm continuous layout.
            var vm = DanfeViewModelCreator.CriarDeStringXml(new IDocAux_Sat().Xml(StatusXML.Cancelamento), Orientacao.Continuo_80mm);

            Assert.Equal("35190645170289000125599000112150000266992727", vm.Vm_Sat.ChaveAcesso);
            // The QR code text begins with the displayed key followed by a pipe, so it points at
            // that same coupon.
            Assert.StartsWith(vm.Vm_Sat.ChaveAcesso + "|", vm.Vm_Sat.UrlConsultaQrCode);
            // The cancellation keeps its own key, separate from the key of the cancelled coupon
            // shown above.
            Assert.NotEqual(vm.Vm_Sat.ChaveAcesso, vm.Vm_Sat.ChaveAcessoCancelamento);
        }

        /// <summary>The models write the element names and order the MDF-e and NFS-e layouts ask for.</summary>
        [Fact]
        public void MDFe_and_NFSe_models_write_the_layout_names_and_order()
        {
            // XmlSerializer writes elements in declaration order, so QuantidadeRps must come
            // before ListaRps in the output.
            var lote = Serializar(new NFS.NFSe_EnviarLoteRpsSincronoEnvio { LoteRps = new NFS.NFSe_tcLoteRps { NumeroLote = "1", InscricaoMunicipal = "12345", QuantidadeRps = "1", ListaRps = new NFS.NFSe_tcLoteRpsLst() } });
            Assert.True(lote.IndexOf("<QuantidadeRps>") < lote.IndexOf("<ListaRps"));

            // These serialised names are checked literally, including the lower-case longitude
            // element.
            Assert.Contains("<idUnidTranspVazia>U1</idUnidTranspVazia>", Serializar(new MDF.InfUnidTranspVazia { IdentificacaoUnidadeCarga = "U1", TipoUnidadeCarga = "1" }));
            Assert.Contains("<infEntregaParcial>", Serializar(new MDF.InfCTe { InfEntregaParcial = new[] { new MDF.InfCTe_InfEntregaParcial { QtdeTotal = "2" } }.ToList() }));
            Assert.Contains("<longitude>-49.2</longitude>", Serializar(new MDF.infLocalDescarrega { CEP = "80000000", Longitude = "-49.2" }));

            // Reads XML in the layout's element names, infTermDescarreg with cTermDescarreg and
            // xTermDescarreg, into the model's own property names.
            var aquav = (MDF.ModalAquaviario)new System.Xml.Serialization.XmlSerializer(typeof(MDF.ModalAquaviario)).Deserialize(new StringReader(
                "<ModalAquaviario><infTermDescarreg><cTermDescarreg>T2</cTermDescarreg><xTermDescarreg>CAIS 2</xTermDescarreg></infTermDescarreg></ModalAquaviario>"));
            Assert.Equal("T2", aquav.InfTerminalDescarregamento.Single().CodigoTerminal);
            // Written back, the terminal keeps the layout element name it was read from.
            Assert.Contains("<xTermDescarreg>CAIS 2</xTermDescarreg>", Serializar(aquav));
        }

        /// <summary>A signed CT-e read and written again keeps its XML signature under the CTe element.</summary>
        [Fact]
        public void Signed_CTe_keeps_its_signature_through_the_model()
        {
            // Sample authorised CT-e from the shared test helpers, read into the proc model.
            var proc = (CT.CTeProc_Root)new System.Xml.Serialization.XmlSerializer(typeof(CT.CTeProc_Root)).Deserialize(new StringReader(new IDocAux_CTe().Xml(StatusXML.Autorizacao)));

            var doc = new XmlDocument();
            doc.LoadXml(Serializar(proc));
            var assinatura = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            // Exactly one signature must remain after writing, neither lost nor duplicated.
            Assert.Equal(1, assinatura.Count);
            Assert.Equal("CTe", assinatura[0].ParentNode.LocalName);
            // The digest must equal the sample's value, so the signature content passes through
            // the model unchanged.
            Assert.Equal("u9jVh2x+Rqh+6w+6HhUD4AyUezY=", ((XmlElement)assinatura[0]).GetElementsByTagName("DigestValue", SignedXml.XmlDsigNamespaceUrl)[0].InnerText);
        }

        /// <summary>A signed MDF-e read and written again keeps its XML signature under the MDFe element.</summary>
        [Fact]
        public void Signed_MDFe_keeps_its_signature_through_the_model()
        {
            var proc = (MDF.MDFeProc_Root)new System.Xml.Serialization.XmlSerializer(typeof(MDF.MDFeProc_Root)).Deserialize(new StringReader(new IDocAux_MDFe().Xml(StatusXML.Autorizacao)));

            var doc = new XmlDocument();
            doc.LoadXml(Serializar(proc));
            var assinatura = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            Assert.Equal(1, assinatura.Count);
            Assert.Equal("MDFe", assinatura[0].ParentNode.LocalName);
            // As for the CT-e, the digest must equal the sample MDF-e's value.
            Assert.Equal("qIvkC+a+XsYnYyuMTbE3cgzFTUk=", ((XmlElement)assinatura[0]).GetElementsByTagName("DigestValue", SignedXml.XmlDsigNamespaceUrl)[0].InnerText);
        }

        /// <summary>A GTV event with several transport value documents keeps all of them.</summary>
        [Fact]
        public void CTe_GTV_event_keeps_every_transport_value_document()
        {
            // An event with two infGTV entries; both nDoc values must survive reading and writing.
            const string evento = "<eventoCTe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><infEvento Id=\"ID1100174126121122233300018157001000000601123456789001\"><tpEvento>110170</tpEvento>" +
                "<detEvento versaoEvento=\"4.00\"><evGTV><descEvento>Informacoes da GTV</descEvento><infGTV><nDoc>101</nDoc><id>A1</id></infGTV><infGTV><nDoc>102</nDoc><id>A2</id></infGTV></evGTV></detEvento></infEvento></eventoCTe>";
            var lido = (CT.eventoCTe)new System.Xml.Serialization.XmlSerializer(typeof(CT.eventoCTe)).Deserialize(new StringReader(evento));

            var xml = Serializar(lido);
            Assert.Contains("<nDoc>101</nDoc>", xml);
            Assert.Contains("<nDoc>102</nDoc>", xml);
        }

        /// <summary>The CT-e OS tax group keeps its total tributes and its fiscal note.</summary>
        [Fact]
        public void CTeOS_tax_group_keeps_total_tributes_and_fiscal_note()
        {
            // The imp group holds an empty ICMS, vTotTrib and infAdFisco; the last two are checked
            // after writing.
            const string cteOs = "<CTeOS xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe41261211222333000181670010000006011234567890\" versao=\"4.00\">" +
                "<imp><ICMS /><vTotTrib>12.34</vTotTrib><infAdFisco>NOTA DO FISCO</infAdFisco></imp></infCte></CTeOS>";
            var lido = (CT.CTeRootOS)new System.Xml.Serialization.XmlSerializer(typeof(CT.CTeRootOS)).Deserialize(new StringReader(cteOs));

            var xml = Serializar(lido);
            Assert.Contains("<vTotTrib>12.34</vTotTrib>", xml);
            Assert.Contains("<infAdFisco>NOTA DO FISCO</infAdFisco>", xml);
        }

        /// <summary>
        /// The serializer is built for the static type T, so the value is written with that type's
        /// own root element.
        /// </summary>
        private static string Serializar<T>(T obj)
        {
            var sw = new StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(sw, obj);
            return sw.ToString();
        }

        /// <summary>
        /// Reads nfeProc text into the NF-e model; a malformed document makes Deserialize throw and
        /// fail the test.
        /// </summary>
        private static NFeProc_Root Utils_UnSerializer(string xml)
        {
            var ser = new System.Xml.Serialization.XmlSerializer(typeof(NFeProc_Root));
            return (NFeProc_Root)ser.Deserialize(new StringReader(xml));
        }
    }
}

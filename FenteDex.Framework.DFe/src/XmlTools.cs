/*
 * Signs DFe XML with an X.509 certificate, merges signed documents with authority replies into one
 * processed document, loads embedded XSD schemas and builds the dated folder where XML is stored.
 * The Sign overloads load the text into an XmlDocument and compute an enveloped signature over the
 * element named by tagAssinada. They append that signature under the first element named
 * tagAssinatura and return InnerXml. SaveXmlToDisk and GenerateXmlComplete wrap the document
 * element in a root chosen from the Documento value and append protocol and event elements from
 * the reply. They then either save under the folder from GetPathXml or return the text. The class
 * has no fields, so no call depends on another.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml;
using FenteDex.Framework.DFe.CT;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.IO;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.DFe.Sat;
using System.Xml.Serialization;
using FenteDex.Framework.DFe.NF;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Schema;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.DFe.MDF;
using System.Security.Cryptography.Xml;

namespace FenteDex.Framework.DFe
{
    public static class XmlTools
    {
        /// <summary>
        /// Método para criar a assinatura do XML a partir do arquivo binario
        /// de certificado do cliente
        /// </summary>
        /// <param name="xml">xml a ser assinado</param>
        /// <param name="certificateInByteArray">certificado em array de bytes</param>
        /// <param name="senhaCertificate">senha do certificado</param>
        /// <param name="tagAssinada">LOTENFE</param>
        /// <param name="tagAssinatura">Signature</param>
        /// <returns></returns>
        public static string Sign(string Xml, byte[] certificateInByteArray, string senhaCertificate, string tagAssinada, string tagAssinatura)
        {
            // The key is loaded as exportable so that ToXmlString(true) below can export it with
            // its private parameters; a wrong password or bad bytes throw here, before the XML is
            // read.
            X509Certificate2 certificado = new X509Certificate2(certificateInByteArray, senhaCertificate, X509KeyStorageFlags.Exportable);
            // With PreserveWhitespace false, whitespace-only text between elements is dropped at
            // load, so both the digest and the returned InnerXml use the compact form.
            XmlDocument xml = new XmlDocument
            {
                PreserveWhitespace = false
            };
            // This overload has no try/catch, so parse, key and signing errors reach the caller
            // unwrapped.
            xml.LoadXml(Xml);
            // Assina o XML
            SignedXml signedXml = new SignedXml(xml);
            Reference referenceXml = new Reference();
            RSACryptoServiceProvider key;
            key = new RSACryptoServiceProvider();
            // The private key is exported as XML and imported into a fresh provider built from the
            // CspParameters below, so signing runs through that provider and not through the
            // certificate's own key object.
            string privateKey = certificado.PrivateKey.ToXmlString(true);
            CspParameters cp = new CspParameters(24);
            key = new RSACryptoServiceProvider(cp);
            // PersistKeyInCsp false keeps the imported key from being stored in the provider's key
            // container once the provider is released.
            key.PersistKeyInCsp = false;
            key.FromXmlString(privateKey);
            signedXml.SigningKey = key;

            // Obtém a tag de assinatura do XML
            XmlAttributeCollection nodeSignedXmlAttributes = xml.GetElementsByTagName(tagAssinada).Item(0).Attributes;

            // The reference targets the signed element through its Id attribute, so Id="NFe123"
            // yields URI "#NFe123". An element with no attributes gets an empty URI, which in
            // XML-DSig refers to the whole document.
            if (nodeSignedXmlAttributes.Count > 0)
            {
                foreach (XmlAttribute attrNode in nodeSignedXmlAttributes.Cast<XmlAttribute>().Where(a => a.Name == "Id"))
                    referenceXml.Uri = "#" + attrNode.Value;
            }
            else
            {
                referenceXml.Uri = string.Empty;
            }

            // Add a transformação da assinatura
            XmlDsigEnvelopedSignatureTransform envelopedSignature = new XmlDsigEnvelopedSignatureTransform();
            // Transforms run in the order they are added. The enveloped transform first drops the
            // Signature element from the digest input, and C14N then canonicalizes what remains.
            // This is what lets the signature be appended afterwards inside signed content without
            // changing the digest.
            referenceXml.AddTransform(envelopedSignature);

            XmlDsigC14NTransform xmlDsigC14NTransform = new XmlDsigC14NTransform();
            referenceXml.AddTransform(xmlDsigC14NTransform);

            signedXml.AddReference(referenceXml);

            // Cria o KeyInfo
            KeyInfo keyInfoElement = new KeyInfo();
            // KeyInfoX509Data embeds the certificate in the signature, so a verifier can get the
            // public key from the document itself.
            keyInfoElement.AddClause(new KeyInfoX509Data(certificado));
            signedXml.KeyInfo = keyInfoElement;

            // Calcula a Assinatura

            signedXml.ComputeSignature();
            // Pega o xml da assinatura.
            XmlElement xmlDigitalSignature = signedXml.GetXml();
            // Adiciona a tag de assinatura ao XML.
            xml.GetElementsByTagName(tagAssinatura)[0].AppendChild(xmlDigitalSignature);

            // Returns the signed xml
            xml.PreserveWhitespace = false;
            return xml.InnerXml;
        }
        /// <summary>
        /// Signs like the byte-array overload but takes a loaded certificate and requires
        /// tagAssinada to occur exactly once. It picks the signing key from IsCertificateBD and the
        /// platform and fixes RSA-SHA1 with a SHA-1 digest. The Signature element becomes the last
        /// child of the first tagAssinatura element. For example, tagAssinada "infNFe" with
        /// tagAssinatura "NFe" places Signature after infNFe inside NFe.
        /// </summary>
        public static string Sign(string xml, X509Certificate2 certificate, string tagAssinada, string tagAssinatura, bool IsCertificateBD)
        {
            // A null certificate is rejected before the XML is parsed.
            if (certificate == null)
                throw new CertificateException("Certificado digital inválido! Entre em contato com o SUPORTE!");

            var doc = new XmlDocument
            {
                PreserveWhitespace = false
            };
            doc.LoadXml(xml);
            // Both tag checks and LoadXml sit before the try, so their exceptions reach the caller
            // unwrapped.
            if (doc.GetElementsByTagName(tagAssinada).Count == 0)
                throw new DocumentException("A tag de assinatura " + tagAssinada + " inexiste");
            if (doc.GetElementsByTagName(tagAssinada).Count > 1)
                throw new DocumentException("A tag de assinatura " + tagAssinada + " não é unica");
            try
            {
                SignedXml signedXml = new SignedXml(doc);
                Reference reference = new Reference();
                // With IsCertificateBD false the certificate's own PrivateKey object signs; if it
                // has none, ComputeSignature fails and the error comes back wrapped.
                if (IsCertificateBD == false)
                {
                    signedXml.SigningKey = certificate.PrivateKey;
                }
                else if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    // The type-24 provider below exists on Windows only; elsewhere the
                    // certificate's RSA key signs directly.
                    signedXml.SigningKey = certificate.GetRSAPrivateKey();
                }
                else
                {
                    // On Windows the key is exported and re-imported into a non-persisted provider
                    // of type 24, as in the byte-array overload. This needs the certificate's key
                    // to be exportable.
                    var privateKey = certificate.PrivateKey.ToXmlString(true);
                    var cp = new CspParameters(24);
                    var key = new RSACryptoServiceProvider(cp)
                    {
                        PersistKeyInCsp = false
                    };
                    key.FromXmlString(privateKey);
                    signedXml.SigningKey = key;
                }
                // Both algorithms are set explicitly: RSA-SHA1 for SignedInfo and SHA-1 for the
                // reference digest.
                signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
                reference.DigestMethod = SignedXml.XmlDsigSHA1Url;

                // Obtém a tag de assinatura do XML
                XmlAttributeCollection nodeSignedXmlAttributes = doc.GetElementsByTagName(tagAssinada).Item(0).Attributes;

                // The same Id-to-URI rule as the byte-array overload applies; the count checks
                // above guarantee Item(0) is the single matching element.
                if (nodeSignedXmlAttributes.Count > 0)
                {
                    foreach (XmlAttribute attrNode in nodeSignedXmlAttributes.Cast<XmlAttribute>().Where(a => a.Name == "Id"))
                        reference.Uri = "#" + attrNode.Value;
                }
                else
                {
                    reference.Uri = string.Empty;
                }

                // Add a transformação da assinatura
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                reference.AddTransform(new XmlDsigC14NTransform());

                signedXml.AddReference(reference);

                // Cria o KeyInfo
                KeyInfo keyInfoElement = new KeyInfo();
                keyInfoElement.AddClause(new KeyInfoX509Data(certificate));
                signedXml.KeyInfo = keyInfoElement;

                // Calcula a Assinatura
                signedXml.ComputeSignature();
                // Pega o xml da assinatura.
                XmlElement xmlDigitalSignature = signedXml.GetXml();
                // Adiciona a tag de assinatura ao XML.
                doc.GetElementsByTagName(tagAssinatura)[0].AppendChild(xmlDigitalSignature);
                // Returns the signed xml
                doc.PreserveWhitespace = false;
                return doc.InnerXml;
            }
            catch (Exception ex)
            {
                // Any failure inside the try surfaces as a base Exception whose message is "Erro:
                // Ao assinar o documento - " plus ex.FullMessage(). The original is not attached
                // as InnerException.
                throw new Exception("Erro: Ao assinar o documento - " + ex.FullMessage());
            }
        }

        /// <summary>
        /// Wraps the fragment in a document with a UTF-8 declaration and writes it unindented to
        /// caminho/file. The returned string comes from XDocument.ToString, which omits the
        /// declaration, so it differs from the saved file.
        /// </summary>
        public static string SaveXmlToDisk(string sat, string caminho, string file)
        {
            //Ajuste do XML
            XDocument xmlsigned = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));

            // The input must have a single root element; malformed text throws before anything is
            // written.
            xmlsigned.Add(XElement.Parse(sat));

            // Save overwrites an existing file of that name and throws if caminho does not exist,
            // since this overload creates no folder.
            xmlsigned.Save(Path.Combine(caminho, file), SaveOptions.DisableFormatting);
            return xmlsigned.ToString();
        }

        /// <summary>
        /// Builds the processed document: a new root named for the Documento type, with versao set
        /// to versaolayout, holding the document element from nfe and, when retorno is set, the
        /// reply's protocol and event elements. It saves to the dated folder from GetPathXml as
        /// "{doc}_{accesskey}.xml", for example doc NFe and key ABC give "NFe_ABC.xml".
        /// </summary>
        public static string SaveXmlToDisk(string nfe, string retorno, string accesskey, string caminho, string versaolayout, Documento doc)
        {
            //Ajuste do XML
            XDocument xmlsigned = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            // Every element lookup below uses this namespace, so input elements in another
            // namespace are not found.
            XNamespace nameSpace = NamespacesDFe.GetNamespaceX(doc);

            string elemento_root = NamespacesDFe.GetElement_Root(doc);
            string elemento_doc = NamespacesDFe.GetElement_Doc(doc);
            string tgProtocolo = NamespacesDFe.GetElement_Protocolo(doc);
            string tgEvento = NamespacesDFe.GetElement_Evento(doc);

            XElement root = new XElement(nameSpace + elemento_root,
                                            new XAttribute("versao", versaolayout));
            //Ajusta o XML
            XElement xmlDoc = XElement.Parse(nfe);
            // Two input shapes are accepted: nfe is itself the document element, or the document
            // element is a direct child of nfe's root. Any other shape throws, with the whole
            // input as the inner exception's message.
            if (xmlDoc.Element(nameSpace + elemento_doc) == null)
            {
                if (xmlDoc.Name == nameSpace + elemento_doc)
                {
                    root.Add(xmlDoc);
                }
                else
                {
                    throw new InvalidOperationException("Elemento " + elemento_doc + " não encontrado no xml.", new Exception(nfe));
                }
            }
            else
            {
                root.Add(xmlDoc.Element(nameSpace + elemento_doc));
                // Only in the wrapped shape is a sibling event element copied from the input.
                XElement xmlEvento = xmlDoc.Element(nameSpace + tgEvento);
                if (xmlEvento != null)
                    root.Add(xmlEvento);
            }

            if (!string.IsNullOrEmpty(retorno))
            {
                // This drops default-namespace declarations from protocol elements already under
                // root; their names keep the namespace and inherit it from root. It runs before
                // the reply is merged, so protocol elements added below keep any xmlns attribute
                // they carry.
                root.Descendants(nameSpace + tgProtocolo).Attributes("xmlns").Remove();

                XElement xmlProt = XElement.Parse(retorno);
                // Only direct children of the reply root with the protocol or event name are
                // copied, protocols first and then events, whatever their order in retorno. Adding
                // an element that already has a parent adds a copy.
                foreach (var tgProt in xmlProt.Elements().Where(e => e.Name == nameSpace + tgProtocolo))
                    root.Add(tgProt);

                foreach (var tgEvt in xmlProt.Elements().Where(e => e.Name == nameSpace + tgEvento))
                    root.Add(tgEvt);
            }
            xmlsigned.Add(root);

            // The serialized result is passed so GetPathXml can take the issue date from it.
            string caminhoXMLNfe = GetPathXml(doc, caminho, xmlsigned.ToString(), "");

            xmlsigned.Save(Path.Combine(caminhoXMLNfe, string.Format("{0}_{1}", doc, accesskey) + ".xml"), SaveOptions.DisableFormatting);
            return xmlsigned.ToString();
        }

        /// <summary>
        /// Decompresses with ZipFile.Decompress_FileToDB, runs the string overload (which also
        /// writes the file) and returns its text through ZipFile.Compress_FileToDB.
        /// </summary>
        public static byte[] SaveXmlToDisk(byte[] nfe, string retorno, string accesskey, string caminho, string versaolayout, Documento doc)
        {
            return ZipFile.Compress_FileToDB(SaveXmlToDisk(ZipFile.Decompress_FileToDB(nfe), retorno, accesskey, caminho, versaolayout, doc));
        }

        /// <summary>
        /// Assembles the same structure as the saving overload but only returns the text. It copies
        /// no event sibling from nfe and strips xmlns from protocol and event elements after the
        /// reply's elements are added.
        /// </summary>
        public static string GenerateXmlComplete(string nfe, string retorno, string versaolayout, Documento doc)
        {
            //Ajuste do XML
            XDocument xmlsigned = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            XNamespace nameSpace = NamespacesDFe.GetNamespaceX(doc);

            string elemento_root = NamespacesDFe.GetElement_Root(doc);
            string elemento_doc = NamespacesDFe.GetElement_Doc(doc);
            string tgProtocolo = NamespacesDFe.GetElement_Protocolo(doc);
            string tgEvento = NamespacesDFe.GetElement_Evento(doc);

            XElement root = new XElement(nameSpace + elemento_root,
                                            new XAttribute("versao", versaolayout));
            //Ajusta o XML
            XElement xmlDoc = XElement.Parse(nfe);
            if (xmlDoc.Element(nameSpace + elemento_doc) == null)
            {
                if (xmlDoc.Name == nameSpace + elemento_doc)
                {
                    root.Add(xmlDoc);
                }
                else
                {
                    throw new InvalidOperationException("Elemento " + elemento_doc + " não encontrado no xml.", new Exception(nfe));
                }
            }
            else
            {
                root.Add(xmlDoc.Element(nameSpace + elemento_doc));
            }

            if (!string.IsNullOrEmpty(retorno))
            {
                XElement xmlProt = XElement.Parse(retorno);
                foreach (var tgProt in xmlProt.Elements().Where(e => e.Name == nameSpace + tgProtocolo))
                    root.Add(tgProt);

                foreach (var tgEvt in xmlProt.Elements().Where(e => e.Name == nameSpace + tgEvento))
                    root.Add(tgEvt);
            }

            root.Descendants(nameSpace + tgProtocolo).Attributes("xmlns").Remove();
            root.Descendants(nameSpace + tgEvento).Attributes("xmlns").Remove();

            xmlsigned.Add(root);

            // ToString omits the XML declaration, so the UTF-8 declaration built above is not in
            // the returned text.
            return xmlsigned.ToString();
        }

        /// <summary>
        /// Reads an embedded schema named Schemas.{format}.{schemaname}.xsd. CTeOs shares the CTe
        /// schemas; a missing resource gives a null stream, and the StreamReader constructor then
        /// throws.
        /// </summary>
        public static StringReader GetXmlSchema(string schemaname, Documento schema)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string resourceName_path = "FenteDex.Framework.DfeStandard.Schemas";
            string format = string.Empty;
            switch (schema)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    format = "NF";
                    break;
                case Documento.CTe:
                case Documento.CTeOs:
                    format = "CT";
                    break;
                case Documento.MDFe:
                    format = "MDF";
                    break;
                case Documento.NFSe:
                    format = "NFS";
                    break;
                case Documento.Sat:
                    format = "SAT";
                    break;
                default:
                    break;
            }
            // For example, name "nfe_v4.00" with NFe opens
            // "FenteDex.Framework.DfeStandard.Schemas.NF.nfe_v4.00.xsd". A Documento value without
            // a case leaves format empty, so the name contains ".." and matches no resource.
            using (Stream stream = asm.GetManifestResourceStream(resourceName_path + "." + format + "." + schemaname + ".xsd"))
            using (StreamReader sr = new StreamReader(stream))
                return new StringReader(sr.ReadToEnd());
        }

        /// <summary>
        /// Builds a compiled schema set for schemaname plus everything it includes or imports,
        /// recursively. parentns is replaced by the schema's targetNamespace when it has one. It is
        /// then passed down, so child schemas without their own target namespace are added under
        /// the parent's.
        /// </summary>
        public static XmlSchemaSet GetXmlSchemaSet(string schemaname, Documento schema, string parentns = null)
        {
            XmlSchemaSet xmlSchemas = new XmlSchemaSet();

            // The text is parsed as XElement to find targetNamespace and include/import, and read
            // again through XmlReader to be added to the set.
            string cteSchema = GetXmlSchema(schemaname, schema).ReadToEnd();
            var xelem = XElement.Parse(cteSchema);

            if (xelem.Attribute("targetNamespace")?.Value != null)
                parentns = xelem.Attribute("targetNamespace")?.Value;

            using (StringReader cte = new StringReader(cteSchema))
                using (var xr = XmlReader.Create(cte))
                    xmlSchemas.Add(parentns, xr);

            // The child name is taken from the element's last attribute, e.g.
            // schemaLocation="tipos_v4.00.xsd" gives "tipos_v4.00", so schemaLocation must be
            // written last.
            foreach (var elem in xelem.Descendants().Where(d => d.Name.LocalName == "include"))
                xmlSchemas.Add(GetXmlSchemaSet(Path.GetFileNameWithoutExtension(elem.LastAttribute.Value), schema, parentns));

            foreach (var elem in xelem.Descendants().Where(d => d.Name.LocalName == "import"))
                xmlSchemas.Add(GetXmlSchemaSet(Path.GetFileNameWithoutExtension(elem.LastAttribute.Value), schema, parentns));

            // Compile resolves types across all added schemas, so unresolved references or
            // conflicting definitions throw here and not at validation.
            xmlSchemas.Compile();

            return xmlSchemas;
        }

        /// <summary>
        /// Lists the embedded .xsd names for the type with the assembly prefix removed. For
        /// example, "…Schemas.NF.nfe_v4.00.xsd" becomes ".nfe_v4.00.xsd". Only names directly in
        /// the type's folder are listed, so NF does not take the NFS ones.
        /// </summary>
        public static IList<string> GetXmlSchemaList(Documento schema)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string format = string.Empty;
            switch (schema)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    format = "NF";
                    break;
                case Documento.CTe:
                case Documento.CTeOs:
                    format = "CT";
                    break;
                case Documento.MDFe:
                    format = "MDF";
                    break;
                case Documento.NFSe:
                    format = "NFS";
                    break;
                case Documento.Sat:
                    format = "SAT";
                    break;
                default:
                    break;
            }
            // This uses the same Documento-to-folder mapping as GetXmlSchema; both switches must
            // stay in step.
            string resourceName = "FenteDex.Framework.DfeStandard.Schemas." + format;
            return asm.GetManifestResourceNames()
                .Where(manifestResourceName => Path.GetExtension(manifestResourceName) == ".xsd" && manifestResourceName.StartsWith(resourceName + "."))
                .Select(manifestResourceName => manifestResourceName.Replace(resourceName, string.Empty)).ToList();
        }

        /// <summary>
        /// Builds pathRoot\{description of doc}\{year}\{month}\{day}, plus sRepositorio when given,
        /// and passes it to Utility_Folder.CreatePath. The date is the issue date read from sXml,
        /// or the current local time when sXml is empty or no date is read. Parts are not
        /// zero-padded: month 3 and day 5 give folders "3" and "5".
        /// </summary>
        public static string GetPathXml(Documento doc, string pathRoot, string sXml = "", string sRepositorio = "")
        {
            //Extrai a data de emissão
            DateTime sDhEmi = DateTime.Now;

            if (!string.IsNullOrEmpty(sXml))
            {
                // Each type tries the processed wrapper first and then the bare document. Every
                // failure, including a date that does not parse, is swallowed and leaves the
                // current time; types without a case skip parsing.
                switch (doc)
                {
                    case Documento.NFe:
                    case Documento.NFCe:
                        try
                        {
                            // DateTime.Parse uses the current culture, and a value with a UTC
                            // offset is converted to local time, which can move the file into the
                            // adjacent day folder.
                            if (XmlHandler.UnSerializer(sXml, typeof(NFeProc_Root)) is NFeProc_Root xmlNormal)
                                sDhEmi = DateTime.Parse(xmlNormal.NFe.Dados.Identificacao.dhEmi);
                        }
                        catch
                        {
                            try
                            {
                                if (XmlHandler.UnSerializer(sXml, typeof(NFe_Root)) is NFe_Root xmlNormal)
                                    sDhEmi = DateTime.Parse(xmlNormal.Dados.Identificacao.dhEmi);
                            }
                            catch
                            {
                            }
                        }
                        break;

                    case Documento.Sat:
                        try
                        {
                            if (XmlHandler.UnSerializer(sXml, typeof(Sat_Root)) is Sat_Root xmlNormal)
                                sDhEmi = DateTime.Parse(xmlNormal.CFe.Sat.Identificacao.DataEmissao);
                        }
                        catch
                        {
                            try
                            {
                                // Turns an eight-digit yyyyMMdd text into yyyy/MM/dd; inserting at
                                // 6 before 4 keeps the first insert from shifting the second
                                // position.
                                if (XmlHandler.UnSerializer(sXml, typeof(Sat_Root_Envio)) is Sat_Root_Envio xmlNormal)
                                    sDhEmi = DateTime.Parse(xmlNormal.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/"));
                            }
                            catch
                            {
                            }
                        }
                        break;

                    //CTe
                    case Documento.CTe:
                        try
                        {
                            if (XmlHandler.UnSerializer(sXml, typeof(CTeProc_Root)) is CTeProc_Root xmlNormal)
                                sDhEmi = DateTime.Parse(xmlNormal.CTe.Dados.Identificacao.DataEmissao);
                        }
                        catch
                        {
                            try
                            {
                                if (XmlHandler.UnSerializer(sXml, typeof(CTeRootNormal)) is CTeRootNormal xmlNormal)
                                    sDhEmi = DateTime.Parse(xmlNormal.Dados.Identificacao.DataEmissao);
                            }
                            catch
                            {
                            }
                        }
                        break;

                    //CTeOs
                    case Documento.CTeOs:
                        try
                        {
                            // CTeOs reuses CTeProc_Root but reads its CTeOS member; if that member
                            // is null, the exception is swallowed and the CTeRootOS form is tried.
                            if (XmlHandler.UnSerializer(sXml, typeof(CTeProc_Root)) is CTeProc_Root xmlNormal)
                                sDhEmi = DateTime.Parse(xmlNormal.CTeOS.Dados.Identificacao.DataEmissao);
                        }
                        catch
                        {
                            try
                            {
                                if (XmlHandler.UnSerializer(sXml, typeof(CTeRootOS)) is CTeRootOS xmlNormal)
                                    sDhEmi = DateTime.Parse(xmlNormal.Dados.Identificacao.DataEmissao);
                            }
                            catch
                            {
                            }
                        }
                        break;

                    case Documento.MDFe:
                        try
                        {
                            if (XmlHandler.UnSerializer(sXml, typeof(MDFeProc_Root)) is MDFeProc_Root xmlNormal)
                                sDhEmi = DateTime.Parse(xmlNormal.MDFe.Dados.Identificacao.DataHoraEmissao);
                        }
                        catch
                        {
                            try
                            {
                                if (XmlHandler.UnSerializer(sXml, typeof(MDFeRoot)) is MDFeRoot xmlNormal)
                                    sDhEmi = DateTime.Parse(xmlNormal.Dados.Identificacao.DataHoraEmissao);
                            }
                            catch
                            {
                            }
                        }
                        break;
                }
            }

            string path = pathRoot;
            // Only one trailing backslash is removed; forward slashes are left as they are.
            if (path.EndsWith("\\"))
                path = path.Substring(0, path.Length - 1);

            // The first folder level is the text GetEnumDescription returns for doc.
            string pathXML = Path.Combine(path, doc.GetEnumDescription());
            pathXML = Path.Combine(pathXML, sDhEmi.Year.ToString());
            pathXML = Path.Combine(pathXML, sDhEmi.Month.ToString());
            pathXML = Path.Combine(pathXML, sDhEmi.Day.ToString());

            if (!string.IsNullOrEmpty(sRepositorio))
                pathXML = Path.Combine(pathXML, sRepositorio);

            //Cria o Diretorio para Salvar o XML
            Utility_Folder.CreatePath(pathXML);
            return pathXML;
        }
    }
}

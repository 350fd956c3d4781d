/*
 * Signs XML, rebuilds and stores processed documents, and loads the XSD schemas embedded in the
 * assembly. The Sign overloads compute an enveloped XML-DSig signature over one element and append
 * it inside another. SaveXmlToDisk and GenerateXmlComplete take the signed document element, wrap
 * it in the root that NamespacesDFe names, and copy protocol and event elements from a response;
 * one overload reads and returns compressed bytes through ZipFile. GetXmlSchemaSet follows include
 * and import references recursively through GetXmlSchema, so a whole schema tree loads from one
 * name.
 */
namespace FenteDex.Framework.DFe
{
    #region Using Directives
    using System;
    using System.IO;
    using System.Xml;
    using System.Linq;
    using System.Xml.Xsl;
    using System.Xml.Schema;
    using System.Xml.Linq;
    using System.Security;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Security.Cryptography.X509Certificates;
    using System.Collections.Generic;

    using FenteDex.Framework.Infra;
    using FenteDex.Framework.Infra.Extensions;
    #endregion

    public static class XmlTools
    {
        /// <summary>
        /// The certificate is loaded Exportable so its private key can be exported as XML and
        /// imported into a fresh RSACryptoServiceProvider that is not kept in a key container; that
        /// provider does the signing.
        /// </summary>
        public static string Sign(string Xml, byte[] certificateInByteArray, string senhaCertificate, string tagAssinada, string tagAssinatura)
        {
            X509Certificate2 digitalcert = new X509Certificate2(certificateInByteArray, senhaCertificate, X509KeyStorageFlags.Exportable);
            XmlDocument doc = new XmlDocument
            {
                PreserveWhitespace = false
            };
            doc.LoadXml(Xml);
            SignedXml signedXml = new SignedXml(doc);
            Reference reference = new Reference();
            string privateKeyXML = digitalcert.PrivateKey.ToXmlString(true);
            RSACryptoServiceProvider key = new RSACryptoServiceProvider(new CspParameters(24))
            {
                PersistKeyInCsp = false
            };
            key.FromXmlString(privateKeyXML);
            signedXml.SigningKey = key;
            // Only the first element named tagAssinada is signed; if none exists, Item(0) returns
            // null and this line throws.
            XmlAttributeCollection attributes = doc.GetElementsByTagName(tagAssinada).Item(0).Attributes;
            // An Id attribute becomes the reference URI, so Id="A1" gives "#A1". An element with
            // no attributes gets an empty URI, which references the whole document.
            if (attributes.Count > 0)
            {
                foreach (XmlAttribute item in attributes.Cast<XmlAttribute>().Where(a => a.Name == "Id"))
                {
                    reference.Uri = "#" + item.Value;
                }
            }
            else
            {
                reference.Uri = string.Empty;
            }
            // The enveloped transform leaves the Signature element out of the digest, which lets
            // it be appended inside the signed content afterwards; C14N then canonicalizes what
            // remains.
            XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(env);
            XmlDsigC14NTransform c14n = new XmlDsigC14NTransform();
            reference.AddTransform(c14n);
            signedXml.AddReference(reference);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(digitalcert));
            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();
            XmlElement xmlDigitalSignature = signedXml.GetXml();
            // Appended as the last child of the first tagAssinatura element, after the signature
            // has been computed.
            doc.GetElementsByTagName(tagAssinatura)[0].AppendChild(xmlDigitalSignature);
            doc.PreserveWhitespace = false;
            return doc.InnerXml;
        }

        /// <summary>
        /// A null certificate throws CertificateException, and DocumentException is thrown unless
        /// exactly one tagAssinada element exists. These throws sit outside the try block, so
        /// callers get them unwrapped, while any failure during signing is rethrown as a plain
        /// Exception built from ex.FullMessage().
        /// </summary>
        public static string Sign(string xml, X509Certificate2 certificate, string tagAssinada, string tagAssinatura, bool IsCertificateBD)
        {
            if (certificate == null)
            {
                throw new CertificateException("Certificado digital inválido! Entre em contato com o SUPORTE!");
            }
            XmlDocument XmlDoc = new XmlDocument
            {
                PreserveWhitespace = false
            };
            XmlDoc.LoadXml(xml);
            if (XmlDoc.GetElementsByTagName(tagAssinada).Count == 0)
            {
                throw new DocumentException("A tag de assinatura " + tagAssinada + " inexiste");
            }
            if (XmlDoc.GetElementsByTagName(tagAssinada).Count > 1)
            {
                throw new DocumentException("A tag de assinatura " + tagAssinada + " não é unica");
            }
            try
            {
                SignedXml signedXml = new SignedXml(XmlDoc);
                Reference reference = new Reference();
                // When IsCertificateBD is false, the code signs with certificate.PrivateKey
                // directly. When it is true, it copies the key into a new provider the way the
                // byte-array overload does, which needs an exportable key.
                if (!IsCertificateBD)
                {
                    signedXml.SigningKey = certificate.PrivateKey;
                }
                else
                {
                    string privateKeyXML = certificate.PrivateKey.ToXmlString(true);
                    RSACryptoServiceProvider key = new RSACryptoServiceProvider(new CspParameters(24))
                    {
                        PersistKeyInCsp = false
                    };
                    key.FromXmlString(privateKeyXML);
                    signedXml.SigningKey = key;
                }
                XmlAttributeCollection attributes = XmlDoc.GetElementsByTagName(tagAssinada).Item(0).Attributes;
                if (attributes.Count > 0)
                {
                    foreach (XmlAttribute item in attributes.Cast<XmlAttribute>().Where(a => a.Name == "Id"))
                    {
                        reference.Uri = "#" + item.Value;
                    }
                }
                else
                {
                    reference.Uri = string.Empty;
                }
                XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(env);
                XmlDsigC14NTransform c14n = new XmlDsigC14NTransform();
                reference.AddTransform(c14n);
                signedXml.AddReference(reference);
                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificate));
                signedXml.KeyInfo = keyInfo;
                signedXml.ComputeSignature();
                XmlElement xmlDigitalSignature = signedXml.GetXml();
                XmlDoc.GetElementsByTagName(tagAssinatura)[0].AppendChild(xmlDigitalSignature);
                XmlDoc.PreserveWhitespace = false;
                return XmlDoc.InnerXml;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro: Ao assinar o documento - " + ex.FullMessage());
            }
        }

        /// <summary>
        /// Writes the parsed XML unformatted to caminho/file with a UTF-8 declaration, replacing
        /// any existing file. The returned XDocument.ToString text omits that declaration.
        /// </summary>
        public static string SaveXmlToDisk(string sat, string caminho, string file)
        {
            XDocument doc = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            doc.Add(XElement.Parse(sat));
            doc.Save(Path.Combine(caminho, file), SaveOptions.DisableFormatting);
            return doc.ToString();
        }

        /// <summary>
        /// The output file is named "{doc}_{accesskey}.xml". For Documento.NFe and accesskey "123",
        /// the element names are nfeProc, NFe, protNFe and procEventoNFe, and the file is
        /// NFe_123.xml. versaolayout becomes the root's versao attribute.
        /// </summary>
        public static string SaveXmlToDisk(string nfe, string retorno, string accesskey, string caminho, string versaolayout, Documento doc)
        {
            XDocument XmlDoc = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            XNamespace NameSpace = NamespacesDFe.GetNamespaceX(doc);
            string tgRoot = NamespacesDFe.GetElement_Root(doc);
            string tgDoc = NamespacesDFe.GetElement_Doc(doc);
            string tgProtocolo = NamespacesDFe.GetElement_Protocolo(doc);
            string tgEvento = NamespacesDFe.GetElement_Evento(doc);
            XElement mainElement = new XElement(NameSpace + tgRoot, new XAttribute("versao", versaolayout));
            XElement tmp_nfe = XElement.Parse(nfe);
            // Two input shapes are accepted: the document element as a direct child of nfe's root,
            // or as nfe's root itself. Anything else throws, and the inner exception's message
            // carries the raw XML.
            if (tmp_nfe.Element(NameSpace + tgDoc) == null)
            {
                if (tmp_nfe.Name == NameSpace + tgDoc)
                {
                    mainElement.Add(tmp_nfe);
                }
                else
                {
                    throw new InvalidOperationException("Elemento " + tgDoc + " não encontrado no xml.", new Exception(nfe));
                }
            }
            else
            {
                // An element that already has a parent is added as a copy, so tmp_nfe stays
                // intact.
                mainElement.Add(tmp_nfe.Element(NameSpace + tgDoc));
            }
            // If retorno is empty, only the document element is wrapped. Otherwise only direct
            // children of retorno's root that have the exact qualified name are copied: first
            // every protocol, then every event.
            if (!string.IsNullOrEmpty(retorno))
            {
                XElement tmp_retorno = XElement.Parse(retorno);
                foreach (XElement protNFe in tmp_retorno.Elements().Where(e => e.Name == NameSpace + tgProtocolo))
                {
                    mainElement.Add(protNFe);
                }
                foreach (XElement procEvento in tmp_retorno.Elements().Where(e => e.Name == NameSpace + tgEvento))
                {
                    mainElement.Add(procEvento);
                }
            }
            // Parsed elements keep their xmlns declaration as an attribute. Removing it from the
            // copied protocols and events avoids repeating the root's declaration, and their names
            // still carry NameSpace.
            mainElement.Descendants(NameSpace + tgProtocolo).Attributes(@"xmlns").Remove();
            mainElement.Descendants(NameSpace + tgEvento).Attributes(@"xmlns").Remove();
            XmlDoc.Add(mainElement);
            XmlDoc.Save(Path.Combine(caminho, String.Format("{0}_{1}", doc, accesskey) + ".xml"), SaveOptions.DisableFormatting);
            return XmlDoc.ToString();
        }

        /// <summary>
        /// Works like the string overload, except that nfe is decompressed with
        /// ZipFile.Decompress_FileToDB and the returned text goes through
        /// ZipFile.Compress_FileToDB. The file on disk is plain XML.
        /// </summary>
        public static byte[] SaveXmlToDisk(byte[] nfe, string retorno, string accesskey, string caminho, string versaolayout, Documento doc)
        {
            XDocument XmlDoc = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            XNamespace NameSpace = NamespacesDFe.GetNamespaceX(doc);
            string tgRoot = NamespacesDFe.GetElement_Root(doc);
            string tgDoc = NamespacesDFe.GetElement_Doc(doc);
            string tgProtocolo = NamespacesDFe.GetElement_Protocolo(doc);
            string tgEvento = NamespacesDFe.GetElement_Evento(doc);
            XElement mainElement = new XElement(NameSpace + tgRoot, new XAttribute("versao", versaolayout));
            XElement tmp_nfe = XElement.Parse(ZipFile.Decompress_FileToDB(nfe));
            if (tmp_nfe.Element(NameSpace + tgDoc) == null)
            {
                if (tmp_nfe.Name == NameSpace + tgDoc)
                {
                    mainElement.Add(tmp_nfe);
                }
                else
                {
                    throw new InvalidOperationException("Elemento " + tgDoc + " não encontrado no xml.", new Exception(ZipFile.Decompress_FileToDB(nfe)));
                }
            }
            else
            {
                mainElement.Add(tmp_nfe.Element(NameSpace + tgDoc));
            }
            if (!string.IsNullOrEmpty(retorno))
            {
                XElement tmp_retorno = XElement.Parse(retorno);
                foreach (XElement protNFe in tmp_retorno.Elements().Where(e => e.Name == NameSpace + tgProtocolo))
                {
                    mainElement.Add(protNFe);
                }
                foreach (XElement procEvento in tmp_retorno.Elements().Where(e => e.Name == NameSpace + tgEvento))
                {
                    mainElement.Add(procEvento);
                }
            }
            mainElement.Descendants(NameSpace + tgProtocolo).Attributes(@"xmlns").Remove();
            mainElement.Descendants(NameSpace + tgEvento).Attributes(@"xmlns").Remove();
            XmlDoc.Add(mainElement);

            //gravar
            XmlDoc.Save(Path.Combine(caminho, String.Format("{0}_{1}", doc, accesskey) + ".xml"), SaveOptions.DisableFormatting);

            //retorno
            return ZipFile.Compress_FileToDB(XmlDoc.ToString());
        }

        /// <summary>
        /// Works like SaveXmlToDisk but writes nothing and needs no access key. XDocument.ToString
        /// returns indented text without the declaration.
        /// </summary>
        public static string GenerateXmlComplete(string nfe, string retorno, string versaolayout, Documento doc)
        {
            XDocument XmlDoc = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            XNamespace NameSpace = NamespacesDFe.GetNamespaceX(doc);
            string tgRoot = NamespacesDFe.GetElement_Root(doc);
            string tgDoc = NamespacesDFe.GetElement_Doc(doc);
            string tgProtocolo = NamespacesDFe.GetElement_Protocolo(doc);
            string tgEvento = NamespacesDFe.GetElement_Evento(doc);
            XElement mainElement = new XElement(NameSpace + tgRoot, new XAttribute("versao", versaolayout));
            XElement tmp_nfe = XElement.Parse(nfe);
            if (tmp_nfe.Element(NameSpace + tgDoc) == null)
            {
                if (tmp_nfe.Name == NameSpace + tgDoc)
                {
                    mainElement.Add(tmp_nfe);
                }
                else
                {
                    throw new InvalidOperationException("Elemento " + tgDoc + " não encontrado no xml.", new Exception(nfe));
                }
            }
            else
            {
                mainElement.Add(tmp_nfe.Element(NameSpace + tgDoc));
            }
            if (!string.IsNullOrEmpty(retorno))
            {
                XElement tmp_retorno = XElement.Parse(retorno);
                foreach (XElement protNFe in tmp_retorno.Elements().Where(e => e.Name == NameSpace + tgProtocolo))
                {
                    mainElement.Add(protNFe);
                }
                foreach (XElement procEvento in tmp_retorno.Elements().Where(e => e.Name == NameSpace + tgEvento))
                {
                    mainElement.Add(procEvento);
                }
            }
            mainElement.Descendants(NameSpace + tgProtocolo).Attributes(@"xmlns").Remove();
            mainElement.Descendants(NameSpace + tgEvento).Attributes(@"xmlns").Remove();
            XmlDoc.Add(mainElement);
            return XmlDoc.ToString();
        }

        /// <summary>
        /// Resource name is "{namespace}.Schemas.{folder}.{schemaname}.xsd". CTeOs shares the CTe
        /// folder.
        /// </summary>
        public static StringReader GetXmlSchema(string schemaname, Documento schema)
        {
            // GetExecutingAssembly is this assembly, so the schemas must be embedded here, under
            // the namespace of XmlTools.
            var assembly = Assembly.GetExecutingAssembly();
            string resourceName = typeof(XmlTools).Namespace + ".Schemas";

            string schemasName = string.Empty;

            // For example, schemaname "x" with Documento.CTeOs looks up
            // "FenteDex.Framework.DFe.Schemas.CT.x.xsd". An unlisted value leaves schemasName
            // empty, giving "Schemas..x.xsd".
            switch (schema)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        schemasName = "NF";
                        break;
                    }
                case Documento.CTe:
                case Documento.CTeOs:
                    {
                        schemasName = "CT";
                        break;
                    }
                case Documento.MDFe:
                    {
                        schemasName = "MDF";
                        break;
                    }
                case Documento.NFSe:
                    {
                        schemasName = "NFS";
                        break;
                    }
                case Documento.Sat:
                    {
                        schemasName = "SAT";
                        break;
                    }
            }

            // GetManifestResourceStream returns null for an unknown name, which makes StreamReader
            // throw ArgumentNullException. The text is copied into a StringReader so the stream
            // can be disposed before returning.
            using (Stream stream = assembly.GetManifestResourceStream(resourceName + "." + schemasName + "." + schemaname + ".xsd"))
            {
                using (var reader = new StreamReader(stream))
                {
                    return new StringReader(reader.ReadToEnd());
                }
            }
        }

        /// <summary>
        /// Starts each call with an empty visited set, so every call reloads the whole tree from
        /// the resources.
        /// </summary>
        public static XmlSchemaSet GetXmlSchemaSet(string schemaname, Documento schema)
        {
            return GetXmlSchemaSet(schemaname, schema, new HashSet<string>());
        }

        /// <summary>
        /// Loads schemaname, then merges the sets built for each include and import found in it.
        /// loaded holds the names already visited, so a schema reached a second time, or a cycle
        /// such as a importing b which includes a, gives an empty set and ends the recursion.
        /// </summary>
        private static XmlSchemaSet GetXmlSchemaSet(string schemaname, Documento schema, HashSet<string> loaded)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();

            if (!loaded.Add(schemaname))
            {
                return schemaSet;
            }

            var xsd = GetXmlSchema(schemaname, schema).ReadToEnd();

            XElement e = XElement.Parse(xsd);

            // Precondition: every schema declares targetNamespace; without it Attribute returns
            // null and this line throws.
            schemaSet.Add(e.Attribute("targetNamespace").Value, XmlReader.Create(new StringReader(xsd)));

            // Descendants searches every depth. Each reference is resolved by file name alone in
            // the same Documento folder, so "../common/types.xsd" looks up "types".
            foreach (var item in e.Descendants().Where(d => d.Name.LocalName == "include"))
            {
                // Uses the last attribute, assumed to be schemaLocation. Schemas already loaded
                // are skipped.
                schemaSet.Add(GetXmlSchemaSet(Path.GetFileNameWithoutExtension(item.LastAttribute.Value), schema, loaded));
            }
            foreach (var item in e.Descendants().Where(d => d.Name.LocalName == "import"))
            {
                schemaSet.Add(GetXmlSchemaSet(Path.GetFileNameWithoutExtension(item.LastAttribute.Value), schema, loaded));
            }

            return schemaSet;
        }

        public static IList<string> GetXmlSchemaList(Documento schema)
        {
            var assembly = Assembly.GetExecutingAssembly();

            string schemasName = string.Empty;

            switch (schema)
            {
                case Documento.NFe:
                case Documento.NFCe:
                    {
                        schemasName = "NF";
                        break;
                    }
                case Documento.CTe:
                case Documento.CTeOs:
                    {
                        schemasName = "CT";
                        break;
                    }
                case Documento.MDFe:
                    {
                        schemasName = "MDF";
                        break;
                    }
                case Documento.NFSe:
                    {
                        schemasName = "NFS";
                        break;
                    }
                case Documento.Sat:
                    {
                        schemasName = "SAT";
                        break;
                    }
            }

            // The "." appended in StartsWith keeps folders apart, so resources under ".NFS." do
            // not match ".NF". Replace strips the prefix but keeps that dot, so
            // "…Schemas.NF.a.xsd" is returned as ".a.xsd".
            string resourceName = typeof(XmlTools).Namespace + ".Schemas." + schemasName;
            // Only resources directly under the folder prefix are matched.
            return assembly.GetManifestResourceNames()
                .Where(r => Path.GetExtension(r) == ".xsd" && r.StartsWith(resourceName + "."))
                .Select(r => r.Replace(resourceName, string.Empty)).ToList();
        }
    }
}

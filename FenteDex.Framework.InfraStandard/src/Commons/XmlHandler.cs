/*
 * XML helpers built on XmlSerializer, XmlReader validation and LINQ to XML. Schema sets are loaded
 * from XSD files embedded in this assembly, following include and import references to sibling
 * resources, and are then compiled. Validate reads a document against such a set and turns every
 * validation error or warning into an XmlValidationException. The serializers write unindented
 * UTF-8 and strip a leading byte-order mark, and RemoveAllNamespaces rebuilds an element tree
 * under local names only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace FenteDex.Framework.InfraStandard.Commons
{
    [Serializable]
    public class XmlValidationException : Exception
    {
        public XmlValidationException(string message) : base(message) { }

        protected XmlValidationException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) { }
    }

    public static class XmlHandler
    {
        /// <summary>
        /// Both severities throw, so the first problem of either kind stops Validate's read loop
        /// and reaches its caller.
        /// </summary>
        private static void Xmlsettings_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                    throw new XmlValidationException(e.Message);
                case XmlSeverityType.Warning:
                    throw new XmlValidationException(e.Message);
            }
        }

        static string Utf8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return (encoding.GetString(characters));
        }

        static byte[] StringToUtf8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(pXmlString);
        }

        /// <summary>
        /// resourceName must end with schemaname + ".xsd"; what precedes that is kept as the prefix
        /// for referenced schemas. Example: schemaname "abc" and resource "X.Resources.abc.xsd"
        /// give prefix "X.Resources.". A missing resource yields a null stream, and the reader
        /// constructor then throws.
        /// </summary>
        static XmlSchemaSet GetXmlSchemaSet(string schemaname, string resourceName, string parentns = null)
        {
            XmlSchemaSet xmlSet = new XmlSchemaSet();
            string resourcePrefix = resourceName.Substring(0, resourceName.Length - (schemaname + ".xsd").Length);
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                string schemaText = reader.ReadToEnd();
                var xdoc = XElement.Parse(schemaText);
                // A schema's own targetNamespace replaces the inherited one; a schema without it
                // is added under the namespace passed down from the schema that includes it.
                if (xdoc.Attribute("targetNamespace") != null && xdoc.Attribute("targetNamespace").Value != null)
                    parentns = xdoc.Attribute("targetNamespace").Value;

                using (StringReader xdocreader = new StringReader(schemaText))
                using (XmlReader xmlReader = XmlReader.Create(xdocreader))
                    xmlSet.Add(parentns, xmlReader);

                //loop nos schemas
                foreach (XElement el in xdoc.Descendants().Where(d => d.Name.LocalName == "include"))
                {
                    // The last attribute is taken as the schema location and only its file name is
                    // kept, so the referenced schema must be embedded beside this one under the
                    // same prefix. Each referenced schema is loaded and compiled in its own set,
                    // then merged here.
                    var includeName = Path.GetFileNameWithoutExtension(el.LastAttribute.Value);
                    xmlSet.Add(GetXmlSchemaSet(includeName, resourcePrefix + includeName + ".xsd", parentns));
                }

                //loop dos schemas Dentro de outros schemas
                foreach (XElement el in xdoc.Descendants().Where(d => d.Name.LocalName == "import"))
                {
                    var importName = Path.GetFileNameWithoutExtension(el.LastAttribute.Value);
                    xmlSet.Add(GetXmlSchemaSet(importName, resourcePrefix + importName + ".xsd", parentns));
                }
            }

            xmlSet.Compile();

            return xmlSet;
        }

        /// <summary>
        /// Leaf elements are rebuilt under their local name with their text and every attribute
        /// copied as is. Elements with children keep only non-declaration attributes and recurse
        /// into child elements, so text mixed between child elements is dropped.
        /// </summary>
        static XElement RemoveAllNamespaces(XElement xmlDocument)
        {
            if (!xmlDocument.HasElements)//Caso o nó seja filho
            {
                XElement xElement = new XElement(xmlDocument.Name.LocalName);
                xElement.Value = xmlDocument.Value;

                foreach (var attribute in xmlDocument.Attributes())
                    xElement.Add(attribute);

                return xElement;
            }

            return new XElement(xmlDocument.Name.LocalName, xmlDocument.Attributes().Where(a => !a.IsNamespaceDeclaration), xmlDocument.Elements().Select(el => RemoveAllNamespaces(el)));
        }

        #region >>> PAF

        public static XmlSchemaSet GetXmlSchemaSet_PAF(string schemaname)
        {
            // The resource must be embedded in this executing assembly under that fixed prefix.
            return GetXmlSchemaSet(schemaname, "FenteDex.Framework.PAF.Resources." + schemaname + ".xsd");
        }

        #endregion

        #region >>> NFe

        public static XmlSchemaSet GetXmlSchemaSet_NFe(string schemaname)
        {
            return GetXmlSchemaSet(schemaname, "FenteDex.Framework.Nfe.Resources." + schemaname + ".xsd");
        }

        #endregion

        #region >>> Geral

        /// <summary>
        /// Remove todos os namespaces e prefixos
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <returns></returns>
        public static string RemoveAllNamespaces(string xmlDocument)
        {
           // Parsing throws XmlException on malformed input; XElement.ToString returns the result
           // indented.
           return RemoveAllNamespaces(XElement.Parse(xmlDocument)).ToString();
        }

        public static string DoSerializer(object objectclass, IList<KeyValuePair<string, string>> namespaces)
        {
            using (MemoryStream stream = new MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
            {
                XmlSerializer serializer = new XmlSerializer(objectclass.GetType());
                XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();

                writer.Formatting = Formatting.None;

                // Each pair maps a prefix (Key) to a namespace URI (Value) for the serializer's
                // output.
                foreach (KeyValuePair<string, string> kv in namespaces)
                    xmlns.Add(kv.Key, kv.Value);

                serializer.Serialize(writer, objectclass, xmlns);

                // The UTF-8 writer puts a byte-order mark first, which decodes to U+FEFF; the
                // check below drops that single character whenever the text does not start with
                // '<'.
                string retorno = Utf8ByteArrayToString(stream.ToArray());

                return (retorno.Substring(0, 1) == "<") ? retorno : retorno.Substring(1);
            }
        }

        public static string DoSerializer(object objectclass, string Namespace)
        {
            MemoryStream stream = new MemoryStream();

            // The namespace is both the serializer's default namespace and bound to the empty
            // prefix, so elements are written unprefixed in it.
            XmlSerializer serializer = new XmlSerializer(objectclass.GetType(), Namespace);
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();

            writer.Formatting = Formatting.None;
            xmlns.Add(String.Empty, Namespace);

            serializer.Serialize(writer, objectclass, xmlns);

            string retorno = Utf8ByteArrayToString(stream.ToArray());

            return (retorno.Substring(0, 1) == "<") ? retorno : retorno.Substring(1);
        }

        public static object UnSerializer(string xml, Type typeobject)
        {
            XmlSerializer serializer = new XmlSerializer(typeobject);
            // The string is re-encoded as UTF-8 bytes for the serializer; the caller casts the
            // returned object to typeobject.
            MemoryStream memory = new MemoryStream(StringToUtf8ByteArray(xml));

            return serializer.Deserialize(memory);
        }

        /// <summary>
        /// Converta From Memory para Object
        /// </summary>
        /// <param name="memory"></param>
        /// <param name="typeobject"></param>
        /// <returns></returns>
        public static object UnSerializer(MemoryStream memory, Type typeobject)
        {
            // Rewinds first so a stream that was just written can be passed straight in.
            memory.Position = 0;
            XmlSerializer serializer = new XmlSerializer(typeobject);

            return serializer.Deserialize(memory);
        }

        /// <summary>
        /// Returns true once the whole document is read and never returns false, since validation
        /// problems throw XmlValidationException and malformed XML throws XmlException.
        /// </summary>
        public static bool Validate(string xml, XmlSchemaSet schemaset)
        {
            StringReader stringreader = new StringReader(xml);
            XmlReaderSettings settings = new XmlReaderSettings();

            settings.ValidationType = ValidationType.Schema;
            // Inline schemas in the document are used as well, and warnings are reported so the
            // handler turns them into exceptions.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.ValidationEventHandler += new ValidationEventHandler(Xmlsettings_ValidationEventHandler);
            settings.Schemas = schemaset;//assign it the given Schemaset

            XmlReader xr = XmlReader.Create(stringreader, settings);

            while (xr.Read()) { }

            return true;
        }

        #endregion
    }
}

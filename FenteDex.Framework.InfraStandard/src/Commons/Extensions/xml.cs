/*
 * Extension methods that move XML between the System.Xml and LINQ to XML models, and read the XML
 * root name of a type.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    public static class xml
    {

        public static XElement GetXElement(this XmlNode node)
        {
            XDocument xDoc = new XDocument();
            // The writer commits its content into xDoc when disposed, so Root is read only after
            // the using block ends.
            using (XmlWriter xmlWriter = xDoc.CreateWriter())
                node.WriteTo(xmlWriter);

            return xDoc.Root;
        }
        public static XmlNode GetXmlNode(this XElement element)
        {
            using (XmlReader xmlReader = element.CreateReader())
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlReader);
                // Returns the XmlDocument itself, which is the document node, not its root
                // element.
                return xmlDoc;
            }
        }
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            var xmlDocument = new XmlDocument();
            using (var xmlReader = xDocument.CreateReader())
            {
                xmlDocument.Load(xmlReader);
            }
            return xmlDocument;
        }

        /// <summary>
        /// Gives the ElementName of an [XmlRoot] attribute when one is set, otherwise the type
        /// name: [XmlRoot("Nota")] class Foo gives "Nota", while [XmlRoot] alone or no attribute
        /// gives "Foo".
        /// </summary>
        public static string ToNameRootClass(this Type serializedObjectType)
        {
            XmlRootAttribute attrs = Attribute.GetCustomAttribute(serializedObjectType, typeof(XmlRootAttribute)) as XmlRootAttribute;

            if (attrs != null)
            {
                if (!string.IsNullOrEmpty(attrs.ElementName))
                {
                    return attrs.ElementName;
                }
                else
                {
                    return serializedObjectType.Name;
                }
            }
            else
            {
                return serializedObjectType.Name;
            }
        }
    }

}

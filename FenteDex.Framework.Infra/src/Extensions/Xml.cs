/*
 * Converts between the XmlDocument/XmlNode and XDocument/XElement models by streaming one into a
 * writer or reader of the other, and finds the XML root name for a serialisable type.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace FenteDex.Framework.Infra.Extensions
{
  public static class Xml
  {
    public static XElement GetXElement(this XmlNode node)
    {
      XDocument xDoc = new XDocument();
      using (XmlWriter xmlWriter = xDoc.CreateWriter())
      {
        node.WriteTo(xmlWriter);
      }
      return xDoc.Root;
    }

    public static XmlNode GetXmlNode(this XElement element)
    {
      using (XmlReader xr = element.CreateReader())
      {
        XmlDocument xdoc = new XmlDocument();
        xdoc.Load(xr);
        // The whole XmlDocument is returned as the node, not its root element.
        return xdoc;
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

    public static String ToNameRootClass(this Type serializedObjectType)
    {
      // An XmlRoot attribute with a non-empty ElementName wins; without one, or with it empty, the
      // type's own name is used.
      var attrs = Attribute.GetCustomAttribute(serializedObjectType, typeof(XmlRootAttribute)) as XmlRootAttribute;
      if (attrs != null)
      {
        if (!String.IsNullOrEmpty(attrs.ElementName))
          return attrs.ElementName;
        else
          return serializedObjectType.Name;
      }
      return serializedObjectType.Name;
    }
  }
}

/*
 * Extension methods that serialize any object to an XML string and read one back with
 * XmlSerializer. Every exception is swallowed and becomes an empty string or default(T).
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Converters
{
    public static class Xml
    {
        public static string SerializeXml<T>(this T values)
        {
            try
            {
                // Uses the runtime type, not T, so a derived object serializes with its own
                // members; a null value throws here and ends as an empty string.
                XmlSerializer serializer = new XmlSerializer(values.GetType());

                // An XmlWriter over a StringWriter writes an encoding="utf-16" declaration,
                // because that is the StringWriter's encoding.
                using (StringWriter writer = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(writer))
                    {
                        serializer.Serialize(xmlWriter, values);
                        return writer.ToString();
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static T DeserializeXml<T>(this string values)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                using (StringReader reader = new StringReader(values))
                {
                    // Any DOCTYPE in the input makes the reader throw, and the catch turns that
                    // into default(T).
                    using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        return (T)serializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}

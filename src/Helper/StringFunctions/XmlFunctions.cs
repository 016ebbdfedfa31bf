/*
 * Converts objects to and from XML text with XmlSerializer and renders XmlDocument instances as
 * indented strings. The WithoutHeader variants set OmitXmlDeclaration on an XmlWriter over a
 * StringBuilder, so the text starts at the root element; XmlToObject hands the deserialized value
 * to Convert.Cast, which turns a null result into default(TObject).
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace Alrato.Telamon.Framework.General.Helper.StringFunctions
{
    public static class XmlFunctions
    {
        public static string ObjectToXml(object obj)
        {
            // The serializer is built for obj's runtime type, so a derived instance is written
            // with its own members, and a null obj throws here; writing into a StringWriter makes
            // the declaration name utf-16 as the encoding.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            StringWriter outStr = new StringWriter();
            serializer.Serialize(outStr, obj);
            return outStr.ToString();
        }

        public static string ObjectToXmlWithoutHeader(object obj)
        {

            StringBuilder outputStringBuilder = new StringBuilder();

            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;
            settings.OmitXmlDeclaration = true;
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(outputStringBuilder, settings);

            serializer.Serialize(writer, obj);

            return outputStringBuilder.ToString();
        }

        public static TObject XmlToObject<TObject>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TObject));
            StringReader inStr = new StringReader(xml);
            return Convert.Cast<TObject>(serializer.Deserialize(inStr));
        }

        public static string XmlDocumentToString(System.Xml.XmlDocument xmlDoc)
        {
            // A null document yields null rather than an empty string.
            if (xmlDoc == null)
            {
                return null;
            }

            StringBuilder outputStringBuilder = new StringBuilder();

            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;

            // Disposing the writer flushes it, which is why the StringBuilder is read only after
            // the using block ends.
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(outputStringBuilder, settings))
            {
                xmlDoc.WriteTo(writer);
            }
            
            return outputStringBuilder.ToString();
        }

        public static string XmlDocumentToStringWithoutHeader(System.Xml.XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                return null;
            }

            StringBuilder outputStringBuilder = new StringBuilder();
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;

            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(outputStringBuilder, settings))
            {
                xmlDoc.WriteTo(writer);
            }

            return outputStringBuilder.ToString();
        }
    }
}

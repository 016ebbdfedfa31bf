using System;
using System.Text;
using System.Xml.Linq;
using System.Xml;

namespace Alrato.Telamon.Framework.General.Extensions
{
    /// <summary>
    /// This class contains extension methods for XDocument
    /// </summary>
    public static class XDocumentExtensions
    {
        /// <summary>
        /// Returns the xml document as a string, but with the Xml PI ommitted.
        /// </summary>
        /// <param name="xDocument"></param>
        /// <returns></returns>
        public static String ToStringWithoutHeader(this XDocument xDocument)
        {
            StringBuilder outputStringBuilder = new StringBuilder();

            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;
            settings.OmitXmlDeclaration = true;
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(outputStringBuilder, settings);

            xDocument.Save(writer);
            writer.Close();

            return outputStringBuilder.ToString();
        }

        /// <summary>
        /// Returns the xml document as a string, including the Xml PI.
        /// </summary>
        /// <param name="xDocument"></param>
        /// <returns></returns>
        public static String ToStringWithHeader(this XDocument xDocument)
        {
            StringBuilder outputStringBuilder = new StringBuilder();

            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;
            settings.OmitXmlDeclaration = false;
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(outputStringBuilder, settings);

            xDocument.Save(writer);
            writer.Close();

            return outputStringBuilder.ToString();
        }

        /// <summary>
        /// Saves the xml document without outputting the Xml PI.
        /// </summary>
        /// <param name="xDocument"></param>
        /// <param name="filePath"></param>
        public static void SaveWithoutHeader(this XDocument xDocument, String filePath)
        {
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;
            settings.OmitXmlDeclaration = true;
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(filePath, settings))
            {
                xDocument.Save(writer);
            }
        }        

    }
}

/*
 * Builds a dictionary of rows from a configuration section, creating one TRowType per matching
 * node and setting each public property named by an XML attribute. Unlike the grouped export, it
 * applies no DefaultValue attributes and calls no GuardValidity.
 */
using System.Xml;
using Alrato.Telamon.Framework.General.Extensions.Reflection;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;

namespace Alrato.Telamon.Framework.General.Configuration.Export
{
	public class SectionExportByRow<TDictionaryType, TRowType> : CustomSectionExport where TDictionaryType : Dictionary<string, TRowType>, new()
		where TRowType : ExportRowBase, new()
	{
		public SectionExportByRow(string rowNodeName)
		{
			this.rowNodeName = rowNodeName;
		}

		string rowNodeName;

		public override object Create(object parent, object configContext, XmlNode section)
		{
			var nameValues = new TDictionaryType();
			var type = typeof(TRowType);
			foreach (XmlNode node in section.SelectNodes(rowNodeName))
			{
				TRowType value = new TRowType();

				foreach (XmlAttribute att in node.Attributes)
				{
					PropertyInfo prop = type.GetProperty(att.Name);
					if (prop == null)
						throw new Exception(string.Format("{0} does not container Property {1}", type, att.Name));
					prop.SetValueFromString(value, att.Value);
				}
				// Rows are keyed by Name, so a repeated or null Name throws.
				nameValues.Add(value.Name, value);
			}
			return nameValues;
		}
	}
}

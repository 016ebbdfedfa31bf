/*
 * Turns a configuration section into a dictionary of groups, each group being a dictionary of
 * rows, by mapping XML attributes onto public properties of the same name. Group nodes are
 * selected by one node name and row nodes under each group by another. For each object,
 * DefaultValue attributes are applied first, then the XML attributes, then GuardValidity runs
 * before the object is added under its Name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using Alrato.Telamon.Framework.General.Extensions.Reflection;

namespace Alrato.Telamon.Framework.General.Configuration.Export
{
	/// <summary>
	/// Dictionary => Group
	/// Group => Rows
	/// </summary>
	public class SectionExportByGroupedRow<TDictionaryType, TGroupType, TRowType> : CustomSectionExport
		where TDictionaryType : Dictionary<string, TGroupType>, new()
		where TGroupType : ExportGroupRowBase<TRowType>, new()
		where TRowType : ExportRowBase, new()
	{
		public SectionExportByGroupedRow(string groupNodeName, string rowNodeName)
		{
			this.groupNodeName = groupNodeName;
			this.rowNodeName = rowNodeName;
		}

		string rowNodeName;

		string groupNodeName;

		public override object Create(object parent, object configContext, XmlNode section)
		{
			var nameValues = new TDictionaryType();
			var rowType = typeof (TRowType);
			var groupType = typeof (TGroupType);
			var groupDefaultProperties = groupType.GetPropertiesWithAttribute<DefaultValueAttribute>();
			var childRowDefaultProperties = rowType.GetPropertiesWithAttribute<DefaultValueAttribute>();
			// Checked once per call; rows implementing the owner interface get their group before
			// defaults and attributes are set.
			bool isOwner = rowType.GetInterface(typeof(IGroupOwner<TGroupType,TRowType>).Name) != null; 
			foreach (XmlNode groupNode in section.SelectNodes(groupNodeName))
			{
				var groupValue = new TGroupType();

				foreach (PropertyInfo property in groupDefaultProperties)
					property.SetValue(groupValue, property.GetAttribute<DefaultValueAttribute>().Value, null);

				foreach (XmlAttribute groupAtt in groupNode.Attributes)
				{
					// Name matching is case-sensitive, and an attribute with no matching property
					// aborts the whole section.
					PropertyInfo prop = groupType.GetProperty(groupAtt.Name);
					if (prop == null)
						throw new Exception(string.Format("{0} does not contain Property {1}", groupType, groupAtt.Name));
					prop.SetValueFromString(groupValue, groupAtt.Value);
				}
				groupValue.GuardValidity();
				foreach (XmlNode node in groupNode.SelectNodes(rowNodeName))
				{
					var newRow = new TRowType();
					if (isOwner)
					{
						((IGroupOwner<TGroupType,TRowType>)newRow).SetOwner(groupValue);
					}
					foreach (PropertyInfo property in childRowDefaultProperties)
						property.SetValue(newRow, property.GetAttribute<DefaultValueAttribute>().Value, null);

					foreach (XmlAttribute att in node.Attributes)
					{
						PropertyInfo prop = rowType.GetProperty(att.Name);
						if (prop == null)
							throw new Exception(string.Format("{0} does not contain Property {1}", rowType, att.Name));
						prop.SetValueFromString(newRow, att.Value);
					}

					newRow.GuardValidity();
					// Keyed by Name: two rows with the same Name in one group make Add throw, as
					// does a row whose Name is null.
					groupValue.Add(newRow.Name, newRow);
				}
				// Groups are keyed by their Name once their rows are read; a repeated group name
				// throws.
				nameValues.Add(groupValue.Name, groupValue);
			}
			return nameValues;
		}
	}
}

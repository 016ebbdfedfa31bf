using System;
using System.Configuration;
using System.Xml;

namespace Alrato.Telamon.Framework.General.Configuration.Export
{
	/// <summary>
	/// Base for configuration section handlers that build their own object from the section XML
	/// node.
	/// </summary>
	public abstract class CustomSectionExport : IConfigurationSectionHandler
	{
		/// <summary>
		/// Create the Section base on Properties Attribute
		/// </summary>
		public abstract object Create(object parent, object configContext, XmlNode section);
	}
}

using System.Collections.Generic;

namespace Alrato.Telamon.Framework.General.Configuration.Export
{
	/// <summary>
	/// A group is itself a dictionary of rows keyed by row Name, so row names must be unique within
	/// a group.
	/// </summary>
	public abstract class ExportGroupRowBase<TRowType> : Dictionary<string, TRowType> where TRowType : ExportRowBase, new()
	{
		/// <summary>
		/// Unique Name of each Group. Please Use it as key in Dictionary if Required.
		/// StatusCode => Group and Status =>Rows
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Runs after all attributes are set and before rows are read; override to throw on an
		/// invalid group.
		/// </summary>
		public virtual void GuardValidity()
		{
		}
	}
}

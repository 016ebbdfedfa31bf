namespace Alrato.Telamon.Framework.General.Configuration.Export
{
	/// <summary>
	/// Base for one XML row; Name is the key its container uses, so it must be set and unique.
	/// </summary>
	public abstract class ExportRowBase
	{
		/// <summary>
		/// Unique Name of each Group. Please Use it as key in Dictionary if Required.
		/// StatusCode => Group and Status =>Rows
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Called after defaults and attributes are applied; override to reject an invalid row by
		/// throwing.
		/// </summary>
		public virtual void GuardValidity()
		{
		}
	}
}

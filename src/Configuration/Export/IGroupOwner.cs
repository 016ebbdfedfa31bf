/*
 * Lets a row receive its parent group before its own attributes are applied.
 */
namespace Alrato.Telamon.Framework.General.Configuration.Export
{
	public interface IGroupOwner<TGroupType,TRowType> where TGroupType : ExportGroupRowBase<TRowType> where TRowType :ExportRowBase , new()
	{
		void SetOwner(TGroupType group);
	}
}

/*
 * Section handler whose values are the configuration strings, returned unchanged.
 */
namespace Alrato.Telamon.Framework.General.Configuration
{
	public class StringSectionHandler : SectionHandler<string>
	{
		public StringSectionHandler(string sectionName)
			: base(sectionName)
		{}

		protected override string GetValue(string value)
		{
			return value;
		}
	}
}

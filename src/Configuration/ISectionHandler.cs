/*
 * The reload entry point that SectionManager calls on every registered section handler.
 */
namespace Alrato.Telamon.Framework.General.Configuration
{
	internal interface ISectionHandler
	{
		void AcquireConfigurationSettings();
	}
}

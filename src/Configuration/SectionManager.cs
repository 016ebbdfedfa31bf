/*
 * Keeps one handler per section name, registered by handler constructors. This lets all loaded
 * sections be re-read together after their cached configuration is dropped.
 */
namespace Alrato.Telamon.Framework.General.Configuration
{
	using System.Collections.Generic;
	using System.Configuration;

	public static class SectionManager
	{
		#region Fields
		private static Dictionary<string, ISectionHandler> handlers = new Dictionary<string, ISectionHandler>();
		#endregion
		#region Internal methods

		internal static void AddSectionHandler(string sectionName, ISectionHandler handler)
		{
			lock (handlers)
			{
				// The first handler registered for a name wins; later handlers with the same name
				// are not reloaded.
				if (handlers.ContainsKey(sectionName))
					return;
				handlers.Add(sectionName, handler);
			}
		}
		#endregion

		public static void ReloadAllSections()
		{
			// Enumerated under the lock, so a handler registered meanwhile waits for the reload.
			lock (handlers)
			{
				foreach (var key in handlers.Keys)
				{
					ConfigurationManager.RefreshSection(key);
					handlers[key].AcquireConfigurationSettings();
				}
			}
		}
	}
}

/*
 * Works out the path of the running application's configuration file. Under a web host it is
 * web.config in the base directory. Otherwise it is the entry assembly's name plus .exe.config,
 * and the method throws when there is no entry assembly.
 */
using System.Reflection;
using System.IO;
using System;

namespace Alrato.Telamon.Framework.General.Configuration
{
	using System.Web;

	public static class ConfigFile
	{
		public static string GetConfigFile()
		{
			if (HttpContext.Current != null || AppDomain.CurrentDomain.ToString().StartsWith("Name:/LM/W3SVC/"))
			{
				string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
				return Path.Combine(baseDirectory, "web.config");
			}
			else
			{
				Assembly assembly = Assembly.GetEntryAssembly();
				if (assembly != null)
					return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(assembly.GetName().Name) + ".exe.config");
				throw new Exception("Case not Implemented when from AppServer Service.svc is run");
			}
		}
	}
}

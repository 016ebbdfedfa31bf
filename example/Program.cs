/*
 * Reads two configuration sections and prints them: a name-value section called settings, and a
 * servers section whose rows become Server objects held in a Servers dictionary keyed by server.
 */
using System;
using System.Collections.Generic;
using Alrato.Telamon.Framework.General.Configuration;
using Alrato.Telamon.Framework.General.Configuration.Export;

namespace Example
{
    public class Server : ExportRowBase
    {
        public string Host { get; set; }
        public int Port { get; set; }
    }

    public class Servers : Dictionary<string, Server> { }

    /// <summary>
    /// The handler that App.config names for the servers section: one row per server node.
    /// </summary>
    public class ServersExport : SectionExportByRow<Servers, Server>
    {
        /// <summary>
        /// Each child element named server becomes one Server, with its attributes converted into
        /// Host and Port.
        /// </summary>
        public ServersExport() : base("server") { }
    }

    public class ServersSection : CustomSectionHandler<Servers>
    {
        public ServersSection() : base("servers") { }
    }

    public static class Program
    {
        public static void Main()
        {
            var settings = new StringSectionHandler("settings");
            foreach (var name in settings.Names)
                Console.WriteLine("{0} = {1}", name, settings[name]);

            // Values is the Servers dictionary; its own Values are the Server rows, and Name comes
            // from ExportRowBase.
            foreach (var server in new ServersSection().Values.Values)
                Console.WriteLine("server {0}: {1}:{2}", server.Name, server.Host, server.Port);
        }
    }
}

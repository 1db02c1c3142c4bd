/*
 * Gives each test the same fresh data folder under the system temp path, registered as
 * DatenVerzeichnis, and the path of the key table file.
 */
using System;
using System.IO;

namespace ZusiCLIProject.Tests
{
    /// <summary>
    /// Ein leeres Datenverzeichnis, eingetragen wie von der Installation von Zusi.
    /// </summary>
    internal static class Testdaten
    {
        public static readonly string Verzeichnis = Path.Combine(Path.GetTempPath(), "TastaturErweitertTests");

        public static string Anlegen()
        {
            if (Directory.Exists(Verzeichnis))
            {
                // Deleting recursively removes anything an earlier test left behind, such as a
                // saved table or logs.
                Directory.Delete(Verzeichnis, true);
            }
            Directory.CreateDirectory(Path.Combine(Verzeichnis, "_Setup", "input"));
            // Registering the folder lets Datei.GetZusiDataDirs find it.
            ZusiStandIn.ZusiStandIn.DatenVerzeichnisEintragen(Verzeichnis);
            return Verzeichnis;
        }

        public static string Tastaturdatei
        {
            get { return Path.Combine(Verzeichnis, "_Setup", "input", "current.tastaturfahrpult.xml"); }
        }
    }
}

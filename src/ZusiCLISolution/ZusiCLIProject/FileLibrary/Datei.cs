using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace ZusiCLIProject.FileLibrary
{
    public static class Datei
    {
        /// <summary>
        /// Datenverzeichnisse von Zusi, wie die Installation sie in der Registry einträgt: zuerst das eigene, dann das offizielle.
        /// </summary>
        public static string[] GetZusiDataDirs()
        {
            List<string> verzeichnisse = new List<string>();
            using (RegistryKey zusi = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Zusi3"))
            {
                if (zusi == null)
                {
                    return verzeichnisse.ToArray();
                }
                foreach (string name in new string[] { "DatenVerzeichnis", "DatenVerzeichnisOffiziell" })
                {
                    string verzeichnis = zusi.GetValue(name) as string;
                    if (!string.IsNullOrEmpty(verzeichnis))
                    {
                        verzeichnisse.Add(verzeichnis);
                    }
                }
            }
            return verzeichnisse.ToArray();
        }

        /// <summary>
        /// Vollständiger Pfad der Datei im ersten Verzeichnis, das sie enthält, sonst null.
        /// </summary>
        /// <param name="dirs">Zu durchsuchende Verzeichnisse</param>
        /// <param name="relativePath">Relativer Pfad, in Zusi-Schreibweise mit Backslash</param>
        public static string TryFindFirstExistingFile(string[] dirs, string relativePath)
        {
            string relativ = relativePath.Replace('\\', Path.DirectorySeparatorChar);
            foreach (string dir in dirs)
            {
                string pfad = Path.Combine(dir, relativ);
                if (File.Exists(pfad))
                {
                    return pfad;
                }
            }
            return null;
        }
    }
}

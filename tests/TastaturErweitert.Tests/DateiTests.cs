/*
 * Checks that Datei reads both data folders from the registry, the own one first, and that
 * TryFindFirstExistingFile returns the path from the first folder holding the file. It also checks
 * that it returns null when no folder holds the file.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

using ZusiCLIProject.FileLibrary;

namespace ZusiCLIProject.Tests
{
    public class DateiTests
    {
        [Fact]
        public void DatenverzeichnisseAusDerRegistryUndErsteVorhandeneDatei()
        {
            string eigenes = Testdaten.Anlegen();
            string offiziell = Path.Combine(eigenes, "Offiziell");
            // Anlegen has already registered eigenes as DatenVerzeichnis. The official folder lies
            // inside it, so the next Anlegen removes both together.
            Directory.CreateDirectory(Path.Combine(offiziell, "_Setup", "input"));
            using (RegistryKey zusi = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Zusi3"))
            {
                try
                {
                    zusi.SetValue("DatenVerzeichnisOffiziell", offiziell);
                    string[] dirs = Datei.GetZusiDataDirs();
                    Assert.Equal(new string[] { eigenes, offiziell }, dirs);

                    File.WriteAllText(Path.Combine(offiziell, "_Setup", "input", "a.xml"), "");
                    // Only the official folder has a.xml so far, so the search falls through to
                    // the second entry. The backslash path is converted to the platform separator.
                    Assert.Equal(Path.Combine(offiziell, "_Setup", "input", "a.xml"), Datei.TryFindFirstExistingFile(dirs, @"_Setup\input\a.xml"));
                    File.WriteAllText(Path.Combine(eigenes, "_Setup", "input", "a.xml"), "");
                    Assert.Equal(Path.Combine(eigenes, "_Setup", "input", "a.xml"), Datei.TryFindFirstExistingFile(dirs, @"_Setup\input\a.xml"));
                    Assert.Null(Datei.TryFindFirstExistingFile(dirs, @"_Setup\input\fehlt.xml"));

                    // With DatenVerzeichnis gone, only the official value is read, so the list
                    // shrinks to one entry.
                    zusi.DeleteValue("DatenVerzeichnis");
                    Assert.Equal(new string[] { offiziell }, Datei.GetZusiDataDirs());
                }
                finally
                {
                    // Restores the registry as Anlegen leaves it, for later tests. Passing false
                    // stops DeleteValue from throwing if the value is already absent.
                    zusi.DeleteValue("DatenVerzeichnisOffiziell", false);
                    zusi.SetValue("DatenVerzeichnis", eigenes);
                }
            }
        }
    }
}

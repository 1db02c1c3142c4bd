/*
 * Exercises the plug-in the way Zusi does. ZusiStandIn registers the data folder and calls
 * GrundzustandEx. Each Taste call then posts one key message, pumps it and returns the commands
 * that one frame yields. Every test first calls Testdaten.Anlegen for a fresh folder and registry
 * entry. The table file is written before Grundzustand, so it is in place when the plug-in starts.
 * The last test calls FilterByKeyCode directly, without a message loop.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

using ZusiCLIProject.EntryPoints;
using ZusiCLIProject.FileLibrary.Zusi3;
using ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes;

namespace ZusiCLIProject.Tests
{
    public class FahrpultTests
    {
        private static readonly Assembly plugIn = typeof(TastaturErweitert).Assembly;

        /// <summary>
        /// Formats each command with invariant culture, so 0.5 stays 0.5 rather than 0,5 under a
        /// German locale.
        /// </summary>
        private static string[] Text(GeraeteEingabe[] befehle)
        {
            return befehle.Select(b => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}", b.Tastaturzuordnung, b.Aktion, b.Kommando, b.Wert, b.Parameter)).ToArray();
        }

        [Fact]
        public void ZusiListetDasPlugIn()
        {
            Assert.Equal("Erweiterte Tastaturoptionen", TastaturErweitert.BezeichnungEx(IntPtr.Zero, plugIn, 0));
            Assert.Equal("J. Beispiel", TastaturErweitert.AutorEx(IntPtr.Zero, plugIn, 0));
            Assert.Equal(plugIn.GetName().Version.ToString(), TastaturErweitert.dllVersionEx(IntPtr.Zero, plugIn, 0));
        }

        [Fact]
        public void GespeicherteTabelleMachtAusTastenBefehleFuerZusi()
        {
            Testdaten.Anlegen();
            File.WriteAllText(Testdaten.Tastaturdatei, "<Zusi><TastaturAlsFahrpult>"
                + "<Eingabe BindingType=\"Both\" KeyCode=\"NumPad8\" Tastaturzuordnung=\"Fahrschalter\" Aktion=\"Auf_Down\" Kommando=\"FahrschalterAuf_Down\" Wert=\"3\" Parameter=\"0.5\" />"
                + "<Eingabe BindingType=\"DownFirst\" KeyCode=\"NumPad8\" Tastaturzuordnung=\"Sifa\" Aktion=\"Down\" Kommando=\"Sifa_Down\" />"
                + "</TastaturAlsFahrpult></Zusi>");

            ZusiStandIn.ZusiStandIn.Grundzustand();

            // First press of NumPad8: both the Both row and the DownFirst row fire. Sifa has no
            // Wert or Parameter in the file, so both print as 0.
            Assert.Equal(new string[] { "Fahrschalter Auf_Down FahrschalterAuf_Down 3 0.5", "Sifa Down Sifa_Down 0 0" }, Text(ZusiStandIn.ZusiStandIn.Taste(Keys.NumPad8, true)));
            // A held key sends another down message. The DownFirst row no longer fires; the Both
            // row still does.
            Assert.Equal(new string[] { "Fahrschalter Auf_Down FahrschalterAuf_Down 3 0.5" }, Text(ZusiStandIn.ZusiStandIn.Taste(Keys.NumPad8, true)));
            // On release, the Both row fires with Auf_Down turned into Auf_Up, keeping Wert 3 and
            // Parameter 0.5.
            Assert.Equal(new string[] { "Fahrschalter Auf_Up FahrschalterAuf_Up 3 0.5" }, Text(ZusiStandIn.ZusiStandIn.Taste(Keys.NumPad8, false)));
            // A key with no row yields an empty command array.
            Assert.Empty(ZusiStandIn.ZusiStandIn.Taste(Keys.NumPad2, true));
        }

        [Fact]
        public void FehlerhafteTabelleLaesstDieVorgabenGeltenUndWirdProtokolliert()
        {
            Testdaten.Anlegen();
            // Truncated XML, so loading the table fails.
            File.WriteAllText(Testdaten.Tastaturdatei, "<Zusi><TastaturAlsFahr");
            // The debug log is created empty under Temp in the data folder, and the test later
            // expects Grundzustand() to appear in it.
            string debugLog = Path.Combine(Directory.CreateDirectory(Path.Combine(Testdaten.Verzeichnis, "Temp")).FullName, "TastaturErweitert_debug.log");
            File.WriteAllText(debugLog, "");

            ZusiStandIn.ZusiStandIn.Grundzustand();

            // With the broken file, the default rows apply. The first NumPad8 press gives nothing,
            // a repeat gives Fahrschalter Auf_Down, and release gives nothing.
            Assert.Empty(ZusiStandIn.ZusiStandIn.Taste(Keys.NumPad8, true));
            Assert.Equal(new string[] { "Fahrschalter Auf_Down FahrschalterAuf_Down 0 0" }, Text(ZusiStandIn.ZusiStandIn.Taste(Keys.NumPad8, true)));
            Assert.Empty(ZusiStandIn.ZusiStandIn.Taste(Keys.NumPad8, false));
            // The load failure is written to the error log in the same Temp folder.
            Assert.Contains("Fehler beim Laden der Konfiguration", File.ReadAllText(Path.Combine(Testdaten.Verzeichnis, "Temp", "TastaturErweitert_error.log")));
            Assert.Contains("Grundzustand()", File.ReadAllText(debugLog));

            // Ohne Datenverzeichnis gibt es kein Protokoll, und ein Fehler im Frame bleibt im Plug-in
            FieldInfo tempPfad = typeof(FahrpultEntryPoints).GetField("m_ZusiTempPfad", BindingFlags.NonPublic | BindingFlags.Static);
            // Removing the registry key and clearing the cached temp path leaves the plug-in with
            // no data folder to log into.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Zusi3");
            tempPfad.SetValue(null, null);
            try
            {
                // A null buffer with a count of 1; the test passes only if this call returns
                // without throwing.
                TastaturErweitert.BerechnenEx(IntPtr.Zero, plugIn, 0, IntPtr.Zero, 1, IntPtr.Zero);
            }
            finally
            {
                // Clears the cached path again and re-creates the folder and registry key, so
                // later tests start from the usual state.
                tempPfad.SetValue(null, null);
                Testdaten.Anlegen();
            }
        }

        /// <summary>
        /// Builds one Sander row with only the binding type, key, action and command set.
        /// </summary>
        private static GeraeteEingabeAssignedToKeyCode Zeile(KeyCodeBindingType art, Keys taste, TastaturAktion aktion, Tastaturkommando kommando)
        {
            return new GeraeteEingabeAssignedToKeyCode() { BindingType = art, KeyCode = taste, Tastaturzuordnung = Tastaturzuordnung.Sander, Aktion = aktion, Kommando = kommando };
        }

        [Fact]
        public void BindungsartenNachDruckWiederholungUndLoslassen()
        {
            GeraeteEingabeAssignedToKeyCode[] tabelle = new GeraeteEingabeAssignedToKeyCode[]
            {
                Zeile(KeyCodeBindingType.None, Keys.A, TastaturAktion.Down, Tastaturkommando.Mg_Down),
                Zeile(KeyCodeBindingType.Down, Keys.A, TastaturAktion.Down, Tastaturkommando.Sand_Down),
                Zeile(KeyCodeBindingType.Up, Keys.A, TastaturAktion.Up, Tastaturkommando.Sand_Up),
                Zeile(KeyCodeBindingType.DownFirst, Keys.A, TastaturAktion.Down, Tastaturkommando.Sifa_Down),
                Zeile(KeyCodeBindingType.DownExeptFirst, Keys.A, TastaturAktion.Down, Tastaturkommando.Licht_Down),
                Zeile(KeyCodeBindingType.Both, Keys.A, TastaturAktion.Ab_Down, Tastaturkommando.FahrschalterAb_Down),
                Zeile(KeyCodeBindingType.Down, Keys.B, TastaturAktion.Down, Tastaturkommando.Glocke_Down),
            };

            // gedrueckt means a down rather than an up message, and vorher means the key was
            // already down. The filter is always for key A, so the B row must never appear.
            Func<bool, bool, string[]> befehle = (gedrueckt, vorher) => GeraeteEingabeAssignedToKeyCode.FilterByKeyCode(tabelle, gedrueckt, Keys.A, vorher).Select(b => b.Aktion + " " + b.Kommando).ToArray();

            // First press: the Down, DownFirst and Both rows fire. The None, Up and DownExeptFirst
            // rows do not.
            Assert.Equal(new string[] { "Down Sand_Down", "Down Sifa_Down", "Ab_Down FahrschalterAb_Down" }, befehle(true, false));
            // On a repeat, DownExeptFirst takes the place of DownFirst.
            Assert.Equal(new string[] { "Down Sand_Down", "Down Licht_Down", "Ab_Down FahrschalterAb_Down" }, befehle(true, true));
            // Release: the Up row fires, plus the Both row, whose Ab_Down and FahrschalterAb_Down
            // come out as Ab_Up and FahrschalterAb_Up.
            Assert.Equal(new string[] { "Up Sand_Up", "Ab_Up FahrschalterAb_Up" }, befehle(false, true));
        }
    }
}

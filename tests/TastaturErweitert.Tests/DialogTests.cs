/*
 * Drives the plug-in's TastaturAsFahrpultConfig dialog through its private controls, reached by
 * reflection, to check that OK saves and applies the table and that Cancel changes nothing. The
 * first test shows the form non-modally and clicks directly. The second opens it modally through
 * ConfigEx. A WinForms timer does the clicks there, because it ticks on the UI thread while the
 * modal loop runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

using ZusiCLIProject.EntryPoints;
using ZusiCLIProject.FileLibrary.Zusi3;
using ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes;

namespace ZusiCLIProject.Tests
{
    // Braucht eine Anzeige (xvfb-run)
    public class DialogTests
    {
        /// <summary>
        /// Reads a private instance field by name. A misspelt name makes GetField return null, and
        /// the call then throws.
        /// </summary>
        private static T Feld<T>(TastaturAsFahrpultConfig dlg, string name)
        {
            return (T)typeof(TastaturAsFahrpultConfig).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
        }

        private static string[] Zeilen(GeraeteEingabeAssignedToKeyCode[] tabelle)
        {
            // Flattens each row into one space-separated string, so whole tables can be compared
            // with Assert.Equal and differences show as readable text.
            return tabelle.Select(z => string.Join(" ", z.BindingType, z.KeyCode, z.Tastaturzuordnung, z.Aktion, z.Kommando, z.Wert, z.Parameter)).ToArray();
        }

        [Fact]
        public void OkSpeichertTabelleMitVorschlagUndSetztSieInKraft()
        {
            Testdaten.Anlegen();
            FahrpultEntryPoints.LoadKeyTranslation();
            using (TastaturAsFahrpultConfig dlg = new TastaturAsFahrpultConfig())
            {
                dlg.Show();
                Feld<ToolStripMenuItem>(dlg, "menuPfeife").PerformClick();
                // The grid shows one row more than the table holds: 12 entries plus the
                // DataGridView's new-row line.
                Assert.Equal(12 + 1, Feld<DataGridView>(dlg, "dataGridView1").Rows.Count);
                Feld<Button>(dlg, "btnOk").PerformClick();
            }

            XmlDocument datei = new XmlDocument();
            datei.Load(Testdaten.Tastaturdatei);
            Assert.Equal("TastaturAlsFahrpult", datei.SelectSingleNode("/Zusi/Info/@DateiTyp").Value);
            string[] inKraft = Zeilen(FahrpultEntryPoints.KeyTranslation);
            Assert.Equal(12, inKraft.Length);
            // The last of the 12 entries is the Pfeife row for releasing Tab.
            Assert.Equal("Up Tab Pfeife Up Pfeife_Up 0 0", inKraft[11]);
            // Loading again from the file must give the same table, so what OK put into force
            // matches what it saved.
            FahrpultEntryPoints.LoadKeyTranslation();
            Assert.Equal(inKraft, Zeilen(FahrpultEntryPoints.KeyTranslation));
        }

        [Fact]
        public void ConfigZeigtTabelleZumBearbeitenUndAbbrechenAendertNichts()
        {
            Testdaten.Anlegen();
            string titel = null;
            int zeilen = -1, nachLeeren = -1, vorschlag = -1;
            GeraeteEingabeAssignedToKeyCode bearbeitet = null;
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += (_, e) =>
            {
                TastaturAsFahrpultConfig dlg = Application.OpenForms.OfType<TastaturAsFahrpultConfig>().FirstOrDefault();
                // The timer can tick before the modal dialog is visible, so it keeps polling every
                // 100 ms until it is.
                if (dlg == null || !dlg.Visible)
                {
                    return;
                }
                timer.Stop();
                titel = dlg.Text;
                zeilen = dlg.Eingabe.Length;
                DataGridView grid = Feld<DataGridView>(dlg, "dataGridView1");
                // The test expects an edit made through the editing control and ended with EndEdit
                // to reach dlg.Eingabe[1].
                grid.CurrentCell = grid.Rows[1].Cells["wertDataGridViewTextBoxColumn"];
                grid.EditingControl.Text = "7";
                grid.EndEdit();
                bearbeitet = dlg.Eingabe[1];
                Feld<Button>(dlg, "btnClearTable").PerformClick();
                nachLeeren = dlg.Eingabe.Length;
                Feld<ToolStripMenuItem>(dlg, "menuPfeife").PerformClick();
                // The suggestion has 2 entries, and the grid adds its new-row line: 3 rows.
                vorschlag = grid.Rows.Count;
                // Cancel ends the modal loop, so ConfigEx returns and the assertions below run.
                Feld<Button>(dlg, "btnCancel").PerformClick();
            };
            timer.Start();
            TastaturErweitert.ConfigEx(IntPtr.Zero, typeof(TastaturErweitert).Assembly, 0, IntPtr.Zero);
            timer.Dispose();

            Assert.Equal("Einstellungen für Tastatur als Fahrpult", titel);
            Assert.Equal(10, zeilen);
            Assert.Equal(7, bearbeitet.Wert);
            Assert.Equal(Keys.NumPad1, bearbeitet.KeyCode);
            Assert.Equal(0, nachLeeren);
            Assert.Equal(2 + 1, vorschlag);
            // After Cancel, the table in force equals the CreateErgaenzung default and no file was
            // written, despite the edit, the cleared table and the suggestion.
            Assert.Equal(Zeilen(GeraeteEingabeAssignedToKeyCode.CreateErgaenzung().ToArray()), Zeilen(FahrpultEntryPoints.KeyTranslation));
            Assert.False(File.Exists(Testdaten.Tastaturdatei));
        }
    }
}

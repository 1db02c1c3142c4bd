/*
 * Edits, loads and saves a table of keyboard bindings, each a row linking a key code and press
 * type to a Tastaturzuordnung, Aktion and Kommando with optional Wert and Parameter. A
 * BindingSource holds the rows and is the grid's data source, so every path (constructor,
 * suggestion menus, load, clear and the Eingabe setter) changes the table only through it. The
 * Eingabe property turns the rows into an array and back. OK writes that array to
 * current.tastaturfahrpult.xml under _Setup/input in the first data directory, then hands it to
 * FahrpultEntryPoints.KeyTranslation. The constructor fills the table from that same
 * KeyTranslation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ZusiCLIProject.FileLibrary.Zusi3
{
    public class TastaturAsFahrpultConfig : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAddSuggest;
        private System.Windows.Forms.Button btnClearTable;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ContextMenuStrip ctxAddSuggest;
        private System.Windows.Forms.ToolStripMenuItem menuDauerfeuer;
        private System.Windows.Forms.ToolStripMenuItem menuPfeife;
        /// <summary>
        /// Holds the grid's rows; its DataSource is the element type, so the list starts empty but
        /// typed, and every add, clear and copy in this form goes through it.
        /// </summary>
        private System.Windows.Forms.BindingSource geraeteEingabeAssignedToKeyCodeBindingSource;
        private System.Windows.Forms.DataGridViewComboBoxColumn bindingTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn keyCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn tastaturzuordnungDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn aktionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn kommandoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wertDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn parameterDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripMenuItem menuFahrschalter;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnLoad;

        public TastaturAsFahrpultConfig()
        {
            InitializeComponent();

            // Each combo box column is filled with every value of its enum, so a cell bound to an
            // enum property offers exactly the defined values; the Keys column therefore also
            // lists modifier and combined values.
            foreach (ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.KeyCodeBindingType t in Enum.GetValues(typeof(ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.KeyCodeBindingType)))
            {
                this.bindingTypeDataGridViewTextBoxColumn.Items.Add(t);
            }


            foreach (System.Windows.Forms.Keys t in Enum.GetValues(typeof(System.Windows.Forms.Keys)))
            {
                this.keyCodeDataGridViewTextBoxColumn.Items.Add(t);
            }


            foreach (ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.Tastaturzuordnung t in Enum.GetValues(typeof(ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.Tastaturzuordnung)))
            {
                this.tastaturzuordnungDataGridViewTextBoxColumn.Items.Add(t);
            }

            foreach (ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.TastaturAktion t in Enum.GetValues(typeof(ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.TastaturAktion)))
            {
                this.aktionDataGridViewTextBoxColumn.Items.Add(t);
            }


            foreach (ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.Tastaturkommando t in Enum.GetValues(typeof(ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.Tastaturkommando)))
            {
                this.kommandoDataGridViewTextBoxColumn.Items.Add(t);
            }

            // Rows the user starts in the grid's new-row line are created here as fresh binding
            // objects.
            this.geraeteEingabeAssignedToKeyCodeBindingSource.AddingNew += (_, e) => e.NewObject = new FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode();
            // Mono's Windows Forms do not select the cell's value in the drop-down of an enum column by themselves
            this.dataGridView1.EditingControlShowing += (_, e) =>
            {
                ComboBox auswahl = e.Control as ComboBox;
                if (auswahl != null)
                {
                    // CurrentCell.Value holds the enum value itself, which matches an item added
                    // in the constructor.
                    auswahl.SelectedItem = this.dataGridView1.CurrentCell.Value;
                }
            };

            // Runs after all columns are filled, so the loaded rows find their values among the
            // combo items.
            Eingabe = FahrpultEntryPoints.KeyTranslation;
        }


        

        /// <summary>
        /// The form is closed before writing; the directory is created if missing, the file is
        /// overwritten each time, and only then does the global translation table get the new rows.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
            
            string path = Path.Combine(Datei.GetZusiDataDirs()[0], Path.Combine("_Setup", "input"));
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            this.Save(Path.Combine(path, "current.tastaturfahrpult.xml"));
            FahrpultEntryPoints.KeyTranslation = this.Eingabe;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAddSuggest_Click(object sender, EventArgs e)
        {
            ctxAddSuggest.Show(Control.MousePosition);
        }

        private void btnClearTable_Click(object sender, EventArgs e)
        {
            geraeteEingabeAssignedToKeyCodeBindingSource.Clear();
        }

        /// <summary>
        /// Appends whatever CreateErgaenzung returns after the existing rows; nothing already
        /// present is removed or merged.
        /// </summary>
        private void menuDauerfeuer_Click(object sender, EventArgs e)
        {
            // The grid's blank new row is switched off while rows are added to the binding source
            // and switched back on afterwards, the same pattern used by every bulk add in this
            // form.
            dataGridView1.AllowUserToAddRows = false;
            foreach (FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode v in FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode.CreateErgaenzung())
            {
                geraeteEingabeAssignedToKeyCodeBindingSource.Add(v);
            }
            dataGridView1.AllowUserToAddRows = true;
        }

        /// <summary>
        /// Adds a pair for the Tab key: pressing it sends Pfeife_Down and releasing it sends
        /// Pfeife_Up.
        /// </summary>
        private void menuPfeife_Click(object sender, EventArgs e)
        {
            dataGridView1.AllowUserToAddRows = false;
            geraeteEingabeAssignedToKeyCodeBindingSource.Add(new FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode()
            {
                BindingType = FahrpultDataTypes.KeyCodeBindingType.Down,
                KeyCode = System.Windows.Forms.Keys.Tab,
                Tastaturzuordnung = FahrpultDataTypes.Tastaturzuordnung.Pfeife,
                Aktion = FahrpultDataTypes.TastaturAktion.Down,
                Kommando = FahrpultDataTypes.Tastaturkommando.Pfeife_Down
            });
            geraeteEingabeAssignedToKeyCodeBindingSource.Add(new FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode()
            {
                BindingType = FahrpultDataTypes.KeyCodeBindingType.Up,
                KeyCode = System.Windows.Forms.Keys.Tab,
                Tastaturzuordnung = FahrpultDataTypes.Tastaturzuordnung.Pfeife,
                Aktion = FahrpultDataTypes.TastaturAktion.Up,
                Kommando = FahrpultDataTypes.Tastaturkommando.Pfeife_Up
            });
            dataGridView1.AllowUserToAddRows = true;
        }

        /// <summary>
        /// Adds two press/release pairs: NumPad8 drives FahrschalterAuf and NumPad2 drives
        /// FahrschalterAb, each with a Down entry on press and an Up entry on release.
        /// </summary>
        private void menuFahrschalter_Click(object sender, EventArgs e)
        {
            dataGridView1.AllowUserToAddRows = false;
            geraeteEingabeAssignedToKeyCodeBindingSource.Add(new FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode()
            {
                BindingType = FahrpultDataTypes.KeyCodeBindingType.Down,
                KeyCode = System.Windows.Forms.Keys.NumPad8,
                Tastaturzuordnung = FahrpultDataTypes.Tastaturzuordnung.Fahrschalter,
                Aktion = FahrpultDataTypes.TastaturAktion.Auf_Down,
                Kommando = FahrpultDataTypes.Tastaturkommando.FahrschalterAuf_Down
            });
            geraeteEingabeAssignedToKeyCodeBindingSource.Add(new FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode()
            {
                BindingType = FahrpultDataTypes.KeyCodeBindingType.Up,
                KeyCode = System.Windows.Forms.Keys.NumPad8,
                Tastaturzuordnung = FahrpultDataTypes.Tastaturzuordnung.Fahrschalter,
                Aktion = FahrpultDataTypes.TastaturAktion.Auf_Up,
                Kommando = FahrpultDataTypes.Tastaturkommando.FahrschalterAuf_Up
            });
            geraeteEingabeAssignedToKeyCodeBindingSource.Add(new FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode()
            {
                BindingType = FahrpultDataTypes.KeyCodeBindingType.Down,
                KeyCode = System.Windows.Forms.Keys.NumPad2,
                Tastaturzuordnung = FahrpultDataTypes.Tastaturzuordnung.Fahrschalter,
                Aktion = FahrpultDataTypes.TastaturAktion.Ab_Down,
                Kommando = FahrpultDataTypes.Tastaturkommando.FahrschalterAb_Down
            });
            geraeteEingabeAssignedToKeyCodeBindingSource.Add(new FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode()
            {
                BindingType = FahrpultDataTypes.KeyCodeBindingType.Up,
                KeyCode = System.Windows.Forms.Keys.NumPad2,
                Tastaturzuordnung = FahrpultDataTypes.Tastaturzuordnung.Fahrschalter,
                Aktion = FahrpultDataTypes.TastaturAktion.Ab_Up,
                Kommando = FahrpultDataTypes.Tastaturkommando.FahrschalterAb_Up
            });
            dataGridView1.AllowUserToAddRows = true;
        }

        /// <summary>
        /// Wraps the current rows in the file's root object together with a file header, then
        /// writes them as XML; the caller handles any I/O exception.
        /// </summary>
        private void Save(string pfad)
        {
            ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCodeWrapZusi ergebnis = new ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCodeWrapZusi();

            ergebnis.TastaturAlsFahrpult = new ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCodeWrapTastaturAlsFahrpult();
            ergebnis.TastaturAlsFahrpult.Eingabe = this.Eingabe;

            // The header names the file type and records the value from
            // FahrpultEntryPoints.dllVersion() next to a fixed version string.
            ergebnis.Info = new Zusi.ZusiFileInformation("TastaturAlsFahrpult", FahrpultEntryPoints.dllVersion(), "3.5.1.0");
            // A single author entry with ID -1 marks the file as a stored configuration rather
            // than work by a listed author.
            ergebnis.Info.Autoren = new Zusi.ZusiFileInformation.AutorEintrag[] { new Zusi.ZusiFileInformation.AutorEintrag() { AutorID = -1, AutorBeschreibung = "Gespeicherte Konfiguration" } };

            XmlTextWriter s = new XmlTextWriter(pfad, System.Text.Encoding.UTF8);

            // Indented with an indentation of 0 puts each element on its own line without leading
            // spaces.
            s.Formatting = System.Xml.Formatting.Indented;
            s.Indentation = 0;

            ergebnis.Serialize(s);
            s.Flush();
            s.Close();
        }

        /// <summary>
        /// The getter copies the binding source into an array of exactly Count elements, so the
        /// grid's uncommitted new row is not included, and passes it through EntyCopy; the setter
        /// routes the input through EntyCopy before it replaces all rows.
        /// </summary>
        public ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode[] Eingabe
        {
            get
            {
                ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode[] zusi_eingabe = new ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode[this.geraeteEingabeAssignedToKeyCodeBindingSource.Count];

                this.geraeteEingabeAssignedToKeyCodeBindingSource.CopyTo(zusi_eingabe, 0);

                return ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode.EntyCopy(zusi_eingabe);
            }
            set
            {
                // The List constructor throws ArgumentNullException for a null value, so the
                // setter needs a non-null sequence; an empty one just leaves the table empty.
                ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode[] v = ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode.EntyCopy(new List<ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode>(value).ToArray());

                this.dataGridView1.AllowUserToAddRows = false;
                this.geraeteEingabeAssignedToKeyCodeBindingSource.Clear();

                foreach (ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode i in v)
                {
                    this.geraeteEingabeAssignedToKeyCodeBindingSource.Add(i);
                }
                this.dataGridView1.AllowUserToAddRows = true;
            }
        }

        /// <summary>
        /// The dialog starts in the first data directory, or in its _Setup/input subfolder when
        /// that exists; a failed write is reported in a message box with the full exception text
        /// and the table stays as it was.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string[] baseDirs = Datei.GetZusiDataDirs();
            SaveFileDialog d = new SaveFileDialog();
            d.InitialDirectory = baseDirs[0];
            if (Directory.Exists(Path.Combine(baseDirs[0], Path.Combine("_Setup", "input"))))
            {
                d.InitialDirectory=Path.Combine(baseDirs[0], Path.Combine("_Setup", "input"));
            }
            d.Filter = "Tastatur als Fahrpult (*.tastaturfahrpult.xml)|*.tastaturfahrpult.xml|Alle Dateien|*.*";

            if (d.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    this.Save(d.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Fehler beim Speichern:\r\n"+ ex.ToString(), "Datei speichern", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// More than one file may be selected; their rows are appended in the order the dialog
        /// returns the names.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            string[] baseDirs = Datei.GetZusiDataDirs();
            ZusiCLIProject.FileLibrary.CommonGUI.OpenFileDialogDualFolder d = new ZusiCLIProject.FileLibrary.CommonGUI.OpenFileDialogDualFolder();
            d.BasepathsForAutomaticLinkCreation = baseDirs;
            d.Filter = "Tastatur als Fahrpult (*.tastaturfahrpult.xml)|*.tastaturfahrpult.xml|Alle Dateien|*.*";
            d.Multiselect = true;
            // The start folder is the _Setup/input of the first data directory that has one; if
            // none has it, InitialFolder is left unset.
            foreach (string curPath in baseDirs)
            {
                if (Directory.Exists(Path.Combine(curPath, Path.Combine("_Setup", "input"))))
                {
                    d.InitialFolder = Path.Combine(curPath, Path.Combine("_Setup", "input"));
                    break;
                }
            }

            if (d.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Yes clears the table before loading, No appends to the existing rows, and
                    // Cancel or closing the box aborts before any file is read.
                    if (geraeteEingabeAssignedToKeyCodeBindingSource.Count > 0)
                    {
                        DialogResult result = MessageBox.Show("Bisherige Einträge löschen?", "Datei laden", MessageBoxButtons.YesNoCancel);
                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            geraeteEingabeAssignedToKeyCodeBindingSource.Clear();
                        }
                        else if (result != System.Windows.Forms.DialogResult.No)
                        {
                            return;
                        }
                    }
                    dataGridView1.AllowUserToAddRows = false;
                    foreach (string path in d.FileNames)
                    {
                        using (FileStream stream = File.OpenRead(path))
                        {
                            ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCodeWrapZusi zusi = ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCodeWrapZusi.Deserialize(stream);

                            // A file without the TastaturAlsFahrpult element or without entries is
                            // treated as holding no rows instead of causing a null dereference.
                            if (zusi.TastaturAlsFahrpult == null)
                            {
                                zusi.TastaturAlsFahrpult = new ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCodeWrapTastaturAlsFahrpult();
                            }
                            if (zusi.TastaturAlsFahrpult.Eingabe == null)
                            {
                                zusi.TastaturAlsFahrpult.Eingabe = new ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode[0];
                            }
                            foreach (ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode i in zusi.TastaturAlsFahrpult.Eingabe)
                            {
                                geraeteEingabeAssignedToKeyCodeBindingSource.Add(i);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rows from files read before the failing one stay in the table; the new-row
                    // line is restored below in both the success and the error case.
                    MessageBox.Show("Fehler beim Laden:\r\n" + ex.ToString(), "Datei laden", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                dataGridView1.AllowUserToAddRows = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are not generated automatically: each column's DataPropertyName ties it to one
        /// property of the row type. EditOnEnter opens the editor as soon as a cell is entered,
        /// which raises the EditingControlShowing handler set up in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAddSuggest = new System.Windows.Forms.Button();
            this.btnClearTable = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ctxAddSuggest = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDauerfeuer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPfeife = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFahrschalter = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.keyCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tastaturzuordnungDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.aktionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.kommandoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.wertDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.parameterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.geraeteEingabeAssignedToKeyCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.ctxAddSuggest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.geraeteEingabeAssignedToKeyCodeBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.bindingTypeDataGridViewTextBoxColumn,
            this.keyCodeDataGridViewTextBoxColumn,
            this.tastaturzuordnungDataGridViewTextBoxColumn,
            this.aktionDataGridViewTextBoxColumn,
            this.kommandoDataGridViewTextBoxColumn,
            this.wertDataGridViewTextBoxColumn,
            this.parameterDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.geraeteEingabeAssignedToKeyCodeBindingSource;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(12, 54);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(776, 355);
            this.dataGridView1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(561, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Mit dieser DLL können erweiterte Eingaben der Tastatur abgefragt werden (z.B. mehrfach-Aktion bei gedrückt halten).";
            // 
            // btnAddSuggest
            // 
            this.btnAddSuggest.Location = new System.Drawing.Point(12, 25);
            this.btnAddSuggest.Name = "btnAddSuggest";
            this.btnAddSuggest.Size = new System.Drawing.Size(156, 23);
            this.btnAddSuggest.TabIndex = 2;
            this.btnAddSuggest.Text = "Vorschläge Hinzufügen...";
            this.btnAddSuggest.UseVisualStyleBackColor = true;
            this.btnAddSuggest.Click += new System.EventHandler(this.btnAddSuggest_Click);
            // 
            // btnClearTable
            // 
            this.btnClearTable.Location = new System.Drawing.Point(174, 25);
            this.btnClearTable.Name = "btnClearTable";
            this.btnClearTable.Size = new System.Drawing.Size(139, 23);
            this.btnClearTable.TabIndex = 3;
            this.btnClearTable.Text = "Tabelle leeren";
            this.btnClearTable.UseVisualStyleBackColor = true;
            this.btnClearTable.Click += new System.EventHandler(this.btnClearTable_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(632, 415);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(713, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ctxAddSuggest
            // 
            this.ctxAddSuggest.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDauerfeuer,
            this.menuPfeife,
            this.menuFahrschalter});
            this.ctxAddSuggest.Name = "contextMenuStrip1";
            this.ctxAddSuggest.Size = new System.Drawing.Size(358, 70);
            // 
            // menuDauerfeuer
            // 
            this.menuDauerfeuer.Name = "menuDauerfeuer";
            this.menuDauerfeuer.Size = new System.Drawing.Size(357, 22);
            this.menuDauerfeuer.Text = "Dauerfeuer ergänzen: Fahrschalter, AFB, Bremse, Sicht";
            this.menuDauerfeuer.Click += new System.EventHandler(this.menuDauerfeuer_Click);
            // 
            // menuPfeife
            // 
            this.menuPfeife.Name = "menuPfeife";
            this.menuPfeife.Size = new System.Drawing.Size(357, 22);
            this.menuPfeife.Text = "Beispielkonfig Pfeife";
            this.menuPfeife.Click += new System.EventHandler(this.menuPfeife_Click);
            // 
            // menuFahrschalter
            // 
            this.menuFahrschalter.Name = "menuFahrschalter";
            this.menuFahrschalter.Size = new System.Drawing.Size(357, 22);
            this.menuFahrschalter.Text = "Beispielkonfig Fahrschalter";
            this.menuFahrschalter.Click += new System.EventHandler(this.menuFahrschalter_Click);
            // 
            // bindingTypeDataGridViewTextBoxColumn
            // 
            this.bindingTypeDataGridViewTextBoxColumn.DataPropertyName = "BindingType";
            this.bindingTypeDataGridViewTextBoxColumn.HeaderText = "Art";
            this.bindingTypeDataGridViewTextBoxColumn.Name = "bindingTypeDataGridViewTextBoxColumn";
            this.bindingTypeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.bindingTypeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // keyCodeDataGridViewTextBoxColumn
            // 
            this.keyCodeDataGridViewTextBoxColumn.DataPropertyName = "KeyCode";
            this.keyCodeDataGridViewTextBoxColumn.HeaderText = "KeyCode";
            this.keyCodeDataGridViewTextBoxColumn.Name = "keyCodeDataGridViewTextBoxColumn";
            this.keyCodeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.keyCodeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tastaturzuordnungDataGridViewTextBoxColumn
            // 
            this.tastaturzuordnungDataGridViewTextBoxColumn.DataPropertyName = "Tastaturzuordnung";
            this.tastaturzuordnungDataGridViewTextBoxColumn.HeaderText = "Tastaturzuordnung";
            this.tastaturzuordnungDataGridViewTextBoxColumn.Name = "tastaturzuordnungDataGridViewTextBoxColumn";
            this.tastaturzuordnungDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.tastaturzuordnungDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // aktionDataGridViewTextBoxColumn
            // 
            this.aktionDataGridViewTextBoxColumn.DataPropertyName = "Aktion";
            this.aktionDataGridViewTextBoxColumn.HeaderText = "Aktion";
            this.aktionDataGridViewTextBoxColumn.Name = "aktionDataGridViewTextBoxColumn";
            this.aktionDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.aktionDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // kommandoDataGridViewTextBoxColumn
            // 
            this.kommandoDataGridViewTextBoxColumn.DataPropertyName = "Kommando";
            this.kommandoDataGridViewTextBoxColumn.HeaderText = "Kommando";
            this.kommandoDataGridViewTextBoxColumn.Name = "kommandoDataGridViewTextBoxColumn";
            this.kommandoDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.kommandoDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // wertDataGridViewTextBoxColumn
            // 
            this.wertDataGridViewTextBoxColumn.DataPropertyName = "Wert";
            this.wertDataGridViewTextBoxColumn.HeaderText = "Wert";
            this.wertDataGridViewTextBoxColumn.Name = "wertDataGridViewTextBoxColumn";
            this.wertDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // parameterDataGridViewTextBoxColumn
            // 
            this.parameterDataGridViewTextBoxColumn.DataPropertyName = "Parameter";
            this.parameterDataGridViewTextBoxColumn.HeaderText = "Parameter";
            this.parameterDataGridViewTextBoxColumn.Name = "parameterDataGridViewTextBoxColumn";
            this.parameterDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // geraeteEingabeAssignedToKeyCodeBindingSource
            // 
            this.geraeteEingabeAssignedToKeyCodeBindingSource.DataSource = typeof(ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes.GeraeteEingabeAssignedToKeyCode);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(12, 415);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Speichern...";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoad.Location = new System.Drawing.Point(93, 415);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 23);
            this.btnLoad.TabIndex = 7;
            this.btnLoad.Text = "Laden...";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // TastaturAsFahrpultConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClearTable);
            this.Controls.Add(this.btnAddSuggest);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Name = "TastaturAsFahrpultConfig";
            this.Text = "Einstellungen für Tastatur als Fahrpult";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ctxAddSuggest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.geraeteEingabeAssignedToKeyCodeBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

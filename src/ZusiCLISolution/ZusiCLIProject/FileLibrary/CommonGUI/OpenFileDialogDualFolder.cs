/*
 * Wraps a WinForms OpenFileDialog, passing filter, multiselect, start folder and chosen files
 * straight through. Each time it opens, it offers the configured base paths as shortcuts in the
 * dialog's side panel. Set the properties before calling ShowDialog, and read FileNames after it
 * returns.
 */
using System;
using System.Windows.Forms;

namespace ZusiCLIProject.FileLibrary.CommonGUI
{
    /// <summary>
    /// Datei-Öffnen-Dialog über die beiden Datenverzeichnisse von Zusi
    /// </summary>
    public class OpenFileDialogDualFolder
    {
        /// <summary>
        /// One dialog instance serves every call, so settings and the last selection carry over
        /// between ShowDialog calls.
        /// </summary>
        private readonly OpenFileDialog dialog = new OpenFileDialog();

        /// <summary>
        /// Verzeichnisse, die im Dialog als Sprungziel angeboten werden
        /// </summary>
        public string[] BasepathsForAutomaticLinkCreation { get; set; } = new string[0];

        public string Filter
        {
            get { return dialog.Filter; }
            set { dialog.Filter = value; }
        }

        public bool Multiselect
        {
            get { return dialog.Multiselect; }
            set { dialog.Multiselect = value; }
        }

        public string InitialFolder
        {
            get { return dialog.InitialDirectory; }
            set { dialog.InitialDirectory = value; }
        }

        public string[] FileNames
        {
            get { return dialog.FileNames; }
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            // Clearing first keeps repeated calls from stacking the same places again or keeping
            // paths removed from the list.
            dialog.CustomPlaces.Clear();
            foreach (string basepath in BasepathsForAutomaticLinkCreation)
            {
                dialog.CustomPlaces.Add(basepath);
            }
            return dialog.ShowDialog(owner);
        }
    }
}

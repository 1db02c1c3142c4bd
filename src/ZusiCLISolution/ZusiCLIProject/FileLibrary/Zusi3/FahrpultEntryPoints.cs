using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes;

namespace ZusiCLIProject.FileLibrary.Zusi3
{
    public static partial class FahrpultEntryPoints
    {
        [DllImport("user32.dll", EntryPoint = "SetWindowsHookExA")]
        public static extern IntPtr SetWindowsHookExA(int idHook, IntPtr lpfn, IntPtr hMod, Int32 dwThreadId);
        [DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx")]
        public static extern Int32 UnhookWindowsHookEx(IntPtr hhk);
        [DllImport("user32.dll", EntryPoint = "CallNextHookEx")]
        public static extern Int32 CallNextHookEx(IntPtr hhk, int nCode, Int32 wParam, IntPtr lParam);
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
        public static extern Int32 GetCurrentThreadId();

        /// <summary>
        /// FIFO queue: the hook appends at the end, and Berechnen takes entries from the front.
        /// </summary>
        private static readonly List<GeraeteEingabe> toBeDelivered = new List<GeraeteEingabe>();

        private static int anfordernOld = 0;


        public static GeraeteEingabeAssignedToKeyCode[] KeyTranslation { get; set; } = new GeraeteEingabeAssignedToKeyCode[0];

        private static String m_ZusiTempPfad = null;

        /// <summary>
        /// Used as a set of currently held keys; the values are always null.
        /// </summary>
        private static Dictionary<Keys, object> ersterTastendruck = new Dictionary<Keys, Object>();

        // Keep track of non-garbage-collected nativly referenced hook instance
        private static IntPtr keybdHookProc = IntPtr.Zero;
        private static IntPtr hhk = IntPtr.Zero;
        public delegate int GetMsgProc(int nCode, int wParam, IntPtr lParam);
        /// <summary>
        /// The static delegate field is what keeps the function pointer in keybdHookProc valid,
        /// because the native hook holds only that pointer and the garbage collector cannot see it.
        /// </summary>
        private static GetMsgProc keepAlive = null;

        public static void Config(IntPtr parent)
        {
            // KeyTranslation is refreshed from the file before the dialog is shown.
            LoadKeyTranslation();
            try
            {
                TastaturAsFahrpultConfig dlg = new TastaturAsFahrpultConfig();
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                LogError("Fehler beim Öffnen des Konfigurationsdialogs: " + ex.Message);
            }
        }
        public static string Autor()
        {
            return "J. Beispiel";
        }

        public static string Bezeichnung()
        {
            return "Erweiterte Tastaturoptionen";
        }

        /// <summary>
        /// Aktuelle Dll-Version.
        /// </summary>
        /// <returns>
        /// Aktuelle Dll-Version.
        /// </returns>
        public static string dllVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Zahl der Befehle an Zusi. Vor jeder Abfrage von Berechnen() wird diese Funktion aufgerufen.
        /// </summary>
        /// <returns>
        /// Zahl der Befehle an Zusi.
        /// </returns>
        public static int Befehlzahl()
        {
            try
            {
                int anzahlZeilen = toBeDelivered.Count;
                // An empty queue returns 0 and leaves anfordernOld unchanged.
                if (anzahlZeilen == 0) { return 0; }
                anfordernOld = anzahlZeilen;
                LogDebug(string.Format("{0} Befehlzahl() -> {1}\r\n", DateTime.Now.ToLongTimeString(), anfordernOld));
                return anfordernOld;
            }
            catch (Exception ex)
            {
                LogError("Error on Befehlzahl " + ex.Message + "\r\n");
                return 0;
            }
        }
        /// <summary>
        /// Diese Funktion wird nach jedem Frame mit den aktuellen Eingabegeräten und der Zahl der von Zusi gewünschten Befehle aufgerufen.
        /// </summary>
        /// <param name="pGeraeteEingabe">
        ///         Infos zu den von Zusi eingelesenen und abgefragten Eingabegeräten
        /// </param>
        /// <param name="AnzEin">
        ///         Anzahl der geschriebenen Eingabegeräte, Wert kann auch größer sein als die Variable AnzEingabeGeraete in der Tasterliste des Fahrpults!
        ///         In diesem Fall sind die Eingabegeräte Nr >= AnzEingabeGeraete schon in den vorherigen Funktionsaufrufen gelesen worden.
        /// </param>
        /// <param name="pZustandAusgabe">
        ///         Die zu schreibende Eingabegeräte
        /// </param>
        public static void Berechnen(IntPtr pGeraeteEingabe, int AnzEin, IntPtr pZustandAusgabe)
        {
            try
            {
                // if no Fahrpult Eingabegeraete Element will be provided or
                // pGeraeteEingabe C++ Pointer pointing to memory on Zusi Side will equal IntPtr.Zero/nullptr/(void*)0
                if (AnzEin == 0 && pGeraeteEingabe == IntPtr.Zero) { return; }
                LogDebug(string.Format("Berechnen( pGeraeteEingabe={2}, AnzEin={0}, pZustandAusgabe={1})", AnzEin, pZustandAusgabe, pGeraeteEingabe));

                // loop count depends on min of Zusi provided number of slots and implmentation provided Eingabegeraete
                int anzahl = Math.Min(AnzEin, toBeDelivered.Count);

                // in preparation: GeraeteEingabe.Serialize marshals GeraeteEingabe values to byte[] array (which effectively "copies" .NET to original C++ Struct in memory)

                GeraeteEingabe[] geraeteEingabes = new GeraeteEingabe[anzahl];
                // for calling the passed pointer pGeraeteEingabe, we have to move all memory (the copy of whole serialized array) to the given location AND
                // remove provided entries refered by Zusi

                for (int index = 0; index < anzahl; index++)
                {
                    // next entry to provide
                    GeraeteEingabe geraeteEingabe = toBeDelivered[0];
                    // remove next entry from buffer
                    toBeDelivered.RemoveAt(0);

                    geraeteEingabes[index] = geraeteEingabe;
                    
                }
                // The entries are already removed from the queue here, so they are not delivered
                // again even if serializing or copying fails.
                byte[] pGeraeteEingabeToAdopt = GeraeteEingabe.Serialize(geraeteEingabes);

                Marshal.Copy(pGeraeteEingabeToAdopt, 0, pGeraeteEingabe, pGeraeteEingabeToAdopt.Length);

                // The reset happens only after a successful copy. If an exception is thrown, the
                // last requested count remains.
                anfordernOld = 0;
            }
            catch (Exception ex)
            {
                LogError("Error on Berechnen " + ex.Message + "\r\n");
            }
        }

        public static void Grundzustand()
        {
            LogDebug(string.Format("{0} Grundzustand()\r\n", DateTime.Now.ToLongTimeString()));
            LoadKeyTranslation();
            InitHook();
            // Queue and held-key state are cleared on every restart. Keys held before it then
            // count as new presses and not as repeats, and no old input is delivered.
            toBeDelivered.Clear();
            ersterTastendruck.Clear();
            
            return;
        }

        public static string ZusiTempPfad
        {
            get
            {
                // The path is resolved once and cached. An empty string marks that no data
                // directory was found, so the lookup is not repeated.
                if (m_ZusiTempPfad == null)
                {
                    String[] zusiDataDirs = Datei.GetZusiDataDirs();
                    if (zusiDataDirs.Length > 0)
                    {
                        m_ZusiTempPfad = Path.Combine(zusiDataDirs[0], "Temp");
                    }
                    else
                    {
                        m_ZusiTempPfad = "";
                    }
                }
                return m_ZusiTempPfad;
            }
        }

        private static void InitHook()
        {
            // Zusi ruft Grundzustand bei jedem Neustart auf: einen noch gesetzten Hook zuerst entfernen
            if (hhk != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hhk);
            }
            // The old hook is removed before this field is overwritten, so the delegate it used
            // stays alive until Windows no longer calls it.
            keepAlive = HookProc;
            keybdHookProc = Marshal.GetFunctionPointerForDelegate(keepAlive);
            // 3: WH_GETMESSAGE, nur für den Thread von Zusi
            hhk = SetWindowsHookExA(3, keybdHookProc, IntPtr.Zero, GetCurrentThreadId());
        }

        private static int HookProc(int nCode, int wParam, IntPtr lParam)
        {
            try
            {
                if (nCode != 0)
                {
                    // Only nCode 0 carries a message to inspect; any other code is passed on
                    // unprocessed.
                    return CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
                }
                
                // Only the first two slots are copied at first, which is enough to check the
                // message number before reading the rest.
                IntPtr[] reads = new IntPtr[4];

                // copy lParam data to readable object:
                Marshal.Copy(lParam, reads, 0, 2); // determine type of event
                if (reads[1].ToInt64() != 0x100 && reads[1].ToInt64() != 0x101)
                    // do not process any other events as 0x100: WM_KEYDOWN or 0x0101: WM_KEYUP
                    // see https://learn.microsoft.com/en-us/windows/win32/inputdev/wm-keydown
                    // see https://learn.microsoft.com/en-us/windows/win32/inputdev/keyboard-input-notifications?redirectedfrom=MSDN
                {
                    return CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
                }
                // lParam points to a MSG, read here as four pointer-sized slots: hwnd, message,
                // wParam, lParam. For key messages, wParam in reads[2] is the virtual-key code.
                Marshal.Copy(lParam, reads, 0, 4);
                var keyZusi = reads[2].ToInt32();

                bool isDown = reads[1].ToInt32() == 0x100;

                // Held keys are remembered, so a WM_KEYDOWN for a key already down is an
                // auto-repeat. A WM_KEYUP for a key not held changes nothing here.
                bool prevPressedThisKey = ersterTastendruck.ContainsKey((Keys) keyZusi);

                if (isDown != prevPressedThisKey && isDown)
                {
                    // new key pressed down
                    ersterTastendruck.Add((Keys)keyZusi, null);

                } else if (isDown != prevPressedThisKey)
                {
                    // old key released
                    ersterTastendruck.Remove((Keys)keyZusi);
                }         

                // The repeat flag is passed along, so the translation can tell a first press from
                // an auto-repeat of the same key.
                var addGeraetEingaben = GeraeteEingabeAssignedToKeyCode.FilterByKeyCode(KeyTranslation, isDown, (Keys)keyZusi, prevPressedThisKey);

                toBeDelivered.AddRange(addGeraetEingaben);

                return CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);

            }
            catch (Exception ex)
            {
                LogError("Error on Hook-Method " + ex.Message + "\r\n");
                return CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
            }
        }


        public static void LogError(string value)
        {
            // Ohne Datenverzeichnis von Zusi gibt es keinen Ort für das Protokoll
            if (ZusiTempPfad.Length == 0)
            {
                return;
            }
            Directory.CreateDirectory(ZusiTempPfad);

            if (!File.Exists(Path.Combine(ZusiTempPfad, "TastaturErweitert_error.log")))
            {
                File.Create(Path.Combine(ZusiTempPfad, "TastaturErweitert_error.log")).Close();
            }

            File.AppendAllText(Path.Combine(ZusiTempPfad, "TastaturErweitert_error.log"), string.Format("{0} {1}\r\n", DateTime.Now.ToLongTimeString(), value));
        }

        public static void LogDebug(string value)
        {
            // Debug output is written only when this file already exists, so creating the file by
            // hand turns debug logging on.
            if (File.Exists(Path.Combine(ZusiTempPfad, "TastaturErweitert_debug.log")))
            {
                File.AppendAllText(Path.Combine(ZusiTempPfad, "TastaturErweitert_debug.log"), string.Format("{0} {1}\r\n", DateTime.Now.ToLongTimeString(), value));
            }
        }

        
        
        public static void LoadKeyTranslation()
        {
            // This default stays in effect when the file is missing or fails to load.
            KeyTranslation = GeraeteEingabeAssignedToKeyCode.CreateErgaenzung().ToArray();
            String[] zusiDataDirs = Datei.GetZusiDataDirs();
            String filename = "_Setup\\input\\current.tastaturfahrpult.xml";
            filename = Datei.TryFindFirstExistingFile(zusiDataDirs, filename);
            // TryFindFirstExistingFile may return a path that does not exist, and this check
            // covers that case.
            if (File.Exists(filename))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(filename))
                    {
                        GeraeteEingabeAssignedToKeyCodeWrapZusi tempWrapper = GeraeteEingabeAssignedToKeyCodeWrapZusi.Deserialize(fs);
                        // Missing elements are replaced with empty ones, so KeyTranslation is
                        // never set to null.
                        if (tempWrapper.TastaturAlsFahrpult == null) tempWrapper.TastaturAlsFahrpult = new GeraeteEingabeAssignedToKeyCodeWrapTastaturAlsFahrpult();
                        if (tempWrapper.TastaturAlsFahrpult.Eingabe == null) tempWrapper.TastaturAlsFahrpult.Eingabe = new GeraeteEingabeAssignedToKeyCode[0];
                        KeyTranslation = tempWrapper.TastaturAlsFahrpult.Eingabe; 
                    }
                }
                catch(Exception ex)
                {
                    LogError("Fehler beim Laden der Konfiguration: " + ex.Message);
                }
            }
        }
    }
}

// Stand-in for Zusi 3 and its plug-in loader: not Zusi. It does their part for this plug-in and
// no more: records the data folder in the registry as Zusi's installation does, calls the
// TastaturErweitert *Ex entry points, posts key messages to its own thread and pumps them
// (through the user32 stand-in in ../win32 on Linux), and runs one frame per key.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

using ZusiCLIProject.EntryPoints;
using ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes;

namespace ZusiStandIn
{
    public static class ZusiStandIn
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public IntPtr message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int x;
            public int y;
        }

        [DllImport("user32.dll", EntryPoint = "PostThreadMessageA")]
        private static extern int PostThreadMessageA(int idThread, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "PeekMessageA")]
        private static extern int PeekMessageA(out MSG lpMsg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax, int wRemoveMsg);
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
        private static extern int GetCurrentThreadId();

        private static readonly Assembly plugIn = typeof(TastaturErweitert).Assembly;

        /// <summary>
        /// Trägt das Datenverzeichnis ein, wie es die Installation von Zusi tut.
        /// </summary>
        public static void DatenVerzeichnisEintragen(string datenVerzeichnis)
        {
            using (RegistryKey zusi = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Zusi3"))
            {
                zusi.SetValue("DatenVerzeichnis", datenVerzeichnis);
            }
        }

        public static void Grundzustand()
        {
            TastaturErweitert.GrundzustandEx(IntPtr.Zero, plugIn, 0);
        }

        /// <summary>
        /// Eine Taste im Thread von Zusi drücken oder loslassen, dann ein Frame rechnen.
        /// </summary>
        /// <returns>
        /// Die Befehle, die das Plug-in in diesem Frame übergibt.
        /// </returns>
        public static GeraeteEingabe[] Taste(Keys taste, bool gedrueckt)
        {
            PostThreadMessageA(GetCurrentThreadId(), gedrueckt ? 0x100 : 0x101, (IntPtr)taste, IntPtr.Zero);
            MSG msg;
            while (PeekMessageA(out msg, IntPtr.Zero, 0, 0, 1) != 0)
            {
            }

            int anzahl = TastaturErweitert.BefehlzahlEx(IntPtr.Zero, plugIn, 0);
            IntPtr puffer = Marshal.AllocHGlobal(Math.Max(anzahl * 11, 1));
            try
            {
                TastaturErweitert.BerechnenEx(IntPtr.Zero, plugIn, 0, puffer, anzahl, IntPtr.Zero);
                byte[] daten = new byte[anzahl * 11];
                Marshal.Copy(puffer, daten, 0, daten.Length);
                GeraeteEingabe[] befehle = new GeraeteEingabe[anzahl];
                int offset = 0;
                for (int i = 0; i < anzahl; i++)
                {
                    befehle[i].Deserialize(daten, ref offset);
                }
                return befehle;
            }
            finally
            {
                Marshal.FreeHGlobal(puffer);
            }
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("ZusiStandIn <Datenverzeichnis> [config]");
                return 2;
            }
            DatenVerzeichnisEintragen(args[0]);
            Console.WriteLine("Bezeichnung: " + TastaturErweitert.BezeichnungEx(IntPtr.Zero, plugIn, 0));
            Console.WriteLine("Autor: " + TastaturErweitert.AutorEx(IntPtr.Zero, plugIn, 0));
            Console.WriteLine("dllVersion: " + TastaturErweitert.dllVersionEx(IntPtr.Zero, plugIn, 0));

            if (args.Length > 1 && args[1] == "config")
            {
                TastaturErweitert.ConfigEx(IntPtr.Zero, plugIn, 0, IntPtr.Zero);
                return 0;
            }

            Grundzustand();
            string zeile;
            while ((zeile = Console.ReadLine()) != null)
            {
                string[] teile = zeile.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Keys taste;
                if (teile.Length != 2 || !Enum.TryParse(teile[0], true, out taste) || (teile[1] != "down" && teile[1] != "up"))
                {
                    Console.Error.WriteLine("Erwartet: <Taste> down|up, nicht: " + zeile);
                    continue;
                }
                foreach (GeraeteEingabe befehl in Taste(taste, teile[1] == "down"))
                {
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2} {3} {4} {5}", zeile, befehl.Tastaturzuordnung, befehl.Aktion, befehl.Kommando, befehl.Wert, befehl.Parameter));
                }
            }
            return 0;
        }
    }
}

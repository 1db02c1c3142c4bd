/*
 * Each static method takes a native pointer, an assembly and an int, ignores all three, and passes
 * any remaining arguments to the same-named FahrpultEntryPoints method, returning its result
 * unchanged. The class holds no state, so the methods need no call order of their own.
 */
using System;
using System.Reflection;

using ZusiCLIProject.FileLibrary.Zusi3;

namespace ZusiCLIProject.EntryPoints
{
    // Wrapper für direkte C# Implementierung
    public class TastaturErweitert
    {
        // Wenn die eigentlichen Funktionsaufrufe nicht vom Loader/Entry-Point umgeleitet werden,
        // kann auf die Funktions-Rahmen-Methoden hier zurückgegriffen werden

        public static string dllVersionEx(IntPtr nativeOrNull, Assembly origin, int std)
        {
            return FahrpultEntryPoints.dllVersion();
        }
        public static string AutorEx(IntPtr nativeOrNull, Assembly origin, int std)
        {
            return FahrpultEntryPoints.Autor();
        }
        public static string BezeichnungEx(IntPtr nativeOrNull, Assembly origin, int std)
        {
            return FahrpultEntryPoints.Bezeichnung();
        }
        public static void ConfigEx(IntPtr nativeOrNull, Assembly origin, int std, IntPtr parent)
        {
            // Only the parent handle goes on; the three leading parameters are dropped here as in
            // every other method.
            FahrpultEntryPoints.Config(parent);
        }
        public static int BefehlzahlEx(IntPtr nativeOrNull, Assembly origin, int std)
        {
            return FahrpultEntryPoints.Befehlzahl();
        }
        public static void BerechnenEx(IntPtr nativeOrNull, Assembly origin, int std, IntPtr pGeraeteEingabe, int AnzEin, IntPtr pZustandAusgabe)
        {
            // The input pointer, its count AnzEin and the output pointer go through in the same
            // order, unread and unchecked by this class.
            FahrpultEntryPoints.Berechnen(pGeraeteEingabe, AnzEin, pZustandAusgabe);
        }
        public static void GrundzustandEx(IntPtr nativeOrNull, Assembly origin, int std)
        {
            FahrpultEntryPoints.Grundzustand();
        }
    }
}

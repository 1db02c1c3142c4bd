/*
 * Binds keyboard keys to device inputs and decides which inputs a key event triggers. Each binding
 * pairs a key and a trigger mode with a GeraeteEingabe record whose fields are exposed as XML
 * attributes, so a binding list can be read and written as a Zusi XML document through the wrapper
 * classes. FilterByKeyCode takes the bindings and one key event and returns the matching inputs;
 * for Both bindings it turns *_Down values into their *_Up partners on release. CreateErgaenzung
 * supplies ten preset bindings, and EntyCopy duplicates a binding array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Zusi;

namespace ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes
{
    /// <summary>
    /// FilterByKeyCode matches each mode as follows: Down on every key-down event, Up on release,
    /// DownFirst on a key-down when previousKeyState is false, DownExeptFirst on a key-down when
    /// previousKeyState is true, and Both on either edge. None never matches.
    /// </summary>
    public enum KeyCodeBindingType
    {
        None,
        Down,
        Up,
        DownFirst,
        DownExeptFirst,
        Both,
    }

    public class GeraeteEingabeAssignedToKeyCode
    {
        /// <summary>
        /// Kept out of the XML itself; its five fields are written through the attribute properties
        /// below instead. It must stay a field, because those setters assign to members of this
        /// struct in place, which would not compile against a property that returns a copy.
        /// </summary>
        [XmlIgnore]
        public GeraeteEingabe GeraeteEingabe;
        [XmlAttribute]
        public KeyCodeBindingType BindingType { get; set; }
        [XmlAttribute]
        public Keys KeyCode { get; set; }

        #region "Option of Xml Serializer"
        /// <summary>
        /// These pass-through properties are what the XmlSerializer and the object initialisers in
        /// CreateErgaenzung use to fill GeraeteEingabe one field at a time.
        /// </summary>
        [XmlAttribute]
        public Tastaturzuordnung Tastaturzuordnung
        {
            get { return GeraeteEingabe.Tastaturzuordnung; }
            set { GeraeteEingabe.Tastaturzuordnung = value; }
        }
        [XmlAttribute]
        public TastaturAktion Aktion
        {
            get { return GeraeteEingabe.Aktion; }
            set { GeraeteEingabe.Aktion = value; }
        }
        [XmlAttribute]
        public Tastaturkommando Kommando
        {
            get { return GeraeteEingabe.Kommando; }
            set { GeraeteEingabe.Kommando = value; }
        }
        [XmlAttribute]
        public int Wert
        {
            get { return GeraeteEingabe.Wert; }
            set { GeraeteEingabe.Wert = value; }
        }
        [XmlAttribute]
        public float Parameter
        {
            get { return GeraeteEingabe.Parameter; }
            set { GeraeteEingabe.Parameter = value; }
        }
        #endregion

        /// <summary>
        /// Maps each action to its release counterpart, or to itself when there is none. It is
        /// built on first use in FilterByKeyCode and shared by every call.
        /// </summary>
        private static Dictionary<TastaturAktion, TastaturAktion> TastaturAktionDownUpZuordnung;
        private static Dictionary<Tastaturkommando, Tastaturkommando> TastaturkommandoDownUpZuordnung;

        /// <summary>
        /// Returns, in the order of keyCodes, the inputs of every binding for keyCode whose mode
        /// fits this event; an empty or non-matching collection yields an empty list. isDown
        /// separates press from release, and previousKeyState is the key's state before this event.
        /// </summary>
        public static List<GeraeteEingabe> FilterByKeyCode(IEnumerable<GeraeteEingabeAssignedToKeyCode> keyCodes, bool isDown, Keys keyCode, bool previousKeyState)
        {
            List<GeraeteEingabe> result = new List<GeraeteEingabe>();

            foreach (GeraeteEingabeAssignedToKeyCode entry in keyCodes)
            {
                if (entry.KeyCode != keyCode)
                    continue;
                if ((entry.BindingType == KeyCodeBindingType.Down && isDown == true)
                   || (entry.BindingType == KeyCodeBindingType.Up && isDown == false)
                   || (entry.BindingType == KeyCodeBindingType.DownFirst && isDown == true && previousKeyState == false)
                   || (entry.BindingType == KeyCodeBindingType.DownExeptFirst && isDown == true && previousKeyState == true)
                   || (entry.BindingType == KeyCodeBindingType.Both))
                {
                    // A Both binding stores the press form of the input. On release the same input
                    // is sent again with Aktion and Kommando moved to their release values, while
                    // presses and all other modes pass the stored record unchanged.
                    if(isDown == false && entry.BindingType == KeyCodeBindingType.Both)
                    {
                        // This is a struct copy, so the stored binding keeps its Down values for
                        // the next press.
                        GeraeteEingabe modified = entry.GeraeteEingabe;
                        // Both tables are filled together in this block, so checking one is
                        // enough; the block runs only on the first release of a Both binding.
                        if (TastaturAktionDownUpZuordnung == null)
                        {
                            TastaturAktionDownUpZuordnung = new Dictionary<TastaturAktion, TastaturAktion>();
                            foreach (TastaturAktion tastaturAktion in Enum.GetValues(typeof(TastaturAktion)))
                            {
                                // Depends on each name ending in "Down" being followed by its Up
                                // value. For example, Auf_Down = 3 maps to Auf_Up = 4, while
                                // Absolut or Default map to themselves.
                                if (Enum.GetName(typeof(TastaturAktion), tastaturAktion).EndsWith("Down"))
                                {
                                    TastaturAktionDownUpZuordnung.Add(tastaturAktion, tastaturAktion + 1);
                                }
                                else
                                {
                                    TastaturAktionDownUpZuordnung.Add(tastaturAktion, tastaturAktion);
                                }
                            }

                            TastaturkommandoDownUpZuordnung = new Dictionary<Tastaturkommando, Tastaturkommando>();
                            // Same rule for commands: Fst1_Down = 87 maps to Fst1_Up = 88, and
                            // names without the suffix, such as FahrschalterGrundstellung, pass
                            // through.
                            foreach (Tastaturkommando tastaturKommando in Enum.GetValues(typeof(Tastaturkommando)))
                            {
                                if (Enum.GetName(typeof(Tastaturkommando), tastaturKommando).EndsWith("Down"))
                                {
                                    TastaturkommandoDownUpZuordnung.Add(tastaturKommando, tastaturKommando + 1);
                                }
                                else
                                {
                                    TastaturkommandoDownUpZuordnung.Add(tastaturKommando, tastaturKommando);
                                }
                            }
                        }
                        // A value outside the enum's defined members is not in the table and makes
                        // the indexer throw KeyNotFoundException. Deserialize can produce such a
                        // value, because it casts a raw byte.
                        modified.Aktion = TastaturAktionDownUpZuordnung[modified.Aktion];
                        modified.Kommando = TastaturkommandoDownUpZuordnung[modified.Kommando];
                        result.Add(modified);
                    }
                    else
                    {
                        result.Add(entry.GeraeteEingabe);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a fresh list of ten presets for the numpad, plus/minus and arrow keys, each
        /// raising an Auf or Ab *_Down command for one control. All use DownExeptFirst, so they
        /// fire only on repeated key-down events while the key stays held, not on the first press.
        /// Wert and Parameter stay 0.
        /// </summary>
        public static List<GeraeteEingabeAssignedToKeyCode> CreateErgaenzung()
        {
            return new List<GeraeteEingabeAssignedToKeyCode>()
            {
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.NumPad7, Tastaturzuordnung = Tastaturzuordnung.AFB, Aktion = TastaturAktion.Auf_Down, Kommando = Tastaturkommando.AFBAuf_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.NumPad1, Tastaturzuordnung = Tastaturzuordnung.AFB, Aktion = TastaturAktion.Ab_Down, Kommando = Tastaturkommando.AFBAb_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.NumPad8, Tastaturzuordnung = Tastaturzuordnung.Fahrschalter, Aktion = TastaturAktion.Auf_Down, Kommando = Tastaturkommando.FahrschalterAuf_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.NumPad2, Tastaturzuordnung = Tastaturzuordnung.Fahrschalter, Aktion = TastaturAktion.Ab_Down, Kommando = Tastaturkommando.FahrschalterAb_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.NumPad9, Tastaturzuordnung = Tastaturzuordnung.DynBremse, Aktion = TastaturAktion.Auf_Down, Kommando = Tastaturkommando.DynBremseAuf_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.NumPad3, Tastaturzuordnung = Tastaturzuordnung.DynBremse, Aktion = TastaturAktion.Ab_Down, Kommando = Tastaturkommando.DynBremseAb_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.Subtract, Tastaturzuordnung = Tastaturzuordnung.FbV, Aktion = TastaturAktion.Auf_Down, Kommando = Tastaturkommando.FbvAuf_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.Add, Tastaturzuordnung = Tastaturzuordnung.FbV, Aktion = TastaturAktion.Ab_Down, Kommando = Tastaturkommando.FbvAb_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.Up, Tastaturzuordnung = Tastaturzuordnung.FuehrerstandsSicht, Aktion = TastaturAktion.Auf_Down, Kommando = Tastaturkommando.Fst1_Down },
                new GeraeteEingabeAssignedToKeyCode() { BindingType = KeyCodeBindingType.DownExeptFirst, KeyCode = Keys.Down, Tastaturzuordnung = Tastaturzuordnung.FuehrerstandsSicht, Aktion = TastaturAktion.Ab_Down, Kommando = Tastaturkommando.Fst4_Down },
            };
        }

        /// <summary>
        /// Returns a new array of new binding objects with the same mode, key and input record.
        /// Because GeraeteEingabe is a struct, the assignment copies its fields, so later edits to
        /// a copy leave the source untouched. An empty input gives an empty array.
        /// </summary>
        public static GeraeteEingabeAssignedToKeyCode[] EntyCopy(GeraeteEingabeAssignedToKeyCode[] value)
        {
            GeraeteEingabeAssignedToKeyCode[] copy = new GeraeteEingabeAssignedToKeyCode[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                GeraeteEingabeAssignedToKeyCode item = new GeraeteEingabeAssignedToKeyCode();
                item.BindingType = value[i].BindingType;
                item.KeyCode = value[i].KeyCode;
                item.GeraeteEingabe = value[i].GeraeteEingabe;
                copy[i] = item;
            }
            return copy;
        }
    }

    /// <summary>
    /// Root object of the binding document, mapped to the XML name Zusi, with optional Info and
    /// TastaturAlsFahrpult elements.
    /// </summary>
    [XmlType("Zusi")]
    public class GeraeteEingabeAssignedToKeyCodeWrapZusi
    {
        /// <summary>
        /// Created on first use by either Deserialize or Serialize, then reused by both.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer? Serializer;
        [XmlElement]
        public ZusiFileInformation? Info { get; set; }
        [XmlElement]
        public GeraeteEingabeAssignedToKeyCodeWrapTastaturAlsFahrpult? TastaturAlsFahrpult { get; set; }

        /// <summary>
        /// Reads one whole document from the stream and casts the result, creating the shared
        /// serializer first if needed.
        /// </summary>
        public static GeraeteEingabeAssignedToKeyCodeWrapZusi Deserialize(System.IO.Stream stream)
        {
            if (Serializer == null)
            {
                Serializer = new XmlSerializer(typeof(GeraeteEingabeAssignedToKeyCodeWrapZusi));
            }
            return (GeraeteEingabeAssignedToKeyCodeWrapZusi)Serializer.Deserialize(stream);
        }

        /// <summary>
        /// Writes this object, with its Info and bound inputs, to the given XmlWriter, creating the
        /// shared serializer first if needed.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter stream)
        {
            if (Serializer == null)
            {
                Serializer = new XmlSerializer(typeof(GeraeteEingabeAssignedToKeyCodeWrapZusi));
            }
            Serializer.Serialize(stream, this);
        }

    }

    public class GeraeteEingabeAssignedToKeyCodeWrapTastaturAlsFahrpult
    {
        /// <summary>
        /// Each binding becomes one repeated Eingabe element directly under TastaturAlsFahrpult; a
        /// null array writes no elements.
        /// </summary>
        [XmlElement]
        public GeraeteEingabeAssignedToKeyCode[]? Eingabe { get; set; }
    }

    /// <summary>
    /// Byte-sized because GeraeteEingabe stores it in one byte. Members count up from Keine = 0, so
    /// inserting one in the middle shifts every later value in serialised byte records.
    /// </summary>
    public enum Tastaturzuordnung : byte
    {
        Keine = 0,
        Fahrschalter,
        DynBremse,
        AFB,
        FbV,
        ZbV,
        Gang,
        Rischa,
        Stufenschalter,
        Sander,
        Tueren,
        Licht,
        Pfeife,
        Glocke,
        Luefter,
        Zugsicherung,
        Sifa,
        Hauptschalter,
        Gruppenschalter,
        Schleuderschutz,
        MgBremse,
        /// <summary>
        /// Lokbremse ablüften
        /// </summary>
        LokbremseEntlueften,
        Individuell01,
        Individuell02,
        Individuell03,
        Individuell04,
        Individuell05,
        Individuell06,
        Individuell07,
        Individuell08,
        Individuell09,
        Individuell10,
        Individuell11,
        Individuell12,
        Individuell13,
        Individuell14,
        Individuell15,
        Individuell16,
        Individuell17,
        Individuell18,
        Individuell19,
        Individuell20,
        Programmsteuerung,
        Stromabnehmer,
        /// <summary>
        /// Ansicht aus dem Fenster
        /// </summary>
        FuehrerstandsSicht,
        LuftpresserAus,
        Zugfunk,
        LZB,
        Individuell21,
        Individuell22,
        Individuell23,
        Individuell24,
        Individuell25,
        Individuell26,
        Individuell27,
        Individuell28,
        Individuell29,
        Individuell30,
        Individuell31,
        Individuell32,
        Individuell33,
        Individuell34,
        Individuell35,
        Individuell36,
        Individuell37,
        Individuell38,
        Individuell39,
        Individuell40,
        Notaus,
        Federspeicher,
        BatterieHSAus,
        NBUe,
        Bremsprobe,
        LeistungAus,
        FtdIntern01,
        FtdIntern02,
        FtdIntern03,
        FtdIntern04,
        FtdIntern05,
        FtdIntern06,
        FtdIntern07,
        FtdIntern08,
        FtdIntern09,
        FtdIntern10,
        FtdIntern11,
        FtdIntern12,
        FtdIntern13,
        FtdIntern14,
        FtdIntern15,
        FtdIntern16,
        FtdIntern17,
        FtdIntern18,
        FtdIntern19,
        FtdIntern20,
        Tisch
    }

    /// <summary>
    /// Byte-sized for the one-byte slot in GeraeteEingabe. FilterByKeyCode derives release commands
    /// by adding one, so it depends on each *_Down value being directly followed by its *_Up value.
    /// </summary>
    public enum Tastaturkommando : byte
    {
        Default = 0,
        FahrschalterAuf_Down = 1,
        FahrschalterAuf_Up = 2,
        FahrschalterAb_Down = 3,
        FahrschalterAb_Up = 4,
        FahrschalterGrundstellung = 5,
        FahrschalterEinAus_Down = 6,
        FahrschalterEinAus_Up = 7,
        DynBremseAuf_Down = 8,
        DynBremseAuf_Up = 9,
        DynBremseAb_Down = 10,
        DynBremseAb_Up = 11,
        DynBremseGrundstellung = 12,
        DynBremseEinAus_Down = 13,
        DynBremseEinAus_Up = 14,
        AFBAuf_Down = 15,
        AFBAuf_Up = 16,
        AFBAb_Down = 17,
        AFBAb_Up = 18,
        AFBGrundstellung = 19,
        AFBEinAus_Down = 20,
        AFBEinAus_Up = 21,
        GangAuf_Down = 22,
        GangAuf_Up = 23,
        GangAb_Down = 24,
        GangAb_Up = 25,
        GangGrundstellung = 26,
        /// <summary>
        /// FBV auf
        /// </summary>
        FbvAuf_Down = 27,
        FbvAuf_Up = 28,
        /// <summary>
        /// FBV ab
        /// </summary>
        FbvAb_Down = 29,
        FbvAb_Up = 30,
        Angleicher_Down = 31,
        Angleicher_Up = 32,
        ZbvAuf_Down = 33,
        ZbvAuf_Up = 34,
        ZbvAb_Down = 35,
        ZbvAb_Up = 36,
        Mg_Down = 37,
        Mg_Up = 38,
        RischaAuf_Down = 39,
        RischaAuf_Up = 40,
        RischaAb_Down = 41,
        RischaAb_Up = 42,
        StufenschalterAuf_Down = 43,
        StufenschalterAuf_up = 44,
        StufenschalterAb_Down = 45,
        StufenschalterAb_Up = 46,
        Sand_Down = 47,
        Sand_Up = 48,
        Schleuderschutz_Down = 49,
        Schleuderschutz_Up = 50,
        PZBWachsam_Down = 51,
        PZBWachsam_Up = 52,
        PZBFrei_Down = 53,
        PZBFrei_Up = 54,
        PZBBefehl_Down = 55,
        PZBBefehl_Up = 56,
        Sifa_Down = 57,
        Sifa_Up = 58,
        TuerenTaster_Down = 59,
        TuerenTaster_Up = 60,
        TuerenLi_Down = 61,
        TuerenLi_Up = 62,
        TuerenRe_Down = 63,
        TuerenRe_Up = 64,
        TuerenZu_Down = 65,
        TuerenZu_Up = 66,
        Licht_Down = 67,
        Licht_Up = 68,
        Pfeife_Down = 69,
        Pfeife_Up = 70,
        Glocke_Down = 71,
        Glocke_Up = 72,
        Luefter_Down = 73,
        Luefter_Up = 74,
        MotorAuf_Down = 75,
        MotorAuf_Up = 76,
        MotorAb_Down = 77,
        MotorAb_Up = 78,
        HauptschalterEin_Down = 79,
        HauptschalterEin_Up = 80,
        HauptschalterAus_Down = 81,
        HauptschalterAus_Up = 82,
        SAauf_Down = 83,
        SAauf_Up = 84,
        SAab_Down = 85,
        SAab_Up = 86,
        Fst1_Down = 87,
        Fst1_Up = 88,
        Fst2_Down = 89,
        Fst2_Up = 90,
        Fst3_Down = 91,
        Fst3_Up = 92,
        Fst4_Down = 93,
        Fst4_Up = 94,
        LuftpresserAus_Down = 95,
        LuftpresserAus_Up = 96,
        FunkGabel_Down = 97,
        FunkGabel_Up = 98,
        FunkSprechknopf_Down = 99,
        FunkSprechknopf_Up = 100,
        LZB_G_Down = 101,
        LZB_G_Up = 102,
        LZB_Stoer_Down = 103,
        LZB_Stoer_Up = 104,
        LZB_Nothalt_Down = 105,
        LZB_Nothalt_Up = 106,
        Notaus_Down = 107,
        Notaus_Up = 108,
        FederspeicherAuf_Down = 109,
        FederspeicherAuf_Up = 110,
        FederspeicherAb_Down = 111,
        FederspeicherAb_Up = 112,
        BatterieHSAusAuf_Down = 113,
        BatterieHSAusAuf_Up = 114,
        BatterieHSAusAb_Down = 115,
        BatterieHSAusAb_Up = 116,
        NBUeAus_Down = 117,
        NBUeAus_Up = 118,
        NBUeQuittierung_Down = 119,
        NBUeQuittierung_Up = 120,
        NBUeTest_Down = 121,
        NBUeTest_Up = 122,
        Bremsprobe_Down = 123,
        Bremsprobe_Up = 124,
        LeistungAus_Down = 125,
        LeistungAus_Up = 126,
        ETCSQuittieren_Down = 127,
        ETCSQuittieren_Up = 128,
        TischAuf_Down = 129,
        TischAuf_Up = 130,
        TischAus_Down = 131,
        TischAus_Up = 132,
    }

    /// <summary>
    /// Byte-sized like the other two enums. The Down/Up, Auf_Down/Auf_Up and Ab_Down/Ab_Up pairs
    /// sit at consecutive values for the same +1 release mapping.
    /// </summary>
    public enum TastaturAktion : byte
    {
        Default = 0,
        Down = 1,
        Up = 2,
        Auf_Down = 3,
        Auf_Up = 4,
        Ab_Down = 5,
        Ab_Up = 6,
        /// <summary>
        /// Bei einem Wertebereich von 100 angegeben in % 
        /// </summary>
        Absolut = 7,
        /// <summary>
        /// Bei einem Wertebereich von 1000 angegeben in ‰
        /// </summary>
        Absolut1000er = 8
    }
}

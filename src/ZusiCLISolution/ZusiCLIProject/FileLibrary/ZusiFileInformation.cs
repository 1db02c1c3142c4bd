/*
 * Maps the Info element of a Zusi 3 file for XmlSerializer. File type, version and minimum version
 * are XML attributes, and each AutorEintrag child element becomes one entry of Autoren.
 */
using System;
using System.Xml.Serialization;

namespace Zusi
{
    /// <summary>
    /// Das Info-Element einer Zusi-3-Datei
    /// </summary>
    public class ZusiFileInformation
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public ZusiFileInformation()
        {
        }

        public ZusiFileInformation(string dateiTyp, string version, string minVersion)
        {
            DateiTyp = dateiTyp;
            Version = version;
            MinVersion = minVersion;
        }

        [XmlAttribute]
        public string DateiTyp { get; set; }
        [XmlAttribute]
        public string Version { get; set; }
        [XmlAttribute]
        public string MinVersion { get; set; }
        /// <summary>
        /// There is no wrapper element, so AutorEintrag elements sit directly under Info.
        /// </summary>
        [XmlElement("AutorEintrag")]
        public AutorEintrag[] Autoren { get; set; }

        public class AutorEintrag
        {
            [XmlAttribute]
            public int AutorID { get; set; }
            [XmlAttribute]
            public string AutorBeschreibung { get; set; }
        }
    }
}

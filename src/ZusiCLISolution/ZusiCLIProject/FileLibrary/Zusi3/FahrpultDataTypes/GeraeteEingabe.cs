/*
 * Packs one device input into a fixed 11-byte record and back. The layout is three enum bytes at
 * offsets 0–2, the Int32 Wert at 3 and the Single Parameter at 7, both in the machine's byte order
 * through BitConverter. Both instance methods advance the caller's offset by 11 so records can be
 * chained, and the static overload lays an array out back to back.
 */
using System;

namespace ZusiCLIProject.FileLibrary.Zusi3.FahrpultDataTypes
{
    [Serializable]
    public struct GeraeteEingabe
    {
        /// <summary>
        /// Betätigtes Fahrpult-Element
        /// </summary>
        public Tastaturzuordnung Tastaturzuordnung;
        public TastaturAktion Aktion;
        public Tastaturkommando Kommando;
        public int Wert;
        public float Parameter;

        public void Deserialize(byte[] data, ref int offset)
        {
            Tastaturzuordnung = (Tastaturzuordnung)data[offset];
            Aktion = (TastaturAktion)data[offset + 1];
            Kommando = (Tastaturkommando)data[offset + 2];
            Wert = BitConverter.ToInt32(data, offset + 3);
            Parameter = BitConverter.ToSingle(data, offset + 7);

            offset += 11;
        }

        public void Serialize(byte[] data, ref int offset)
        {
            data[offset] = (byte)Tastaturzuordnung;
            data[offset + 1] = (byte)Aktion;
            data[offset + 2] = (byte)Kommando;
            Array.Copy(BitConverter.GetBytes(Wert), 0, data, offset + 3, 4);
            Array.Copy(BitConverter.GetBytes(Parameter), 0, data, offset + 7, 4);

            offset += 11;
        }

        public static byte[] Serialize(GeraeteEingabe[] datas)
        {
            // Exactly 11 bytes per element, so an empty array yields an empty buffer.
            byte[] bytes = new byte[datas.Length * 11];
            int index = 0;
            foreach (GeraeteEingabe data in datas)
            {
                data.Serialize(bytes, ref index);
            }

            return bytes;
        }
    }
}

/*
 * Holds one database-information record: three 16-bit values, four 32-bit values, a title and a
 * second string. Output takes two calls. WriteUntAndShort writes the numbers as 22 bytes, and
 * WriteStrings writes the two strings as NUL-terminated single-byte text, so the caller chooses
 * where each part goes. Load reads a 30-byte numeric block through ReadValues, which is the size
 * GetStructSize reports: the same numbers followed by two more 32-bit values.
 */
using System;
using System.IO;

namespace ROFST_FILE
{
    public class ROFST_DbInfo
    {
        public ushort dbiID;
        public ushort dbiType;
        public ushort dbiAW;
        public uint dbiGL;
        public uint dbiIL;
        public uint dbiAL;
        public uint dbiEND;
        public String dbiTitle;
        public String dbiAP;

        /// <summary>
        /// With these defaults, WriteStrings on a fresh instance emits two single '\0' bytes.
        /// </summary>
        public ROFST_DbInfo()
        {
            dbiID = 0;
            dbiType = 0;
            dbiAW = 0;
            dbiGL = 0;
            dbiIL = 0;
            dbiAL = 0;
            dbiEND = 0;
            dbiTitle = "";
            dbiAP = "";
        }
        private ROFST_DbInfo(
            UInt16 ID,
            UInt16 Type, 
            UInt16 AW, 
            UInt32 GL, 
            UInt32 IL,
            UInt32 AL, 
            UInt32 END,
            String Title,
            String dbiAP
            ) 
        {
            dbiID = ID;
            dbiType = Type;
            dbiAW = AW;
            dbiGL = GL;
            dbiIL = IL;
            dbiAL = AL;
            dbiEND = END;
            dbiTitle = Title;
            this.dbiAP = dbiAP;
        }
        public void WriteUntAndShort(BinaryWriter bw)
        {
            bw.Write(dbiID);
            bw.Write(dbiType);
            bw.Write(dbiAW);
            bw.Write(dbiGL);
            bw.Write(dbiIL);
            bw.Write(dbiAL);
            bw.Write(dbiEND);
        }
        /// <summary>
        /// Each char is cast to byte, which keeps only its low 8 bits, and a 0 byte is appended.
        /// For example, "AB" becomes 41 42 00, three bytes.
        /// </summary>
        private void WriteString(BinaryWriter bw, String str)
        {
			byte zero = 0;
            byte[] msg = new byte[str.Length + 1];
            int i = 0;
            for (i = 0; i < str.Length; i++)
            {
                msg[i] = (byte)str[i];
            }
            msg[i] = zero;

            bw.Write(msg);
        }
        public void WriteStrings(BinaryWriter bw)
        {
            WriteString(bw, dbiTitle);
            WriteString(bw, dbiAP);
        }
        /// <summary>
        /// Sums 3 × 2 + 6 × 4 = 30 bytes: the seven numeric fields plus two further 32-bit slots,
        /// which matches what ReadValues consumes.
        /// </summary>
        public uint GetStructSize()
        {
            uint totSize = 0;
    		totSize += sizeof(ushort);
    		totSize += sizeof(ushort);
    		totSize += sizeof(ushort);
    		totSize += sizeof(uint);
    		totSize += sizeof(uint);
    		totSize += sizeof(uint);
    		totSize += sizeof(uint);
            totSize += sizeof(uint);
            totSize += sizeof(uint);
            return totSize;
        }
        public void Load(BinaryReader br)
        {
            ReadValues(br);
        }
        public void ReadValues(BinaryReader br)
        {
            dbiID = br.ReadUInt16();
            dbiType = br.ReadUInt16();
            dbiAW = br.ReadUInt16();
            dbiGL = br.ReadUInt32();
            dbiIL = br.ReadUInt32();
            dbiAL = br.ReadUInt32();
            dbiEND = br.ReadUInt32();

            // Reading these two values moves the stream past the whole 30-byte block.
            uint offsetTitle = br.ReadUInt32();
            uint offsetAP = br.ReadUInt32();
        }
    }
}

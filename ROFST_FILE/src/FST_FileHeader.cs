/*
 * Stores and serializes a fixed 20-byte binary file header: a size field, a fixed reference date,
 * the creation time stamp and the offset of the root node. A writer calls SetHeader with the root
 * offset to fill every field, then calls Write. A reader calls Read on a stream positioned at the
 * header. Read and Write use the same field order and widths, so a header written by one reads
 * back intact through the other. GetStructSize reports the byte count both of them handle.
 */
using System;
using System.IO;

namespace ROFST_FILE
{
    public class FST_FileHeader
    {
        public int hSize;			//sizeof(int)			struct size
        public Int16 hYear;			//sizeof(Int16)			hard coded year - 1993
        public byte hMonth;			//sizeof(unsigned char)	hard coded month - 10
        public byte hDay;			//sizeof(unsigned char)	hard coded day - 25
        public Int16 hcYear;		//sizeof(Int16)			creation year
        public byte hcMonth;		//sizeof(unsigned char)	creation month
        public byte hcDay;			//sizeof(unsigned char)	creation day
        public byte hcHour;			//sizeof(unsigned char)	creation hour
        public byte hcMin;			//sizeof(unsigned char)	creation minute
        public byte hcSec;			//sizeof(unsigned char)	creation second
        public byte hcHund;			//sizeof(unsigned char)	creation 1/100 second
        public uint dboffset;		//sizeof(unsigned int)	offset into the file to the root node

        /// <summary>
        /// Every field stays zero until Read or SetHeader fills it.
        /// </summary>
        public FST_FileHeader()
        {
            hSize = 0;
            hYear = 0;
            hMonth = 0;
            hDay = 0;
            hcYear = 0;
            hcMonth = 0;
            hcDay = 0;
            hcHour = 0;
            hcMin = 0;
            hcSec = 0;
            hcHund = 0;
            dboffset = 0;
        }

        private FST_FileHeader(
            int Size,
            Int16 Year,
            byte Month,
            byte Day,
            Int16 cYear,
            byte cMonth,
            byte cDay,
            byte cHour,
            byte cMin,
            byte cSec,
            byte cHund,
            uint offset
            )
        {
            hSize = Size;
            hYear = Year;
            hMonth = Month;
            hDay = Day;
            hcYear = cYear;
            hcMonth = cMonth;
            hcDay = cDay;
            hcHour = cHour;
            hcMin = cMin;
            hcSec = cSec;
            hcHund = cHund;
            dboffset = offset;
        }

        /// <summary>
        /// Expects the stream to sit at the start of the header and consumes exactly 20
        /// little-endian bytes in the same order Write uses; BinaryReader throws
        /// EndOfStreamException if fewer bytes remain.
        /// </summary>
        public void Read(BinaryReader br)
        {
            hSize = br.ReadInt32();
            hYear = br.ReadInt16();
            hMonth = br.ReadByte();
            hDay = br.ReadByte();
            hcYear = br.ReadInt16();
            hcMonth = br.ReadByte();
            hcDay = br.ReadByte();
            hcHour = br.ReadByte();
            hcMin = br.ReadByte();
            hcSec = br.ReadByte();
            hcHund = br.ReadByte();
            dboffset = br.ReadUInt32();
        }
        
        /// <summary>
        /// Writes the fields back to back in little-endian form with no padding, so the output is
        /// exactly GetStructSize() bytes long.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            bw.Write(hSize);
            bw.Write(hYear);
            bw.Write(hMonth);
            bw.Write(hDay);
            bw.Write(hcYear);
            bw.Write(hcMonth);
            bw.Write(hcDay);
            bw.Write(hcHour);
            bw.Write(hcMin);
            bw.Write(hcSec);
            bw.Write(hcHund);
            bw.Write(dboffset);
        }

        /// <summary>
        /// Counts the on-disk width of each field, not the in-memory class size: 4 + 2 + 1 + 1 + 2
        /// + six single bytes + 4 = 20.
        /// </summary>
        public int GetStructSize()
        {
            int totSize = 0;
            totSize += sizeof(int);
            totSize += sizeof(Int16);
            totSize += sizeof(byte);
            totSize += sizeof(byte);
            totSize += sizeof(Int16);
            totSize += sizeof(byte);
            totSize += sizeof(byte);
            totSize += sizeof(byte);
            totSize += sizeof(byte);
            totSize += sizeof(byte);
            totSize += sizeof(byte);
            totSize += sizeof(uint);
            return totSize;
        }

        public void SetHeader(uint offset)
        {
            hSize = GetStructSize();
            hYear = 1993;
            hMonth = 10;
            hDay = 25;
            // The local clock is read once, so every time part comes from the same instant. No
            // cast can overflow, because month, day, hour, minute and second each fit in a byte
            // and the year fits in Int16. For example, 987 ms gives hcHund 98.
            DateTime now = DateTime.Now;
            hcYear = (short)now.Year;
            hcMonth = (byte)now.Month;
            hcDay = (byte)now.Day;
            hcHour = (byte)now.Hour;
            hcMin = (byte)now.Minute;
            hcSec = (byte)now.Second;
            // Hundredths of a second.
            hcHund = (byte)(now.Millisecond / 10);
            dboffset = offset;
        }
    }
}

// Stands in for Microsoft SQL Server: the TDS wire format (packets, tokens, data types) that the stand-in reads and writes.
// Only what SqlClient and FreeTDS use against it; see Program.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
	/// <summary>A TDS data type as TYPE_INFO describes it.</summary>
	sealed class TdsType
	{
		public byte Code;
		public int MaxLen;
		public byte Precision, Scale;
		public uint UserType;
		public bool NoValue;
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

		public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F, Guid = 0x24, DecimalN = 0x6A, NumericN = 0x6C,
			DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B,
			BigVarBinary = 0xA5, BigVarChar = 0xA7, BigBinary = 0xAD, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF,
			Text = 0x23, Image = 0x22, NText = 0x63;

		public TdsType(byte code, int maxLen) { Code = code; MaxLen = maxLen; }
		public static TdsType Int => new TdsType(IntN, 4);
		public static TdsType BigInt => new TdsType(IntN, 8);
		public static TdsType Bit => new TdsType(BitN, 1);
		public static TdsType Float => new TdsType(FltN, 8);
		public static TdsType DateTime => new TdsType(DateTimN, 8);
		public static TdsType String(bool max) => new TdsType(NVarChar, max ? 0xFFFF : 8000);
		public static TdsType Binary(bool max) => new TdsType(BigVarBinary, max ? 0xFFFF : 8000);
		public static TdsType Timestamp => new TdsType(BigBinary, 8) { UserType = 80 };

		bool ShortLen => Code == BigVarBinary || Code == BigVarChar || Code == BigBinary || Code == BigChar || Code == NVarChar || Code == NChar;
		bool LongLen => Code == Text || Code == Image || Code == NText;
		bool IsChar => Code == BigVarChar || Code == BigChar || Code == Text;
		bool IsUnicode => Code == NVarChar || Code == NChar || Code == NText;
		public bool IsPlp => ShortLen && MaxLen == 0xFFFF;

		/// <summary>Reads TYPE_INFO (of an RPC parameter); fixed-length types come back as their nullable forms.</summary>
		public static TdsType Read(TdsReader r)
		{
			byte code = r.U8();
			switch (code)
			{
				case 0x1F: return new TdsType(NVarChar, 8000) { NoValue = true }; // NULLTYPE: no value follows
				case 0x30: return new TdsType(IntN, 1);
				case 0x34: return new TdsType(IntN, 2);
				case 0x38: return new TdsType(IntN, 4);
				case 0x7F: return new TdsType(IntN, 8);
				case 0x32: return new TdsType(BitN, 1);
				case 0x3B: return new TdsType(FltN, 4);
				case 0x3E: return new TdsType(FltN, 8);
				case 0x3A: return new TdsType(DateTimN, 4);
				case 0x3D: return new TdsType(DateTimN, 8);
				case 0x7A: return new TdsType(MoneyN, 4);
				case 0x3C: return new TdsType(MoneyN, 8);
			}
			var t = new TdsType(code, 0);
			if (code == DateN) return t;
			if (code == TimeN || code == DateTime2N || code == DateTimeOffsetN) { t.Scale = r.U8(); return t; }
			if (t.ShortLen) t.MaxLen = r.U16();
			else if (t.LongLen) t.MaxLen = (int)r.U32();
			else if (code == IntN || code == BitN || code == FltN || code == MoneyN || code == DateTimN || code == Guid || code == DecimalN || code == NumericN) t.MaxLen = r.U8();
			else throw new NotSupportedException("TDS type 0x" + code.ToString("X2") + " is not supported by the SQL Server stand-in");
			if (code == DecimalN || code == NumericN) { t.Precision = r.U8(); t.Scale = r.U8(); }
			if (t.IsChar || t.IsUnicode) r.Skip(5);
			return t;
		}

		/// <summary>Reads a value of this type (RPC parameter form) as a SQLite value: long, double, string, byte[] or null.</summary>
		public object ReadValue(TdsReader r)
		{
			byte[] b;
			if (NoValue) b = null;
			else if (IsPlp) b = r.Plp();
			else if (ShortLen) { int n = r.U16(); b = n == 0xFFFF ? null : r.Bytes(n); }
			else if (LongLen) { uint n = r.U32(); b = n == 0xFFFFFFFF ? null : r.Bytes((int)n); }
			else { int n = r.U8(); b = n == 0 ? null : r.Bytes(n); }
			if (b == null) return null;
			switch (Code)
			{
				case IntN: return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b) : b.Length == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b);
				case BitN: return (long)(b[0] != 0 ? 1 : 0);
				case FltN: return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
				case MoneyN: return (b.Length == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4))) / 10000.0;
				case DecimalN: case NumericN:
					{
						var mag = new System.Numerics.BigInteger(b.AsSpan(1), true);
						double d = (double)mag / Math.Pow(10, Scale);
						return b[0] == 0 ? -d : d;
					}
				case DateTimN: return Sql.DateText(b.Length == 4
					? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
					: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
				case DateN: return Sql.DateText(new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16));
				case DateTime2N:
					{
						int tl = b.Length - 3;
						ulong ticks = 0;
						for (int i = tl - 1; i >= 0; i--) ticks = ticks << 8 | b[i];
						for (int i = Scale; i < 7; i++) ticks *= 10;
						int days = b[tl] | b[tl + 1] << 8 | b[tl + 2] << 16;
						return Sql.DateText(new DateTime(1, 1, 1).AddDays(days).AddTicks((long)ticks));
					}
				case Guid: return new System.Guid(b).ToString();
			}
			if (IsUnicode) return Encoding.Unicode.GetString(b);
			if (IsChar) return Encoding.Latin1.GetString(b);
			return b;
		}

		public void Write(TdsWriter w)
		{
			w.U8(Code);
			if (ShortLen) w.U16((ushort)MaxLen);
			else if (LongLen) w.U32((uint)MaxLen);
			else if (Code == TimeN || Code == DateTime2N || Code == DateTimeOffsetN) w.U8(Scale);
			else if (Code != DateN) w.U8((byte)MaxLen);
			if (Code == DecimalN || Code == NumericN) { w.U8(Precision); w.U8(Scale); }
			if (IsChar || IsUnicode) w.Bytes(Collation);
		}

		/// <summary>Writes a SQLite value (long, double, string, byte[] or null) as a value of this type.</summary>
		public void WriteValue(TdsWriter w, object v)
		{
			byte[] b = v == null ? null : Encode(v);
			if (IsPlp)
			{
				if (b == null) { w.U64(ulong.MaxValue); return; }
				w.U64((ulong)b.Length);
				if (b.Length > 0) { w.U32((uint)b.Length); w.Bytes(b); }
				w.U32(0);
			}
			else if (ShortLen) { if (b == null) w.U16(0xFFFF); else { w.U16((ushort)b.Length); w.Bytes(b); } }
			else if (LongLen) { if (b == null) w.U8(0); else { w.U8(16); w.Bytes(new byte[24]); w.U32((uint)b.Length); w.Bytes(b); } }
			else if (b == null) w.U8(0);
			else { w.U8((byte)b.Length); w.Bytes(b); }
		}

		byte[] Encode(object v)
		{
			switch (Code)
			{
				case IntN:
					{
						long n = Sql.ToInt64(v);
						return MaxLen == 1 ? new[] { (byte)n } : MaxLen == 2 ? BitConverter.GetBytes((short)n) : MaxLen == 4 ? BitConverter.GetBytes(checked((int)n)) : BitConverter.GetBytes(n);
					}
				case BitN: return new[] { (byte)(Sql.ToInt64(v) != 0 ? 1 : 0) };
				case FltN: return MaxLen == 4 ? BitConverter.GetBytes((float)Sql.ToDouble(v)) : BitConverter.GetBytes(Sql.ToDouble(v));
				case MoneyN:
					{
						long m = (long)Math.Round(Sql.ToDouble(v) * 10000);
						if (MaxLen == 4) return BitConverter.GetBytes((int)m);
						var r = new byte[8];
						BitConverter.GetBytes((int)(m >> 32)).CopyTo(r, 0);
						BitConverter.GetBytes((uint)m).CopyTo(r, 4);
						return r;
					}
				case DateTimN:
					{
						DateTime d = Sql.ToDateTime(v);
						var r = new byte[MaxLen];
						if (MaxLen == 4)
						{
							BitConverter.GetBytes((ushort)(d.Date - new DateTime(1900, 1, 1)).Days).CopyTo(r, 0);
							BitConverter.GetBytes((ushort)d.TimeOfDay.TotalMinutes).CopyTo(r, 2);
							return r;
						}
						int days = (d.Date - new DateTime(1900, 1, 1)).Days;
						long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
						if (ticks >= 300L * 86400) { days++; ticks = 0; }
						BitConverter.GetBytes(days).CopyTo(r, 0);
						BitConverter.GetBytes((uint)ticks).CopyTo(r, 4);
						return r;
					}
				case Guid: return System.Guid.Parse(Convert.ToString(v, CultureInfo.InvariantCulture)).ToByteArray();
				case DecimalN: case NumericN:
					{
						var n = new System.Numerics.BigInteger(Math.Round(Math.Abs(Sql.ToDouble(v)) * Math.Pow(10, Scale)));
						var r = new byte[MaxLen];
						r[0] = (byte)(Sql.ToDouble(v) < 0 ? 0 : 1);
						n.ToByteArray(true).CopyTo(r, 1);
						return r;
					}
			}
			if (IsUnicode) return Encoding.Unicode.GetBytes(Sql.ToText(v));
			if (IsChar) return Encoding.Latin1.GetBytes(Sql.ToText(v));
			if (Code == DateN || Code == TimeN || Code == DateTime2N || Code == DateTimeOffsetN)
				throw new NotSupportedException("the SQL Server stand-in returns no date, time, datetime2 or datetimeoffset values; use datetime");
			byte[] bin = Sql.ToBytes(v);
			if (Code == BigBinary && bin.Length < MaxLen) Array.Resize(ref bin, MaxLen);
			return bin;
		}
	}

	/// <summary>Reads the little-endian fields of a request's payload.</summary>
	sealed class TdsReader
	{
		readonly byte[] _b;
		public int Pos;
		public TdsReader(byte[] b, int pos = 0) { _b = b; Pos = pos; }
		public bool End => Pos >= _b.Length;
		public byte U8() => _b[Pos++];
		public ushort U16() { var v = BitConverter.ToUInt16(_b, Pos); Pos += 2; return v; }
		public uint U32() { var v = BitConverter.ToUInt32(_b, Pos); Pos += 4; return v; }
		public ulong U64() { var v = BitConverter.ToUInt64(_b, Pos); Pos += 8; return v; }
		public void Skip(int n) => Pos += n;
		public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(_b, Pos, r, 0, n); Pos += n; return r; }
		public string Chars(int n) { var s = Encoding.Unicode.GetString(_b, Pos, n * 2); Pos += n * 2; return s; }
		public string BVarChar() => Chars(U8());
		public string UsVarChar() => Chars(U16());
		public byte[] Plp()
		{
			ulong total = U64();
			if (total == ulong.MaxValue) return null;
			var ms = new MemoryStream();
			for (uint n = U32(); n != 0; n = U32()) { ms.Write(_b, Pos, (int)n); Pos += (int)n; }
			return ms.ToArray();
		}
	}

	/// <summary>Builds a response's payload; Send cuts it into packets.</summary>
	sealed class TdsWriter
	{
		readonly MemoryStream _ms = new MemoryStream();
		int _lastDoneStatus = -1;
		public void U8(byte v) => _ms.WriteByte(v);
		public void U16(ushort v) => _ms.Write(BitConverter.GetBytes(v));
		public void U32(uint v) => _ms.Write(BitConverter.GetBytes(v));
		public void I32(int v) => _ms.Write(BitConverter.GetBytes(v));
		public void U64(ulong v) => _ms.Write(BitConverter.GetBytes(v));
		public void Bytes(byte[] b) => _ms.Write(b);
		public void BVarChar(string s) { U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
		public void UsVarChar(string s) { U16((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
		public bool Empty => _ms.Length == 0;

		public const ushort DoneMore = 0x01, DoneError = 0x02, DoneInXact = 0x04, DoneCount = 0x10, DoneAttn = 0x20;
		public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;

		public void WriteDone(byte token, ushort status, ushort curCmd, long count)
		{
			U8(token);
			_lastDoneStatus = (int)_ms.Position;
			U16(status);
			U16(curCmd);
			U64((ulong)count);
		}

		/// <summary>The last DONE of a response says no more results follow.</summary>
		public void EndResponse()
		{
			if (_lastDoneStatus < 0) { WriteDone(Done, 0, 0, 0); return; }
			var b = _ms.GetBuffer();
			b[_lastDoneStatus] &= unchecked((byte)~DoneMore);
		}

		public void Message(bool error, int number, byte state, byte cls, string text, string proc, int line)
		{
			var body = new TdsWriter();
			body.I32(number); body.U8(state); body.U8(cls);
			body.UsVarChar(text); body.BVarChar("SqlServer"); body.BVarChar(proc ?? ""); body.I32(line);
			U8(error ? (byte)0xAA : (byte)0xAB);
			U16((ushort)body._ms.Length);
			Bytes(body._ms.ToArray());
		}

		public void EnvChange(byte type, string newValue, string oldValue)
		{
			var body = new TdsWriter();
			body.U8(type); body.BVarChar(newValue); body.BVarChar(oldValue);
			U8(0xE3); U16((ushort)body._ms.Length); Bytes(body._ms.ToArray());
		}

		public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
		{
			U8(0xE3); U16((ushort)(3 + newValue.Length + oldValue.Length)); U8(type);
			U8((byte)newValue.Length); Bytes(newValue); U8((byte)oldValue.Length); Bytes(oldValue);
		}

		public void ColMetaData(IList<string> names, IList<TdsType> types)
		{
			U8(0x81);
			U16((ushort)names.Count);
			for (int i = 0; i < names.Count; i++)
			{
				U32(types[i].UserType);
				U16(0x0009); // nullable, updatable unknown
				types[i].Write(this);
				BVarChar(names[i]);
			}
		}

		public void Send(NetworkStream s, byte type, int packetSize)
		{
			var all = _ms.ToArray();
			int max = packetSize - 8, pos = 0;
			byte id = 1;
			do
			{
				int n = Math.Min(max, all.Length - pos);
				var p = new byte[n + 8];
				p[0] = type;
				p[1] = (byte)(pos + n >= all.Length ? 1 : 0);
				p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
				p[6] = id++;
				Buffer.BlockCopy(all, pos, p, 8, n);
				s.Write(p);
				pos += n;
			} while (pos < all.Length);
		}
	}
}

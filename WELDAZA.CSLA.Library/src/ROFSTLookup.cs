using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Reads the RO.FST file that the RO editor writes (kept in ROFst.ROLookup) and answers the
	/// values, types and titles of its referenced objects.
	/// Layout, all little-endian, strings one byte a character and ended by a zero:
	/// a 20-byte header whose last uint is the offset of the database-information block;
	/// per database its group and RO records, an ID-to-offset index and an accessory-page index;
	/// the database-information block: uint length, ushort count, count entries of
	/// (ushort ID, type, accessory-page width; uint group, index, accessory list and end offsets;
	/// uint title and prefix offsets, counted from the end of the count), then the strings.
	/// A group record is (uint ID, uint parent ID, ushort n, n × (uint offset, ushort type, title));
	/// an RO record is (uint ID, uint parent ID, short -1, ushort type, value, accessory page ID).
	/// An ROID is the database ID in 4 hex digits and the record ID in 8; a longer ROID is looked up
	/// by its first 12 digits.
	/// </summary>
	public class ROFSTLookup
	{
		#region Structures
		public struct rochild
		{
			public int ID;
			public int ParentID;
			public int type;
			public string title;
			public string roid;
			public string appid;
			public string value;
			public rochild[] children;
		}
		public struct rodbi
		{
			public int dbiID;
			public int dbiType;
			public int dbiAW;
			public string dbiTitle;
			public string dbiAP;
			public int ID;
			public int ParentID;
			public rochild[] children;
		}
		public struct rofsthdr
		{
			public int hSize;
			public rodbi[] myDbs;
		}
		#endregion
		#region Fields
		private rofsthdr _myHdr;
		public rofsthdr myHdr
		{
			get { return _myHdr; }
		}
		private DocVersionInfo _MyDocVersionInfo;
		public DocVersionInfo MyDocVersionInfo
		{
			get { return _MyDocVersionInfo; }
			set { _MyDocVersionInfo = value; }
		}
		// Every RO and group by its 12-digit ROID, and every RO by "prefix-accessory page ID".
		private Dictionary<string, rochild> dicRos = new Dictionary<string, rochild>();
		private Dictionary<string, rochild> dicRosByAccPageID = new Dictionary<string, rochild>();
		private byte[] _Bytes;
		#endregion
		#region Constructors
		public ROFSTLookup(ROFstInfo rofst) : this(rofst.ROLookup, null) { }
		public ROFSTLookup(ROFstInfo rofst, DocVersionInfo dvi) : this(rofst.ROLookup, dvi) { }
		public ROFSTLookup(byte[] roLookup, DocVersionInfo dvi)
		{
			_Bytes = roLookup;
			_MyDocVersionInfo = dvi;
			ParseIntoDictionary();
		}
		#endregion
		#region Reading the file
		private uint UInt(int offset)
		{
			return BitConverter.ToUInt32(_Bytes, offset);
		}
		private ushort UShort(int offset)
		{
			return BitConverter.ToUInt16(_Bytes, offset);
		}
		// The zero-ended string at offset; offset is moved past its zero.
		private string ZString(ref int offset)
		{
			StringBuilder sb = new StringBuilder();
			while (offset < _Bytes.Length && _Bytes[offset] != 0)
				sb.Append((char)_Bytes[offset++]);
			offset++;
			return sb.ToString();
		}
		private void ParseIntoDictionary()
		{
			_myHdr.hSize = BitConverter.ToInt32(_Bytes, 0);
			int dbOffset = (int)UInt(16);
			int count = UShort(dbOffset + 4);
			int entries = dbOffset + 6;
			_myHdr.myDbs = new rodbi[count];
			for (int i = 0; i < count; i++)
			{
				int entry = entries + i * 30;
				rodbi db = new rodbi();
				db.dbiID = UShort(entry);
				db.dbiType = UShort(entry + 2);
				db.dbiAW = UShort(entry + 4);
				int groupOffset = (int)UInt(entry + 6);
				int titleOffset = entries + (int)UInt(entry + 22);
				int apOffset = entries + (int)UInt(entry + 26);
				db.dbiTitle = ZString(ref titleOffset);
				db.dbiAP = ZString(ref apOffset);
				db.ID = (int)UInt(groupOffset);
				db.ParentID = (int)UInt(groupOffset + 4);
				db.children = LoadChildren(db, groupOffset);
				_myHdr.myDbs[i] = db;
			}
		}
		// The children of the group record at offset: groups with their own children, ROs with
		// their value and accessory page ID.
		private rochild[] LoadChildren(rodbi db, int groupOffset)
		{
			int n = UShort(groupOffset + 8);
			if (n == 0) return null;
			rochild[] children = new rochild[n];
			int offset = groupOffset + 10;
			for (int i = 0; i < n; i++)
			{
				int childOffset = (int)UInt(offset);
				rochild child = new rochild();
				child.type = UShort(offset + 4);
				offset += 6;
				child.title = ZString(ref offset);
				child.ID = (int)UInt(childOffset);
				child.ParentID = (int)UInt(childOffset + 4);
				child.roid = string.Format("{0:X4}{1:X8}", db.dbiID, child.ID);
				if (UShort(childOffset + 8) == 0xFFFF)
				{
					child.type = UShort(childOffset + 10);
					int valueOffset = childOffset + 12;
					child.value = ZString(ref valueOffset);
					child.appid = ZString(ref valueOffset);
					string key = (db.dbiAP.TrimEnd('-') + "-" + child.appid).ToUpper();
					if (!dicRosByAccPageID.ContainsKey(key)) dicRosByAccPageID.Add(key, child);
				}
				else
					child.children = LoadChildren(db, childOffset);
				dicRos[child.roid] = child;
				children[i] = child;
			}
			return children;
		}
		#endregion
		#region Lookups
		private static string Key12(string roid)
		{
			if (roid == null) return "";
			roid = roid.ToUpper();
			return roid.Length > 12 ? roid.Substring(0, 12) : roid;
		}
		// Unit-specific parts of a value (<U-...> and the like) are filled in from the procedure set.
		private string UnitSpecific(string value)
		{
			if (value == null || _MyDocVersionInfo == null) return value;
			return _MyDocVersionInfo.ProcessDocVersionSpecificInfo(value);
		}
		public rochild GetRoChild12(string roid)
		{
			rochild child;
			if (dicRos.TryGetValue(Key12(roid), out child)) return child;
			child = new rochild();
			child.ID = -1;
			child.type = -1;
			child.title = child.value = child.appid = "";
			child.roid = roid;
			return child;
		}
		public rochild GetRoChild(string roid)
		{
			rochild child = GetRoChild12(roid);
			if (child.value != null) child.value = UnitSpecific(child.value);
			return child;
		}
		/// <summary>
		/// The value of an RO, "?" when the ROID is not in the file.
		/// </summary>
		public string GetRoValue(string roid)
		{
			rochild child;
			if (!dicRos.TryGetValue(Key12(roid), out child) || child.value == null) return "?";
			return UnitSpecific(child.value);
		}
		public string GetROTitle(string roid)
		{
			rochild child;
			if (!dicRos.TryGetValue(Key12(roid), out child)) return "?";
			return child.title;
		}
		public rodbi GetRODatabase(int dbiID)
		{
			foreach (rodbi db in _myHdr.myDbs)
				if (db.dbiID == dbiID) return db;
			return new rodbi();
		}
		// An accessory-page token such as "<SP-PRESS>": the database prefix (with or without its
		// dash), a dash and the RO's accessory page ID. The generic prefixes SP and IG stand for
		// the setpoint and graphics prefixes of the procedure set.
		private bool FindByAccPagID(string accPageID, string spPrefix, string igPrefix, out rochild child)
		{
			string token = accPageID.Replace("<", "").Replace(">", "").Replace(" ", "").ToUpper();
			int dash = token.IndexOf('-');
			if (dash > 0)
			{
				string prefix = token.Substring(0, dash);
				if (prefix == "SP" && !string.IsNullOrEmpty(spPrefix)) prefix = spPrefix.TrimEnd('-').ToUpper();
				else if (prefix == "IG" && !string.IsNullOrEmpty(igPrefix)) prefix = igPrefix.TrimEnd('-').ToUpper();
				token = prefix + token.Substring(dash);
			}
			return dicRosByAccPageID.TryGetValue(token, out child);
		}
		/// <summary>
		/// The value of the RO named by its accessory page ID, null when there is none.
		/// </summary>
		public string GetROValueByAccPagID(string accPageID, string spPrefix, string igPrefix)
		{
			rochild child;
			if (!FindByAccPagID(accPageID, spPrefix, igPrefix, out child)) return null;
			return UnitSpecific(child.value);
		}
		public int? GetROTypeByAccPagID(string accPageID, string spPrefix, string igPrefix)
		{
			rochild child;
			if (!FindByAccPagID(accPageID, spPrefix, igPrefix, out child)) return null;
			return child.type;
		}
		public string GetROIDByAccPagID(string accPageID, string spPrefix, string igPrefix)
		{
			rochild child;
			if (!FindByAccPagID(accPageID, spPrefix, igPrefix, out child)) return null;
			return child.roid;
		}
		/// <summary>
		/// Every RO of one type (1 text, 2 table, 4 X/Y plot, 8 image), in file order.
		/// </summary>
		public List<rochild> GetRoChildrenByType(int type)
		{
			List<rochild> children = new List<rochild>();
			foreach (rodbi db in _myHdr.myDbs)
				AddChildrenByType(db.children, type, children);
			return children;
		}
		private void AddChildrenByType(rochild[] children, int type, List<rochild> found)
		{
			if (children == null) return;
			foreach (rochild child in children)
			{
				if (child.value != null && child.type == type) found.Add(child);
				AddChildrenByType(child.children, type, found);
			}
		}
		/// <summary>
		/// The ROIDs of every RO in the file, used to compare one RO.FST with another.
		/// </summary>
		public List<string> GetRoIDs()
		{
			List<string> roids = new List<string>();
			foreach (rochild child in dicRos.Values)
				if (child.value != null) roids.Add(child.roid);
			return roids;
		}
		public bool IsSetpointDB(int dbiID, DocVersionInfo dvi)
		{
			string spPrefix = dvi == null ? null : dvi.DocVersionConfig.RODefaults_setpointprefix;
			if (string.IsNullOrEmpty(spPrefix)) spPrefix = "SP";
			string dbiAP = GetRODatabase(dbiID).dbiAP ?? "";
			return string.Compare(dbiAP.TrimEnd('-'), spPrefix.TrimEnd('-'), true) == 0;
		}
		#endregion
	}
}

/*
 * Supplies a Windows Forms property grid with a drop-down of document style names for the format
 * of the current static MySection, and converts between those names and integer section-type
 * codes. The name-to-code table is built lazily on first read and cached in static fields shared
 * by all callers. Assigning MySection discards the table, so the next lookup rebuilds it from the
 * new section's format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	public class DocStyleListConverter : StringConverter
	{
		private static SortedList<String, int> _MyDocStyleList;
		private static SortedList<String, int> MyDocStyleList
		{
			get
			{ 
				if (_MyDocStyleList == null) LoadSortedList();
				return _MyDocStyleList;
			}
			set { _MyDocStyleList = value; }
		}
		private static Section _MySection;
		/// <summary>
		/// Clearing the cached list here is what makes a new section's styles appear; MySection
		/// must be assigned before any lookup, since LoadSortedList reads it.
		/// </summary>
		public static Section MySection { get { return _MySection; } set { _MySection = value; _MyDocStyleList = null;} }
		private static void LoadSortedList()
		{
			if (_MyDocStyleList == null)
			{
				_MyDocStyleList = new SortedList<String, int>();
				// Only styles not marked Inactive are kept, and each is coded as 10000 plus its
				// index, so a style with Index 3 maps to 10003. A repeated style name makes Add
				// throw.
				foreach (DocStyle ds in _MySection.MySectionInfo.ActiveFormat.PlantFormat.DocStyles.DocStyleList)
					if (!ds.Inactive)
						_MyDocStyleList.Add(ds.Name, 10000 + (int)ds.Index);
			}
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The drop-down offers only the style names, in the list's sorted key order.
			return new TypeConverter.StandardValuesCollection(new List<String>(MyDocStyleList.Keys));
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		public static int? ToInt(String docStyleName)
		{
			return MyDocStyleList[docStyleName];
		}
		public static String ToString(int? sectionType)
		{
			if (sectionType == null) return null;
			// Reverse lookup by value, so with the table above, 10003 gives back the name of the
			// style whose Index is 3.
			return MyDocStyleList.Keys[MyDocStyleList.IndexOfValue((int)sectionType)];
		}
		/// <summary>
		/// Same lookup as ToInt but returns a plain int; a name not in the table makes the
		/// SortedList indexer throw.
		/// </summary>
		public static int ToSectionType(String docStyleName)
		{
			return MyDocStyleList[docStyleName];
		}
	}//class DocStyleListConverter
}//namespace

/*
 * Supplies a property grid with a drop-down of every format, and converts between format names,
 * format IDs and loaded Format objects. All formats from FormatInfoList.Get are read once into a
 * static list keyed by FullName and kept for later calls. That list also holds an empty-string key
 * mapped to null, so the drop-down includes a blank choice. Each conversion method is a linear
 * scan over the cached values that skips the null entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Csla;
using Csla.Validation;
using System.Data.SqlClient;
using log4net;
using System.Data.SqlTypes;

namespace WELDAZA.CSLA.Library
{
	public class FormatList : StringConverter
	{
		private static SortedList<String, FormatInfo> _MyFormatInfoList;
		public static SortedList<String, FormatInfo> MyFormatInfoList
		{
			get
			{
				// The cached list has no reset, so formats added after the first load do not
				// appear.
				if (_MyFormatInfoList == null) LoadSortedList();
				return _MyFormatInfoList;
			}
		}
		private static void LoadSortedList()
		{
			if (_MyFormatInfoList == null)
			{
				_MyFormatInfoList = new SortedList<String, FormatInfo>();
				foreach (FormatInfo tmp in FormatInfoList.Get())
				{
					// Keys are FullName values, so two formats sharing a FullName make Add throw.
					_MyFormatInfoList.Add(tmp.FullName, tmp);
				}
				// The empty key sorts ahead of every other name, putting the blank (null) choice
				// first in the drop-down.
				_MyFormatInfoList.Add("", null);
			}
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Unlike a name list, the standard values here are the FormatInfo objects themselves,
			// including the null entry.
			return new TypeConverter.StandardValuesCollection(new List<FormatInfo>(MyFormatInfoList.Values));
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		public static int? ToInt(String formatName)
		{
			// Null and empty names both mean no format and yield null, matching the blank
			// drop-down entry.
			if (formatName == null || formatName == String.Empty) return null;
			foreach (FormatInfo formatInfo in MyFormatInfoList.Values)
				if (formatInfo != null && formatInfo.FullName == formatName)
					return formatInfo.FormatID;
			return null;
		}
		public static String ToString(int? formatID)
		{
			if (formatID == null) return null;
			foreach (FormatInfo formatInfo in MyFormatInfoList.Values)
				if (formatInfo != null && formatInfo.FormatID == formatID)
					return formatInfo.ToString();
			return null;
		}
		public static Format ToFormat(String formatName)
		{
			if (formatName == null || formatName == String.Empty) return null;
			foreach (FormatInfo formatInfo in MyFormatInfoList.Values)
				if (formatInfo != null && formatInfo.ToString() == formatName)
					return formatInfo.Get();
			return null;
		}
	}//class FormatList
}//namespace

using System;
using System.Text.RegularExpressions;

namespace WELDAZA.CSLA.Library
{
	public partial class Content
	{
		private Entry _MyEntry;
		[NonSerialized]
		private bool _EntryLooked = false;
		/// <summary>
		/// The library-document entry of a Word section's content; a content without one gets a new,
		/// unsaved entry with no document (MyDocument null), which is saved once it is given one.
		/// </summary>
		public Entry MyEntry
		{
			get
			{
				if (_MyEntry == null && !_EntryLooked) { _MyEntry = Entry.Get(_ContentID); _EntryLooked = true; }
				if (_MyEntry == null) _MyEntry = Entry.New(this, null, DateTime.Now, Jaldalin.Base.Library.ObvolorSettings.UserID);
				return _MyEntry;
			}
		}
		/// <summary>
		/// Turns one RO link of a table's cell data into plain text: the whole link (linkMatch, in
		/// data) is replaced by the value it shows (rollup). roMatch is the link's parsed form.
		/// </summary>
		public static string ConvertGridROsToText(string data, Match linkMatch, Match roMatch, string rollup)
		{
			return data.Substring(0, linkMatch.Index) + rollup + data.Substring(linkMatch.Index + linkMatch.Length);
		}
	}
}

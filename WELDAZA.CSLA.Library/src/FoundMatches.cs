using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// The replace words found in a step's text, collected before any is replaced: a word is kept
	/// only where no link and no word found earlier (higher in the format's list) stands, so one
	/// replacement never feeds another.
	/// </summary>
	public class FoundMatches
	{
		private class FoundMatch
		{
			public Match MyMatch;
			public ReplaceStr MyWord;
			public FoundMatch(Match myMatch, ReplaceStr myWord)
			{
				MyMatch = myMatch;
				MyWord = myWord;
			}
		}
		private string _Text;
		private VE_Font _Font;
		private ItemInfo _MyItemInfo;
		// Start and end of each stretch of text that no replace word may touch.
		private List<KeyValuePair<int, int>> _Protected = new List<KeyValuePair<int, int>>();
		private SortedList<int, FoundMatch> _Matches = new SortedList<int, FoundMatch>();
		public FoundMatches(string text, VE_Font font, ItemInfo myItemInfo)
		{
			_Text = text;
			_Font = font;
			_MyItemInfo = myItemInfo;
		}
		/// <summary>
		/// Marks each link that regFindLink finds as untouchable; with replaceWordsInROs the shown
		/// value of an RO link stays open to replace words.
		/// </summary>
		public void AddLink(Regex regFindLink, bool replaceWordsInROs, DocVersionInfo myDocVersion)
		{
			foreach (Match m in regFindLink.Matches(_Text))
			{
				int valueStart = m.Value.IndexOf(@"\v0 ");
				int valueEnd = m.Value.LastIndexOf(@"\v");
				if (replaceWordsInROs && m.Value.Contains("#Link:ReferencedObject") && valueStart >= 0 && valueEnd > valueStart)
				{
					_Protected.Add(new KeyValuePair<int, int>(m.Index, m.Index + valueStart + 4));
					_Protected.Add(new KeyValuePair<int, int>(m.Index + valueEnd, m.Index + m.Length));
				}
				else
					_Protected.Add(new KeyValuePair<int, int>(m.Index, m.Index + m.Length));
			}
		}
		private bool Overlaps(int start, int end)
		{
			foreach (KeyValuePair<int, int> p in _Protected)
				if (start < p.Value && end > p.Key) return true;
			foreach (FoundMatch fm in _Matches.Values)
				if (start < fm.MyMatch.Index + fm.MyMatch.Length && end > fm.MyMatch.Index) return true;
			return false;
		}
		/// <summary>
		/// Keeps each match of the replace word that is clear of links and of earlier words.
		/// </summary>
		public void Add(Regex myRegex, ReplaceStr myWord)
		{
			foreach (Match m in myRegex.Matches(_Text))
				if (m.Length > 0 && !Overlaps(m.Index, m.Index + m.Length))
					_Matches.Add(m.Index, new FoundMatch(m, myWord));
		}
		/// <summary>
		/// The text with every kept match replaced. Bold, underline and italics commands of a
		/// replacement are dropped where the step's font has that style already, so that the
		/// replacement does not end it.
		/// </summary>
		public string ReplaceMatches()
		{
			string text = _Text;
			for (int i = _Matches.Count - 1; i >= 0; i--)
			{
				FoundMatch fm = _Matches.Values[i];
				string with = fm.MyWord.ReplaceWith;
				if (_Font != null)
				{
					if ((_Font.Style & E_Style.Bold) != 0) with = Regex.Replace(with, @"\\b0?(?![a-z]) ?", "");
					if ((_Font.Style & E_Style.Underline) != 0) with = Regex.Replace(with, @"\\ul(none)?(?![a-z]) ?", "");
					if ((_Font.Style & E_Style.Italics) != 0) with = Regex.Replace(with, @"\\i0?(?![a-z]) ?", "");
				}
				text = text.Substring(0, fm.MyMatch.Index) + with + text.Substring(fm.MyMatch.Index + fm.MyMatch.Length);
			}
			return text;
		}
		/// <summary>
		/// True when none of the units (numbers separated by commas, each after prefix) is the
		/// unit of the item's procedure set; false for a procedure set without units.
		/// </summary>
		public static bool DiffUnit(string units, ItemInfo myItemInfo, string prefix)
		{
			string myUnit = myItemInfo.MyDocVersion.DocVersionConfig.Unit_Number;
			if (string.IsNullOrEmpty(myUnit)) return false;
			foreach (string unit in units.Split(','))
				if (string.Compare(prefix + unit.Trim(), myUnit, true) == 0) return false;
			return true;
		}
	}
}

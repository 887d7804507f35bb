/*
 * Turns template strings into lists of output pieces and renders them, optionally filtered by a
 * menu selector `mi`. A `strList` walks a string and splits it into plain text and brace
 * constructs. Those constructs define variables, use variables, list menu choices or pick a choice
 * by a condition. Variables and menus live in a `varList` and a `menuList` that each `strList`
 * holds and passes down to nested definitions, so the pieces share them. `strList2` does a similar
 * split on `<...>` spans, evaluating each through `ROProcessTools`. The structs at the end are
 * plain records of group, entry and difference data.
 */
using System;
using Utils;
using System.Collections;

namespace ROFST_FILE
{
	//---------------------------------------------------
	//          base class        
	//---------------------------------------------------
	public class strEntry
	{
		public strEntry ()
		{
		}
		public virtual string toText(int mi)
		{
			return "";
		}
		public virtual int getLength(int mi)
		{
			return 0;
		}
	}
	
	//
	public class seText : strEntry
	{
		public string str;
		public int len;

		/// <summary>
		/// Keeps only the first `inlen` characters of `instr`, so the stored length always equals
		/// the text length.
		/// </summary>
		public seText (string instr, int inlen)
		{
			str = instr.Substring(0, inlen);
			len = inlen;
		}
		override public string toText(int mi)
		{
			return str;
		}
		override public int getLength(int mi)
		{
			return len;
		}
	}
	//
	public class seUser : strEntry
	{
		string uvalue;
		int    len;

		/// <summary>
		/// The text is evaluated once here, so later `toText` calls return the same stored result
		/// whatever `mi` they receive.
		/// </summary>
		public seUser (string str, int l)
		{
			uvalue=ROProcessTools.evaluate(str, l);
			len = uvalue.Length;
		}
		override public string toText(int mi)
		{
			return uvalue;
		}
		override public int getLength(int mi)
		{
			return len;
		}
	}

	//
	public  class strList
	{
		public varList  vList;
		public menuList mList;
		ArrayList aryStrEntry;

		public strList (string str)
		{
			vList = new varList();
			mList = new menuList();
			aryStrEntry = new ArrayList();
			Process(str, str.Length);
		}

		/// <summary>
		/// Passing null for either list gives this string its own empty list; otherwise the
		/// caller's list is shared, so definitions and menus found here land in the caller's
		/// collections.
		/// </summary>
		public strList (string str, int l, varList vl, menuList ml)
		{
			if(vl == null)
				vList = new varList();
			else
				vList = vl;
			if(ml == null)
				mList = new menuList();
			else
				mList = ml;
			if (aryStrEntry == null)
				aryStrEntry = new ArrayList();
			Process(str.Substring(0, l), l);
		}

		public void Add(strEntry se)
		{
			aryStrEntry.Add(se);
		}

		/// <summary>
		/// Picks one option from `opt`, a run of `{key=text}` groups whose total length is `lo`, by
		/// comparing each key to the evaluated `cnd`, then parses the chosen text into this list.
		/// For `{ab=xyz}`, if `matchingBrace` returns 7, then `vl` is 8, `iequ` is 3, the key
		/// length `vll` is 2 and `vstrlen` is 8-2-3 = 3, which selects "xyz".
		/// </summary>
		public void  processCondition(string cnd, string opt, int lc, int lo)
		{
			string evaluted = ROProcessTools.evaluate(cnd, lc);
			int    len = evaluted.Length;
			string thedef  = null;
			int thedeflen   = 0;
			string sxstr = null;
			int    sxstrlen = 0;

			while(lo>0 && thedef == null)
			{
				int lbrace   = ROProcessTools.matchingBrace(opt);
				int iequ     = opt.IndexOf('=');
				int vl       = lbrace + 1; 
				int vll      = iequ - 1;
				int vstrlen  = vl-vll-3;
			
				// The first option becomes the fallback, but any later option with an empty key
				// (`=` right after the brace) replaces it.
				if(sxstr == null || iequ == 1)
				{
					sxstr    = opt.Substring(iequ+1, vstrlen);
					sxstrlen = vstrlen;
				}

				// A match needs the evaluated value to have exactly the key's length and to start
				// with the key, so it is an exact equality.
				if(len == vll && evaluted.StartsWith(opt.Substring(1, vll)))
				{
					thedef = opt.Substring(iequ+1, vstrlen);
					thedeflen = vstrlen;
				}
				opt    = opt.Substring(vl);
				lo    -= vl;
			}

			// If nothing matched and there were no options, `thedeflen` stays 0 and `Process` adds
			// nothing.
			if(thedef == null)
			{
				thedef    = sxstr;
				thedeflen = sxstrlen;
			}
			Process(thedef, thedeflen);
		}
		/// <summary>
		/// `str` is the inner text of one brace pair and `l` is its length. With no `{` or `=`
		/// inside, the text is a variable use. A leading `{` starts a menu, a later `{` starts a
		/// condition whose name is the text before it, and `=` defines a variable, which adds no
		/// output. `nfnd` is set to 1 only when a variable use finds no definition.
		/// </summary>
		public void processBrace(string str, int l, ref int nfnd)
		{
			int  pos = ROProcessTools.nextDelimiter("{=", str, l);
			if (pos == -1)
			{
				strList s = null;
				s  = vList.lookFor(str, l);
				if(s != null)
					Add(new seVarUse(s));
				else
					nfnd = 1;
			}
			else
				if(str[pos] == '{')
				{
					if(pos == 0)
					{
						// Every menu in this string is added to the same `mList`, and each
						// `seMenuUse` refers to that whole shared list, so it renders every choice
						// collected so far.
						mList.Process(str, l, vList);
						Add(new seMenuUse(mList));
					}
					else
						processCondition(str, str.Substring(pos), pos, l-pos);
				}
				else
					vList.Add(str, str.Substring(pos+1), pos, l-pos-1, mList);
		}
		/// <summary>
		/// Splits the first `len` characters into literal text and braced parts. For "ab{x}cd",
		/// "ab" becomes text. Then, if `matchingBrace` returns 2 for "{x}cd", `brace` is 3 and
		/// `processBrace` gets "x" with length 1. The remaining "cd" becomes text on the next pass.
		/// </summary>
		public void  Process(string str, int len)
		{
			int  pos = -1;
			while(len > 0)
			{
				pos = ROProcessTools.nextDelimiter("{", str, len);
				if(pos == -1)
				{
					Add(new seText(str, len));
					len = 0;
				}
				else
				{
					int brace;
			
					if(pos > 0)
					{
						Add(new seText(str, pos));
						str = str.Substring(pos);
						len -= pos;
					}
					pos = ROProcessTools.matchingBrace(str) + 1;
					brace = pos;
					int nfnd = 0;
					processBrace(str.Substring(1), brace-2, ref nfnd);
					// An undefined variable use is kept as literal text, braces included.
					if(nfnd > 0)
					{
						Add(new seText(str, brace));
					}
					len -= brace; 
					str =  str.Substring(pos);
				}
			}
		}
		public string  toText(int mi)
		{
			System.Text.StringBuilder  mystr = new System.Text.StringBuilder();
			for(int i=0; i < aryStrEntry.Count; i++)
				mystr.Append(((strEntry)aryStrEntry[i]).toText(mi));

			return mystr.ToString();
		}
		/// <summary>
		/// Sums each piece's length for the same `mi`, so it matches the length of `toText(mi)`.
		/// </summary>
		public int  getLength(int mi)
		{
			int  length = 0;
			for(int i=0; i < aryStrEntry.Count; i++)
				length += ((strEntry)aryStrEntry[i]).getLength(mi);
			return length;
		}
		public int menuCount()
		{
			return mList.getCount();
		}
		public string getIds(ref int cnt)
		{
			return mList.getIds(ref cnt);
		}
	}

	//
	public class strList2
	{
		ArrayList aryStrEntry;
		public strList2 (string str)
		{

			int len = str.Length;
			if(aryStrEntry == null)
				aryStrEntry = new ArrayList();
			while(len > 0)
			{
				int pos = 
					ROProcessTools.nextDelimiter("<", str, len);
				int pos2 = 
					pos == -1 ? 
					-1  :
					ROProcessTools.nextDelimiter(">", 
					str.Substring(pos, str.Length-pos), str.Length-pos);

				if(pos == -1 || (pos > -1 && pos2 == -1))
				{
					Add(new seText(str, len));
					len = 0;
				}
				else
				{
					int brace; 

					if(pos > 0)
					{
						Add(new seText(str, pos));
						len -= pos;
						str =  str.Substring(pos);
					}
					pos = 
						ROProcessTools.nextDelimiter(">", str, len) + 1;
					brace = pos;
					string substr = str.Substring(1);
					// `brace` covers both angle brackets, so `brace-2` is the length of the text
					// between them.
					Add(new seUser(substr, brace-2));
					len -= brace;
					str = str.Substring(pos);
				}
			}

		}
		public void Add(strEntry se)
		{
			aryStrEntry.Add(se);
		}
		public string  toText()
		{
			System.Text.StringBuilder  mystr = new System.Text.StringBuilder();
			for(int i=0; i < aryStrEntry.Count; i++)
				mystr.Append(((strEntry)aryStrEntry[i]).toText(0));
			return mystr.ToString();
		}
	}

	//

	public class varEntry
	{
		string Name;
		int Len;
		strList  Definition;

		/// <summary>
		/// The definition is parsed when the variable is declared, not when it is used.
		/// </summary>
		public varEntry (string InName, string InDef, int lenInName, int lenInDef,
			varList vlist, menuList mlist)
		{
			Definition = new strList(InDef, lenInDef, vlist, mlist); 
			Name = InName.Substring(0, lenInName);
			Len = lenInName;
		}
		public strList lookFor(string nam, int l)
		{
			string NAME;
			NAME = nam.Substring(0, l);
			// The name matches only when its stored length equals `l` and the characters are
			// identical.
			if (l == Len && Name.CompareTo(NAME) == 0)
				return Definition;
			return null;
		}
	}

	//
	public class varList 
	{
		ArrayList varEntryAry;
		public varList ()
		{
			varEntryAry = new ArrayList();
		}
		/// <summary>
		/// A null `varList` is passed, so each definition is parsed with a fresh empty variable
		/// list while still sharing the caller's menu list. Inside a definition, a use of another
		/// variable is therefore kept as literal text.
		/// </summary>
		public void Add (string InName, string InDef, int lenInName, int lenInDef, menuList mlist)
		{
			varEntry vE = new varEntry(InName, InDef, lenInName, lenInDef, null, mlist);
			varEntryAry.Add(vE);
		}
		/// <summary>
		/// Entries are searched in insertion order, so if a name is defined twice the earlier
		/// definition wins.
		/// </summary>
		public strList lookFor(string str, int len)
		{
			strList found = null;
			for(int i=0; found == null && i<varEntryAry.Count; i++)
			{
				found = ((varEntry)varEntryAry[i]).lookFor(str, len);
			}
			return found;
		}
	}

	//
	public class seVarUse : strEntry
	{
		strList Def;
		
		public seVarUse (strList d)
		{
			Def = d;
		}
		override public string toText(int mi)
		{
			return Def.toText(mi);
		}
		override public int getLength(int mi)
		{
			return Def.getLength(mi);
		}
	}

	//
	public class menuEntry
	{
		byte id;
		strList definition;
		
		/// <summary>
		/// `li` is the key length: an empty key gives id 0, and otherwise only the key's first
		/// character is kept as the id.
		/// </summary>
		public menuEntry(string idptr, string def, int li, int ld, varList vlst)
		{
			definition = new strList(def, ld, vlst, null);
			if (li != 0)
				id = (byte)idptr[0];
			else
				id = 0;
		}
		public int getLength(int mi)
		{
			// An entry contributes only when `mi` equals its id, or when `mi` is -1, which shows
			// every entry.
			if(mi != id && mi != -1)
				return 0;
			return definition.getLength(mi);
		}
		virtual public string toText(int mi)
		{
			if(mi != id && mi != -1)
				return "";
			return definition.toText(mi);
		}
		public string getID()
		{
			return id.ToString();
		}
		public int getCount()
		{
			return 1;
		}
	}
	

	public class menuList : strEntry
	{
		ArrayList aryMenuList;		// of menuEntrys

		public menuList( )
		{
			aryMenuList = new ArrayList();
		}

		public void Add(menuEntry MnuEntry)
		{
			aryMenuList.Add(MnuEntry);
		}
		private int _getLength(int mi)
		{
			int MnuEntryCount = aryMenuList.Count;
			int length = 0;
			for(int i = 0; i < MnuEntryCount; i++)
			{
				length += ((menuEntry)aryMenuList[i]).getLength(mi);
			}
			return length;
		}
		/// <summary>
		/// Falls back in three steps, using the first selector whose total length is nonzero. It
		/// tries the requested `mi`, then 0 (entries with an empty key), then -1 (all entries).
		/// That selector is reported through `lookat`.
		/// </summary>
		private int _getLenAndLookat(int mi, ref int lookat)
		{
			int len = 0;
			lookat = mi;
			if (aryMenuList.Count > 0)
			{
				len = _getLength(lookat);
				if (len == 0)
				{
					lookat = 0;
					len = _getLength(lookat);
				}
				if (len == 0)
				{
					lookat = -1;
					len = _getLength(lookat);
				}
			}
			return len;
		}
		override public int getLength(int mi)
		{
			int stupid = 0;
			return _getLenAndLookat(mi, ref stupid);
		}

		override public string toText(int mi)
		{
			System.Text.StringBuilder mystr = new System.Text.StringBuilder();
			int lookat=0;
			int len = _getLenAndLookat(mi, ref lookat);
			if (aryMenuList.Count > 0)
			{
				for(int i = 0; i < aryMenuList.Count; i++)
				{
					string tt = ((menuEntry)aryMenuList[i]).toText(lookat);
					// When all entries are shown, a newline goes before each non-empty entry
					// except the first one in the list.
					if (lookat == -1)
						if (i>0 && !tt.Equals(""))
							mystr.Append("\n");
					mystr.Append(tt);
				}
			}
			return mystr.ToString();
		}

		/// <summary>
		/// Sets `cnt` to the entry count and concatenates each id's numeric value written as
		/// decimal digits.
		/// </summary>
		public string getIds(ref int cnt)
		{
			System.Text.StringBuilder  mystr = new System.Text.StringBuilder();
			cnt = getCount();
			int  cnt2 = aryMenuList.Count;
			for(int i = 0; i < cnt2; i++)
			{
				mystr.Append(((menuEntry)aryMenuList[i]).getID());
			}
			return mystr.ToString();
		}
		public int getCount()
		{
			int cnt = 0;
			int  cnt2 = aryMenuList.Count;
			for (int i=0; i < cnt2; i++)
			{
				cnt += ((menuEntry)aryMenuList[i]).getCount();
			}
			return cnt;
		}
		/// <summary>
		/// Expects `str` to start at the first `{` of a run of `{key=text}` groups of total length
		/// `l`, using the same length arithmetic as `processCondition`. The do-while adds at least
		/// one entry even when `l` is not positive.
		/// </summary>
		public void Process(string str, int l, varList v)
		{

			do
			{
				int pos= ROProcessTools.matchingBrace(str);
				int nxt = str.IndexOf('=');
				int brace = pos+1;

				int va   = nxt - 1;
				int vstrlen = brace - va - 3;
				Add(new menuEntry(str.Substring(1), str.Substring(nxt+1), va, vstrlen, v));
				str = str.Substring(brace);
				l -= brace;
			} while (l > 0);
		}
	}

	//
	public class seMenuUse : strEntry
	{
		menuList ml;
		public seMenuUse(menuList m)
		{
			ml = m;
		}
		override public string toText(int mi)
		{
			return ml.toText(mi);
		}
		override public int getLength(int mi)
		{
			return ml.getLength(mi);
		}
	}

	public struct AddGroup
	{
		public uint   grp_id;
		public uint   grp_parid;
		public string grp_name;
		public short  grp_type;
		public short  grp_stat;
		public uint   grp_offset;
		public int    grp_pargrpidx;
	}
	public struct AddRO
	{
		public uint   ro_id;
		public uint   ro_parid;
		public string ro_num;
		public string ro_desc;
		public string ro_val;
		public short  ro_type;
		public short  ro_stat;
		public int    ro_offset;
		public int    ro_pargrpidx;
	}
	public struct DiffRO
	{
		public uint   id;
		public short  type;
		public string desc;
		public string val;
		public uint   oldoff;
	}
	/// <summary>
	/// As a struct, a copy of this holds references to the same three lists, so changes made
	/// through a copy are seen by the original.
	/// </summary>
	public struct dbinew
	{
		public ArrayList aryAddedRO;
		public ArrayList aryAddedGroup;
		public ArrayList aryAddedDiff;
	}
	public struct locinc
	{
		public uint   maxloc;
		public int    inc;
	}
}

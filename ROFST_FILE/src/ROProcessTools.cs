/*
 * Formats procedure numbers and expands short tokens into values read from proc.ini, keeping
 * shared state in two static fields. ProcedureNumber and MaxProcNumLen set that state, and
 * evaluate reads it for tokens starting with a letter and '-'. UnitSpecific picks its rule from
 * the unit/procedure number entry: "#" returns the input unchanged, a leading '!' maps a lot
 * prefix through set.ini's replace section, and any other format wraps the trimmed number in the
 * format's text around its first '#'. matchingBrace and nextDelimiter are standalone string
 * scanners.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using Utils;

namespace ROFST_FILE
{
    public class ROProcessTools
    {
        /// <summary>
        /// Defaults to a single space; evaluate formats this value with UnitSpecific to name the
        /// proc.ini section for P- tokens.
        /// </summary>
        static private string PNumber = " ";						//PROCEDURE NUMBER
        /// <summary>
        /// Used as the length when UnitSpecific receives len 0, which is what evaluate passes.
        /// </summary>
        static private int mxPrcLen = 30;

        public static string ProcedureNumber
        {
            get
            {
                return PNumber;
            }

            set
            {
                PNumber = value.ToString();
            }
        }

        public static int MaxProcNumLen
        {
            get
            {
                return mxPrcLen;
            }

            set
            {
                mxPrcLen = value;
            }
        }

        /// <summary>
        /// Format the input string according the specific requirement
        /// </summary>
        /// <param name="str">the input string</param>
        /// <param name="len">Lot Number Length</param>
        /// <param name="trm">trim</param>
        /// <returns>the formatted string</returns>
        static public string UnitSpecific(string str, int len, int trm, int maxPrcNumLen)
        {
            string retValue = "";
            string brace_mute = "#";
            string fmt, _str;

            // Return if argument is empty
            if ((object)str == null || str.Length == 0)
                return null;

            if (len == 0)
                len = maxPrcNumLen;

            // Read the format of lot number
            Utils.PrivateProfile prof = new PrivateProfile("proc.ini");
            
            _str = prof.Attr("unit", "procedure number");

            // A missing format entry is treated as "#", so the input comes back unchanged.
            if (_str == null)
                _str = brace_mute;

            fmt = _str;
            
            if (fmt.Equals(brace_mute))
            {
                retValue = str;
            }
            else if (!fmt.Equals("") && fmt[0] == '!')
            {
                if (File.Exists("set.ini"))
                {
                    StringBuilder lotbuf = new StringBuilder();

                    // The lot is the first len characters after the leading spaces, with trailing
                    // whitespace removed. For example, "  AB12 X" with len 4 gives "AB12".
                    string strLine = str.TrimStart(" ".ToCharArray());
                    int end = strLine.Length;

                    if (len > end)
                        len = end;
                    
                    string lot = strLine.Substring(0, len);
                    lot = lot.TrimEnd(" \t\r\n".ToCharArray());

                    Utils.PrivateProfile set_ini = new PrivateProfile("set.ini");

                    string lotString;
                    lotString = set_ini.Attr("replace", lot);

                    if ((object)lotString == null || lotString.Equals(""))
                        lotString = lot;

                    int leng = lotString.Length;
                    int skip = leng - end;
                    _str = str;
                    strLine = lotString;
                    int ix = 0;

                    // Copies the leading spaces of str, stopping at its end if it holds only spaces.
                    for (ix = 0; ix < str.Length && str[ix] == ' '; ix++)
                        lotbuf.Append(" ");

                    int p = 0;

                    // Copies the replacement up to len characters. Once it runs out, the loop pads
                    // with spaces while trm is not 1 and i is below end, and otherwise stops. For
                    // example, replacement "Z9" with len 4 and end 6 gives "Z9" plus two spaces.
                    for (int i = 0; i < len; i++)
                    {
                        if (lotString != null && p < lotString.Length) 
                            lotbuf.Append(lotString[p++]);
                        else if (trm != 1 && i < end) 
                            lotbuf.Append(" ");
                        else
                            break;
                    }

                    if (trm == 0)
                    {
                        // ix counts the leading spaces, so adding len points just past the lot.
                        // For "  AB12 X" with len 4, ix is 6 and " X" is appended, giving "  Z9
                        // X".
                        for (ix += len; (object)str != null && ix < str.Length; ) 
                            lotbuf.Append(str[ix++]);
                    }

                    retValue = lotbuf.ToString();
                }
                else
                {
                    retValue = str;
                }
            }
            else 
            {
                StringBuilder prf = new StringBuilder();

                int begin = 0;
                int last = 0;
                int end = str.Length - 1;
                string space = "";

                // check first char
                if (str[0] == ' ') 
                    space = " ";
				
                if (!fmt.Equals(""))
                {
                    while ((fmt.Length > begin) && (fmt[begin] != '#'))
                    {
                        prf.Append(!space.Equals("") ? space : fmt[begin].ToString());
                        begin++;
                    }

                    // Skips the '#' itself, so the suffix starts after it.
                    if ((fmt.Length > begin) && (fmt[begin] != 0))
                        begin++;
                }

                if (str.Length > len)
                    end = len - 1;

                // Trims trailing spaces only inside the first len characters and always keeps
                // str[0].
                while (end > last && str[end] == ' ') 
                    end--;

                while (last <= end) 
                    prf.Append(str[last++]);

                while (begin < fmt.Length)
                {
                    prf.Append(!space.Equals("") ? space : fmt[begin].ToString());
                    begin++;
                }

                // Whatever follows the trimmed part goes after the suffix. For example, format
                // "A#B", str "12  X" and len 3 give "A12B  X".
                while (last < str.Length) 
                    prf.Append(str[last++]);

                retValue = prf.ToString();
            }

            return retValue;
		}

        /// <summary>
        /// Expects an opening brace at index 0 and counts nested pairs from index 1, returning the
        /// index of the brace that closes it. For example, "{a{b}c}" gives 6. A closing brace must
        /// exist, or indexing runs past the end.
        /// </summary>
        public static int matchingBrace(string str)
        {
            int i = 0;
            int cnt = 1;

            while (cnt > 0)
            {
                i++;
                switch (str[i])
                {
                    case '{':	++cnt; break;
                    case '}':	--cnt; break;
                }
            }
            return i;
        }

        /// <summary>
        /// Look for a delimiter
        /// </summary>
        static public int nextDelimiter(string delim, string str, int l)
        {
            int el = -1;
            int i = 0;

            // Checks the first l characters and returns the index of the first one found in delim,
            // or -1. For example, ",;" in "ab;c" with l 4 gives 2. l must not exceed str's length.
            while (l-- > 0 && el == -1)
            {
                if (delim.IndexOf(str[i]) > -1) 
                    el = i;
                i++;
            }

            return el;
        }

        static public string getProfile(string grp, string nam) 
        {
            return getProfile(grp, nam, 0);
        }

        static public string getProfile(string grp, string nam, int flag)
        {
            string value = null;

            if ((object)grp == null) 
                return null;

            Utils.PrivateProfile procedure_ini = new PrivateProfile("proc.ini");
            value = procedure_ini.Attr(grp, nam);

            if ((object)value == null)
                value = "";

            // With flag 0, a missing or empty entry gives a placeholder such as "<Unit-Number>".
            // Any other flag gives null, which is what evaluate's loop relies on to try the next
            // source.
            if (value.Equals(""))
            {
                if (flag == 0)
                    value = "<" + grp + "-" + nam + ">";
                else
                    return null;
            }

            return value;
        }

        static public string evaluate(string str, int len)
        {
            string value = null; 
            string org = "PSU";
            string _str;

            int index; 
            byte c, d;

            // Tokens like "S-TITLE" have a letter, a dash and a name. The character at str[len] is
            // saved in d and put back after the lookup, so str needs at least len+1 characters.
            if (str[1] == '-')
            {
                index = org.IndexOf(str.ToUpper()[0]);
                c = 0;

                if (index > -1)
                    c = (byte)org[index];
				
                d = (byte)str[len];
                str = str.Substring(0, len);
                
                // Starting at the token letter's position in "PSU", the loop tries the sources in
                // that order until one returns a value. For example, S- tries Procedure Set and
                // then Unit. A letter outside "PSU" makes index -1, so nothing is looked up.
                while (index > -1 && index < org.Length && org[index] != 0 && value == null)
                {
                    if (c == 0) 
                        c = (byte)str[0];

                    switch ((char)c) 
                    {
                        case 'U':
                            value = getProfile("Unit", str.Substring(2), (int)org[index]);
                            break;

                        case 'S':
                            value = getProfile("Procedure Set", str.Substring(2), (int)org[index]);
                            break;

                        case 'P':
                            // len 0 selects mxPrcLen and trm 1 suppresses padding, and the
                            // formatted procedure number becomes the section name.
                            _str = UnitSpecific(PNumber, 0, 1, mxPrcLen);
                            value = getProfile(_str, str.Substring(2), (int)org[index]);
                            break;

                        case 'T':
                            break;
                    }
					
                    if (value == null)
                    {
                        index++;
                        if (index < org.Length)
                            c = (byte)org[index];
                    }
                }

                StringBuilder sb = new StringBuilder(str);
                sb.Insert(len, (char)d);
                str = sb.ToString();
            }
            else
            {
                // Without a dash, only "U" and tokens starting with "ID" are looked up. Their flag
                // is 0, so a missing entry yields a placeholder instead of null.
                if ((len == 1) && (str.ToUpper()[0] == 'U'))
                {
                    value = getProfile("Unit", "Number");						
                }
                else if ((len == 2) && (str.ToUpper().StartsWith("ID")))
                {
                    value = getProfile("Unit", "ID");
                }
            }

            if ((object)value == null) 
            {
                // When nothing is found, up to len + 2 characters of str are returned, which in
                // the dash case means the token plus the saved character d.
                value = str.Substring(0, len + 2 > str.Length ? str.Length : len + 2);				
            }
			
            return value;
        }
    }
}

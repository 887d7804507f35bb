using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Jaldalin.Base.Library
{
    public class RtfTools
    {                // transforms text (markup + string) into a List<string> with strings of a max length as passed in len
        /// <summary>
        /// If the text has explicit breaks (\LINE, \line or CRLF), it is split only at those
        /// breaks, and len is not applied.
        /// </summary>
        public static List<string> SplitText(string text, int len)     
        {
            List<string> textlines = new List<string>();
            if (text.Contains("\\LINE ") || text.Contains("\r\n") || text.Contains("\\line "))
            {
                string[] wh = new string[] { "\\LINE ", "\r\n", "\\line " };
                return new List<string>(text.Split(wh, StringSplitOptions.None));
            }
			// countcc counts visible characters on the current line. fchar1 is the index of the
			// last space, and fchar2 the count before it. cc2 is the index where the current line
			// starts in text.
			int countcc = 0;
			int fchar1 = 0;
			int fchar2 = 0;
			int cc2 = 0;
			string rtfprefix = "";
			string rtftemp = "";
			for(int i = 0; i < text.Length;i++)
			{
				if(text[i] == '\\')
				{
					// A hex escape such as \'e9 is one visible character.
					Match m = Regex.Match(text.Substring(i), @"^\\'[a-fA-F0-9][a-fA-F0-9]");
					if(m.Success) 
					{
						i += m.Length - 1; // added 1 on count to include the //
						countcc++; // really only 1;
						continue; // don't save, see general rule below
					}
					m = Regex.Match(text.Substring(i), @"^\\[uU][a-fA-F0-9][a-fA-F0-9][a-fA-F0-9][?]");
					if(m.Success) 
					{
						i += m.Length - 1; // added 1 on count to include the //
						countcc++; // really only 1;
						continue; // don't save, see general rule below
					}
					m = Regex.Match(text.Substring(i), @"^\\[uU][a-fA-F0-9][a-fA-F0-9][a-fA-F0-9][a-fA-F0-9][?]");
					if(m.Success) 
					{
						i += m.Length - 1; // added 1 on count to include the //
						countcc++; // really only 1;
						continue; // don't save, see general rule below
					}
					// Any other control word up to a space takes no width. It updates the
					// formatting carried onto continuation lines.
					m = Regex.Match(text.Substring(i), @"^\\[^ ]*? ");
					if(m.Success) 
					{
						i += m.Length - 1; // added 1 on count to include the //
						rtfprefix = AdjustRtfPrefix(rtfprefix, m.Value);
						continue; // don't save, see general rule below
					}
					continue;
				}
				if(text[i] == ' ') { fchar1 = i; fchar2 = countcc; }
				countcc++;
				if(countcc > len)
				{
					// No space since the line start, so the line is broken at the current
					// character.
					if(fchar1 == 0) 
					{
						fchar1 = i;
						fchar2 = countcc - 2; // keep the current character on the next line.
					}
					textlines.Add(rtftemp + text.Substring(cc2,fchar1-cc2).Trim(" ".ToCharArray()));
					rtftemp = rtfprefix;
					if(rtftemp != "") rtftemp += " ";
					cc2 = text[fchar1] == ' ' ? fchar1 + 1 : fchar1;  // remove the space
					// Characters after the break space move to the new line. With len 10 and
					// "abcdef ghijk", the break comes at j with countcc 11 and fchar2 6, so the
					// new count is 11-6-1 = 4 (g, h, i, j).
					countcc = countcc - fchar2 - 1 > 0 ? countcc - fchar2 - 1 : 0;  // remove space and add back chars after space
					fchar1 = 0;
				}
			}
			if(countcc > 0 || cc2 < text.Length) textlines.Add(rtftemp + text.Substring(cc2).Trim(" ".ToCharArray()));
			return textlines;
        }
        /// <summary>
        /// Tracks underline, superscript/subscript, bold and italic as they are switched on and
        /// off, so a continuation line starts with the formatting in effect.
        /// </summary>
        private static string AdjustRtfPrefix(string rtfprefix, string rtfcommand)
        {
            if (rtfcommand.Contains(@"\ulnone") || rtfcommand.Contains(@"\ul0") )
                rtfprefix = rtfprefix.Replace(@"\ul","");
            else if (rtfcommand.Contains(@"\ul") )
                rtfprefix += @"\ul";
 
            if (rtfcommand.Contains(@"\up0") || rtfcommand.Contains(@"\dn0") )
                rtfprefix = rtfprefix.Replace(@"\up2","").Replace(@"\dn2","");
            else if (rtfcommand.Contains(@"\up") )
                rtfprefix += @"\up2";
            else if (rtfcommand.Contains(@"\dn") )
                rtfprefix += @"\dn2";
 
            if (rtfcommand.Contains(@"\b0"))
                rtfprefix = rtfprefix.Replace(@"\b","");
            else if (rtfcommand.Contains(@"\b"))
                rtfprefix += @"\b";
 
            if (rtfcommand.Contains(@"\i0"))
                rtfprefix = rtfprefix.Replace(@"\i","");
            else if (rtfcommand.Contains(@"\i"))
                rtfprefix += @"\i";
			 
            return rtfprefix;
        }		
		
		public static string RTFConvertedSymbolsToUnicode(string str)
		{
			string rc = str;
			rc = rc.Replace(@"\~","\\u160?");
			rc = rc.Replace(@"\'a0","\\u160?");
			rc = rc.Replace(@"\'99","\\u8482?");
			rc = rc.Replace(@"\'ae","\\u174?");
			rc = rc.Replace(@"\'a9","\\u169?");
		    return rc;        	
		}
	}
}

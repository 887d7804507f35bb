/*
 * Static helpers that format the current date and time as fixed-position strings. They build a
 * stamp in DateTimeInit from the date, time and Initials, and they reformat yyyymmdd dates for
 * display. UpdateDateTimeInit relies on the MM-dd-yyyy layout of CurDate and the HH:mm:ss layout
 * of CurTime, and it reads the shared static fields Initials and SetDateTimeInit.
 */
using System;
using System.Text;

namespace Utils
{
	/// <summary>
	/// Summary description for DTI.
	/// </summary>
	public class DTI
	{
		public static string DateTimeInit;
		public static string SetDateTimeInit;
		public static string Initials;

		public static string CurDate(string delim)
		{
			DateTime ct = DateTime.Today;
			StringBuilder d = new StringBuilder(11);
			// A null or empty delimiter falls back to a hyphen, so CurDate(null) returns a value
			// such as "03-15-2024".
			if (delim == null || delim == "")
				delim = "-";
			
			d.Append(ct.Month.ToString("D2"));
			d.Append(delim);
			d.Append(ct.Day.ToString("D2"));
			d.Append(delim);
			d.Append(ct.Year.ToString("D2"));
			
			return d.ToString();
		}

		public static string CurTime()
		{
			DateTime t = System.DateTime.Now;
			StringBuilder s = new StringBuilder(11);
			s.Append(t.Hour.ToString("D2"));
			s.Append(":");
			s.Append(t.Minute.ToString("D2"));
			s.Append(":");
			s.Append(t.Second.ToString("D2"));
			return s.ToString();
		}

		public static void UpdateDateTimeInit(int ovrride)
		{
			string d;
			StringBuilder s = new StringBuilder(19);

			//	Update the Date, Time, and Initials stamp.
			//	Unless overridden, take these values from the current time.

			if (ovrride == 2 || (ovrride == 0 && Initials == "super"))
			{
			
				s.Insert(0, SetDateTimeInit);
			}
			else
			{
				d = DTI.CurDate(null);
				s = new StringBuilder(12);
				s.Insert(0,d.Substring(6, 4));  // year
				s.Insert(4,d.Substring(0, 2));  // month
				s.Insert(6,d.Substring(3, 2));  // day
				// With Initials "ab" at 14:30, the builder holds "2024031514:30ab   ", and
				// Initials must not be null here.
				s.Insert(8,CurTime().Substring(0, 5));  // hour:minute
				s.Insert(13,Initials.PadRight(5,' ').Substring(0, 5)); 
			}

			int x;
			// Only the 13 date and time positions are scanned, turning any blank into '0', and the
			// scan stops early at a zero character.
			for (x = 0; x < 13; x++)
			{
				if (s[x] == 0)
					break;
				if (s[x] == ' ')
					s[x] = '0';
			}
			char demo = s[10];
			// When position 10 holds the colon, it is rotated to the end of the time, so
			// "2024031514:30" becomes "202403151430:".
			if (!Char.IsDigit(demo))
			{
				s[10] = s[11];
				s[11] = s[12];
				s[12] = demo;
			}

			if (s.ToString().Substring(0, 8).Equals("19800101"))
			{
				s.Insert(0, SetDateTimeInit.Substring(0, 13));
			}

			DateTimeInit = s.ToString();
		}

		public static string MakeDate(string src, bool condense, bool ShortYear)
		{
			// source date stored as yyyymmdd
			// first number character = 4
			// delimiter character = 47
			int[] dateindex = new int[8]{4,5,47,6,7,47,2,3};
			StringBuilder CleanDate = new StringBuilder(12);

			for(int j = 0; j < dateindex.Length; j++)
			{
				if (dateindex[j] < 9)
					CleanDate.Append(src[dateindex[j]]);
				else
					CleanDate.Append(Convert.ToChar(dateindex[j]));
			}
			
			if (!ShortYear)
			{
				// Two spaces widen the result to ten characters, then src positions 0 to 3
				// overwrite positions 6 to 9, so the date becomes "03/15/2024".
				CleanDate.Append("  ");
				for(int j = 0; j < 4; j++)
					CleanDate[j+6] = src[j];
			}

			if (condense)
			{
				int k = 0;
				for(int j = 0; j < CleanDate.Length; j++)
				{
					bool FirstCharIsSpace = ((CleanDate[0] == ' ') ? true : false);
					bool FourthCharIsZeroOrSpace = ((CleanDate[3] == '0' || CleanDate[3] == ' ') ? true : false);
					// Compaction drops a leading space and drops position 3 when it holds '0' or a
					// space, so "12/05/2024" becomes "12/5/2024".
					if ((!FirstCharIsSpace || j > 0) && (!FourthCharIsZeroOrSpace || j != 3))
					{
						CleanDate[k] = CleanDate[j]; 
						k++;
					}
				}
				CleanDate.Length = k;
			}
			return CleanDate.ToString();
		}


	}
}

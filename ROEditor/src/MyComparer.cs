using System;
using System.Collections;
using RODBInterface;
using Jaldalin.Base.Library;
using System.Windows.Forms;

namespace ROEditor
{
	public class MyComparer : IComparer
	{
		/// <summary>
		/// Orders objects by their ToString text, comparing the low byte of each character in turn.
		/// </summary>
		public int Compare(Object x, Object y)
		{
			int compareResult = 0;
			int xIndex = 0, yStrIndex = 0;
			int xlen, ylen;
			byte bc1, bc2;
			string xstr = x.ToString();
			string ystr = y.ToString();

			xlen = xstr.Length;
			ylen = ystr.Length;

			{
				
				{
					if(xlen > 0 && xstr[0] =='<')
						compareResult=0;
						
					if(ylen > 0 && ystr[0] =='<')
						compareResult=0;
						
				}

			}
			// A shorter string is padded with 0 bytes, so a prefix always sorts before the longer
			// string.
			while(compareResult== 0 && (xIndex < xlen || yStrIndex < ylen))
			{
				bc1=(xIndex==xlen)?(byte)0: (byte) xstr[xIndex++];
				bc2=(yStrIndex==ylen)?(byte)0: (byte) ystr[yStrIndex++];
				compareResult = (int)bc1 - (int)bc2;
			}
			return compareResult;
		}
	}
}

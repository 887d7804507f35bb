using System;
using System.Collections;
using System.Windows.Forms;

namespace ROEditor
{
	public class MyListViewComparer: IComparer
	{
		private int column;

		public int Compare(object x,object y)
		{
			// Both arguments must be ListViewItems that have a subitem at the chosen column.
			ListViewItem rcx = (ListViewItem)x;
			ListViewItem rcy = (ListViewItem)y;

			// Each character is cut to its low byte, so the order is ordinal on that byte and
			// ignores culture and case.
			String xstr = rcx.SubItems[column].Text;
			String ystr = rcy.SubItems[column].Text;

			int compareResult = 0;
			int xIndex = 0 ,yStrIndex = 0;
			int xlen = xstr.Length,ylen = ystr.Length;
			byte bc1,bc2;
			{
				{
					if(xlen > 0 && xstr[0] =='<')
						compareResult=0;

					if(ylen > 0 && ystr[0] =='<')
						compareResult=0;

				}

			}
			while(compareResult== 0 && (xIndex < xlen || yStrIndex < ylen))
			{
				bc1=(xIndex==xlen)?(byte)0: (byte) xstr[xIndex++];
				bc2=(yStrIndex==ylen)?(byte)0: (byte) ystr[yStrIndex++];
				compareResult = (int)bc1 - (int)bc2;
			}
			return compareResult;
		}
		public void SetColumnToSortBy(int col)
		{
			column=col;
		}
	}

}

using System;

namespace Jaldalin.Controls.Library
{
	class TemporaryFormat
	{
		private static string[] _TabFormats = new string[] {
			"",
		/* seq */	"<seq>",
		/* warning */	" <number>   ",
		/* cas_warning */	"[<number>]  ",
		/* big_attn */	"o ",
		/* sm_attn */	"o ",
		/* caution */	"CAUTION     ",
		/* note */	"NOTE     ",
		/* todo */	"",
		/* if_stmt */	" <number>*  ",
		/* pprint */	"",
		/* attn */	"o ",
		/* auxfield */	"",
		/* step */	"",
		/* seqlist */	"o ",
		/* bullet */	"",
		/* buttons */	"",
		/* lineup */	"",
		/* stepseq */	"",
		/* txtonly */	"o ",
		/* icaution */	"CAUTION     ",
		/* tctonly */	"CAUTION     ",
		/* inote */	"NOTE     ",
		/* tntonly */	"NOTE     ",
		/* fmini */	"",
		/* header1 */	"",
		/* cas_note */	"NOTE     ",
		/* csonly */	"CAUTION     ",
		/* csnoly */	"NOTE     ",
		/* csconly */	"CAUTION     ",
		/* sctext */	"o ",
		/* sntext */	"o ",
		/* cas_caution */	"CAUTION     ",
		/* p_seqlist */	"",
		/* p_seqlistvis */	"",
		/* thepprint */	"o ",
		/* substepvis */	"",
		/* substep */	"",
		/* itodo */	"",
		/* ifvis_stmt */	"",
		/* cas_todo */	"",
		/* ascend */	" <number>!  ",
		/* ifas_start */	"",
		/* ifas_end */	"",
		/* ifas_stmt */	"",
		/* txtvis */	"o ",
		/* tctvis */	"o ",
		/* footer1 */	""};

		private static string[] SeqTabFormat = new string[] { "<number>.  ", "<alpha>.  ", "<number>)  ", "<alpha>)  " };

		public static string TabFormat(StepItem myDisplayItem)
		{
			string tabformat = string.Empty;
			if (myDisplayItem.MyItemInfo != null)
			{
				int tabtype = myDisplayItem.MyItemInfo.MyContent.Type.Value;
				// Types below 20000 always get an empty label.
				if (tabtype >= 20000)
				{
					// Steps on the response side at any nested RNO level get no label at all,
					// whatever their type.
					if (myDisplayItem.RNOLevel > 0 && myDisplayItem.MyItemInfo.IsRNOPart)
						return "";
					// The type's position within its 10000 block indexes _TabFormats, so 20001 and
					// 30001 both map to "<seq>". There is no bounds check: an offset past the last
					// entry throws IndexOutOfRangeException.
					tabformat = _TabFormats[tabtype % 10000];
					if (tabformat == "<seq>")
					{
						// Nesting depth cycles through the four styles, e.g. SeqLevel 5 gives 5 %
						// 4 = 1, "<alpha>.  ".
						tabformat = SeqTabFormat[myDisplayItem.SeqLevel % SeqTabFormat.Length];
					}
				}
			}
			return tabformat;
		}
	}
}	

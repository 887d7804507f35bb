using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;

namespace Jaldalin.Print.Library.Tests
{
	/// <summary>
	/// Reads the text of a PDF page back, as a reader would: the page's own content and the forms
	/// (templates) it places, each string through its font's ToUnicode map.
	/// </summary>
	static class PdfRead
	{
		private static Regex _Range = new Regex(@"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>");
		public static string Text(byte[] pdf, int page)
		{
			PdfReader reader = new PdfReader(pdf);
			PdfDictionary pageDict = reader.GetPageN(page);
			StringBuilder text = new StringBuilder();
			Read(reader.GetPageContent(page), (PdfDictionary)PdfReader.GetPdfObject(pageDict.Get(PdfName.Resources)), text);
			return text.ToString();
		}
		private static void Read(byte[] content, PdfDictionary resources, StringBuilder text)
		{
			PdfDictionary fonts = resources == null ? null : (PdfDictionary)PdfReader.GetPdfObject(resources.Get(PdfName.Font));
			PdfDictionary xobjects = resources == null ? null : (PdfDictionary)PdfReader.GetPdfObject(resources.Get(PdfName.Xobject));
			Dictionary<int, char> map = null;
			PdfContentParser parser = new PdfContentParser(new PrTokeniser(content));
			List<PdfObject> op = new List<PdfObject>();
			while (parser.Parse(op).Count > 0)
			{
				string name = op[op.Count - 1].ToString();
				if (name == "Tf")
					map = ToUnicode((PrStream)PdfReader.GetPdfObject(((PdfDictionary)PdfReader.GetPdfObject(fonts.Get((PdfName)op[0]))).Get(PdfName.Tounicode)));
				if (name == "Do" && xobjects != null)
				{
					PrStream form = (PrStream)PdfReader.GetPdfObject(xobjects.Get((PdfName)op[0]));
					if (PdfName.Form.Equals(form.Get(PdfName.Subtype)))
						Read(PdfReader.GetStreamBytes(form), (PdfDictionary)PdfReader.GetPdfObject(form.Get(PdfName.Resources)), text);
				}
				if (name != "Tj" && name != "TJ") continue;
				List<PdfObject> parts = new List<PdfObject>();
				if (op[0] is PdfArray) parts.AddRange(((PdfArray)op[0]).ArrayList); else parts.Add(op[0]);
				foreach (PdfObject part in parts)
				{
					if (!(part is PdfString)) continue;
					byte[] b = ((PdfString)part).GetBytes();
					if (map == null) text.Append(Encoding.ASCII.GetString(b));
					else for (int i = 0; i + 1 < b.Length; i += 2)
						text.Append(map[(b[i] << 8) + b[i + 1]]);
				}
				text.Append('\n');
			}
		}
		private static Dictionary<int, char> ToUnicode(PrStream stream)
		{
			if (stream == null) return null;
			Dictionary<int, char> map = new Dictionary<int, char>();
			foreach (Match m in _Range.Matches(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(stream))))
			{
				int first = int.Parse(m.Groups[1].Value, NumberStyles.HexNumber);
				int last = int.Parse(m.Groups[2].Value, NumberStyles.HexNumber);
				int unicode = int.Parse(m.Groups[3].Value, NumberStyles.HexNumber);
				for (int g = first; g <= last; g++)
					map[g] = (char)(unicode + g - first);
			}
			return map;
		}
	}
}

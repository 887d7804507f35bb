using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;

namespace Jaldalin.Svg.Library.Tests
{
	/// <summary>
	/// Reads a PDF page back as a reader would: its text through the fonts' ToUnicode maps, its
	/// path operators, and its image count.
	/// </summary>
	static class PdfText
	{
		private static Regex _Range = new Regex(@"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>");

		/// <summary>
		/// Each operator of the page's content with its operands.
		/// </summary>
		public static List<List<PdfObject>> Operations(PdfReader reader, int page)
		{
			List<List<PdfObject>> operations = new List<List<PdfObject>>();
			PdfContentParser parser = new PdfContentParser(new PrTokeniser(reader.GetPageContent(page)));
			List<PdfObject> operands = new List<PdfObject>();
			while (parser.Parse(operands).Count > 0)
				operations.Add(new List<PdfObject>(operands));
			return operations;
		}
		/// <summary>
		/// The text of each Tj or TJ of the page, one line each.
		/// </summary>
		public static string Read(PdfReader reader, int page)
		{
			PdfDictionary fonts = (PdfDictionary)PdfReader.GetPdfObject(((PdfDictionary)PdfReader.GetPdfObject(reader.GetPageN(page).Get(PdfName.Resources))).Get(PdfName.Font));
			Dictionary<int, char> map = null;
			StringBuilder text = new StringBuilder();
			foreach (List<PdfObject> op in Operations(reader, page))
			{
				string name = op[op.Count - 1].ToString();
				if (name == "Tf")
					map = ToUnicode((PrStream)PdfReader.GetPdfObject(((PdfDictionary)PdfReader.GetPdfObject(fonts.Get((PdfName)op[0]))).Get(PdfName.Tounicode)));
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
			return text.ToString();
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
		/// <summary>
		/// The operands of each use of the operator, as numbers.
		/// </summary>
		public static List<float[]> Operands(PdfReader reader, int page, string name)
		{
			List<float[]> found = new List<float[]>();
			foreach (List<PdfObject> op in Operations(reader, page))
				if (op[op.Count - 1].ToString() == name)
					found.Add(op.GetRange(0, op.Count - 1).ConvertAll(o => ((PdfNumber)o).FloatValue).ToArray());
			return found;
		}
		public static int ImageCount(PdfReader reader, int page)
		{
			PdfDictionary xobjects = (PdfDictionary)PdfReader.GetPdfObject(((PdfDictionary)PdfReader.GetPdfObject(reader.GetPageN(page).Get(PdfName.Resources))).Get(PdfName.Xobject));
			int count = 0;
			if (xobjects != null)
				foreach (PdfName key in xobjects.Keys)
					if (PdfName.Image.Equals(((PdfDictionary)PdfReader.GetPdfObject(xobjects.Get(key))).Get(PdfName.Subtype)))
						count++;
			return count;
		}
		/// <summary>
		/// A small image file of one color.
		/// </summary>
		public static string ImageFile(Color color, int size)
		{
			string file = Path.Combine(Path.GetTempPath(), "svgtests-" + color.Name + size + ".png");
			using (Bitmap bmp = new Bitmap(size, size))
			{
				using (Graphics g = Graphics.FromImage(bmp))
					g.Clear(color);
				bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			}
			return file;
		}
	}
}

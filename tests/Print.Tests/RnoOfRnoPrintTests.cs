using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Jaldalin.Print.Library.Tests
{
	[Collection("Print")]
	public class RnoOfRnoPrintTests
	{
		[Fact]
		public void TwoColumns_AnRnosRnoPrintsBelowItInTheRnoColumn()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("R-2", "RNO of RNO");
			ItemInfo step = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Open valve V-101", 20001, E_FromType.Step));
			ItemInfo rno = ItemInfo.Get(Item.MakeNewItem(step, null, null, "Close valve V-102", 20001, E_FromType.RNO));
			Item.MakeNewItem(rno, null, null, "Vent line L-103", 20001, E_FromType.RNO);

			string folder = Path.Combine(Path.GetTempPath(), "rnoofrnoprinttests");
			Directory.CreateDirectory(folder);
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(section.MyProcedure.ItemID), "0", "None", false, false, folder, false, true,
				new ChangeBarDefinition(), "R-2.pdf", false, false, "", false, false);
			byte[] pdf = File.ReadAllBytes(printer.Print(folder, false, false));
			// Where each string of the page's own text is placed (its last text matrix), as in RnoPrintTests.
			List<string> at = new List<string>();
			string tm = null;
			foreach (Match m in Regex.Matches(Encoding.ASCII.GetString(new PdfReader(pdf).GetPageContent(1)), @"(\S+ \S+) Tm\n|(?<=[)\]])T[jJ]\n"))
				if (m.Groups[1].Success) tm = m.Groups[1].Value; else at.Add(tm);
			List<string> texts = new List<string>(PdfRead.Text(pdf, 1).Split('\n'));
			string[] rnoAt = at[texts.IndexOf("Close valve V-102")].Split(' '), rno2At = at[texts.IndexOf("Vent line L-103")].Split(' ');
			Assert.True(float.Parse(rno2At[1]) < float.Parse(rnoAt[1]) - 10);
			Assert.True(float.Parse(rno2At[0]) >= float.Parse(rnoAt[0]));
		}
	}
}

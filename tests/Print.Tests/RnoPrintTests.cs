using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Jaldalin.Print.Library.Tests
{
	[Collection("Print")]
	public class RnoPrintTests
	{
		[Fact]
		public void BaseFormat_AStepsRnoPrintsBesideItInTheRightColumn_AFigureWithoutTab()
		{
			// A procedure set in the shipped base format.
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "WELDAZA.slnx"))) root = Path.GetDirectoryName(root);
			int formatID;
			using (SqlConnection cn = Database.WELDAZA_SqlConnection)
			using (SqlCommand cm = cn.CreateCommand())
			{
				cm.CommandText = "INSERT INTO Formats (ParentID, Name, Description, Data, GenMac, UserID) VALUES (1, 'RNO base', 'RNO base', @Data, '', 'test')";
				cm.Parameters.AddWithValue("@Data", File.ReadAllText(Path.Combine(root, "WELDAZA.CSLA.Library/formats/fmtall/Base.xml")));
				cm.ExecuteNonQuery();
				cm.CommandText = "SELECT MAX(FormatID) FROM Formats";
				formatID = Convert.ToInt32(cm.ExecuteScalar());
			}
			DocVersion dv = DocVersion.MakeDocVersion(Folder.Get(1), "RNO", "RNO", null, Format.Get(formatID), null);
			Procedure proc = Procedure.MakeProcedure(DocVersionInfo.Get(dv.VersionID), null, "R-1", "RNO", 0);
			SectionInfo section = SectionInfo.Get(Section.MakeSection(ProcedureInfo.Get(proc.ItemID), null, "1", "Procedure Steps", 10000).ItemID);
			ItemInfo step = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Open valve V-101", 20001, E_FromType.Step));
			Item.MakeNewItem(step, null, null, "Close valve V-102", 20001, E_FromType.RNO);
			Item.MakeNewItem(step, null, null, "Hot surfaces nearby", 20003, E_FromType.Caution);
			// And a figure under it, as Insert > Figure makes it.
			ItemInfo figure = ItemInfo.Get(Item.MakeNewItem(step, null, null, "", 20006, E_FromType.Table));
			using (MemoryStream png = new MemoryStream())
			{
				new System.Drawing.Bitmap(40, 20).Save(png, System.Drawing.Imaging.ImageFormat.Png);
				using (Content content = figure.MyContent.Get())
				using (Image image = Image.New(content, 1, "figure.png", png.ToArray(), null, DateTime.Now, "test"))
					image.Save();
			}

			string folder = Path.Combine(Path.GetTempPath(), "rnoprinttests");
			Directory.CreateDirectory(folder);
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(proc.ItemID), "0", "None", false, false, folder, false, true,
				new ChangeBarDefinition(), "R-1.pdf", false, false, "", false, false);
			byte[] pdf = File.ReadAllBytes(printer.Print(folder, false, false));
			// Where each string of the page's own text is placed (its last text matrix), in PdfRead's order.
			List<string> at = new List<string>();
			string tm = null;
			foreach (Match m in Regex.Matches(Encoding.ASCII.GetString(new PdfReader(pdf).GetPageContent(1)), @"(\S+ \S+) Tm\n|(?<=[)\]])T[jJ]\n"))
				if (m.Groups[1].Success) tm = m.Groups[1].Value; else at.Add(tm);
			List<string> texts = new List<string>(PdfRead.Text(pdf, 1).Split('\n'));
			string[] stepAt = at[texts.IndexOf("Open valve V-101")].Split(' '), rnoAt = at[texts.IndexOf("Close valve V-102")].Split(' ');
			Assert.Equal(stepAt[1], rnoAt[1]);
			Assert.True(float.Parse(rnoAt[0]) > float.Parse(stepAt[0]) + 100);
			// The step's and the RNO's tabs; the figure has none.
			Assert.Equal(2, texts.FindAll(t => t == "1.").Count);
			// A blank line between the caution above the step and the step.
			Assert.True(float.Parse(at[texts.IndexOf("Hot surfaces nearby")].Split(' ')[1]) - float.Parse(stepAt[1]) >= 24);
			// The figure's top is a line below the step's text, clear of its descenders.
			Match placed = Regex.Match(Encoding.ASCII.GetString(new PdfReader(pdf).GetPageContent(1)), @"\S+ 0 0 (\S+) \S+ (\S+) cm /img");
			Assert.True(float.Parse(placed.Groups[1].Value) + float.Parse(placed.Groups[2].Value) <= float.Parse(stepAt[1]) - 6);
		}
	}
}

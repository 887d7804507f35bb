using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LBWordLibrary;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Turns the Word document of a section into a PDF with its RO values filled in: each
	/// accessory-page token (such as &lt;SP-PRESS&gt;) is replaced by its value from the RO.FST of
	/// the procedure set, an image RO by its picture. The PDF goes to the temporary folder.
	/// </summary>
	public static class MSWordToPDF
	{
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#region Settings
		private static int _DebugStatus = 0;
		/// <summary>
		/// Non-zero in debug mode: handed to the PDF export and stored with each Pdf.
		/// </summary>
		public static int DebugStatus
		{
			get { return _DebugStatus; }
			set { _DebugStatus = value; }
		}
		private static Color _OverrideColor = Color.Transparent;
		/// <summary>
		/// A colour other than Transparent colours the whole document (debug mode shows Word text
		/// in red).
		/// </summary>
		public static Color OverrideColor
		{
			get { return _OverrideColor; }
			set { _OverrideColor = value; }
		}
		private static Form _FormForPlotGraphics;
		public static Form FormForPlotGraphics
		{
			get { return _FormForPlotGraphics; }
			set { _FormForPlotGraphics = value; }
		}
		private static Dictionary<int, byte[]> _DocReplace;
		/// <summary>
		/// Set while procedures are printed for an export: the Word documents with their RO values
		/// in place, by DocID.
		/// </summary>
		public static Dictionary<int, byte[]> DocReplace
		{
			get { return _DocReplace; }
			set { _DocReplace = value; }
		}
		#endregion
		#region Conversion
		/// <summary>
		/// Converts a section's Word document; the "RODbID:ROID" of each RO found is added to
		/// roList. Returns the path of the PDF.
		/// </summary>
		public static string ToPDFReplaceROs(DocumentInfo doc, List<string> roList, ItemInfo myItemInfo, JaldalinStatusChange statusChange)
		{
			return ToPDFReplaceROs(doc, roList, myItemInfo, statusChange, false);
		}
		public static string ToPDFReplaceROs(SectionInfo section, bool openPdf, Form myForm)
		{
			if (myForm != null) FormForPlotGraphics = myForm;
			return ToPDFReplaceROs(section.MyContent.MyEntry.MyDocument, new List<string>(), section, null, openPdf);
		}
		private static string ToPDFReplaceROs(DocumentInfo doc, List<string> roList, ItemInfo myItemInfo, JaldalinStatusChange statusChange, bool openPdf)
		{
			ItemInfo sect = myItemInfo.ActiveSection ?? myItemInfo;
			DocVersionInfo dvi = myItemInfo.MyDocVersion;
			ROFstInfo rofst = (dvi != null && dvi.DocVersionAssociationCount > 0) ? dvi.DocVersionAssociations[0].MyROFst : null;
			ROFSTLookup lookup = rofst == null ? null : rofst.GetROFSTLookup(dvi);
			string setpointPrefix = dvi == null ? null : dvi.DocVersionConfig.RODefaults_setpointprefix;
			string graphicsPrefix = dvi == null ? null : dvi.DocVersionConfig.RODefaults_graphicsprefix;
			bool upRoIfPrevUpper = myItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpRoIfPrevUpper;
			LBApplicationClass app = new LBApplicationClass();
			try
			{
				using (DSOFile dsoFile = new DSOFile(doc))
				{
					LBDocumentClass document = app.Documents.Open(dsoFile.FullName);
					SectionConfig sc = sect.MyConfig as SectionConfig;
					if (sc == null || sc.Section_WordMargin != "Y")
						AdjustMargins(sect.MyDocStyle, document, true);
					if (statusChange != null) statusChange(JaldalinStatusType.Initialize, 0, "Replacing ROs");
					int count = 0;
					LBSelection sel = FindRO(app);
					while (sel != null)
					{
						string token = sel.Text;
						if (lookup == null)
							InsertROValue(sel, null, false);
						else
						{
							string roid = lookup.GetROIDByAccPagID(token, setpointPrefix, graphicsPrefix);
							if (roid != null && !roList.Contains(rofst.RODbID + ":" + roid))
								roList.Add(rofst.RODbID + ":" + roid);
							string roValue = lookup.GetROValueByAccPagID(token, setpointPrefix, graphicsPrefix);
							int? roType = lookup.GetROTypeByAccPagID(token, setpointPrefix, graphicsPrefix);
							if (roType == 8)
								InsertROImage(sel, document, rofst, roValue);
							else
								InsertROValue(sel, roValue == null ? null : roValue.Replace("`", "\u00B0"), upRoIfPrevUpper);
						}
						if (statusChange != null) statusChange(JaldalinStatusType.Update, ++count, token);
						sel = FindRO(app);
					}
					sel = app.Selection;
					sel.WholeStory();
					if (OverrideColor != Color.Transparent)
						sel.Range.Font.Color = (LBWdColor)(OverrideColor.R + (OverrideColor.G << 8) + (OverrideColor.B << 16));
					sel.ParagraphFormat.LineSpacingRule = LBWdLineSpacing.wdLineSpaceExactly;
					sel.ParagraphFormat.LineSpacing = 12f;
					// The section's page count, read back as ItemInfo.MSWordPageCount when its Pdf is stored.
					if (sc != null) sc.Section_NumPages = document.Length.ToString();
					string pdfFile = string.Format("{0}\\Doc_{1}.pdf", ObvolorSettings.TemporaryFolder, doc.DocID);
					pdfFile = app.CreatePDF(pdfFile, openPdf, DebugStatus);
					app.ActiveDocument.Close();
					if (statusChange != null) statusChange(JaldalinStatusType.Complete, count, pdfFile);
					return pdfFile;
				}
			}
			finally
			{
				app.Quit();
			}
		}
		/// <summary>
		/// Sets the document's margins to the section's page layout. When printing, the bottom
		/// margin is 0: the PDF pages are cut by the page length.
		/// </summary>
		public static void AdjustMargins(DocStyle myDocStyle, LBDocumentClass myDoc, bool printingMode)
		{
			float topMargin = myDocStyle.Layout.TopMargin ?? 0;
			float leftMargin = myDocStyle.Layout.LeftMargin ?? 0;
			float pageLength = myDocStyle.Layout.PageLength ?? 0;
			float pageWidth = myDocStyle.Layout.PageWidth ?? 0;
			float rightMargin = myDoc.PageSetup.PageWidth - (pageWidth + leftMargin);
			if (rightMargin < 0) rightMargin = 0;
			float bottomMargin = myDoc.PageSetup.PageHeight - (topMargin + pageLength);
			if (printingMode || bottomMargin < 0) bottomMargin = 0;
			myDoc.PageSetup.BottomMargin = bottomMargin;
			myDoc.PageSetup.RightMargin = rightMargin;
			myDoc.PageSetup.LeftMargin = leftMargin;
			myDoc.PageSetup.TopMargin = topMargin;
		}
		// The next token in angle brackets with a hyphen inside; the search wraps, and each
		// replacement removes the token found.
		private static LBSelection FindRO(LBApplicationClass app)
		{
			LBSelection sel = app.Selection;
			LBFind find = sel.Find;
			find.ClearFormatting();
			find.Text = @"[<](?@)-(?@)[>]";
			find.Wrap = LBWdFindWrap.wdFindContinue;
			find.MatchCase = false;
			find.MatchWholeWord = false;
			find.MatchWildcards = true;
			find.MatchSoundsLike = false;
			find.MatchAllWordForms = false;
			return find.Execute() ? sel : null;
		}
		private static void InsertROValue(LBSelection sel, string roValue, bool upRoIfPrevUpper)
		{
			if (roValue == null)
			{
				sel.Text = "RO Not Found";
				sel.Font.Color = LBWdColor.wdColorRed;
				return;
			}
			if (upRoIfPrevUpper && sel.LastWasUpper) roValue = roValue.ToUpper();
			sel.Text = roValue;
		}
		// An image RO's value holds its file name, class, height in lines and width in characters
		// (hexadecimal), a line each.
		private static void InsertROImage(LBSelection sel, LBDocumentClass document, ROFstInfo rofst, string roValue)
		{
			string[] parts = roValue.Split('\n');
			ROImageInfo imageInfo = ROImageInfo.GetByROFstID_FileName(rofst.ROFstID, parts[0]);
			if (imageInfo == null) imageInfo = rofst.GetROImageByFilename(parts[0], null);
			if (imageInfo == null || parts.Length < 4)
			{
				sel.Text = string.Format("Bad Image Link (Missing Image File:{0})", parts[0]);
				return;
			}
			using (ROImageFile roImageFile = new ROImageFile(imageInfo))
			{
				float width = 72 * int.Parse(parts[3], System.Globalization.NumberStyles.AllowHexSpecifier) / 12f;
				float height = 72 * int.Parse(parts[2], System.Globalization.NumberStyles.AllowHexSpecifier) / 6f;
				sel.Text = "";
				float left = Convert.ToSingle(sel.get_Information(LBWdInformation.wdHorizontalPositionRelativeToPage));
				float top = Convert.ToSingle(sel.get_Information(LBWdInformation.wdVerticalPositionRelativeToPage));
				LBRange paragraph = sel.Paragraphs.First.Range;
				float paragraphTop = Convert.ToSingle(paragraph.get_Information(LBWdInformation.wdVerticalPositionRelativeToPage));
				LBShape shape = document.Shapes.AddPicture(roImageFile.MyFile.FullName, left, top - paragraphTop, sel.Range);
				shape.Width = width;
				shape.Height = height;
			}
		}
		#endregion
	}
}

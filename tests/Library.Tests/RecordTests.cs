using System;
using System.Collections.Generic;
using System.Linq;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	/// <summary>Library documents, RO images, audit history and approval records.</summary>
	[Collection("Main database")]
	public class RecordTests
	{
		static readonly byte[] Bytes = { 1, 2, 3, 4, 5 };

		[Fact]
		public void LibraryDocumentIsUsedByASectionAndKeepsItsPdfAndROUsages()
		{
			Document doc = Document.MakeDocument("Valve lineup", Bytes, "lineup", "", ".docx");
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Documents"), null, "OP-10", "Line up");
			Section attachment = Section.MakeSection(proc, proc.Sections[0], "2", "Attachment", 10001);
			using (Content content = Content.Get(attachment.MyContent.ContentID))
				Entry.MakeEntry(content, doc, DateTime.Now, ObvolorSettings.UserID);
			Pdf.MakePdf(doc, 0, 72, 648, 72, 468, 1, Bytes);
			RODb roDb = RODb.MakeRODb("Documents RO", "/tmp/ro5", "", "");
			using (Document d = Document.Get(doc.DocID))
			{
				d.UpdateDRoUsages(new List<string> { roDb.RODbID + ":000500000001" });
				d.Save();
			}

			Assert.Contains(DocumentInfoList.GetLibraries(true).Cast<DocumentInfo>(), d => d.LibTitle == "Valve lineup");
			Assert.Equal(attachment.ItemID, DocumentInfo.Get(doc.DocID).LibraryDocumentUsageList.Single().ItemID);
			Assert.Equal(Bytes, PdfInfo.Get(doc.DocID, 0, 72, 648, 72, 468).DocPdf);
			Assert.Null(PdfInfo.Get(doc.DocID, 0, 72, 648, 72, 500));
			Assert.Equal("000500000001", DocumentInfo.Get(doc.DocID).DocumentDROUsages.Cast<DROUsageInfo>().Single().ROID);
		}

		[Fact]
		public void PdfOfADocumentWithBrokenRulesReportsTheDocumentsRules()
		{
			Document doc = Document.MakeDocument("Bad extension", Bytes, "bad", "", ".docx");
			doc.FileExtension = "";
			Pdf pdf = Pdf.New(doc, 0, 72, 648, 72, 468, 1);

			Assert.False(pdf.IsValid);
			Assert.Contains(pdf.BrokenRules, r => r.Property == "FileExtension");
		}

		[Fact]
		public void ROImageIsStoredAndFoundAsAFigureOfItsROFst()
		{
			RODb roDb = RODb.MakeRODb("Images RO", "/tmp/ro4", "", "");
			ROFst fst = ROFst.New();
			fst.MyRODb = roDb;
			fst.ROLookup = Bytes;
			fst = fst.Save();
			ROImage image = ROImage.MakeROImage(roDb, "pump.bmp", Bytes, "");
			Figure.MakeFigure(fst, image, "");

			Assert.Equal(image.ImageID, FigureInfoList.GetByROFstID(fst.ROFstID).Cast<FigureInfo>().Single().ImageID);
			Assert.Equal(Bytes, ROImageInfo.GetByROFstID_FileName(fst.ROFstID, "pump.bmp").Content);
			Assert.Equal(Bytes, ROImageInfo.Decompress(ROImageInfo.Compress(Bytes), Bytes.Length));
		}

		[Fact]
		public void EditsAndDeletionsShowInTheAuditHistory()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Audits"), null, "OP-11", "Open drain", "Close drain");
			ItemInfo first = proc.Sections[0].Steps[0], second = proc.Sections[0].Steps[1];
			DisplayText dt = new DisplayText(first, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
			Assert.True(dt.Save("Open both drains"));
			Item.DeleteItemAndChildren(second);

			Assert.Contains(ContentAuditInfoList.Get(first.ContentID).Cast<ContentAuditInfo>(), a => a.Text == "Open drain");
			Assert.Contains(ItemAuditInfoList.Get(second.ItemID).Cast<ItemAuditInfo>(), a => a.DeleteStatus > 0);
			ProcedureInfo tree = ProcedureInfo.GetItemAndChildren(proc.ItemID);
			ContentAuditInfoList chronology = ContentAuditInfoList.GetChronology(proc.ItemID, proc.ItemID, true, tree.ChangeBarDate);
			Assert.Contains(chronology.Cast<ContentAuditInfo>(), a => a.Text == "Open drain" && a.Path == "OP-11 Procedure OP-11\u00071 Procedure Steps\u00071");
			Assert.Contains(chronology.Cast<ContentAuditInfo>(), a => a.Text == "Close drain" && a.DeleteStatus > 0);
			Assert.NotEmpty(ContentAuditInfoList.GetSummary(proc.ItemID, proc.ItemID, true, tree.ChangeBarDate));
		}

		[Fact]
		public void AuditListOfOneDocumentShowsAnEditedAudit()
		{
			Document doc = Document.MakeDocument("Audit shown", Bytes, "shown", "", ".docx");
			DocumentAudit audit = DocumentAudit.MakeDocumentAudit(doc.DocID, "Audit shown", Bytes, "shown", "", DateTime.Now, ObvolorSettings.UserID, ".docx", null, 0);
			DocumentAuditInfoList shown = DocumentAuditInfoList.Get(doc.DocID);
			int changes = 0;
			shown.ListChanged += (sender, e) => changes++;
			audit.LibTitle = "Audit edited";
			audit.Save();
			Assert.Equal("Audit edited", shown.Cast<DocumentAuditInfo>().Single(a => a.AuditID == audit.AuditID).LibTitle);
			Assert.True(changes > 0);
		}

		[Fact]
		public void AuditListOfOneEntryShowsAnEditedAudit()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Entry audits"), null, "OP-13", "Vent tank");
			Document doc = Document.MakeDocument("Entry audit", Bytes, "entry", "", ".docx");
			EntryAudit audit = EntryAudit.MakeEntryAudit(proc.ContentID, doc.DocID, DateTime.Now, ObvolorSettings.UserID, 0);
			EntryAuditInfoList shown = EntryAuditInfoList.Get(proc.ContentID);
			int changes = 0;
			shown.ListChanged += (sender, e) => changes++;
			audit.UserID = "editor";
			audit.Save();
			Assert.Equal("editor", shown.Cast<EntryAuditInfo>().Single(a => a.AuditID == audit.AuditID).UserID);
			Assert.True(changes > 0);
		}

		[Fact]
		public void ApprovedRevisionKeepsItsCheckAndVersion()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Approval"), null, "OP-12", "Sign off");
			Revision rev = Revision.MakeRevision(proc.ItemID, "1", DateTime.Today, "first issue", "");
			Stage approved = Stage.Get(2);
			Check.MakeCheck(rev, approved, "<ConsistencyChecks/>");
			WELDAZA.CSLA.Library.Version version = WELDAZA.CSLA.Library.Version.MakeVersion(rev, approved, Bytes, null, DateTime.Now, ObvolorSettings.UserID);

			Assert.Equal("1", RevisionInfo.GetCurrentByItemID(proc.ItemID).RevisionNumber);
			Assert.Equal("<ConsistencyChecks/>", CheckInfoList.GetByRevisionID(rev.RevisionID).Cast<CheckInfo>().Single().ConsistencyChecks);
			VersionInfo shown = VersionInfoList.GetByRevisionID(rev.RevisionID).Cast<VersionInfo>().Single();
			Assert.Equal(Bytes, shown.PDF);
			// as the approval then stores the procedure's export
			version.ApprovedXML = "<procedure/>";
			version.Save();
			Assert.Equal("<procedure/>", shown.ApprovedXML);
			Assert.Contains(StageInfoList.Get().Cast<StageInfo>(), s => s.Name == "Approved" && s.IsApproved == 1);
		}
	}
}

using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using iTextSharp.text.pdf;
using LBWordLibrary;
using Xunit;

namespace LBWordLibrary.Tests
{
    /// <summary>
    /// The word processor is reached as the callers reach it: LBApplicationClass creates it from its
    /// ProgID (the stand-in in stubs/WordApplication where COM is absent).
    /// </summary>
    public class WordLibraryTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "LBWordLibraryTests_" + Guid.NewGuid().ToString("N"));
        private readonly LBApplicationClass _App = new LBApplicationClass();

        public WordLibraryTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            _App.Quit();
            Directory.Delete(_Folder, true);
        }

        private string WriteDocument(string name, string text)
        {
            string path = Path.Combine(_Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        // The RO search of the PDF conversion: a wildcard find for text in angle brackets with a
        // hyphen inside, wrapping past the end.
        private LBSelection FindRO()
        {
            LBSelection sel = _App.Selection;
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

        private static string PdfText(string pdfFile, out int pages)
        {
            PdfReader reader = new PdfReader(pdfFile);
            pages = reader.NumberOfPages;
            StringBuilder sb = new StringBuilder();
            for (int page = 1; page <= pages; page++)
            {
                PrTokeniser tokens = new PrTokeniser(reader.GetPageContent(page));
                while (tokens.NextToken())
                    if (tokens.TokenType == PrTokeniser.TK_STRING) sb.Append(tokens.StringValue).Append('\n');
            }
            reader.Close();
            return sb.ToString();
        }

        [Fact]
        public void RoValuesReplacedAndSectionSavedAsPdf()
        {
            StringBuilder text = new StringBuilder("Raise pressure to <SP-PRESS> slowly.\r\n");
            for (int i = 1; i <= 58; i++) text.AppendFormat("Step {0} of the procedure.\r\n", i);
            text.Append("Hold at <SP-TEMP> until done.\r\n");
            LBDocumentClass document = _App.Documents.Open(WriteDocument("section.doc", text.ToString()));

            LBSelection sel = FindRO();
            while (sel != null)
            {
                sel.Text = sel.Text == "<SP-PRESS>" ? "2235 psig" : "557 °F";
                sel.Font.Color = LBWdColor.wdColorRed;
                sel = FindRO();
            }
            sel = _App.Selection;
            sel.WholeStory();
            sel.ParagraphFormat.LineSpacingRule = LBWdLineSpacing.wdLineSpaceExactly;
            sel.ParagraphFormat.LineSpacing = 12f;
            // 60 lines at 12 points on a page of 648 points between the margins: two pages.
            float length = document.Length;
            string pdfFile = _App.CreatePDF(Path.Combine(_Folder, "section.pdf"), false);
            _App.ActiveDocument.Close();

            Assert.InRange(length, 1f, 2f);
            int pages;
            string pdfText = PdfText(pdfFile, out pages);
            Assert.Equal(2, pages);
            Assert.Contains("Raise pressure to \n2235 psig\n slowly.", pdfText);
            Assert.Contains("557 °F", pdfText);
            Assert.DoesNotContain("<SP-", pdfText);
        }

        [Fact]
        public void SearchStringFoundAndCaseOfPreviousLetterRead()
        {
            _App.Documents.Open(WriteDocument("search.doc", "SET THE VALVE TO <SP-1> now\r\nset the valve to <SP-2>\r\n"));
            LBFind find = _App.ActiveDocument.Application.Selection.Find;
            find.ClearFormatting();
            Assert.True(find.Execute("[<]SP-?[>]", false, false, true, false, false, true, LBWdFindWrap.wdFindContinue, null, null, null, false, false, false, false));
            Assert.Equal("<SP-1>", _App.Selection.Text);
            Assert.True(_App.Selection.LastWasUpper);
            Assert.NotNull(FindRO());
            Assert.Equal("<SP-2>", _App.Selection.Text);
            Assert.False(_App.Selection.LastWasUpper);
            Assert.False(_App.Selection.Find.Execute("[<]XX-?[>]", false, false, true, false, false, true, LBWdFindWrap.wdFindContinue, null, null, null, false, false, false, false));
        }

        [Fact]
        public void SymbolCharactersMovedToTheirOwnCodes()
        {
            LBDocumentClass doc = _App.Documents.Open(WriteDocument("symbols.doc", "Angle 45\uF0B0 and \uF0B1 2\r\n"));
            Assert.Equal("Times New Roman", doc.FontHasSymbolCharacters);
            Assert.True(doc.AttemptToFixASymbolCharacter());
            doc.FixSymbolCharacters();
            Assert.Null(doc.FontHasSymbolCharacters);
            Assert.Equal("Angle 45\u00B0 and \u00B1 2\r", doc.Ascii);
        }

        [Fact]
        public void SectionSavedAsPdfUnderCommaDecimalCulture()
        {
            _App.Documents.Open(WriteDocument("culture.doc", "Raise pressure slowly.\r\n"));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Assert.True(File.Exists(_App.CreatePDF(Path.Combine(_Folder, "culture.pdf"), false)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // A collection as the mail client hands it out: each item is reached by its index.
        public class MailItems
        {
            public MailItem this[int Index] { get { return new MailItem { Name = "item " + Index, Type = Index }; } }
        }

        public class MailItem
        {
            public string Name { get; set; }
            public int Type { get; set; }
        }

        [Fact]
        public void AttachmentFetchedByIndex()
        {
            Assert.Equal(LBOutlookLibrary.LBOlAttachmentType.olByValue, new LBOutlookLibrary.LBAttachments(new MailItems())[1].Type);
        }

        [Fact]
        public void RecipientFetchedByIndex()
        {
            Assert.Equal("item 2", new LBOutlookLibrary.LBRecipients(new MailItems())[2].Name);
        }
    }
}

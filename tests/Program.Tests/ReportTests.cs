using System;
using System.IO;
using Jaldalin.Print.Library;
using Jaldalin.Print.Library.Tests;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    [Collection("Main database")]
    public class ReportTests
    {
        [Fact]
        public void SearchResultsReportListsTheFoundStepsOnly()
        {
            DocVersionInfo set = Make.ProcedureSet("Report 1");
            Make.Procedure(set, null, "RP-1", "Vent the tank", "Close the drain");
            // As the search panel asks for a text search of the set's steps.
            ItemInfoList found = ItemInfoList.GetListFromTextSearch(set.VersionID.ToString(), "", "tank", 0, ItemSearchIncludeLinks.ssExcludeLinks, true, false, "");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            PDFReport report = new PDFReport("Search for 'tank'", "", found, file);
            report.BuildReport();
            // Printed again, as by a second click of the panel's Print: the first file is closed.
            report.BuildReport();
            string text = PdfRead.Text(File.ReadAllBytes(report.FileName), 1);
            File.Delete(report.FileName);
            Assert.Contains("Search for 'tank'", text);
            Assert.Contains("Vent the tank", text);
            Assert.DoesNotContain("drain", text);
        }
    }
}

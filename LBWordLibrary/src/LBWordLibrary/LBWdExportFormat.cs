/*
 * Export file format codes: 17 for PDF and 18 for XPS.
 */
namespace LBWordLibrary
{
  public enum LBWdExportFormat : int
  {
    wdExportFormatPDF = 17,
    wdExportFormatXPS = 18
  }
}

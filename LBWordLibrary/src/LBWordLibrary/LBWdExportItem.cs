/*
 * Codes for exporting the content alone or with its markup shown.
 */
namespace LBWordLibrary
{
  public enum LBWdExportItem : int
  {
    wdExportDocumentContent = 0,
    wdExportDocumentWithMarkup = 7
  }
}

/*
 * Codes for how much of the document an export covers.
 */
namespace LBWordLibrary
{
  public enum LBWdExportRange : int
  {
    wdExportAllDocument = 0,
    wdExportSelection = 1,
    wdExportCurrentPage = 2,
    wdExportFromTo = 3
  }
}

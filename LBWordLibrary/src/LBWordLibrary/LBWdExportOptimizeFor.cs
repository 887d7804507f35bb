/*
 * Codes that tune an export for print or for viewing on screen.
 */
namespace LBWordLibrary
{
  public enum LBWdExportOptimizeFor : int
  {
    wdExportOptimizeForPrint = 0,
    wdExportOptimizeForOnScreen = 1
  }
}

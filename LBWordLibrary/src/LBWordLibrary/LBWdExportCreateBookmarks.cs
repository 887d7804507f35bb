/*
 * Codes choosing which bookmarks an export creates: none, heading bookmarks or the document's own
 * bookmarks.
 */
namespace LBWordLibrary
{
  public enum LBWdExportCreateBookmarks : int
  {
    wdExportCreateNoBookmarks = 0,
    wdExportCreateHeadingBookmarks = 1,
    wdExportCreateWordBookmarks = 2
  }
}

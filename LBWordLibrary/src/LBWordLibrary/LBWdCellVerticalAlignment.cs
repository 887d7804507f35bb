/*
 * Cell vertical alignment codes, cast to and from VerticalAlignment.
 */
namespace LBWordLibrary
{
  public enum LBWdCellVerticalAlignment : int
  {
    wdCellAlignVerticalTop = 0,
    wdCellAlignVerticalCenter = 1,
    wdCellAlignVerticalBottom = 3
  }
}

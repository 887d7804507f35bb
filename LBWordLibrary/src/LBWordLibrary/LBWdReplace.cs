/*
 * Replace codes for a find: replace nothing, the first match only, or every match.
 */
namespace LBWordLibrary
{
  public enum LBWdReplace : int
  {
    wdReplaceNone = 0,
    wdReplaceOne = 1,
    wdReplaceAll = 2
  }
}

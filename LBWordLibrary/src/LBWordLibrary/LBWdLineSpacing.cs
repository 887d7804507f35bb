/*
 * Line spacing rule codes, from single (0) up to multiple (5).
 */
namespace LBWordLibrary
{
  public enum LBWdLineSpacing : int
  {
    wdLineSpaceSingle = 0,
    wdLineSpace1pt5 = 1,
    wdLineSpaceDouble = 2,
    wdLineSpaceAtLeast = 3,
    wdLineSpaceExactly = 4,
    wdLineSpaceMultiple = 5
  }
}

/*
 * Go-to direction codes; last is -1, and the others count up from 1.
 */
namespace LBWordLibrary
{
  public enum LBWdGoToDirection : int
  {
    wdGoToAbsolute = 1,
    wdGoToNext = 2,
    wdGoToPrevious = 3,
    wdGoToLast = -1
  }
}

/*
 * Page orientation codes: 0 for portrait and 1 for landscape.
 */
namespace LBWordLibrary
{
  public enum LBWdOrientation : int
  {
    wdOrientPortrait = 0,
    wdOrientLandscape = 1
  }
}

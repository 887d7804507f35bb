/*
 * Codes for how a zoomed page fits the window, cast to and from LBZoom.PageFit.
 */
namespace LBWordLibrary
{
  public enum LBWdPageFit : int
  {
    wdPageFitNone = 0,
    wdPageFitFullPage = 1,
    wdPageFitBestFit = 2,
    wdPageFitTextFit = 3
  }
}

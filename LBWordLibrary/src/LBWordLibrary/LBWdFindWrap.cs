/*
 * Codes for what a search does when it reaches the end: stop, continue or ask.
 */
namespace LBWordLibrary
{
  public enum LBWdFindWrap : int
  {
    wdFindStop = 0,
    wdFindContinue = 1,
    wdFindAsk = 2
  }
}

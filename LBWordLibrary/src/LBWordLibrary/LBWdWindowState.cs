namespace LBWordLibrary
{
  /// <summary>
  /// State of the word processor's window.
  /// </summary>
  public enum LBWdWindowState : int
  {
    wdWindowStateNormal = 0,
    wdWindowStateMaximize = 1,
    wdWindowStateMinimize = 2
  }
}

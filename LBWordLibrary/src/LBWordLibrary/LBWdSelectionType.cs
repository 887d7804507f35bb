namespace LBWordLibrary
{
  /// <summary>
  /// What a selection holds.
  /// </summary>
  public enum LBWdSelectionType : int
  {
    wdNoSelection = 0,
    wdSelectionIP = 1,
    wdSelectionNormal = 2
  }
}

namespace LBWordLibrary
{
  /// <summary>
  /// Units a selection moves by, with the names the callers use.
  /// </summary>
  public enum LBWdUnits : int
  {
    LBwdParagraph = 4,
    LBwdScreen = 7
  }
}

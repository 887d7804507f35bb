namespace LBWordLibrary
{
  /// <summary>
  /// Font colours as the word processor numbers them (blue, green, red bytes).
  /// </summary>
  public enum LBWdColor : int
  {
    wdColorAutomatic = -16777216,
    wdColorRed = 255
  }
}

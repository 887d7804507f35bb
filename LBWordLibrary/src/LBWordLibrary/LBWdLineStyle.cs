namespace LBWordLibrary
{
  /// <summary>
  /// Border line styles.
  /// </summary>
  public enum LBWdLineStyle : int
  {
    wdLineStyleNone = 0,
    wdLineStyleSingle = 1
  }
}

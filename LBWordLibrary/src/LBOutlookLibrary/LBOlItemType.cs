namespace LBOutlookLibrary
{
  /// <summary>
  /// Kinds of item the mail client creates.
  /// </summary>
  public enum LBOlItemType : int
  {
    olMailItem = 0
  }
}

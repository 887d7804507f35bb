namespace LBWordLibrary
{
  /// <summary>
  /// What a range or selection reports about where it stands.
  /// </summary>
  public enum LBWdInformation : int
  {
    wdActiveEndPageNumber = 3,
    wdHorizontalPositionRelativeToPage = 5,
    wdVerticalPositionRelativeToPage = 6
  }
}

/*
 * Codes naming what a horizontal position is measured from: the margin, page, column or character,
 * or one of four margin areas.
 */
namespace LBWordLibrary
{
  public enum LBWdRelativeHorizontalPosition : int
  {
    wdRelativeHorizontalPositionMargin = 0,
    wdRelativeHorizontalPositionPage = 1,
    wdRelativeHorizontalPositionColumn = 2,
    wdRelativeHorizontalPositionCharacter = 3,
    wdRelativeHorizontalPositionLeftMarginArea = 4,
    wdRelativeHorizontalPositionRightMarginArea = 5,
    wdRelativeHorizontalPositionInnerMarginArea = 6,
    wdRelativeHorizontalPositionOuterMarginArea = 7
  }
}

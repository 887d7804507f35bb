/*
 * Codes naming what a vertical position is measured from: the margin, page, paragraph or line, or
 * one of four margin areas.
 */
namespace LBWordLibrary
{
  public enum LBWdRelativeVerticalPosition : int
  {
    wdRelativeVerticalPositionMargin = 0,
    wdRelativeVerticalPositionPage = 1,
    wdRelativeVerticalPositionParagraph = 2,
    wdRelativeVerticalPositionLine = 3,
    wdRelativeVerticalPositionTopMarginArea = 4,
    wdRelativeVerticalPositionBottomMarginArea = 5,
    wdRelativeVerticalPositionInnerMarginArea = 6,
    wdRelativeVerticalPositionOuterMarginArea = 7
  }
}

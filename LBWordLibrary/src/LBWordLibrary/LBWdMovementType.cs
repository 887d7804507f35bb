/*
 * Selection movement codes; LBwdExtend repeats wdExtend's value of 1.
 */
namespace LBWordLibrary
{
  public enum LBWdMovementType : int
  {
    wdMove = 0,
    wdExtend = 1,
    LBwdExtend = 1
  }
}

/*
 * Tri-state integer codes, with true in two forms, -1 and 1.
 */
namespace LBWordLibrary
{
  public enum LBMsoTriState : int
  {
    msoCTrue = 1,
    msoFalse = 0,
    msoTriStateMixed = -2,
    msoTriStateToggle = -3,
    msoTrue = -1
  }
}

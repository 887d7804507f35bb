/*
 * Codes for showing a document with revisions as its final or its original text.
 */
namespace LBWordLibrary
{
  public enum LBWdRevisionsView : int
  {
    wdRevisionsViewFinal = 0,
    wdRevisionsViewOriginal = 1
  }
}

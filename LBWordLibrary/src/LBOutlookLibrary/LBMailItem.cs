/*
 * Holds a mail item reference and adds no members of its own.
 */
namespace LBOutlookLibrary
{
  public class LBMailItem : LBComObject
  {
    public LBMailItem()
    {
    }

    public LBMailItem(object item)
      : base(item)
    {
    }
  }
}

/*
 * Wraps the mail client's application object, created from its ProgID or from an existing
 * reference; CreateMailItem wraps the new mail item that CreateItem returns.
 */
namespace LBOutlookLibrary
{
  public class LBApplicationClass : LBComObject
  {
    public LBApplicationClass()
      : base("Outlook.Application")
    {
    }

    public LBApplicationClass(object item)
      : base(item)
    {
    }

    public object CreateItem(LBOlItemType ItemType)
    {
      return InvokeMethod("CreateItem", ItemType);
    }

    public void Quit()
    {
      InvokeMethod("Quit");
    }

    public LBMailItemClass CreateMailItem()
    {
      return new LBMailItemClass(CreateItem(LBOlItemType.olMailItem));
    }
  }
}

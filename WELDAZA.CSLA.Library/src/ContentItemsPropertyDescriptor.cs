/*
 * Supplies a property descriptor for one ContentItems entry by index, passing the collection and
 * index to obvolorListPropertyDescriptor.
 */
namespace WELDAZA.CSLA.Library
{
  public class ContentItemsPropertyDescriptor : obvolorListPropertyDescriptor
  {
    private ContentItem Item
    {
      get { return (ContentItem)_Item; }
    }

    public ContentItemsPropertyDescriptor(ContentItems collection, int index) : base(collection, index)
    {
    }

  } //eofclass ContentItemsPropertyDescriptor

} //eofns WELDAZA.CSLA.Library

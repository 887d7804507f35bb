namespace WELDAZA.CSLA.Library
{
    public class ContentPartsPropertyDescriptor : obvolorListPropertyDescriptor
    {
        private ContentPart Item
        {
            get { return (ContentPart)_Item; }
        }

        public ContentPartsPropertyDescriptor(ContentParts collection, int index) : base(collection, index)
        {
        }
    }
}

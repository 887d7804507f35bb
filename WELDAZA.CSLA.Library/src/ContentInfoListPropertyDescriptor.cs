namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class ContentInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ContentInfo Item { get { return (ContentInfo)_Item; } }
		public ContentInfoListPropertyDescriptor(ContentInfoList collection, int index) : base(collection, index) { ; }
	}
}

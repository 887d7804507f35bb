namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class ContentAuditInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ContentAuditInfo Item { get { return (ContentAuditInfo)_Item; } }
		public ContentAuditInfoListPropertyDescriptor(ContentAuditInfoList collection, int index) : base(collection, index) { ; }
	}
}

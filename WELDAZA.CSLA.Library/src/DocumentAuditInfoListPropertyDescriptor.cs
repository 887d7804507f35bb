namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class DocumentAuditInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private DocumentAuditInfo Item { get { return (DocumentAuditInfo)_Item; } }
		public DocumentAuditInfoListPropertyDescriptor(DocumentAuditInfoList collection, int index) : base(collection, index) { ; }
	}
}

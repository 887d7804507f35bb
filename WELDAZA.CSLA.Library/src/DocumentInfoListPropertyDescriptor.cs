namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class DocumentInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private DocumentInfo Item { get { return (DocumentInfo)_Item; } }
		public DocumentInfoListPropertyDescriptor(DocumentInfoList collection, int index) : base(collection, index) { ; }
	}
}

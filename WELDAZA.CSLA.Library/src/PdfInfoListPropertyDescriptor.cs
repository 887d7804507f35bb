namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class PdfInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private PdfInfo Item { get { return (PdfInfo)_Item; } }
		public PdfInfoListPropertyDescriptor(PdfInfoList collection, int index) : base(collection, index) { ; }
	}
}

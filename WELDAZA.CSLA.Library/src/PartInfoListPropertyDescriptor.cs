namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class PartInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private PartInfo Item { get { return (PartInfo)_Item; } }
		public PartInfoListPropertyDescriptor(PartInfoList collection, int index) : base(collection, index) { ; }
	}
}

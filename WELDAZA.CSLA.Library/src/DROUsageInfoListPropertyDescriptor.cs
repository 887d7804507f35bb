namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class DROUsageInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private DROUsageInfo Item { get { return (DROUsageInfo)_Item; } }
		public DROUsageInfoListPropertyDescriptor(DROUsageInfoList collection, int index) : base(collection, index) { ; }
	}
}

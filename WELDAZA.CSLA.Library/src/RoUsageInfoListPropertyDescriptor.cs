namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class RoUsageInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private RoUsageInfo Item { get { return (RoUsageInfo)_Item; } }
		public RoUsageInfoListPropertyDescriptor(RoUsageInfoList collection, int index) : base(collection, index) { ; }
	}
}

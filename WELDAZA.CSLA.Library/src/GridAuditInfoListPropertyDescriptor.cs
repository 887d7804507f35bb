namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class GridAuditInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private GridAuditInfo Item { get { return (GridAuditInfo)_Item; } }
		public GridAuditInfoListPropertyDescriptor(GridAuditInfoList collection, int index) : base(collection, index) { ; }
	}
}

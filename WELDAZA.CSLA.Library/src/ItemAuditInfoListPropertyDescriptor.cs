namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class ItemAuditInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ItemAuditInfo Item { get { return (ItemAuditInfo)_Item; } }
		public ItemAuditInfoListPropertyDescriptor(ItemAuditInfoList collection, int index) : base(collection, index) { ; }
	}
}

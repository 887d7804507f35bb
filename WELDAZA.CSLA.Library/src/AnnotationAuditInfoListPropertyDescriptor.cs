namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class AnnotationAuditInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private AnnotationAuditInfo Item { get { return (AnnotationAuditInfo)_Item; } }
		public AnnotationAuditInfoListPropertyDescriptor(AnnotationAuditInfoList collection, int index) : base(collection, index) { ; }
	}
}

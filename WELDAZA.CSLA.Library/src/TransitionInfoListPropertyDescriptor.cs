namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class TransitionInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private TransitionInfo Item { get { return (TransitionInfo)_Item; } }
		public TransitionInfoListPropertyDescriptor(TransitionInfoList collection, int index) : base(collection, index) { ; }
	}
}

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class FigureInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private FigureInfo Item { get { return (FigureInfo)_Item; } }
		public FigureInfoListPropertyDescriptor(FigureInfoList collection, int index) : base(collection, index) { ; }
	}
}

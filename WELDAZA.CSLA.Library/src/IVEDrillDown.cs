namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Editable nodes of the folder tree (folders and doc versions), beside their read-only
	/// IVEDrillDownReadOnly counterparts.
	/// </summary>
	public interface IVEDrillDown
	{
	}
}

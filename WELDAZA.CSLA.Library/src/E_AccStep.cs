namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// A step type's place in the accessory (Ac) table, read as a number from the format's
	/// StepEditData/@AcTable.
	/// </summary>
	public enum E_AccStep : uint
	{
	}
}

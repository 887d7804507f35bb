namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// What a session checks out (Owners.OwnerType): a procedure is 0 and a document 1.
	/// </summary>
	public enum CheckOutType : int
	{
		Procedure = 0, Document = 1, DocVersion = 2, Folder = 3, Session = 4,
		View = 5, FolderProperties = 6, VersionProperties = 7, ProcedureProperties = 8, LibraryProperties = 9
	}
}

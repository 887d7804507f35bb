namespace ROEditor
{
	/// <summary>
	/// Kind of RO database, in the order of RODB's providers.
	/// </summary>
	public enum dbType
	{
		ACCESS = 0,
		SQL_SERVER = 1,
		ORACLE = 2
	}
}

namespace RODBInterface
{
	/// <summary>
	/// RecType of a record in ROMaster or a group table. The first four follow the literals the
	/// SQL uses (0 next id and current table, 1 group registered in ROMaster, 2 field, 3 group).
	/// </summary>
	public enum RECORD_TYPE : uint
	{
		IS_NEXTRECID = 0,
		IS_SUBGROUP = 1,
		IS_FIELD = 2,
		IS_GROUP = 3,
		IS_VALUERECORD = 4,
		IS_SCHEMA_START = 5,
		IS_SCHEMA_END = 6
	}
}

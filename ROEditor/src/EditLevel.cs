using RODBInterface;

namespace ROEditor
{
	/// <summary>
	/// What an RO definition edits: the ROs' fields (the field record type, as RODB_UpdateFieldNames
	/// expects) or the subgroups' fields.
	/// </summary>
	public enum EditLevel : uint
	{
		RO_EDIT_RO = (uint)RECORD_TYPE.IS_FIELD,
		RO_EDIT_GROUP = (uint)RECORD_TYPE.IS_GROUP
	}
}

/*
 * The handler signature passes only the raising object and no event arguments.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void EntryAuditInfoEvent(object sender);
}

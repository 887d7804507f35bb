/*
 * Version kinds: Revision (0x80) and Approved (0x81) share the high bit that both draft kinds
 * lack.
 */
namespace WELDAZA.CSLA.Library
{
    public enum VersionTypeEnum : int
    {
        WorkingDraft = 0x00,
        Temporary = 0x01,
        Revision = 0x80,
        Approved = 0x81
    }
}

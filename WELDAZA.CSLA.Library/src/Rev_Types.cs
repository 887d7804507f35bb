/*
 * Two kinds, Revision as 1 and TempMod as 2; because there is no zero member, a default value
 * matches neither.
 */
namespace WELDAZA.CSLA.Library
{
    public enum Rev_Types
    {
        Revision = 1,
        TempMod = 2
    }
}

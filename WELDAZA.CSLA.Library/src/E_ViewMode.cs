/*
 * Two modes stored as uint: View is 0 and Edit is 1.
 */
namespace WELDAZA.CSLA.Library
{
    public enum E_ViewMode : uint
    {
        View =0,
        Edit = 1
    }
}

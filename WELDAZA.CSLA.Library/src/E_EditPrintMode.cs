/*
 * Three modes numbered implicitly: Edit is 0, Print is 1 and Format is 2.
 */
namespace WELDAZA.CSLA.Library
{
    public enum E_EditPrintMode : uint
    {
        Edit,
        Print,
        Format
    };
}

/*
 * The delegate passes only the raising object, with no event-argument object.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void UserInfoEvent(object sender);
}

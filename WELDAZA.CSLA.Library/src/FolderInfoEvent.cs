/*
 * The handler shape passes only the object that raised the event.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void FolderInfoEvent(object sender);
}

namespace WELDAZA.CSLA.Library
{
    public delegate void AssignmentInfoEvent(object sender);
}

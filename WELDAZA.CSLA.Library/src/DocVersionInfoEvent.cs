namespace WELDAZA.CSLA.Library
{
    public delegate void DocVersionInfoEvent(object sender);
}

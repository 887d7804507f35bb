namespace WELDAZA.CSLA.Library
{
    public delegate void CheckInfoEvent(object sender);
}

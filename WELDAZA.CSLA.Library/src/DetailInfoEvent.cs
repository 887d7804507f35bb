namespace WELDAZA.CSLA.Library
{
    public delegate void DetailInfoEvent(object sender);
}

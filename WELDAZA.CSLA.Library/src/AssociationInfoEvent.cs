namespace WELDAZA.CSLA.Library
{
    public delegate void AssociationInfoEvent(object sender);
}

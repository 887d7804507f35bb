namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Content types of the steps that are shown as a table or an image rather than as text.
    /// </summary>
    public enum PresentationObjectType : int
    {
        Grid = 20008,
        PrintedImage = 20036,
        CheckOffImage = 20037,
        BulletOffImage = 20038,
        BulletOnImage = 20039
    }
}

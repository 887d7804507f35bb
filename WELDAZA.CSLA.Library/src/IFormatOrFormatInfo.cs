/*
 * A common read-only view over format objects: the plant format, the data text and the full name,
 * plus a parent of this same interface type that callers can follow.
 */
namespace WELDAZA.CSLA.Library
{
    public interface IFormatOrFormatInfo
    {
        PlantFormat PlantFormat
        {
            get;
        }
        IFormatOrFormatInfo MyIParent
        {
            get;
        }
        string Data
        {
            get;
        }
        string ToString();
        string FullName { get; }
    }
}

/*
 * A status callback receives one of four status types, an integer count and message text.
 */
namespace WELDAZA.CSLA.Library
{
    public enum JaldalinStatusType
    {
        Initialize = 0,
        Update = 1,
        Complete = 2,
        Information = 3
    }

    public delegate void JaldalinStatusChange(JaldalinStatusType type, int count, string text);
}

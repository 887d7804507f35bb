/*
 * Five event types numbered 0 to 4, and a handler that receives the sender and
 * ROImageInfoCompressionEventArgs.
 */
namespace WELDAZA.CSLA.Library
{
    public enum ROImageCompressionEventType
    {
        Initialize = 0,
        Update = 1,
        Complete = 2,
        Copy = 3,
        Progress = 4
    }
    public delegate void ROImageInfoCompressionEvent(object sender, ROImageInfoCompressionEventArgs args);
}

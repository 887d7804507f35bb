namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Picks whether new content goes beside the current object or takes its place.
    /// </summary>
    public enum E_EMode : uint
    {
        // Insert before or after current object
        Insert = 0,
        // Replace current object
        Override = 1,
    }
}

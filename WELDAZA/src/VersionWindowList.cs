using System.Collections.Generic;

namespace WELDAZA
{
    /// <summary>
    /// The procedure-set windows that were open, as kept in Settings.VersionWindows.
    /// </summary>
    public class VersionWindowList : List<string>
    {
    }
}

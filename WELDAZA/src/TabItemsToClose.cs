using System.Collections.Generic;
using Jaldalin.Controls.Library;

namespace WELDAZA
{
    /// <summary>
    /// The tab items waiting to be closed once the tab control is idle.
    /// </summary>
    public class TabItemsToClose : Queue<DisplayTabItem>
    {
    }
}

using System;
using Jaldalin.Base.Library;

// Test helper: prints the command-line settings as the programs read them.
static class ArgsProbe
{
    static void Main()
    {
        Console.WriteLine(string.Join("|", ObvolorSettings.GetServer(), ObvolorSettings.GetDB(), ObvolorSettings.GetItemIDs(),
            ObvolorSettings.GetCommandFlag("PROFILE"), ObvolorSettings.DebugMode, ObvolorSettings.ProductionMode));
    }
}

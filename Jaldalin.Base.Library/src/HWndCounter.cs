/*
 * Reports the current process's GDI and USER object counts, as returned by GetGuiResources, to the
 * console. A line is printed only when the USER count differs from the one seen on the previous
 * call, which is kept in a static field shared by every caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Jaldalin.Base.Library
{
    public static class HWndCounter
    {
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("user32.dll", EntryPoint = "GetGuiResources")]
        private static extern uint GetGuiResources(IntPtr hProcess, uint uiFlags);

        public static void GetWindowHandlesForCurrentProcess(IntPtr hWnd)
        {
            GetWindowHandlesForCurrentProcess(hWnd, "");
        }
        public static void GetWindowHandlesForCurrentProcess(IntPtr hWnd, string str, params object[] objects)
        {
            IntPtr processHandle = GetCurrentProcess();
            uint gdiObjects = GetGuiResources(processHandle, (uint)ResourceType.Gdi);
            uint userObjects = GetGuiResources(processHandle, (uint)ResourceType.User);
            // The first call compares against 0. The difference is taken on unsigned values and
            // then cast, so in an unchecked context a drop from 7 to 5 wraps to 4294967294 and
            // prints as -2.
            if (lastUserObject != userObjects)
                Console.WriteLine("winhandle count = {0}  GDIObjs {1}  UserObjs {2} dif {3} {4}",
                    gdiObjects + userObjects, gdiObjects, userObjects, (int)(userObjects - lastUserObject), string.Format(str, objects));
            lastUserObject = userObjects;
        }

        private static uint lastUserObject = 0;

        private enum ResourceType : int
        {
            Gdi = 0,
            User = 1
        }
    }
}

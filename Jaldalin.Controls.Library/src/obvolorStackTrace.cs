/*
 * Diagnostic helpers that format the current call stack as text and either write it to the console
 * or return it. StackToString lists frames with indentation and, through MatchingStackFrame and
 * Match, compares the stack with the one captured on the previous call, drawing a dashed line
 * where the two diverge. That previous stack lives in the shared static _LastSFS, so each caller's
 * output depends on whichever call came before it. StackToStringLocal and CalledFrom keep only
 * frames that carry file and line information. ScrollInStack and ClearOutputWindow are separate
 * debugging aids.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using EnvDTE80;

namespace Jaldalin.Controls.Library
{
    public static class obvolorStackTrace
    {
        /// <summary>
        /// Frames from the previous StackToString call, compared from the outermost frame inward;
        /// null until the first call.
        /// </summary>
        private static System.Diagnostics.StackFrame[] _LastSFS;

        public static string GetStack(string str, params object[] objects)
        {
            return string.Format(str, objects) + StackToString();
        }
        public static void ShowStack(string str, params object[]objects)
        {
            Console.WriteLine(string.Format(str, objects)+ StackToString());
        }
        public static string GetStack()
        {
            return StackToString();
        }
        public static void ShowStack()
        {
            Console.WriteLine(StackToString());
        }
        /// <summary>
        /// Starts after the first three frames. Because StackToStringLocal checks its limit only
        /// after writing a frame, a limit of 0 still prints one frame.
        /// </summary>
        public static void ShowStackFirstLocal(string str)
        {
            Console.WriteLine(str + " " + StackToStringLocal(3, 0));
        }
        public static void ShowStackLocal(string str, int start)
        {
            // A limit of 1 prints only the first frame with line information after start.
            Console.WriteLine(str + " " + StackToStringLocal(start, 1));
        }
        public static void ShowStackLocal(string str, int start, int limit)
        {
            Console.WriteLine(str + " " + StackToStringLocal(start, limit));
        }
          
        /// <summary>
        /// Frame 0 is this method, and higher indexes are outer callers.
        /// </summary>
        private static string StackToString()
        {
            StringBuilder sb = new StringBuilder();

            // Build a StackTrace object from the current StackFrame.
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);

            System.Diagnostics.StackFrame[] sfs = trace.GetFrames();
            int indentLevel = 0;
            string lastNamespace = "";

            string namespc = "";

            // skip counts down to the frame where the separator goes. For example, with six frames
            // where frames 3 to 5 match the previous call and frame 2 does not, skip is 3. The
            // dashes then appear just before frame 3, splitting the new inner calls from the
            // shared outer ones.
            int skip = MatchingStackFrame(sfs);

            foreach (System.Diagnostics.StackFrame sf in sfs)
            {
                if (skip == 0)
                {
                    sb.Append(string.Format("\r\n{0}---------", "".PadLeft(indentLevel++ * 2)));
                }
                skip--;
                // Frames are dropped while indentLevel is under 2, which normally removes this
                // method and the public wrapper that called it; each dropped frame raises
                // indentLevel.
                if (indentLevel < 2)
                {
                    indentLevel++;
                    continue;
                }
                string methodName = sf.GetMethod().Name;
                string fullNamespace = sf.GetMethod().ReflectedType.Namespace;
                namespc = fullNamespace;
                string className = sf.GetMethod().ReflectedType.Name;

                // Frames with a line number get the file and line appended, and clearing namespc
                // forces such frames onto a line of their own.
                if (sf.GetFileLineNumber() != 0)
                {
                    methodName += string.Format(" {0}[{1}]", sf.GetFileName(), sf.GetFileLineNumber());
                    namespc = "";
                }

                // Consecutive frames from the same namespace without line data are joined on one
                // line with a tab. Every other frame starts a new line indented two spaces deeper
                // than the last.
                if (lastNamespace == namespc && namespc != "")
                    sb.Append(string.Format("\t*.{0}.{1}", className, methodName));
                else
                    sb.Append(string.Format("\r\n{0}{1}.{2}.{3}", "".PadLeft(indentLevel++ * 2), fullNamespace, className, methodName));
                 lastNamespace = namespc;
            }
            return sb.ToString();
        }
        /// <summary>
        /// Skips the first start frames, counting this method as the first, then lists only frames
        /// with line numbers. Each later frame goes on a new line indented two spaces per frame
        /// already listed, and output stops once limit frames are written. Returns No Local Method
        /// when no frame qualifies.
        /// </summary>
        private static string StackToStringLocal(int start, int limit)
        {
            StringBuilder sb1 = new StringBuilder();
            string start1 = "Local Method - ";
            // Build a StackTrace object from the current StackFrame.
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);

            System.Diagnostics.StackFrame[] sfs = trace.GetFrames();
            int i = 0;
            int limt = 0;
            foreach (System.Diagnostics.StackFrame sf in sfs)
            {
                i++;
                if (i > start)
                {
                    if (sf.GetFileLineNumber() != 0)
                    {
                        string methodName = sf.GetMethod().Name;
                        string namespc = sf.GetMethod().ReflectedType.Namespace;
                        string className = sf.GetMethod().ReflectedType.Name;
                        methodName += string.Format(" {0}[{1}]", sf.GetFileName(), sf.GetFileLineNumber());

                        sb1.Append(start1 + string.Format("{0}.{1}.{2}", namespc, className, methodName));
                        limt++;
                        if (limt >= limit) return sb1.ToString();
                        start1 = "\r\n" + "".PadRight(limt * 2);
                    }
                }
            }
            if (limt > 0) return sb1.ToString();
            else return "No Local Method";
        }

        /// <summary>
        /// Counts only frames that have a line number, starting with this getter if it has one.
        /// Returns the fourth such frame as namespace.class.method with its file and line, or No
        /// Local Method if there are fewer than four.
        /// </summary>
        public static string CalledFrom
        {
            get
            {
            // Build a StackTrace object from the current StackFrame.
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);

            System.Diagnostics.StackFrame[] sfs = trace.GetFrames();
            int i = 0;
            foreach (System.Diagnostics.StackFrame sf in sfs)
            {
                if (sf.GetFileLineNumber() != 0)
                {
                    i++;
                    string methodName = sf.GetMethod().Name;
                    string namespc = sf.GetMethod().ReflectedType.Namespace;
                    string className = sf.GetMethod().ReflectedType.Name;
                    methodName += string.Format(" {0}[{1}]", sf.GetFileName(), sf.GetFileLineNumber());
                    if (i > 3) return (string.Format("{0}.{1}.{2}", namespc, className, methodName));
                }
            }
            return "No Local Method";
            }
        }

        /// <summary>
        /// Walks both stacks inward from their outermost frames, stopping at the shorter one. At
        /// the first mismatch, i positions from the end, it returns 1 + sfs.Length - i, the index
        /// just outside the differing frame. The current frames are stored for the next call in
        /// every case.
        /// </summary>
        private static int MatchingStackFrame(System.Diagnostics.StackFrame[] sfs)
        {
            int res = -1;
            if (_LastSFS != null)
            {
                for (int i = 1; res < 0 && i <= sfs.Length && !(i > _LastSFS.Length); i++)
                    if (!Match(sfs[sfs.Length - i], _LastSFS[_LastSFS.Length - i]))
                        res = 1 + sfs.Length - i;
            }
            // if the last time the method was called from the very same point, there won't be any non-matching entries
            if (res < 0)
                res = sfs.Length;
            // Cloning probably is overkill, but just to be careful...
            _LastSFS = (System.Diagnostics.StackFrame[])sfs.Clone();
            return res;
        }

        private static bool Match(System.Diagnostics.StackFrame stackFrame1, System.Diagnostics.StackFrame stackFrame2)
        {
            // note that stackFrame1.Equals(stackFrame2) does not work well, because a stack frame contains
            // the actually executed method, not the method declaration. So first check
            // the method name and the declaring type.
            if (stackFrame1.GetMethod().Name != stackFrame2.GetMethod().Name)
                return false;
            if (stackFrame1.GetMethod().DeclaringType.FullName != stackFrame2.GetMethod().DeclaringType.FullName)
                return false;
            // To be safe (for recursive calls), check also the IL offset
            if (stackFrame1.GetILOffset() != stackFrame2.GetILOffset())
                return false;
            return true;
        }

        /// <summary>
        /// Scans every frame and prints each one whose method or class name contains SCROLL in any
        /// letter case; returns true if any frame matched.
        /// </summary>
        public static bool ScrollInStack()
        {
            bool res = false;
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);
            System.Diagnostics.StackFrame[] sfs = trace.GetFrames();

            string namespc;

            foreach (System.Diagnostics.StackFrame sf in sfs)
            {
                string methodName = sf.GetMethod().Name;
                namespc = sf.GetMethod().ReflectedType.Namespace;
                string className = sf.GetMethod().ReflectedType.Name;
                if (methodName.ToUpper().Contains("SCROLL") ||
                    className.ToUpper().Contains("SCROLL"))
                {
                    res = true;
                    Console.WriteLine("{0}.{1}.{2}", namespc, className, methodName);
                }
            }
            return res;
        }

        /// <summary>
        /// Attaches to a running development environment through its automation ProgID and clears
        /// the active output pane. Any failure, such as no running instance or no active pane, is
        /// caught and written to the console rather than thrown.
        /// </summary>
        public static void ClearOutputWindow()
        {
            try
            {
                // Look for a running instance of Visual Studio
                DTE2 dte = (DTE2)Marshal.GetActiveObject("VisualStudio.DTE.8.0");
                // Clear the output window
                dte.ToolWindows.OutputWindow.ActivePane.Clear();
            }
            catch (Exception e)
            {
                Console.WriteLine("ClearOutputWindow {0} - {1}\r\n{2}", e.GetType().Name, e.Message, e.StackTrace);
            }
        }
    }
}

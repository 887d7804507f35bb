/*
 * Turns the current call stack into text for console debugging. StackToString puts frames on lines
 * with growing indentation, joins consecutive frames without source info from one namespace onto
 * one line, and marks where the stack starts to repeat the one seen on the previous call, kept in
 * the static _LastSFS. StackToStringLocal lists only frames with source line numbers after
 * skipping a given count. CalledFrom, CalledFromCSLA and ScrollInStack search the frames for
 * callers, and ClearOutputWindow clears a running Visual Studio output pane.
 */
using System;
using System.Diagnostics;
using System.Text;
using EnvDTE80; //Needed to write to Output Window
using System.Runtime.InteropServices; //Needed to write to Output Window

namespace Jaldalin.Base.Library
{
    public static class obvolorStackTrace
    {
        private static StackFrame[] _LastSFS;

        #region for getting and viewing current stack frame for debugging

        public static string GetStack(string str, params object[] objects)
        {
            return string.Format(str, objects) + StackToString();
        }
        public static void ShowStack(string str, params object[] objects)
        {
            Console.WriteLine(string.Format(str, objects) + StackToString());
        }
        public static string GetStack()
        {
            return StackToString();
        }
        public static string GetStack(bool showSame)
        {
            return StackToString(showSame);

        }
        public static void ShowStack()
        {
            Console.WriteLine(StackToString());
        }

        private static string StackToString()
        {
            return StackToString(true);
        }
        private static string StackToString(bool showSame)
        {
            StringBuilder sBuilder = new StringBuilder();
            StackTrace trace = new StackTrace(true);

            StackFrame[] sfs = trace.GetFrames();
            int n = 0;
            string lastNS = "";
            string thisNS = "";
            // ms counts down one per frame, and the dashed line is written when it reaches zero,
            // just before the first frame of the outer run shared with the previous stack. On the
            // first call, or when the stacks never differ, ms equals the frame count and no dashed
            // line appears.
            int ms = MatchingStackFrame(sfs);
            foreach (StackFrame sf in sfs)
            {
                if (showSame && ms == 0)
                    sBuilder.Append(string.Format("\r\n{0}---------", "".PadLeft(n++ * 2)));
                ms--;

                // The first two frames are this class's own StackToString overloads or
                // GetStack(bool) and are not shown; the dashed line also advances n, which deepens
                // later indentation.
                if (n < 2) { n++; continue; }
                string mn = sf.GetMethod().Name;
                string ns = sf.GetMethod().ReflectedType.Namespace;
                string rn = sf.GetMethod().ReflectedType.Name;
                // Frames with a line number clear thisNS, so they always start a new line; only
                // frames without source info can be joined to the previous line, when their
                // namespace matches.
                if (sf.GetFileLineNumber() != 0)
                {
                    mn += string.Format(" {0}[{1}]", sf.GetFileName(), sf.GetFileLineNumber());
                    thisNS = "";
                }
                else
                    thisNS = ns;
                if (lastNS == thisNS && thisNS != string.Empty)
                    sBuilder.Append(string.Format("\t*.{0}.{1}", rn, mn));
                else
                    sBuilder.Append(string.Format("\r\n{0}{1}.{2}.{3}", "".PadLeft(n++ * 2), ns, rn, mn));
                lastNS = thisNS;
            }
            return sBuilder.ToString();
        }

        public static void ShowStackLocal(string str, params object[] objects)
        {
            Console.WriteLine(string.Format(str, objects) + StackToStringLocal(2, 10));
        }
        public static void ShowStackFirstLocal(string str)
        {
            Console.WriteLine(str + "\r\n" + StackToStringLocal(3, 0));
        }
        public static void ShowStackLocal(string str, int start)
        {
            Console.WriteLine(str + "\r\n" + StackToStringLocal(start, 1));
        }
        public static void ShowStackLocal(int start, int limit, string str, params object[] objects)
        {
            Console.WriteLine(string.Format(str, objects) + StackToStringLocal(start, limit));
        }

        /// <summary>
        /// Frame 0 is this method, so start 2 skips it and the overload that called it. Each listed
        /// frame is indented two more spaces, and a limit of 0 or less still returns one frame,
        /// because the check follows the increment.
        /// </summary>
        public static string StackToStringLocal(int start, int limit)
        {
            StringBuilder sBuilder = new StringBuilder();
            string sep = "\r\n";
            StackTrace trace = new StackTrace(true);

            StackFrame[] sfs = trace.GetFrames();
            int n = 0;
            int accepted = 0;
            foreach (StackFrame sf in sfs)
            {
                n++;
                if (n <= start) continue;

                if (sf.GetFileLineNumber() != 0)
                {
                    string mn = sf.GetMethod().Name;
                    string ns = sf.GetMethod().ReflectedType.Namespace;
                    string rn = sf.GetMethod().ReflectedType.Name;
                    mn += string.Format(" {0}[{1}]", sf.GetFileName(), sf.GetFileLineNumber());
                    sBuilder.Append(sep + string.Format("{0}.{1}.{2}", ns, rn, mn));
                    accepted++;
                    if (accepted >= limit) return sBuilder.ToString();
                    sep = "\r\n" + "".PadRight(accepted * 2);
                }
            }
            if (accepted > 0) return sBuilder.ToString();
            return "No Local Method";
        }
        public static string CalledFrom
        {
            get
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                System.Diagnostics.StackFrame[] sfs = st.GetFrames();
                int n = 0;
                foreach (System.Diagnostics.StackFrame sf in sfs)
                {
                    // Frames without line numbers are ignored; of the rest, the first four are
                    // skipped and the fifth is returned as Type.Method[line].
                    if (sf.GetFileLineNumber() == 0) continue;
                    n++;
                    if (n <= 4) continue;
                    string rn = sf.GetMethod().ReflectedType.Name;
                    string mn = sf.GetMethod().Name;
                    return string.Format("{0}.{1}[{2}]", rn, mn, sf.GetFileLineNumber());
                }
                return "No Local Method";
            }
        }
        /// <summary>
        /// Walks up the stack and remembers the last matching frame in a run of
        /// WELDAZA.CSLA.Library frames, excluding the Database namespace, DataPortal methods and
        /// SetParentSectionAndDocVersion. It returns that frame at the first non-matching frame
        /// above the run, which gives the outermost library method of that run.
        /// </summary>
        public static string CalledFromCSLA
        {
            get
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                System.Diagnostics.StackFrame[] sfs = st.GetFrames();
                int n = 0;
                string fm = null;
                foreach (System.Diagnostics.StackFrame sf in sfs)
                {
                    string rn = sf.GetMethod().ReflectedType.FullName;
                    string mn = sf.GetMethod().Name;
                    if (rn.StartsWith("WELDAZA.CSLA.Library") && !rn.StartsWith("WELDAZA.CSLA.Library.Database") && !mn.StartsWith("DataPortal") && !mn.StartsWith("SetParentSectionAndDocVersion"))
                        fm = string.Format("{0}.{1}[{2}]", rn, mn, sf.GetFileLineNumber());
                    else if (fm != null)
                        return fm;
                }
                // Also returned when the matching run reaches the bottom of the stack, since the
                // remembered frame is returned only on meeting a non-matching frame after it.
                return "No CSLA Method";
            }
        }

        /// <summary>
        /// Compares current stack to the last one stored to see where they match
        /// Suggested use is to track excessively called methods
        /// </summary>
        /// <param name="sfs">current stack</param>
        /// <returns>int: number of deep elements that are the same</returns>
        static int MatchingStackFrame(StackFrame[] sfs)
        {
            // Stacks are compared from the outermost frame inwards. On the first mismatch the
            // result counts the frames from the top down to and including the mismatching one:
            // with 10 current frames whose outer 7 match, the 8th from the bottom differs and the
            // result is 1 + 10 - 8 = 3. With no mismatch, or no previous stack, it is the full
            // length.
            int ret = -1;
            if (_LastSFS != null)
                for (int i = 1; ret < 0 && i <= sfs.Length && i <= _LastSFS.Length; i++)
                {
                    if (!Match(sfs[sfs.Length - i], _LastSFS[_LastSFS.Length - i]))
                        ret = 1 + sfs.Length - i;
                }

            if (ret < 0) ret = sfs.Length;
            // The stack is stored for the next call whatever the result, so each StackToString
            // call, from any caller or thread, moves the comparison point.
            _LastSFS = (StackFrame[])sfs.Clone();
            return ret;
        }
        static bool Match(StackFrame stackFrame1, StackFrame stackFrame2)
        {
            if (stackFrame1.GetMethod().Name != stackFrame2.GetMethod().Name) return false;
            if (stackFrame1.GetMethod().DeclaringType.FullName != stackFrame2.GetMethod().DeclaringType.FullName) return false;
            // Comparing the IL offset makes calls from different places in the same method count
            // as different frames.
            if (stackFrame1.GetILOffset() != stackFrame2.GetILOffset()) return false;
            return true;
        }
        public static bool ScrollInStack()
        {
            StackTrace trace = new StackTrace(true);
            StackFrame[] sfs = trace.GetFrames();
            bool inScroll = false;
            foreach (StackFrame sf in sfs)
            {
                string mn = sf.GetMethod().Name;
                string ns = sf.GetMethod().ReflectedType.Namespace;
                string rn = sf.GetMethod().ReflectedType.Name;
                // The match ignores case, and every matching frame is printed, not just the first.
                if (mn.ToUpper().Contains("SCROLL") || rn.ToUpper().Contains("SCROLL"))
                {
                    inScroll = true;
                    Console.WriteLine("{0}.{1}.{2}", ns, rn, mn);
                }
            }
            return inScroll;
        }

        public static void ClearOutputWindow()
        {
            try
            {
                // GetActiveObject looks up a running Visual Studio instance by its ProgID; if none
                // is registered or no pane is active, the exception is caught and written to the
                // console instead.
                DTE2 _applicationObject = (DTE2)System.Runtime.InteropServices.Marshal.GetActiveObject("VisualStudio.DTE.8.0");
                _applicationObject.ToolWindows.OutputWindow.ActivePane.Clear();
            }
            catch (Exception ex)
            {
                Console.WriteLine("ClearOutputWindow {0} - {1}\r\n{2}", ex.GetType().Name, ex.Message, ex.StackTrace);
            }
        }
        #endregion
    }
}

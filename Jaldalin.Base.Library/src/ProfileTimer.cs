/*
 * Accumulates wall-clock ticks per named section of code into a static table and writes a ranked
 * report. Setting Start closes the current section, charging it the ticks since the last change,
 * and opens the new one. Push and Pop nest sections by saving and restoring the label on a stack.
 * TurnOnTracking and TurnOffTracking swap three delegates between timing and no-op versions, and
 * ShowTimerTable writes only while DebugProfile is open.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using log4net;

namespace Jaldalin.Base.Library
{
    // You must call ShowTimerTable to show the timers
    // and call Reset to get a new set of timers

    public static class ProfileTimer
    {
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static Stack<string> _MyStack = new Stack<string>();
        public static Stack<string> MyStack
        {
            get { return _MyStack; }
            set { _MyStack = value; }
        }
        private static DateTime _StartTime = DateTime.Now;
        public static DateTime StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        delegate int DoPushTrack(string start);

        /// <summary>
        /// Callers keep the returned depth and pass it to the matching Pop; while tracking is off
        /// the result is 1 and nothing is pushed.
        /// </summary>
        public static int Push(string start)
        {
            return myDoPush(start);
        }
        // this code is needed 
        // to trace where the Pops don't match the pushes
        private static int DoPush(string start)
        {
            // The outer label is saved before Start is reassigned, because the setter charges the
            // elapsed time to the old label.
            MyStack.Push(Start);
            Start = start;
            return MyStack.Count;
        }

        private static int IgnorePush(string start)
        {
            Start = start;
            return 1;
        }
        private static DoPushTrack myDoPush = new DoPushTrack(IgnorePush);

        public static int Pop(int depth)
        {
            return myDoPop(depth);
        }
        // this code is needed to trace
        // where the Pops don't match the pushes
        private static int DoPop(int depth)
        {
            // A mismatch means a Push and Pop did not pair up somewhere inside this section; the
            // warning is only logged and the pop still happens. Popping an empty stack throws
            // InvalidOperationException.
            if (MyStack.Count != depth)
                _MyLog.WarnFormat("Profile Stack Issues\r\n {0}, Depth is {1}, Depth should be {2}",Start, MyStack.Count, depth);
            // Restoring the outer label through the setter charges the time since the last change
            // to the inner section.
            Start = MyStack.Pop();
            return MyStack.Count;
        }
        private static int IgnorePop(int depth)
        {
            return 0;
        }
        delegate int DoPopTrack(int depth);
        private static DoPopTrack myDoPop = new DoPopTrack(IgnorePop);

        public static int Depth
        {
            get
            {
                return MyStack.Count;
            }
        }
        public static Dictionary<string, long> TimerTable
        {
            get { return _TimerTable; }
            set { _TimerTable = value; }
        }
        /// <summary>
        /// _LastTime is not reset here, so the first label change afterwards charges the time since
        /// the last Reset, tracked change or class initialisation.
        /// </summary>
        public static void TurnOnTracking(string filename)
        {
            DebugProfile.Open(ObvolorSettings.TemporaryFolder+"\\"+filename);
            myDoTrack = TrackModule;
            myDoPush = DoPush;
            myDoPop = DoPop;
        }
        public static void TurnOffTracking()
        {
            myDoTrack = IgnoreModule;
            myDoPush = IgnorePush;
            myDoPop = IgnorePop;
        }
        private static Dictionary<string, long> _TimerTable = new Dictionary<string, long>();
        delegate void DoTrack(string module);
        private static DoTrack myDoTrack = IgnoreModule;
        static string _Start = "Start";
        public static string Start
        {
            get { return _Start; }
            set
            {
                // TrackModule records time before renaming, while IgnoreModule only renames the
                // label.
                myDoTrack(value);
            }
        }
        static DateTime _LastTime = DateTime.Now;
        private static void TrackModule(string module)
        {
            DateTime Now = DateTime.Now;
            AddTimerInfo(_Start, Now.Ticks - LastTime.Ticks);
            _Start = module;
            _LastTime = Now;
        }
        private static void IgnoreModule(string module)
        {
            _Start = module;
        }

        private static void AddTimerInfo(string description, long ticks)
        {
            // This adds the time spent in that
            // part of the software.
            if (TimerTable.ContainsKey(description))
                TimerTable[description] += ticks;
            else
                TimerTable.Add(description, ticks);
        }
        public static void ShowTimerTable()
        {
            if (DebugProfile.IsOpen)
            {
                // Labels left on the stack are Pushes that never got their Pop; each distinct
                // label is listed with how many times it remains.
                if (MyStack.Count > 0)
                {
                    DebugProfile.WriteLine("{0} Items on Stack", MyStack.Count);
                    Dictionary<string, int> hasItem = new Dictionary<string, int>();
                    foreach (string item in MyStack)
                    {
                        if (!hasItem.ContainsKey(item))
                            hasItem.Add(item, 1);
                        else
                            hasItem[item]++;
                    }
                    foreach (string item in hasItem.Keys)
                        DebugProfile.WriteLine("\"{0}\"\t{1}", item, hasItem[item]);
                    DebugProfile.WriteLine("-----------------------------------");
                      
                }
                
                long total = 0;
                foreach (long time in TimerTable.Values)
        {
                    total += time;
                }
                SortedDictionary<long, List<string>> newTable = new SortedDictionary<long, List<string>>();
                foreach (string desc in TimerTable.Keys)
                {
                    // Keys are negated so the SortedDictionary's ascending order lists the largest
                    // times first; sections with equal times share one list.
                    long time = -(TimerTable[desc]);
                    if (!newTable.ContainsKey(time))
                        newTable.Add(time, new List<string>());
                    newTable[time].Add(desc);
                }
                // count starts at 95% of the total, and each entry subtracts its own time after
                // the count > 0 check, so the entry that crosses the threshold is still shown.
                // Entries of 600, 300, 80 and 20 ticks take count from 950 to 350, 50 and -30, so
                // the 20-tick entry is skipped. With a zero total nothing prints, so the
                // percentage never divides by zero.
                long count = 95 * total / 100;    // Only Worry about Top 95%
                foreach (long time in newTable.Keys)
                {
                    foreach (string desc in newTable[time])
                    {
                        TimeSpan Span = TimeSpan.FromTicks(-time);
                        if (count > 0)
                            DebugProfile.WriteLine("\"{0}\"\t{1}\t{2}", desc, Span.TotalSeconds, 100 * Span.Ticks / total);
                        count += time;
                    }
                }
                DebugProfile.WriteLine("\"Total\"\t{0}", TimeSpan.FromTicks(total).TotalSeconds);
                DebugProfile.Show();
            }
        }
        public static void Reset()
        {
            // The tracking delegates and the DebugProfile output are left as they are.
            _TimerTable = new Dictionary<string, long>();
            _Start = "Start";
            _LastTime = DateTime.Now;

            _MyStack = new Stack<string>();
        }
        public static DateTime LastTime
        {
            get { return _LastTime; }
            set { _LastTime = value; }
        }
    }

}

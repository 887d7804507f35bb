using System;
using System.Collections.Generic;

namespace Jaldalin.Base.Library
{
    /// <summary>
    /// A simple ObvolorTimer class that tracks how time is spent in a sequential set of processes.
    /// Process or Task Names are specified sequentially.
    ///
    /// The precision of the ObvolorTimer class is limited to the milliseconds and would
    /// not be applicable when the number of iterations is small.
    /// <example>
    ///    ObvolorTimer ObvolorTimer = new ObvolorTimer();
    ///    ObvolorTimer.ActiveProcess = "T1";
    ///    ...code segment for T1...
    ///    ObvolorTimer.ActiveProcess = "T2";
    ///    ...code segment for T2...
    ///    ObvolorTimer.ActiveProcess = "fini";  // terminates the final active Task and begins a new one
    ///    ObvolorTimer.ShowElapsedTimes();
    /// </example>
    /// </summary>
    public class ObvolorTimer
    {
        public DateTime LastTime
        {
            get { return _LastTime; }
            set { _LastTime = value; }
        }
        public string LastProcess
        {
            get { return _LastProcess; }
            set { _LastProcess = value; }
        }
        /// <summary>
        /// The active process will retain the last process' name
        /// The current time is recorded when the property is set
        /// It then figures out how much time was spent since the
        /// last time the property was set.
        ///   
        /// </summary>
        public string ActiveProcess
        {
            get { return _LastProcess; }
            set
            {
                DateTime This = DateTime.Now;
                // The elapsed time is charged to the process being left, not the new one. The
                // first set charges the time since construction to "Initialize".
                TimeSpan Elapsed = This - LastTime;
                LastTime = This;
                // Repeated names add up their time, so a step entered several times reports the
                // total.
                if (!ElapsedTimes.ContainsKey(LastProcess))
                    ElapsedTimes.Add(LastProcess, Elapsed);
                else
                    ElapsedTimes[LastProcess] += Elapsed;
                LastProcess = value;
            }
        }
        public Dictionary<string, TimeSpan> ElapsedTimes
        {
            get { return _ElapsedTimes; }
            set { _ElapsedTimes = value; }
        }
        public void ShowElapsedTimes()
        {
            // Done by setting it here in case they forget to end it themselves.
            ActiveProcess = "fini";
            Console.WriteLine("'Process'\t'Elapsed'");
            foreach (string key in ElapsedTimes.Keys)
                Console.WriteLine("'{0}'\t{1}", key, ElapsedTimes[key].TotalSeconds);
        }
        public void ShowElapsedTimes(string title)
        {
            Console.WriteLine(title);
            ShowElapsedTimes();
        }

        DateTime _LastTime = DateTime.Now;
        string _LastProcess = "Initialize";
        Dictionary<string, TimeSpan> _ElapsedTimes = new Dictionary<string, TimeSpan>();
    }
}

// Stand-in for the Csla business-object framework (Csla.ApplicationContext): values shared by the
// business objects of one thread during a data portal call (the open connection under "cn"), and
// where the code runs. The data portal runs in this process, so the location is always Client.
using System;
using System.Collections.Specialized;

namespace Csla
{
    public static class ApplicationContext
    {
        [ThreadStatic]
        private static HybridDictionary _localContext;

        public enum ExecutionLocations
        {
            Client,
            Server
        }

        /// <summary>This thread's values; a missing key reads as null.</summary>
        public static HybridDictionary LocalContext
        {
            get
            {
                if (_localContext == null)
                    _localContext = new HybridDictionary();
                return _localContext;
            }
        }

        public static ExecutionLocations ExecutionLocation
        {
            get { return ExecutionLocations.Client; }
        }
    }
}

/*
 * Event data pairing a procedure with a count; both values are set by the constructor and can be
 * changed afterward through their setters.
 */
using System;

namespace WELDAZA.CSLA.Library
{
    public class ItemInfoListCCEventArgs : EventArgs
    {
        private ProcedureInfo _MyProcedure;
        private int _MyCount;
        public ProcedureInfo MyProcedure
        {
            get { return _MyProcedure; }
            set { _MyProcedure = value; }
        }
        public int MyCount
        {
            get { return _MyCount; }
            set { _MyCount = value; }
        }
        public ItemInfoListCCEventArgs(ProcedureInfo myProcedure, int myCount)
        {
            _MyProcedure = myProcedure;
            _MyCount = myCount;
        }
    }
}

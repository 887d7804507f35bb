using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// The answer whether a transition may link two steps: Status 0 when the applicability of the
    /// source step is not covered by that of the destination.
    /// </summary>
    [Serializable()]
    public class ProposedTransition
    {
        private int _Status;
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        private string _FromStep;
        public string FromStep
        {
            get { return _FromStep; }
            set { _FromStep = value; }
        }
        private string _FromAppl;
        public string FromAppl
        {
            get { return _FromAppl; }
            set { _FromAppl = value; }
        }
        private string _ToStep;
        public string ToStep
        {
            get { return _ToStep; }
            set { _ToStep = value; }
        }
        private string _ToAppl;
        public string ToAppl
        {
            get { return _ToAppl; }
            set { _ToAppl = value; }
        }
    }
}

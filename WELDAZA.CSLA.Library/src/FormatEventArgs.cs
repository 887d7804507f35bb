using System;

namespace WELDAZA.CSLA.Library
{
    public class FormatEventArgs : EventArgs
    {
        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public FormatEventArgs(string status)
        {
            _Status = status;
        }
    }
}

using System;

namespace WELDAZA.CSLA.Library
{
    public class VETreeNodeEventArgs : EventArgs
    {
        private int _Value;
        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        private string _Info;
        public string Info
        {
            get { return _Info; }
            set { _Info = value; }
        }
        public VETreeNodeEventArgs()
        {
        }
        public VETreeNodeEventArgs(int value)
        {
            _Value = value;
        }
        public VETreeNodeEventArgs(string info)
        {
            _Info = info;
        }
    }
}

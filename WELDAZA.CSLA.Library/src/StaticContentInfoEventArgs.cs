using System;

namespace WELDAZA.CSLA.Library
{
    public class StaticContentInfoEventArgs : EventArgs
    {
        private string _OldValue;
        public string OldValue
        {
            get { return _OldValue; }
            set { _OldValue = value; }
        }
        private string _NewValue;
        public string NewValue
        {
            get { return _NewValue; }
            set { _NewValue = value; }
        }
        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public StaticContentInfoEventArgs(string oldValue, string newValue, string type)
        {
            _OldValue = oldValue;
            _NewValue = newValue;
            _Type = type;
        }
    }
}

using System;

namespace WELDAZA.CSLA.Library
{
    public class ROImageInfoCompressionEventArgs : EventArgs
    {
        private ROImageCompressionEventType _Type;
        public ROImageCompressionEventType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private int _Total;
        public int Total
        {
            get { return _Total; }
            set { _Total = value; }
        }
        private int _Current;
        public int Current
        {
            get { return _Current; }
            set { _Current = value; }
        }
        private string _FileName;
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        // The count of images about to be copied and compressed
        public ROImageInfoCompressionEventArgs(int total)
        {
            _Type = ROImageCompressionEventType.Copy;
            _Total = total;
        }
        // One image done
        public ROImageInfoCompressionEventArgs(int current, string fileName)
        {
            _Type = ROImageCompressionEventType.Progress;
            _Current = current;
            _FileName = fileName;
        }
        public ROImageInfoCompressionEventArgs(ROImageCompressionEventType type)
        {
            _Type = type;
        }
    }
}

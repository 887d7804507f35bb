namespace Jaldalin.Print.Library
{
    /// <summary>
    /// What the printer reports to its StatusChanged listeners: a message, its kind and, for the
    /// progress kinds, a count.
    /// </summary>
    public class PromsPrintStatusArgs
    {
        private string _MyStatus;
        public string MyStatus { get { return _MyStatus; } }
        private PromsPrinterStatusType _Type;
        public PromsPrinterStatusType Type { get { return _Type; } }
        private int _Progress;
        public int Progress { get { return _Progress; } set { _Progress = value; } }
        public PromsPrintStatusArgs(string myStatus, PromsPrinterStatusType type)
        {
            _MyStatus = myStatus;
            _Type = type;
        }
        public PromsPrintStatusArgs(string myStatus, PromsPrinterStatusType type, int progress) : this(myStatus, type)
        {
            _Progress = progress;
        }
    }
}

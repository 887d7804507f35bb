/*
 * Pairs a description with a format string. ToString returns only the description, so list
 * controls showing a TransItem display that text.
 */
namespace Jaldalin.Controls.Library
{
    public class TransItem
    {
        private string _ItemDescription;
        public string ItemDescription
        {
            get { return _ItemDescription; }
            set { _ItemDescription = value; }
        }
        private string _Format;
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }
        public TransItem(string desc, string fmt)
        {
            _ItemDescription = desc;
            _Format = fmt;
        }
        public override string ToString()
        {
            return _ItemDescription;
        }
    }
}

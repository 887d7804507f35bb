using iTextSharp.text.pdf;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// A print object holding plain text in a format font; tabs build on it.
    /// </summary>
    public abstract class obvolorText : obvolorPrintObject
    {
        private string _Text;
        public string Text { get { return _Text; } set { _Text = value; } }
        private VE_Font _MyFont;
        public VE_Font MyFont { get { return _MyFont; } set { _MyFont = value; } }
    }
}

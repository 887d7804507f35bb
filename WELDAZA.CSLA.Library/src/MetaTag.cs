using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A piece of text printed with an item (its header or footer), with the font to print it in.
    /// CleanText is the text without formatting, padded as the caller needs.
    /// </summary>
    public class MetaTag
    {
        private VE_Font _MyFont;
        public VE_Font MyFont
        {
            get { return _MyFont; }
            set { _MyFont = value; }
        }
        private string _Text;
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        private string _CleanText;
        public string CleanText
        {
            get { return _CleanText; }
            set { _CleanText = value; }
        }
        public MetaTag(VE_Font font)
        {
            _MyFont = font;
        }
    }
    /// <summary>
    /// An item's tab: its number or bullet.
    /// </summary>
    public class Tab : MetaTag
    {
        public Tab(VE_Font font) : base(font) { }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A format font, read from the Font child of the node it is given (&lt;Font Family="Arial"
    /// Size="10" Style="Bold, Underline" CPI="12"/&gt;). A value the node's Font lacks comes from the
    /// nearest enclosing element's Font, then from the parent format's.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class VE_Font : obvolorFormatItem
    {
        private LazyLoad<string> _Family;
        private LazyLoad<int?> _Size;
        private LazyLoad<E_Style?> _Style;
        private LazyLoad<float?> _CPI;
        private Font _WindowsFont;
        public VE_Font(XmlNode xmlNode) : base(xmlNode) { }
        public VE_Font(string family, int size, E_Style style, float cpi)
        {
            _Family = new LazyLoad<string>(family);
            _Size = new LazyLoad<int?>(size);
            _Style = new LazyLoad<E_Style?>(style);
            _CPI = new LazyLoad<float?>(cpi);
        }
        private XmlNode FontNode(string path)
        {
            return XmlNode == null ? null : SelectSingleFontNode(path);
        }
        [Description("Font Family")]
        public string Family
        {
            get
            {
                if (_Family == null) _Family = new LazyLoad<string>(RetrieveString(FontNode("Font/@Family")));
                return _Family.Value;
            }
        }
        [Description("Font Size in points")]
        public int? Size
        {
            get
            {
                if (_Size == null) _Size = new LazyLoad<int?>(RetrieveInt("Font/@Size", FontNode("Font/@Size")));
                return _Size.Value;
            }
        }
        /// <summary>
        /// A missing style is none (0), so flag tests on it are false.
        /// </summary>
        [Description("Font Style")]
        public E_Style? Style
        {
            get
            {
                if (_Style == null)
                {
                    XmlNode xn = FontNode("Font/@Style");
                    _Style = new LazyLoad<E_Style?>((xn == null || xn.InnerText == string.Empty) ? E_Style.None : (E_Style)Enum.Parse(typeof(E_Style), xn.InnerText));
                }
                return _Style.Value;
            }
        }
        [Description("Characters per inch")]
        public float? CPI
        {
            get
            {
                if (_CPI == null) _CPI = new LazyLoad<float?>(RetrieveFloat("Font/@CPI", FontNode("Font/@CPI")));
                return _CPI.Value;
            }
        }
        /// <summary>
        /// Twips (1/1440 inch) taken by one character at this font's CPI.
        /// </summary>
        [Browsable(false)]
        public float CharsToTwips
        {
            get { return 1440f / (CPI ?? 12f); }
        }
        /// <summary>
        /// The system font of this family, size and style, unless one was set.
        /// </summary>
        [Browsable(false)]
        public Font WindowsFont
        {
            get
            {
                if (_WindowsFont == null)
                {
                    FontStyle fs = FontStyle.Regular;
                    E_Style style = Style ?? E_Style.None;
                    if ((style & E_Style.Bold) != 0) fs |= FontStyle.Bold;
                    if ((style & E_Style.Italics) != 0) fs |= FontStyle.Italic;
                    if ((style & E_Style.Underline) != 0) fs |= FontStyle.Underline;
                    _WindowsFont = GetWinSysFont(Family ?? "Arial", Size ?? 10, fs);
                }
                return _WindowsFont;
            }
            set { _WindowsFont = value; }
        }
        private static Dictionary<string, Font> _WinSysFonts = new Dictionary<string, Font>();
        /// <summary>
        /// One shared Font per family, size and style.
        /// </summary>
        public static Font GetWinSysFont(string family, float size, FontStyle style)
        {
            string key = string.Format("{0}|{1}|{2}", family, size, style);
            Font f;
            if (!_WinSysFonts.TryGetValue(key, out f))
            {
                f = new Font(family, size, style);
                _WinSysFonts[key] = f;
            }
            return f;
        }
        public static Font GetWinSysFont(string family, float size)
        {
            return GetWinSysFont(family, size, FontStyle.Regular);
        }
        private static Dictionary<string, bool> _Proportional = new Dictionary<string, bool>();
        /// <summary>
        /// True when the family's characters differ in width ("i" is narrower than "W").
        /// </summary>
        public bool FontIsProportional()
        {
            string family = Family ?? "Arial";
            bool result;
            if (!_Proportional.TryGetValue(family, out result))
            {
                using (Bitmap bm = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(bm))
                {
                    Font f = GetWinSysFont(family, 10);
                    StringFormat sf = StringFormat.GenericTypographic;
                    result = Math.Abs(g.MeasureString("iiiii", f, 1000, sf).Width - g.MeasureString("WWWWW", f, 1000, sf).Width) > 0.5f;
                }
                _Proportional[family] = result;
            }
            return result;
        }
        public override string ToString()
        {
            return string.Format("{0}, {1} pt, {2}", Family, Size, Style);
        }
    }
}

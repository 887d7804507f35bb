/*
 * Holds font settings as SVG-style strings (family, size, style, weight, decoration) and turns
 * them into a System.Drawing Font on demand. A setting left as an empty string is treated as
 * unset, so each lookup walks up the MyParentsSettings chain and ends at a fixed default. The
 * built Font is cached, and every setter (and Scale) clears that cache by assigning null to Font,
 * so the next read rebuilds it from the inherited strings.
 */
using System.Drawing;

namespace Jaldalin.Svg.Library
{
    internal class SvgFontSettings
    {
        private SvgFontSettings _MyParentsSettings = null;
        private float _Scale = 1.0f;
        private Font _Font = null;
        private string _FontFamily = string.Empty;
        private string _FontSize = string.Empty;
        private string _SVGFontStyle = string.Empty;
        private string _FontWeight = string.Empty;
        private string _TextDecoration = string.Empty;

        public SvgFontSettings()
        {

        }
        /// <summary>
        /// Copies a Font into the string fields; each style flag is tested on its own, so
        /// Bold|Italic gives weight "bold" and style "italic".
        /// </summary>
        public SvgFontSettings(Font myFont)
        {
            _FontFamily = myFont.FontFamily.Name;
            // SizeInPoints is turned into text with a "PT" unit suffix, the same form the default
            // "9PT" uses.
            _FontSize = myFont.SizeInPoints.ToString() + "PT";
            _SVGFontStyle = ((myFont.Style & FontStyle.Italic) == FontStyle.Italic) ? "italic" : "normal";
            _FontWeight = ((myFont.Style & FontStyle.Bold) == FontStyle.Bold) ? "bold" : "normal";
            _TextDecoration = ((myFont.Style & FontStyle.Underline) == FontStyle.Underline) ? "underline" : "normal";
        }

        public SvgFontSettings MyParentsSettings { get { return _MyParentsSettings; } set { _MyParentsSettings = value; } }
        /// <summary>
        /// Returns this object's family if set; otherwise the nearest ancestor's non-empty value,
        /// or "Arial" when the chain ends.
        /// </summary>
        protected string InheritedFontFamily
        {
            get
            {
                if (_FontFamily != "")
                    return _FontFamily;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedFontFamily;
                else
                    return "Arial";
            }
        }
        /// <summary>
        /// Resolves like the family lookup, ending at "9PT" when no ancestor sets a size.
        /// </summary>
        protected string InheritedFontSize
        {
            get
            {
                if (_FontSize != "")
                    return _FontSize;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedFontSize;
                else
                    return "9PT";
            }
        }

        /// <summary>
        /// An empty style defers to the parent, and "normal" is the root default.
        /// </summary>
        protected string InheritedFontStyle
        {
            get
            {
                if (_SVGFontStyle != "")
                    return _SVGFontStyle;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedFontStyle;
                else
                    return "normal";
            }
        }

        protected string InheritedFontWeight
        {
            get
            {
                if (_FontWeight != "")
                    return _FontWeight;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedFontWeight;
                else
                    return "normal";
            }
        }


        protected string InheritedTextDecoration
        {
            get
            {
                if (_TextDecoration != "")
                    return _TextDecoration;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedTextDecoration;
                else
                    return "normal";
            }
        }

        /// <summary>
        /// Multiplies the resolved size when the Font is built, and clears the cached Font so the
        /// new factor takes effect on the next read.
        /// </summary>
        internal float Scale { get { return _Scale; } set { _Scale = value; Font = null; } }
        public Font Font
        {
            get
            {
                // The cache is only rebuilt after one of this object's own setters runs; a change
                // made on a parent does not clear a child's cached Font.
                if (_Font == null)
                {
                    // Only the exact strings "italic", "bold" and "underline" add a style flag;
                    // any other value gives Regular for that flag.
                    _Font = new Font(InheritedFontFamily, _Scale * SvgMeasurement.StringToPoints(InheritedFontSize),
                        (((InheritedFontStyle == "italic") ? FontStyle.Italic : FontStyle.Regular) |
                         ((InheritedFontWeight == "bold") ? FontStyle.Bold : FontStyle.Regular) |
                         ((InheritedTextDecoration == "underline") ? FontStyle.Underline : FontStyle.Regular)), GraphicsUnit.Point);
                }
                return _Font;
            }
            set
            {
                // A null value only clears the cache and leaves the string fields alone, which is
                // how the other setters force a rebuild.
                if (value != null)
                {
                    _FontFamily = value.FontFamily.Name;
                    _FontSize = value.SizeInPoints.ToString() + "PT";
                    _SVGFontStyle = ((value.Style & FontStyle.Italic) == FontStyle.Italic) ? "italic" : "normal";
                    _FontWeight = ((value.Style & FontStyle.Bold) == FontStyle.Bold) ? "bold" : "normal";
                    _TextDecoration = ((value.Style & FontStyle.Underline) == FontStyle.Underline) ? "underline" : "normal";
                }
                _Font = value;
            }
        }

        public string FontFamily { get { return _FontFamily; } set { _FontFamily = value; Font = null; } }
        public string FontSize { get { return _FontSize; } set { _FontSize = value; Font = null; } }
        public string SVGFontStyle { get { return _SVGFontStyle; } set { _SVGFontStyle = value; Font = null; } }
        public string FontWeight { get { return _FontWeight; } set { _FontWeight = value; Font = null; } }
        public string TextDecoration { get { return _TextDecoration; } set { _TextDecoration = value; Font = null; } }
    }
}

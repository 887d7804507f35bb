using System;
using System.Drawing;

namespace Jaldalin.Svg.Library
{
    /// <summary>
    /// Class to hold drawing software independent fill settings
    /// </summary>
    public class SvgFillSettings
    {
        private SvgFillSettings _MyParentsSettings = null;
        private string _Fill = string.Empty;

        /// <summary>
        /// Default constructor so we can create something in a resource dictionary in XAML
        /// </summary>
        public SvgFillSettings()
        {
        }
        /// <summary>
        /// Constructor that takes stuff we can convert to strings
        /// </summary>
        public SvgFillSettings(Color myColor)
        {
            _Fill = ColorTranslator.ToHtml(myColor);
        }
        public SvgFillSettings MyParentsSettings { get { return _MyParentsSettings; } set { _MyParentsSettings = value; } }
        /// <summary>
        /// "", "0" and "empty" (any case) mean unset and defer to the parent. The root default is
        /// "Black". "none" is a real value and stops the walk.
        /// </summary>
        protected string InheritedFill
        {
            get
            {
                if (_Fill != "" && _Fill != "0" && _Fill.ToLower() != "empty")
                    return _Fill;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedFill;
                else return "Black";
            }
        }

        public Color FillColor
        {
            get
            {
                string fill = InheritedFill;
                if (fill.ToLower() == "none")
                    return Color.Transparent;
                return ColorTranslator.FromHtml(fill);
            }
            // Transparent and Empty are stored as "none", so they read back as Transparent instead
            // of inheriting.
            set
            {
                if (value == Color.Transparent || value == Color.Empty)
                    _Fill = "none";
                else
                    _Fill = ColorTranslator.ToHtml(value);
            }
        }

        public string Fill { get { return _Fill; } set { _Fill = value; } }
    }
}

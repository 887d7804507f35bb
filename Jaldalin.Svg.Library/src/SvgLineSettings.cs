/*
 * Stores stroke colour and width as strings and resolves them through a chain of parent line
 * settings into a colour and an SvgMeasurement. An empty or "0" stroke and an empty or "none"
 * width count as unset and defer to the parent, with "None" and "1PX" as the root defaults. The
 * Line* getters and Outline* getters differ in what they return when no stroke is drawn.
 */
using System;
using System.Drawing;

namespace Jaldalin.Svg.Library
{
    /// <summary>
    /// Class to hold drawing software independent line settings
    /// </summary>
    public class SvgLineSettings
    {
        private SvgLineSettings _MyParentsSettings = null;
        private string _Stroke = string.Empty;
        private string _StrokeWidth = string.Empty;

        /// <summary>
        /// Default constructor so we can create something in a resource dictionary in XAML
        /// </summary>
        public SvgLineSettings()
        {
        }
        /// <summary>
        /// Constructor that takes stuff we can convert to strings
        /// </summary>
        public SvgLineSettings(Color myColor, SvgMeasurement myWidth)
        {
            // The colour is kept as an HTML colour string, the same form the getters parse back
            // with ColorTranslator.FromHtml.
            _Stroke = ColorTranslator.ToHtml(myColor);
            _StrokeWidth = myWidth.ToString();
        }
        public SvgLineSettings MyParentsSettings { get { return _MyParentsSettings; } set { _MyParentsSettings = value; } }
        protected string InheritedStroke
        {
            get
            {
                // Both "" and "0" mean unset here, so a stroke of "0" is replaced by the parent's
                // stroke or by "None".
                if (_Stroke != "" && _Stroke != "0")
                    return _Stroke;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedStroke;
                else
                    return "None";
            }
        }

        protected string InheritedLineWidth
        {
            get
            {
                // Unlike the stroke, "none" is the second unset marker here, and "0" is kept as a
                // real width.
                if (_StrokeWidth != "" && _StrokeWidth != "none")
                    return _StrokeWidth;
                else if (_MyParentsSettings != null)
                    return _MyParentsSettings.InheritedLineWidth;
                else
                    return "1PX";
            }
        }

        /// <summary>
        /// Returns the resolved width whatever the stroke is, so with no stroke anywhere the result
        /// comes from the default "1PX".
        /// </summary>
        public SvgMeasurement LineWidth
        {
            get
            {
                string stroke = InheritedStroke;
                string strokewidth = InheritedLineWidth;
                SvgMeasurement ret = new SvgMeasurement(strokewidth);
                return ret;
            }
            set
            {
                _StrokeWidth = value.ToString();
            }
        }
        public SvgMeasurement OutlineWidth
        {
            get
            {
                string stroke = InheritedStroke;
                string strokewidth = InheritedLineWidth;
                // Compared case-insensitively, so the default "None" also gives a zero width; for
                // example, no stroke set on any level gives 0 PX.
                if (stroke.ToLower() == "none" || strokewidth == "0")
                    return new SvgMeasurement(0, E_MeasurementUnits.PX);
                SvgMeasurement ret = new SvgMeasurement(strokewidth);
                return ret;
            }
            set
            {
                _StrokeWidth = value.ToString();
            }
        }

        public Color LineColor
        {
            get
            {
                string stroke = InheritedStroke;
                string strokewidth = InheritedLineWidth;
                // With no visible stroke this returns LightGray rather than an empty colour.
                if (stroke.ToLower() == "none" || strokewidth.ToLower() == "none" || strokewidth == "0")
                    return Color.LightGray;
                return ColorTranslator.FromHtml(stroke);
            }
            set
            {
                // Only Color.Empty maps to "none"; any other colour, Transparent included, is
                // written as an HTML colour string.
                if (value == Color.Empty)
                    _Stroke = "none";
                else
                    _Stroke = ColorTranslator.ToHtml(value);
            }
        }
        public Color OutlineColor
        {
            get
            {
                string stroke = InheritedStroke;
                string strokewidth = InheritedLineWidth;
                // Here no visible stroke gives Color.Empty, so callers can tell that no outline is
                // drawn.
                if (stroke.ToLower() == "none" || strokewidth == "0")
                    return Color.Empty;
                return ColorTranslator.FromHtml(stroke);
            }
            set
            {
                if (value == Color.Empty)
                    _Stroke = "none";
                else
                    _Stroke = ColorTranslator.ToHtml(value);
            }
        }

        public string Stroke { get { return _Stroke; } set { _Stroke = value; } }
        public string StrokeWidth { get { return _StrokeWidth; } set { _StrokeWidth = value; } }
    }
}

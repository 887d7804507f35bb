/*
 * Bundles line, fill and font settings for one element so they can inherit from the settings of an
 * enclosing element. Setting a parent links each of the three parts to the parent's matching part,
 * so every lookup then climbs its own chain. The string properties simply pass through to the part
 * objects.
 */
using System.Drawing;

namespace Jaldalin.Svg.Library
{
    internal class SvgInheritedSettings
    {
        private SvgInheritedSettings _MyParentsSettings = null;

        internal SvgInheritedSettings MyParentsSettings
        {
            get
            {
                return _MyParentsSettings;
            }
            // The value must not be null, since its three parts are read here.
            set
            {
                _MyParentsSettings = value;
                // Each part gets the parent's part, not the parent itself, because the part
                // classes chain only to their own type.
                _MyLineSettings.MyParentsSettings = value._MyLineSettings;
                _MyFillSettings.MyParentsSettings = value._MyFillSettings;
                _MyFontSettings.MyParentsSettings = value._MyFontSettings;
            }
        }

        private SvgLineSettings _MyLineSettings = new SvgLineSettings();
        /// <summary>
        /// Replacing a part after the parent was set leaves the new part without a parent link
        /// until MyParentsSettings is set again.
        /// </summary>
        public SvgLineSettings MyLineSettings { get { return _MyLineSettings; } set { _MyLineSettings = value; } }

        public string Stroke { get { return _MyLineSettings.Stroke; } set { _MyLineSettings.Stroke = value; } }
        public string StrokeWidth { get { return _MyLineSettings.StrokeWidth; } set { _MyLineSettings.StrokeWidth = value; } }

        private SvgFillSettings _MyFillSettings = new SvgFillSettings();
        internal SvgFillSettings MyFillSettings { get { return _MyFillSettings; } set { _MyFillSettings = value; } }
        public string Fill { get { return _MyFillSettings.Fill; } set { _MyFillSettings.Fill = value; } }

        private SvgFontSettings _MyFontSettings = new SvgFontSettings();
        internal SvgFontSettings MyFontSettings { get { return _MyFontSettings; } set { _MyFontSettings = value; } }

        public string FontFamily { get { return _MyFontSettings.FontFamily; } set { _MyFontSettings.FontFamily = value; } }
        public string FontSize { get { return _MyFontSettings.FontSize; } set { _MyFontSettings.FontSize = value; } }
        public string SVGFontStyle { get { return _MyFontSettings.SVGFontStyle; } set { _MyFontSettings.SVGFontStyle = value; } }
        public string FontWeight { get { return _MyFontSettings.FontWeight; } set { _MyFontSettings.FontWeight = value; } }
        public string TextDecoration { get { return _MyFontSettings.TextDecoration; } set { _MyFontSettings.TextDecoration = value; } }

        public SvgInheritedSettings()
        {
        }
    }
}

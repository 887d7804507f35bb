/*
 * Holds process-wide color overrides for printed output, one static field for each kind of
 * element: text, SVG, boxes, change bars and debug marks. It also holds three switches that change
 * subscript and superscript layout. Color.Empty means no override, so each Override method returns
 * the color the caller passed in until its property is set, and the set color after that. Because
 * everything is static, a setting stays in effect for every later render until Reset or another
 * assignment changes it.
 */
using System.Drawing;
using Jaldalin.Svg.Library;

namespace Jaldalin.Print.Library
{
    public class PrintOverride
    {
#region for testing only (command line argument)
        /// <summary>
        /// Rtf2iTextSharp reads these when placing subscripts, superscripts and their lines, and
        /// Reset leaves all three untouched.
        /// </summary>
        public static bool CompressSub = false;
        public static bool CompressSuper = false;
        public static bool CompressPropSubSup = false;
#endregion

        #region TextColor

        private static Color _TextColor = Color.Empty;

        public static Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; }
        }
        public static Color OverrideTextColor(Color color)
        {
            // Comparison with Color.Empty is what detects "no override"; for example, with
            // TextColor unset, OverrideTextColor(Color.Red) returns Red.
            if (_TextColor == Color.Empty)
                return color;
            else
                return _TextColor;
        }

        #endregion

        #region SvgColor

        private static Color _SvgColor = Color.Empty;

        public static Color SvgColor
        {
            get { return _SvgColor; }
            // Also pushed into the SVG library's own override so SVG drawing follows the same
            // color; assigning Color.Empty clears both.
            set { _SvgColor = value; Jaldalin.Svg.Library.Svg.OverrideColor = value; }
        }

        public static Color OverrideSvgColor(Color color)
        {
            if (_SvgColor == Color.Empty)
                return color;
            else
                return _SvgColor;
        }

        #endregion

        #region BoxColor

        private static Color _BoxColor = Color.Empty;

        public static Color BoxColor
        {
            get { return _BoxColor; }
            set { _BoxColor = value; }
        }

        public static Color OverrideBoxColor(Color color)
        {
            if (_BoxColor == Color.Empty)
                return color;
            else
                return _BoxColor;
        }

        #endregion

        #region ChangeBarColor

        private static Color _ChangeBarColor = Color.Empty;

        public static Color ChangeBarColor
        {
            get { return _ChangeBarColor; }
            set { _ChangeBarColor = value; }
        }
        public static Color OverrideChangeBarColor(Color color)
        {
            if (_ChangeBarColor == Color.Empty)
                return color;
            else
                return _ChangeBarColor;
        }

        #endregion

        #region DebugColor

        private static Color _DebugColor = Color.Empty;

        public static Color DebugColor
        {
            get { return _DebugColor; }
            set { _DebugColor = value; }
        }
        public static Color OverrideDebugColor(Color color)
        {
            if (_DebugColor == Color.Empty)
                return color;
            else
                return _DebugColor;
        }

        #endregion

        /// <summary>
        /// Call to Reset all overrides
        /// </summary>
        public static void Reset()
        {
            // just reset to defaults all the public static variables in printoverride:
            DebugColor = System.Drawing.Color.Empty;
            TextColor = System.Drawing.Color.Empty;
            // Assigning through the property rather than the field also clears the SVG library's
            // override.
            SvgColor = System.Drawing.Color.Empty;
            BoxColor = System.Drawing.Color.Empty;
            ChangeBarColor = System.Drawing.Color.Empty;
        }

    }
}

// Stand-in for DevComponents DotNetBar (a commercial control suite that no registry serves):
// the enumerations that the project's designer code and handlers use, with only the members they name.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    [Flags]
    public enum eBorderSide { Left = 1, Right = 2, Bottom = 4 }
    public enum eBorderType { SingleLine, RaisedInner }
    public enum eButtonColor { Office2007WithBackground, BlueWithBackground, OrangeWithBackground }
    public enum eButtonStyle { ImageAndText }
    // 0, the default, is a plain check box.
    public enum eCheckBoxStyle { RadioButton = 1 }
    public enum eColorSchemePart { BarBackground, BarBackground2, BarDockedBorder, ItemPressedBackground, ItemPressedBackground2, ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eCornerType { Square, Rectangular, Rounded }
    public enum eDockSide { Top }
    public enum eDotNetBarStyle { Office2003, Office2007, StyleManagerControlled, VS2005 }
    public enum eImagePosition { Right }
    // The values are the keys that the shortcut stands for.
    public enum eShortcut { F3 = Keys.F3, F4 = Keys.F4, F10 = Keys.F10, F11 = Keys.F11, F12 = Keys.F12 }
    public enum eSplitterStyle { Office2007 }
    public enum eStyleBorderType { Solid }
    public enum eStyleTextAlignment { Near, Center }
    public enum eTabCloseButtonPosition { Right }
    public enum eTabLayoutType { FixedWithNavigationBox }
    public enum eTabStripStyle { Office2007Dock, Office2007Document }
    public enum eTooltipColor { Gray, Lemon, Office2007, Office2007Blue, System, Yellow }
    public enum eWatermarkBehavior { HideNonEmpty, HideNonTextMarkup }
    public enum eProgressBarItemColor { Normal, Paused }
}

namespace DevComponents.DotNetBar.Rendering
{
    // The colour schemes that Options offers; the saved setting is one of them (0, the default, is Blue).
    public enum eOffice2007ColorScheme { Blue, Black, Silver, VistaGlass }
}

namespace DevComponents.AdvTree
{
    public enum eMultiSelectRule { AnyNode }
}

// Stand-in for DevComponents DotNetBar: the style objects that the designer code fills in.
// They hold the values set; the controls read the few that change what a user sees.
using System;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>The style of a control's background, border and text, or of a tree node.</summary>
    public class ElementStyle
    {
        public string Name { get; set; }
        public string Class { get; set; }
        public Color BackColor { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public Color TextColor { get; set; }
    }

    /// <summary>A colour of a panel style, given directly or as a part of the colour scheme.</summary>
    public class StyleColor
    {
        private Color _Color = Color.Empty;
        internal event EventHandler Changed;
        public Color Color
        {
            get { return _Color; }
            set { _Color = value; if (Changed != null) Changed(this, EventArgs.Empty); }
        }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>The style of a panel or of a panel's title.</summary>
    public class PanelStyle
    {
        private readonly StyleColor _BackColor1 = new StyleColor();
        private readonly StyleColor _BackColor2 = new StyleColor();
        private readonly StyleColor _BorderColor = new StyleColor();
        private readonly StyleColor _ForeColor = new StyleColor();
        public StyleColor BackColor1 { get { return _BackColor1; } }
        public StyleColor BackColor2 { get { return _BackColor2; } }
        public StyleColor BorderColor { get { return _BorderColor; } }
        public StyleColor ForeColor { get { return _ForeColor; } }
        public StringAlignment Alignment { get; set; }
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
        public int GradientAngle { get; set; }
    }
}

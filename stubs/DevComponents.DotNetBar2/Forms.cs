// Stand-in for DevComponents DotNetBar: the Office 2007 styled forms, here plain Windows Forms forms,
// and the Office 2007 colour schemes, here a bar colour (tool strips, panel titles) and a panel colour each.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form
    {
        /// <summary>The font of the title bar; the window manager draws the title, so it is only kept.</summary>
        public Font CaptionFont { get; set; }
    }

    public class Office2007RibbonForm : Office2007Form
    {
        /// <summary>The window takes the colour scheme in force when it is first shown.</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            RibbonPredefinedColorSchemes.Apply(this);
        }
    }

    public static class RibbonPredefinedColorSchemes
    {
        private static Rendering.eOffice2007ColorScheme _Scheme;
        // Per scheme: the bars' colour and the panels' colour (the window's, which its panels take).
        private static readonly Color[][] _Palette = {
            new Color[] { Color.FromArgb(191, 219, 255), Color.FromArgb(227, 239, 255) }, // Blue
            new Color[] { Color.FromArgb(150, 150, 150), Color.FromArgb(205, 205, 205) }, // Black
            new Color[] { Color.FromArgb(208, 212, 221), Color.FromArgb(235, 238, 242) }, // Silver
            new Color[] { Color.FromArgb(170, 190, 215), Color.FromArgb(215, 225, 238) }  // VistaGlass
        };

        /// <summary>Makes the scheme the one in force and recolours the ribbon windows that are open.</summary>
        public static void ChangeOffice2007ColorTable(Rendering.eOffice2007ColorScheme scheme)
        {
            _Scheme = scheme;
            foreach (Form form in Application.OpenForms)
                if (form is Office2007RibbonForm) Apply(form);
        }

        internal static Color BarColor { get { return _Palette[(int)_Scheme][0]; } }

        internal static void Apply(Control control)
        {
            Color[] colors = _Palette[(int)_Scheme];
            ToolStrip strip = control as ToolStrip;
            if (control is Form) control.BackColor = colors[1];
            else if (control is ExpandablePanel) control.Invalidate(); // its title takes BarColor
            else if (strip != null)
            {
                // The system renderer fills a strip with its BackColor (a tool strip's own); the professional one keeps its colours.
                strip.RenderMode = ToolStripRenderMode.System;
                strip.BackColor = colors[0];
            }
            foreach (Control child in control.Controls) Apply(child);
        }
    }
}

// Stand-in for DevComponents DotNetBar: the Office 2007 styled forms, here plain Windows Forms forms.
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
    }

    public static class RibbonPredefinedColorSchemes
    {
        /// <summary>Accepts the saved colour scheme; the stand-in draws with the system colours.</summary>
        public static void ChangeOffice2007ColorTable(Rendering.eOffice2007ColorScheme scheme)
        {
        }
    }
}

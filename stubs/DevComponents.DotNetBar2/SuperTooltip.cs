// Stand-in for DevComponents DotNetBar: the rich tooltip, on the Windows Forms tooltip. Its header,
// body and footer are shown as lines of plain text.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class SuperTooltipInfo
    {
        private readonly string _FooterText;

        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText;
            _FooterText = footerText;
            BodyText = bodyText;
            FooterVisible = true;
        }

        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color,
            bool alwaysShowHeader, bool alwaysShowFooter, Size customSize)
            : this(headerText, footerText, bodyText, bodyImage, footerImage, color)
        {
            CustomSize = customSize;
        }

        public string HeaderText { get; set; }
        public string BodyText { get; set; }
        public bool FooterVisible { get; set; }
        public Size CustomSize { get; set; }

        internal string ToText()
        {
            StringBuilder text = new StringBuilder();
            foreach (string part in new string[] { HeaderText, BodyText, FooterVisible ? _FooterText : null })
            {
                if (string.IsNullOrEmpty(part)) continue;
                if (text.Length > 0) text.Append("\r\n\r\n");
                text.Append(part);
            }
            return text.ToString();
        }
    }

    public class SuperTooltip : ToolTip
    {
        private readonly Dictionary<IComponent, SuperTooltipInfo> _Infos = new Dictionary<IComponent, SuperTooltipInfo>();
        private int _TooltipDuration;
        private Control _Shown;

        public string LicenseKey { get; set; }
        public SuperTooltipInfo DefaultTooltipSettings { get; set; }
        public Size MinimumTooltipSize { get; set; }
        public bool CheckTooltipPosition { get; set; }
        public bool PositionBelowControl { get; set; }

        /// <summary>How many seconds a tooltip stays up.</summary>
        public int TooltipDuration
        {
            get { return _TooltipDuration; }
            set { _TooltipDuration = value; if (value > 0) AutoPopDelay = value * 1000; }
        }

        /// <summary>Gives a control, or a tab item (through its tab), its tooltip.</summary>
        public void SetSuperTooltip(IComponent component, SuperTooltipInfo info)
        {
            if (info == null) _Infos.Remove(component);
            else _Infos[component] = info;
            string text = info == null ? null : info.ToText();
            if (component is Control) SetToolTip((Control)component, text);
            TabItem tab = component as TabItem;
            if (tab != null)
            {
                tab.ToolTipText = text;
                tab.RefreshPage();
            }
        }

        public SuperTooltipInfo GetSuperTooltip(IComponent component)
        {
            SuperTooltipInfo info;
            return _Infos.TryGetValue(component, out info) ? info : null;
        }

        /// <summary>Shows the tooltip of the control now, with the info as it stands.</summary>
        public void ShowTooltip(object obj)
        {
            Control control = obj as Control;
            SuperTooltipInfo info = control == null ? null : GetSuperTooltip(control);
            if (info == null) return;
            HideTooltip();
            _Shown = control;
            Point at = PositionBelowControl ? new Point(0, control.Height) : control.PointToClient(Cursor.Position + new Size(0, 20));
            if (_TooltipDuration > 0) Show(info.ToText(), control, at, _TooltipDuration * 1000);
            else Show(info.ToText(), control, at);
        }

        public void HideTooltip()
        {
            if (_Shown != null) Hide(_Shown);
            _Shown = null;
        }
    }
}

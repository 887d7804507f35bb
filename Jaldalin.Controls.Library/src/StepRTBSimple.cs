/*
 * Renders an item's stored rich text into a borderless RichTextBox and turns embedded hidden-text
 * markers for transitions and referenced objects into clickable links. Setting MyItemInfo splits
 * the content around each marker. It appends the plain pieces with AddRtf and each link with
 * AddLink50 or AddLink20, chosen by the underlying window class, so every insert lands at the
 * current selection in order. Link clicks are raised again as LinkGoTo, carrying the attached
 * StepItem. Content resizes set the control's height and raise HeightChanged so the host can lay
 * out again. The other properties are plain storage that IStepRTB requires.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public class StepRTBSimple : System.Windows.Forms.RichTextBox, IStepRTB
	{
        /// <summary>
        /// Raised from LinkClicked with the current MyStepItem and the clicked link's text.
        /// </summary>
        public event StepRTBLinkEvent LinkGoTo;

        private void OnLinkGoTo(object sender, StepPanelLinkEventArgs args)
        {
            if (LinkGoTo != null) LinkGoTo(sender, args);
        }

        public event StepRTBEvent HeightChanged;

        private void OnHeightChanged(object sender, EventArgs args)
        {
            if (HeightChanged != null) HeightChanged(sender, args);
        }

        private StepItem _MyStepItem;
        private WELDAZA.CSLA.Library.ItemInfo _MyItemInfo;
        private System.Drawing.Size _AdjustSize;
        private System.Drawing.Rectangle _ContentsRectangle;
        private WELDAZA.CSLA.Library.E_EditPrintMode _EpMode;
        private string _MyClassName;
        private WELDAZA.CSLA.Library.E_ViewMode _VwMode;

		private System.ComponentModel.IContainer components = null;
		private System.ComponentModel.IContainer _Container = null;

		public StepRTBSimple() {InitializeComponent(); SetUp();}
		/// <summary>
		/// Registers with the supplied container before initializing, so the container can dispose
		/// the control; the reference is also kept in _Container.
		/// </summary>
		public StepRTBSimple(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			_Container = container;
			SetUp();
		}

        /// <summary>
        /// Sets the control's height to the height the rich edit reports for its content, so the
        /// box tracks its text, then notifies HeightChanged listeners.
        /// </summary>
        private void StepRTBSimple_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            this.Height = e.NewRectangle.Height;
            OnHeightChanged(sender, new EventArgs());
        }

        public WELDAZA.CSLA.Library.ItemInfo MyItemInfo
        {
            set
            {
                // A null value only stores the null and inserts nothing.
                _MyItemInfo = value;
                if (value != null)
                {
                    string rtf = _MyItemInfo.MyContent.Text;
                    // Turns bare newlines into RTF paragraph breaks before the markers are parsed.
                    rtf = rtf.Replace("\n", "\r\n\\par ");
                    // Each match is one link marker. Group 1 is the single character just before
                    // the first \v, group 2 the kind, group 3 the text up to the next backslash,
                    // and group 4 the hidden text after the second \v. For example, for A\v
                    // TRAN\v0 label\v 12 34\v0 the groups are A, TRAN, label and 12 34.
                    MatchCollection mc = Regex.Matches(rtf, @"(.)\\v (TRAN|ReferencedObject)\\v0 ([^\\]*)\\v ([^\\]*)\\v0");
                    if (mc.Count > 0)
                    {
                        int lastindex = 0;
                        foreach (Match m in mc)
                        {
                            // Text between the previous marker and this one is appended first;
                            // nothing is added when a marker starts right where the last one
                            // ended.
                            if (m.Index > lastindex)
                                AddRtf(rtf.Substring(lastindex, m.Index - lastindex));
                            // The preceding character is converted by its character code into
                            // LinkType, so the URL reads Link: plus the type name and group 4,
                            // e.g. Link:Transition:12 34 when that code is 9516.
                            string linkUrl = "Link:" + ((LinkType)Convert.ToInt32(m.Groups[1].Value[0])).ToString() + ":" + m.Groups[4].Value;
                            // Transitions show the resolved target path; referenced objects show
                            // their own marker text.
                            string linkValue = m.Groups[2].Value=="TRAN"? FixTransition(m): m.Groups[3].Value;
                            // The RICHEDIT50W window class gets an RTF hyperlink field; any other
                            // class gets hidden-text links flagged with CFE_LINK.
                            if (CreateParams.ClassName=="RICHEDIT50W")
                                AddLink50(linkUrl, linkValue);
                            else
                                AddLink20(linkUrl, linkValue);
                            // Resumes after the whole marker, so the marker's own RTF never
                            // reaches the box.
                            lastindex = m.Index + m.Length;
                        }
                        // Appends whatever follows the last marker, which may be an empty
                        // fragment.
                        AddRtf(rtf.Substring(lastindex, rtf.Length - lastindex));
                    }
                    else
                    {
                        AddRtf(rtf);
                    }
                }
            }
            get { return _MyItemInfo;}
        }

        /// <summary>
        /// Takes the second space-separated token of group 4 as the transition ID, e.g. 34 from 12
        /// 34. It returns that transition's PathTo, with a middle " Section PROCEDURE STEPS "
        /// turned into a comma and a trailing one dropped. If no transition in the content has that
        /// ID, the raw marker text is returned.
        /// </summary>
        private string FixTransition(Match match)
        {
            int tranid = Convert.ToInt32(match.Groups[4].Value.Split(" ".ToCharArray())[1]);
            foreach (TransitionInfo ti in _MyItemInfo.MyContent.ContentTransitions)
            {
                if (ti.TransitionID == tranid)
                {
                    string to = ti.PathTo.Replace(" Section PROCEDURE STEPS ", ", ");
                    to = to.Replace(" Section PROCEDURE STEPS", "");
                    return to;
                }
            }
            return match.Value;
        }

        /// <summary>
        /// Appends linkValue followed by a hidden # and linkUrl, then marks that whole run as
        /// protected and as a link. The selection length linkValue.Length + linkUrl.Length + 1
        /// counts the #. The character format is read before the insert, so its other fields come
        /// from the selection as it was then.
        /// </summary>
        private void AddLink20(string linkUrl, string linkValue)
        {
            // Once any link has been added, DetectUrls stays off for this control.
            DetectUrls = false;
            RTBAPI.CharFormatTwo cf = RTBAPI.GetCharFormat(this, RTBAPI.RTBSelection.SCF_SELECTION);
            int ss = SelectionStart = TextLength;
            SelectionLength = 0;
            SelectedRtf = "{\\rtf1\\ansi " + linkValue + "\\v #" + linkUrl + "\\v0}";
            Select(ss, linkValue.Length + linkUrl.Length + 1);
            cf.dwMask = RTBAPI.CharFormatMasks.CFM_PROTECTED | RTBAPI.CharFormatMasks.CFM_LINK;
            cf.dwEffects = RTBAPI.CharFormatEffects.CFE_PROTECTED | RTBAPI.CharFormatEffects.CFE_LINK;
            RTBAPI.SetCharFormat(this, RTBAPI.RTBSelection.SCF_SELECTION, cf);
            // Collapses the selection to the end, so the next AddRtf or link is appended after
            // this one.
            SelectionStart = TextLength;
            SelectionLength = 0;
        }
        private void AddLink50(string linkUrl, string linkValue)
        {
            DetectUrls = false;
            int ss = SelectionStart = TextLength;
            SelectionLength = 0;
            // Builds an RTF HYPERLINK field whose instruction ends in # plus linkUrl and whose
            // visible result is linkValue, underlined, in color-table entry 2. The braces are
            // doubled because the string passes through string.Format.
            SelectedRtf = string.Format("{{\\rtf\\field{{\\*\\fldinst{{HYPERLINK \"www.vendor.example #{0}\" }}}}{{\\fldrslt{{\\cf2\\ul {1}}}}}}}", linkUrl, linkValue);
            SelectionStart = TextLength;
            SelectionLength = 0;
        }
        /// <summary>
        /// Wraps the fragment in its own RTF group and inserts it at the current selection,
        /// replacing any selected text.
        /// </summary>
        private void AddRtf(string rtf)
        {
            SelectedRtf = "{\\rtf1 "+rtf+"}";
        }

        /// <summary>
        /// Runs after InitializeComponent in both constructors and wires the resize and link-click
        /// handlers that drive HeightChanged and LinkGoTo.
        /// </summary>
        private void SetUp()
        {
            BorderStyle = BorderStyle.None;
            DetectUrls = true;
            ContentsResized += new ContentsResizedEventHandler(StepRTBSimple_ContentsResized);
            LinkClicked += new LinkClickedEventHandler(StepRTBSimple_LinkClicked);
	    }

        void StepRTBSimple_LinkClicked(object sender, LinkClickedEventArgs args)
        {
            OnLinkGoTo(sender, new StepPanelLinkEventArgs(_MyStepItem, args.LinkText));
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

        public StepItem MyStepItem
        {
            get { return _MyStepItem; }
            set { _MyStepItem = value; }
        }

        public System.Drawing.Size AdjustSize
        {
            get { return _AdjustSize; }
            set { _AdjustSize = value; }
        }

        public System.Drawing.Rectangle ContentsRectangle
        {
            get { return _ContentsRectangle; }
            set { _ContentsRectangle = value; }
        }

        public WELDAZA.CSLA.Library.E_EditPrintMode EpMode
        {
            get { return _EpMode; }
            set { _EpMode = value; }
        }

        public string MyClassName
        {
            get { return _MyClassName; }
            set { _MyClassName = value; }
        }

        public WELDAZA.CSLA.Library.E_ViewMode VwMode
        {
            get { return _VwMode; }
            set { _VwMode = value; }
        }
	}

    /// <summary>
    /// The members a host uses to drive a step editor without knowing its concrete control; the
    /// converter lets property grids expand it.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IStepRTB
	{
        event StepRTBEvent HeightChanged;

        WELDAZA.CSLA.Library.ItemInfo MyItemInfo
        { get; set; }

        StepItem MyStepItem
        { get; set; }

        System.Drawing.Size AdjustSize
        { get; set; }

        System.Drawing.Rectangle ContentsRectangle
        { get; set; }

        WELDAZA.CSLA.Library.E_EditPrintMode EpMode
        { get; set; }

        string MyClassName
        { get; set; }

        WELDAZA.CSLA.Library.E_ViewMode VwMode
        { get; set; }

    }


    /// <summary>
    /// Values are matched against the character code that comes before a link marker; a code with
    /// no member here still formats as its number.
    /// </summary>
    public enum LinkType
    {
        ReferencedObject = 21,
        Transition = 9516,
        TransitionRange = 9574
    }
}

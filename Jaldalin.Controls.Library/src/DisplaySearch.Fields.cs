using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
    partial class DisplaySearch
    {
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.TabControl tabSearchTypes;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.Controls.GroupPanel gpSrchText;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxTextSearchText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbxBooleanTxtSrch;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbxIncROTextSrch;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbxCaseSensitive;
        private DevComponents.DotNetBar.Controls.CheckBoxX rbtnSrchTxt;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbxSrchTypeUsage;
        private DevComponents.DotNetBar.TabItem tabStepTypeSearch;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private System.Windows.Forms.Panel pnlTranCategory;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxTranCategory;
        private System.Windows.Forms.Label lblTranCategory;
        private System.Windows.Forms.Panel pnlTranFormat;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxTranFormat;
        private System.Windows.Forms.Label lblTranFormat;
        private System.Windows.Forms.Panel pnlTranVersion;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxTranVersion;
        private System.Windows.Forms.Label lblTranVersion;
        private DevComponents.DotNetBar.TabItem tabTranSearch;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.Controls.GroupPanel gpFindROs;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbxFndUnLnkROVals;
        private DevComponents.DotNetBar.Controls.ComboTree cmboTreeROs;
        private DevComponents.DotNetBar.TabItem tabROSearch;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.Controls.GroupPanel gpSrchAnnoText;
        private System.Windows.Forms.Panel panel4;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbxBooleanAnoTxtSrch;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbxCaseSensitiveAnnoText;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxTextSearchAnnotation;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxAnnoTypes;
        private DevComponents.DotNetBar.TabItem tabAnnotationSearch;
        private DevComponents.DotNetBar.ContextMenuBar contextMenuBar1;
        private DevComponents.DotNetBar.ButtonItem btnCMIFindText;
        private DevComponents.DotNetBar.ButtonItem btnCMEdit;
        private DevComponents.DotNetBar.ButtonItem cmFndTxtCut;
        private DevComponents.DotNetBar.ButtonItem cmFndTxtCopy;
        private DevComponents.DotNetBar.ButtonItem cmFndTxtPaste;
        private DevComponents.DotNetBar.ButtonItem btnCMInsert;
        private DevComponents.DotNetBar.ButtonItem cmFndTxtInsHardSp;
        private DevComponents.DotNetBar.ButtonItem cmFndTxtInsSymbol;
        private DevComponents.DotNetBar.GalleryContainer galSymbols;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem btnBooleanItems;
        private DevComponents.DotNetBar.ButtonItem btnAND;
        private DevComponents.DotNetBar.ButtonItem btnOR;
        private DevComponents.DotNetBar.ButtonItem btnNOT;
        private DevComponents.AdvTree.AdvTree advTreeProcSets;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.AdvTree.AdvTree advTreeStepTypes;
        private DevComponents.DotNetBar.ElementStyle elementStyle2;
        private DevComponents.AdvTree.Node node2;
        private DevComponents.AdvTree.NodeConnector nodeConnector2;
        private DevComponents.DotNetBar.Controls.GroupPanel grpPanSearchResults;
        private System.Windows.Forms.ListBox lbSrchResults;
        private DevComponents.DotNetBar.PanelEx panSearchButtons;
        private DevComponents.DotNetBar.ButtonX btnClearSearchResults;
        private DevComponents.DotNetBar.ButtonX btnCopySearchResults;
        private DevComponents.DotNetBar.ButtonX btnSaveSearchResults;
        private DevComponents.DotNetBar.ButtonX btnLoadSearchResults;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbResultsStyle;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSorted;
        private DevComponents.DotNetBar.ButtonX btnSearch;
        private DevComponents.DotNetBar.ButtonX btnPrnSrchRslts;
        private System.Windows.Forms.SaveFileDialog sfdSearchResults;
        private System.Windows.Forms.OpenFileDialog ofdSearchResults;
        private DevComponents.DotNetBar.ExpandablePanel xpSetToSearch;
        private DevComponents.DotNetBar.ExpandablePanel xpStepTypes;
        private System.Windows.Forms.ToolTip toolTip1;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private Color saveGpSrchAnnoTextColor;
        private Color saveGpSrchTextColor;
        private Color saveGpFindROsColor;
        private Color saveGrpPanSearchResults;
        private Color saveXpStepTypeTitleColor;
        private DisplayTabControl _TabControl;
        private AnnotationDetails _AnnotationDetails;
        private ItemInfo _ItemInfo;
        private bool _LoadingList = false;
        private bool _ProcessingSelectedValueChanged = false;
        private bool _OpenDocFromSearch = false;
        private string _strSrchText = "";
        private string _DisplayMember = "SearchPath";
        private int LastResultsMouseOverIndex = -1;
        private int _MyRODbID;
        private Dictionary<Node, bool> dicSelectedDocVersionNodes = new Dictionary<Node, bool>();
        private Dictionary<Node, bool> dicExpandedDocVersionNodes = new Dictionary<Node, bool>();
        private List<DocVersionInfo> lstCheckedDocVersions = new List<DocVersionInfo>();
        private List<int> lstCheckedStepTypes = new List<int>();
        private List<string> lstCheckedStepTypesStr = new List<string>();

        public DisplaySearch()
        {
            InitializeComponent();
            saveGpSrchAnnoTextColor = gpSrchAnnoText.Style.BackColor;
            saveGpSrchTextColor = gpSrchText.Style.BackColor;
            saveGpFindROsColor = gpFindROs.Style.BackColor;
            saveGrpPanSearchResults = grpPanSearchResults.Style.BackColor;
            saveXpStepTypeTitleColor = xpStepTypes.TitleStyle.BackColor1.Color;
            // The annotation text to find can be typed once a type to search is chosen.
            cbxAnnoTypes.SelectedIndexChanged += delegate { gpSrchAnnoText.Enabled = cbxAnnoTypes.SelectedIndex >= 0; };
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #region Properties
        private ROFSTLookup _MyROFSTLookup;
        /// <summary>The RO.FST of the procedure set searched; setting it refills the RO tree.</summary>
        public ROFSTLookup MyROFSTLookup
        {
            get { return _MyROFSTLookup; }
            set
            {
                if (_MyROFSTLookup == value) return;
                _MyROFSTLookup = value;
                LoadROComboTree();
            }
        }
        private int _TopFolderID = 1;
        public int TopFolderID { get { return _TopFolderID; } set { _TopFolderID = value; _ProcSetsFilled = false; } }
        private bool _ProcSetsFilled = false;
        private bool _PreSelecting = false;
        /// <summary>Fills the tree of procedure sets to search: the folders from the top one down, each with its sets.</summary>
        private void AdvTreeProcSetsFillIn()
        {
            advTreeProcSets.Nodes.Clear();
            lstCheckedDocVersions.Clear();
            dicSelectedDocVersionNodes.Clear();
            dicExpandedDocVersionNodes.Clear();
            FolderInfo top = FolderInfo.Get(_TopFolderID);
            Node root = new Node();
            root.Text = top.Name;
            root.Tag = top;
            AddCheckBox(true, root);
            advTreeProcSets.Nodes.Add(root);
            AddFolderNodes(root, top);
            root.Expand();
            _ProcSetsFilled = true;
        }
        private void AddFolderNodes(Node par, FolderInfo fi)
        {
            if (fi.SortedChildFolders != null)
                foreach (FolderInfo child in fi.SortedChildFolders)
                {
                    Node n = new Node();
                    n.Text = child.Name;
                    n.Tag = child;
                    AddCheckBox(true, n);
                    par.Nodes.Add(n);
                    AddFolderNodes(n, child);
                }
            if (fi.FolderDocVersionCount > 0) AddDocVersionNodes(par, fi, false);
        }
        private DocVersionInfo _MyDocVersion;
        public DocVersionInfo Mydocversion
        {
            get { return _MyDocVersion; }
            set
            {
                // The step types checked stay while the same set is given again (an item of it selected).
                bool otherSet = value == null || _MyDocVersion == null || value.VersionID != _MyDocVersion.VersionID;
                _MyDocVersion = value;
                if (value != null && value.DocVersionAssociationCount > 0)
                {
                    _MyRODbID = value.DocVersionAssociations[0].MyROFst.RODbID;
                    MyROFSTLookup = value.DocVersionAssociations[0].MyROFst.GetROFSTLookup(value);
                }
                if (otherSet) StartAdvTreeStepTypesFillIn();
                // The set given is the one checked in the tree of sets to search; a set the tree lacks
                // (made after it was filled) fills it again.
                if (value != null && !_PreSelecting)
                {
                    _PreSelecting = true;
                    try { if (!_ProcSetsFilled || !advTreeProcSetsPreSelect()) { AdvTreeProcSetsFillIn(); advTreeProcSetsPreSelect(); } }
                    finally { _PreSelecting = false; }
                }
            }
        }
        private ItemInfoList _SearchResults;
        public ItemInfoList SearchResults { get { return _SearchResults; } set { _SearchResults = value; } }
        private string _ReportTitle;
        public string ReportTitle { get { return _ReportTitle; } set { _ReportTitle = value; } }
        private string _TypesSelected;
        public string TypesSelected { get { return _TypesSelected; } set { _TypesSelected = value; } }
        private string _SearchString = null;
        public string SearchString { get { return _SearchString; } set { _SearchString = value; } }
        public bool LoadingList { get { return _LoadingList; } set { _LoadingList = value; } }
        private ProgressBarItem _ProgressBar;
        public ProgressBarItem ProgressBar { get { return _ProgressBar; } set { _ProgressBar = value; } }
        #endregion
        #region Events
        public event DisplaySearchEvent SearchComplete;
        private void OnSearchComplete(DisplaySearchEventArgs args) { if (SearchComplete != null) SearchComplete(this, args); }
        public event DisplaySearchEvent PrintRequest;
        private void OnPrintRequest(DisplaySearchEventArgs args) { if (PrintRequest != null) PrintRequest(this, args); }
        #endregion
        private void AddCheckBox(bool threeState, Node n)
        {
            n.CheckBoxVisible = true;
        }
        /// <summary>Lists the step types of the searched set's format, each a check box.</summary>
        private void StartAdvTreeStepTypesFillIn()
        {
            advTreeStepTypes.Nodes.Clear();
            lstCheckedStepTypes.Clear();
            lstCheckedStepTypesStr.Clear();
            if (_MyDocVersion == null) return;
            Node accessory = new Node();
            accessory.Text = "Accessory Sections";
            AddCheckBox(true, accessory);
            advTreeStepTypes.Nodes.Add(accessory);
            foreach (StepData sd in _MyDocVersion.ActiveFormat.PlantFormat.FormatData.StepDataList)
            {
                if (sd.Inactive || sd.Index == null) continue;
                Node n = new Node();
                n.Text = sd.Type;
                n.Tag = sd;
                AddCheckBox(true, n);
                advTreeStepTypes.Nodes.Add(n);
            }
            buildStepTypePannelTitle();
        }
        private void panSearchButtons_Resize(object sender, EventArgs e)
        {
            cmbResultsStyle.Width = Math.Max(50, btnClearSearchResults.Left - cmbResultsStyle.Left - 4);
        }
        private string ResultsText()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The results as listed: in the chosen style and order.
            foreach (object item in lbSrchResults.Items)
                sb.AppendLine(lbSrchResults.GetItemText(item));
            return sb.ToString();
        }
        private void btnCopySearchResults_Click(object sender, EventArgs e)
        {
            string text = ResultsText();
            if (text != "") Clipboard.SetText(text);
        }
        /// <summary>Saves the criteria and results in the XML form that btnLoadSearchResults reads.</summary>
        private void btnSaveSearchResults_Click(object sender, EventArgs e)
        {
            if (_SearchResults == null || sfdSearchResults.ShowDialog(this) != DialogResult.OK) return;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlElement search = doc.CreateElement("search");
            doc.AppendChild(search);
            System.Xml.XmlElement criteria = doc.CreateElement("criteria");
            search.AppendChild(criteria);
            if (tabSearchTypes.SelectedTab == tabStepTypeSearch)
            {
                criteria.SetAttribute("index", "0");
                criteria.SetAttribute("text", cbxTextSearchText.Text);
                criteria.SetAttribute("case", cbxCaseSensitive.Checked.ToString());
                criteria.SetAttribute("ro", cbxIncROTextSrch.Checked.ToString());
            }
            else if (tabSearchTypes.SelectedTab == tabAnnotationSearch)
            {
                criteria.SetAttribute("index", "1");
                criteria.SetAttribute("type", cbxAnnoTypes.Text);
                criteria.SetAttribute("text", cbxTextSearchAnnotation.Text);
                criteria.SetAttribute("case", cbxCaseSensitiveAnnoText.Checked.ToString());
            }
            else
                criteria.SetAttribute("index", "2");
            System.Xml.XmlElement results = doc.CreateElement("results");
            results.SetAttribute("style", cmbResultsStyle.Text);
            search.AppendChild(results);
            foreach (ItemInfo ii in _SearchResults)
            {
                System.Xml.XmlElement item = doc.CreateElement("item");
                item.SetAttribute("id", ii.ItemID.ToString());
                results.AppendChild(item);
            }
            doc.Save(sfdSearchResults.FileName);
        }
        private void btnPrnSrchRslts_Click(object sender, EventArgs e)
        {
            OnPrintRequest(new DisplaySearchEventArgs(TimeSpan.Zero));
        }
    }
    public delegate void DisplaySearchEvent(object sender, DisplaySearchEventArgs args);
    public class DisplaySearchEventArgs : EventArgs
    {
        private TimeSpan _HowLong;
        public TimeSpan HowLong { get { return _HowLong; } }
        public DisplaySearchEventArgs(TimeSpan howLong) { _HowLong = howLong; }
    }
    /// <summary>An annotation type offered in the annotation search: its name and its TypeID ("" for all).</summary>
    public class AnnotationTypeSearch
    {
        private string _Name;
        public string Name { get { return _Name; } }
        private string _ID;
        public string ID { get { return _ID; } }
        public AnnotationTypeSearch(string name, string id) { _Name = name; _ID = id; }
    }
    /// <summary>The style of a checked node in the search trees.</summary>
    internal static class NodeStyles
    {
        private static ElementStyle _Apple;
        public static ElementStyle Apple
        {
            get
            {
                if (_Apple == null) { _Apple = new ElementStyle(); _Apple.BackColor = Color.FromArgb(255, 255, 192); }
                return _Apple;
            }
        }
    }
}

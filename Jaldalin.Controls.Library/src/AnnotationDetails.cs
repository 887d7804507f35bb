/*
 * Shows the current item's annotations in a grid and edits the selected one in a rich text box
 * with a type combo box. Selecting a row, Add, Cancel, Remove and Save all go through the
 * CurrentAnnotation setter, InitializeAnnotation and SaveAnnotation. The _LoadingAnnotation and
 * _LoadingGrid flags keep change and click events quiet while the control fills its own fields.
 * When an annotation type has integration settings (ExeType > 0), setting CurrentItem also builds
 * an XML tree of the procedure's steps, and with the "NamedPipe" command flag it sends the item's
 * data out through a pipe and listens for replies that create, update or delete the item's
 * integration annotation.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;

using log4net;
using log4net.Config;

using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using Jaldalin.Pipe.Library;

namespace Jaldalin.Controls.Library
{
    /// <summary>
    /// Matches PipesMessageHandler's signature so that method can re-invoke itself through
    /// Control.Invoke.
    /// </summary>
    public delegate void NewMessageDelegate(string message);
    public partial class AnnotationDetails : UserControl
    {
        /// <summary>
        /// True while the control fills the combo box and text box itself, so their change events
        /// don't mark the annotation dirty.
        /// </summary>
        private bool _LoadingAnnotation = false;
        /// <summary>
        /// True while UpdateAnnotationGrid rebinds the grid; it makes cell clicks ignored and keeps
        /// InitializeAnnotation from moving focus into the text box.
        /// </summary>
        private bool _LoadingGrid = false;
        private ItemInfo _ProcItem = null;
        /// <summary>
        /// Built by CreateProcList and read by SendPromsAnnotationData, which imports it into the
        /// outgoing message and then clears it.
        /// </summary>
        private XmlDocument _ProcList;		// doc to pass for step/page number match up
        /// <summary>
        /// Setting the procedure rebuilds the step tree only when an integration annotation type
        /// exists; otherwise _ProcList keeps whatever it held.
        /// </summary>
        public ItemInfo ProcItem
        {
            get { return _ProcItem; }
            set
            {
                _ProcItem = value;
                if (ExeType > 0) CreateProcList();
            }
        }

        /// <summary>
        /// Resets the tree to a bare &lt;ProcSteps/&gt; root and fills it starting from the
        /// procedure with parent ID 0; a null procedure leaves _ProcList null.
        /// </summary>
        private void CreateProcList()
        {
            _ProcList = null;

            if (ProcItem == null) return;
            _ProcList = new XmlDocument();
            _ProcList.LoadXml("<ProcSteps/>");
            AddItem(0, ProcItem);
        }

        /// <summary>
        /// Appends one element for a qualifying item, then recurses into its cautions, notes, RNOs
        /// and sections. It recurses into substeps only for sections, or for high-level steps whose
        /// substeps carry RNOs. Every element is a direct child of the root, so the hierarchy is
        /// carried only by the ParentID attribute. An item of any other kind is skipped together
        /// with everything below it.
        /// </summary>
        private void AddItem(int parentID, ItemInfo myItemInfo)
        {
            if (myItemInfo.IsProcedure || myItemInfo.IsSection || myItemInfo.IsHigh || myItemInfo.IsRNOPart ||
                                myItemInfo.IsSequential || myItemInfo.IsNote || myItemInfo.IsCaution)
            {
                XmlElement xe = _ProcList.CreateElement(TypeName(myItemInfo));
                AddAttribute(xe, "ItemID", myItemInfo.ItemID);
                AddAttribute(xe, "ParentID", parentID);
                // Procedures and sections use their display number; the other kinds use the tab's
                // clean text, and the cast requires MyTab to be a MetaTag.
                if (myItemInfo.IsProcedure || myItemInfo.IsSection)
                    AddAttribute(xe, "Number", myItemInfo.DisplayNumber);
                else
                    AddAttribute(xe, "Number", ((MetaTag)myItemInfo.MyTab).CleanText);
                AddAttribute(xe, "Text", myItemInfo.DisplayText);
                _ProcList.DocumentElement.AppendChild(xe);

                if (myItemInfo.Cautions != null)
                {
                    foreach (StepInfo si in myItemInfo.Cautions)
                        AddItem(myItemInfo.ItemID, si);
                }

                if (myItemInfo.Notes != null)
                {
                    foreach (StepInfo si in myItemInfo.Notes)
                        AddItem(myItemInfo.ItemID, si);
                }

                if (myItemInfo.RNOs != null)
                {
                    foreach (StepInfo si in myItemInfo.RNOs)
                        AddItem(myItemInfo.ItemID, si);
                }

                if (myItemInfo.Sections != null)
                {
                    foreach (SectionInfo si in myItemInfo.Sections)
                        AddItem(myItemInfo.ItemID, si);
                }

                if (myItemInfo.Steps != null)
                {
                    // For example, a high-level step whose substeps all have null RNOs adds only
                    // its own element, and none of its substeps.
                    if (myItemInfo.IsSection || (myItemInfo.IsHigh && SubStepHasRNOs(myItemInfo.Steps)))
                    {
                        foreach (StepInfo substep in myItemInfo.Steps)
                        {
                            AddItem(myItemInfo.ItemID, substep);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The order of the checks decides the name for an item flagged as more than one kind: the
        /// first match wins. Anything unmatched, such as a sequential substep, becomes "Substep".
        /// </summary>
        private string TypeName(ItemInfo myItemInfo)
        {
            if (myItemInfo.IsProcedure) return "Procedure";
            if (myItemInfo.IsSection) return "Section";
            if (myItemInfo.IsHigh) return "Step";
            if (myItemInfo.IsRNOPart) return "RNO";
            if (myItemInfo.IsCaution) return "Caution";
            if (myItemInfo.IsNote) return "Note";
            return "Substep";
        }

        /// <summary>
        /// Returns true at the first substep whose RNOs list is non-null, even if that list is
        /// empty.
        /// </summary>
        private bool SubStepHasRNOs(ItemInfoList substeps)
        {
            foreach (ItemInfo ii in substeps)
                if (ii.RNOs != null)
                    return true;
            return false;
        }

        private ItemInfo _CurrentItem = null;
        /// <summary>
        /// SetupCurrentItemValues runs first because it assigns ProcItem, which rebuilds _ProcList
        /// before SendPromsAnnotationData imports it.
        /// </summary>
        public ItemInfo CurrentItem
        {
            get { return _CurrentItem; }
            set
            {
                _CurrentItem = value;
                SetupCurrentItemValues();
                SetupConfigEdit();
                if (ExeType > 0 && ObvolorSettings.GetCommandFlag("NamedPipe"))
                    SendPromsAnnotationData();
            }
        }

        /// <summary>
        /// FromType of the first sibling's first item part, or 0 when that sibling has no parts; it
        /// is sent to the client as the FromType attribute.
        /// </summary>
        private int _FromType;
        /// <summary>
        /// Folder path of the RO database on the doc version's first association, or empty when
        /// there is none; it is sent as the ROPath attribute.
        /// </summary>
        private string _ROPath;
        void SetupCurrentItemValues()
        {
            _FromType = 0;
            if (CurrentItem.FirstSibling.ItemPartCount > 0)
                _FromType = CurrentItem.FirstSibling.ItemParts[0].FromType;
            _ROPath = "";
            if (CurrentItem.MyDocVersion != null)
                if (CurrentItem.MyDocVersion.DocVersionAssociationCount > 0)
                    _ROPath = CurrentItem.MyDocVersion.DocVersionAssociations[0].MyROFst.MyRODb.FolderPath;
            // Because of this assignment, the step tree is rebuilt every time CurrentItem is set
            // while ExeType > 0.
            ProcItem = CurrentItem.MyProcedure;
        }

        /// <summary>
        /// Returns the item's first annotation whose TypeID equals ExeType. It returns null for a
        /// null item, for an item with no annotations, or when none match.
        /// </summary>
        public AnnotationInfo FirstExeAnnotation(ItemInfo ii)
        {
            if (ii == null) return null;
            if (ii.ItemAnnotationCount == 0) return null;
            foreach (AnnotationInfo ai in ii.ItemAnnotations)
                if (ai.TypeID == ExeType) return ai;
            return null;
        }

        private void SetupConfigEdit()
        {
            if (ExeType == 0)
            { }
        }

        /// <summary>
        /// 0 means the types have not been scanned yet, -1 means the scan found no integration
        /// type, and a positive value is that type's TypeID.
        /// </summary>
        private int _ExeType = 0;
        string _ExePath;
        string _PipeOut;
        string _PipeIn;
        /// <summary>
        /// On first read, scans the annotation types in order. The first type that has a non-empty
        /// config and non-empty executable, pipe-in and pipe-out values is chosen, and its paths
        /// are kept in the three fields above. Setting -1 before the scan makes a failed search run
        /// only once. The pipes and StartClientProcess read those fields, so ExeType has to be read
        /// before them.
        /// </summary>
        public int ExeType
        {
            get
            {
                if (_ExeType == 0)
                {
                    _ExeType = -1;
                    foreach (AnnotationTypeInfo ati in AnnotationTypeInfoList.Get())
                    {
                        if (ati.Config != null && ati.Config != "")
                        {
                            _ExePath = ati.AnnotationTypeConfig.Integration_Executable;
                            _PipeIn = ati.AnnotationTypeConfig.Integration_PipeIn;
                            _PipeOut = ati.AnnotationTypeConfig.Integration_PipeOut;
                            if (_ExePath != "" && _PipeIn != "" && _PipeOut != "")
                            {
                                _ExeType = ati.TypeID;
                                break;
                            }
                        }
                    }
                }
                return _ExeType;
            }
        }

        private AnnotationInfoList _Annotations;
        /// <summary>
        /// The setter rebinds the grid directly; UpdateAnnotationGrid assigns the field itself
        /// rather than going through here.
        /// </summary>
        public AnnotationInfoList Annotations
        {
            set
            {
                _Annotations = value;
                itemAnnotationsBindingSource.DataSource = _Annotations;
            }
            get { return _Annotations; }
        }

        private AnnotationInfo _CurrentAnnotation = null;
        public AnnotationInfo CurrentAnnotation
        {
            get { return _CurrentAnnotation; }
            set
            {
                // Reassigning the same annotation (both null, or equal AnnotationID) does nothing,
                // so pending edits stay as they are.
                if (_CurrentAnnotation == null && value == null) return;
                if (_CurrentAnnotation != null && value != null)
                    if (_CurrentAnnotation.AnnotationID == value.AnnotationID) return;
                // Pending edits are saved before leaving an existing annotation or a new, unsaved
                // one. SaveAnnotation returns without saving when no type is chosen or the text is
                // empty, so an incomplete edit is lost on the switch.
                if (_CurrentAnnotation != null || _AddingAnnotation)	// Must allow to change to blank
                {
                    if (AnnotationDirty) SaveAnnotation();
                }
                _CurrentAnnotation = value;
                InitializeAnnotation();
            }
        }

        private bool _AnnotationDirty = false;
        private bool _AddingAnnotation = false;

        /// <summary>
        /// Dirty enables Save and Cancel and disables Add and Remove; clean does the reverse.
        /// Turning dirty on with no current annotation marks a new annotation in progress, and
        /// turning it off always clears that mark.
        /// </summary>
        private bool AnnotationDirty
        {
            set
            {
                bool flag = !value;
                btnAddAnnotation.Enabled = flag;
                btnRemoveAnnotation.Enabled = flag;
                flag = value;
                btnCancelAnnoation.Enabled = flag;
                btnSaveAnnotation.Enabled = flag;
                _AddingAnnotation = (value && CurrentAnnotation == null);
                _AnnotationDirty = value;
            }
            get
            {
                return _AnnotationDirty;
            }
        }

        private DisplaySearch _AnnotationSearch;

        /// <summary>
        /// Setting the text raises TextChanged, so internal callers set _LoadingAnnotation first to
        /// avoid marking the annotation dirty. Non-empty text puts the caret at the end.
        /// </summary>
        public string AnnotationText
        {
            set
            {
                rtxbComment.Text = value;
                if (rtxbComment.Text != string.Empty)
                    rtxbComment.SelectionStart = rtxbComment.TextLength;
            }
            get
            {
                return rtxbComment.Text;
            }
        }

        /// <summary>
        /// Loads RTF markup instead of plain text, and puts the caret after the last character of
        /// the resulting text.
        /// </summary>
        public string AnnotationRTFText
        {
            set
            {
                rtxbComment.Rtf = value;
                if (rtxbComment.Rtf != string.Empty)
                    rtxbComment.SelectionStart = rtxbComment.TextLength;
            }
            get
            {
                return rtxbComment.Rtf;
            }
        }

        private UserInfo _MyUserInfo;
        public UserInfo MyUserInfo
        {
            set { _MyUserInfo = value; }
            get { return _MyUserInfo; }
        }
        public AnnotationDetails()
        {
            InitializeComponent();
            // Keeps the comment box stretched to the control's bottom edge whenever the control is
            // resized.
            this.Resize += new EventHandler(AnnotationDetails_Resize);
        }
        void AnnotationDetails_Resize(object sender, EventArgs e)
        {
            // A zero height is ignored. Otherwise, at the designed height of 264 with the box's
            // top at 27, the box becomes 237 high.
            if (this.Height > 0)
                rtxbComment.Height = this.Height - rtxbComment.Top;
        }

        /// <summary>
        /// Starts a blank entry. No annotation exists until SaveAnnotation runs with both a type
        /// and text.
        /// </summary>
        private void btnAddAnnotation_Click(object sender, EventArgs e)
        {
            dgAnnotations.ClearSelection();
            CurrentAnnotation = null;
            // Set after the null assignment, because that assignment runs InitializeAnnotation,
            // whose AnnotationDirty = false would reset this flag.
            _AddingAnnotation = true;
            rtxbComment.Focus();
        }

        private void btnRemoveAnnotation_Click(object sender, EventArgs e)
        {
            // _AnnotationSearch is supplied by SetupAnnotations, which therefore has to run before
            // Remove is clicked.
            _AnnotationSearch.LoadingList = true;
            Annotation.DeleteAnnotation(CurrentAnnotation);
            _AnnotationSearch.LoadingList = false;
            CurrentAnnotation = null;
            // The reload then selects the item's first remaining annotation, or none.
            UpdateAnnotationGrid();
        }

        /// <summary>
        /// Warns and moves focus to the missing field. SaveAnnotation checks the same two
        /// conditions but returns silently.
        /// </summary>
        private void btnSaveAnnotation_Click(object sender, EventArgs e)
        {
            if (cbGridAnnoType.SelectedIndex == -1)
            {
                MessageBox.Show("You Must Select an Annotation Type", "Annotation Type Not Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbGridAnnoType.Focus();
                return;
            }
            if (rtxbComment.Text == string.Empty)
            {
                MessageBox.Show("You Must Enter Annotation Text", "Annotation Text Is Blank", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                rtxbComment.Focus();
                return;
            }
            SaveAnnotation();
        }

        private void btnCancelAnnoation_Click(object sender, EventArgs e)
        {
            // Reloads the stored values, or blanks for a new entry, and clears dirty. For a new
            // entry this also clears _AddingAnnotation, which abandons it.
            InitializeAnnotation();
        }
        private void cbGridAnnoType_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!_LoadingAnnotation)
                AnnotationDirty = true;
        }

        private void dgAnnotations_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The current row index is used directly as an index into _Annotations, which relies
            // on the grid showing the bound list in its own order.
            if (!_LoadingGrid)
            {
                if (_Annotations != null && dgAnnotations.Rows.Count > 0)
                    CurrentAnnotation = _Annotations[dgAnnotations.CurrentRow.Index];
                else
                    CurrentAnnotation = null;
            }
        }
        private void rtxbComment_TextChanged(object sender, EventArgs e)
        {
            if (!_LoadingAnnotation)
                AnnotationDirty = true;
        }

        /// <summary>
        /// Binds a clone of the type list, showing Name and using TypeId as the value; this
        /// replaces the designer's DisplayMember. It starts with nothing selected, and
        /// _LoadingAnnotation keeps these changes from marking anything dirty.
        /// </summary>
        public void SetupAnnotations(DisplaySearch annosrch)
        {
            _LoadingAnnotation = true;
            _AnnotationSearch = annosrch;
            cbGridAnnoType.DisplayMember = "Name";
            cbGridAnnoType.ValueMember = "TypeId";
            AnnotationTypeInfoList ain = (AnnotationTypeInfoList)AnnotationTypeInfoList.Get().Clone();
            cbGridAnnoType.DataSource = ain;
            cbGridAnnoType.SelectedIndex = -1;
            _LoadingAnnotation = false;
        }

        /// <summary>
        /// Fills the editor from CurrentAnnotation, using RTF when it is stored and the plain
        /// search text otherwise; a null annotation gives blanks. It then clears dirty, shows the
        /// box, focuses it outside grid reloads, and sets edit rights.
        /// </summary>
        private void InitializeAnnotation()
        {
            _LoadingAnnotation = true;
            if (CurrentAnnotation == null)
            {
                cbGridAnnoType.SelectedIndex = -1;
                AnnotationText = "";
            }
            else
            {
                cbGridAnnoType.SelectedValue = CurrentAnnotation.TypeID;
                if (CurrentAnnotation.RtfText != "")
                    AnnotationRTFText = CurrentAnnotation.RtfText;
                else
                    AnnotationText = CurrentAnnotation.SearchText;
            }
            _LoadingAnnotation = false;
            AnnotationDirty = false;
            if (!rtxbComment.Visible)
                rtxbComment.Visible = true;
            if (!_LoadingGrid)
                rtxbComment.Focus();
            // The editor is locked when the user is neither an administrator nor a set
            // administrator of the item's doc version, is a reviewer there, and did not write the
            // annotation. For example, a reviewer opening another user's note can read it but
            // cannot change or remove it. MyUserInfo has to be set before any annotation is shown.
            if (CurrentAnnotation != null &&
             (!MyUserInfo.IsAdministrator() &&
             !MyUserInfo.IsSetAdministrator(CurrentAnnotation.MyItem.MyDocVersion) &&
             MyUserInfo.IsReviewer(CurrentAnnotation.MyItem.MyDocVersion) &&
              CurrentAnnotation.UserID != MyUserInfo.UserID))
            {
                btnRemoveAnnotation.Enabled = false;
                cbGridAnnoType.Enabled = false;
                rtxbComment.Enabled = false;
            }
            else
            {
                // A new note (none chosen) has nothing to remove.
                btnRemoveAnnotation.Enabled = CurrentAnnotation != null;
                cbGridAnnoType.Enabled = true;
                rtxbComment.Enabled = true;
            }
        }

        /// <summary>
        /// Reading ClientProcess first starts the executable if no process is held. If the held one
        /// has exited, it is dropped and started again.
        /// </summary>
        private void CheckClientProcess()
        {
            if (ClientProcess.HasExited)
            {
                ClientProcess = null;
                StartClientProcess();
            }
        }
        private void ClientProcess_Exited(object sender, EventArgs e)
        {
            // Clearing the field makes the next read of ClientProcess start the executable again.
            ClientProcess = null;
        }

        private Process _ClientProcess = null;
        public Process ClientProcess
        {
            get
            {
                if (_ClientProcess == null)
                {
                    StartClientProcess();
                }
                return _ClientProcess;
            }
            set
            {
                _ClientProcess = value;
            }
        }

        private void StartClientProcess()
        {
            // Starts _ExePath and blocks until the new process's message loop is idle before
            // attaching the exit handler.
            _ClientProcess = Process.Start(_ExePath);
            _ClientProcess.WaitForInputIdle();
            _ClientProcess.Exited += new EventHandler(ClientProcess_Exited);
        }

        /// <summary>
        /// Builds a PromsToClient message in AnnotationSetup mode. It holds the step tree, the
        /// config of the item's existing integration annotation inside PromsAnnotationConfig, and
        /// the ItemID, ROPath, FromType and Type attributes. It then sends the message on the
        /// outgoing pipe and starts listening on the incoming one.
        /// </summary>
        private void SendPromsAnnotationData()
        {
            Console.WriteLine("Send {0}", CurrentItem);
            XmlDocument xd = new XmlDocument();
            xd.LoadXml("<PromsToClient Mode='AnnotationSetup'><PromsAnnotationConfig/></PromsToClient>");
            if (_ProcList != null)
            {
                xd.DocumentElement.AppendChild(xd.ImportNode(_ProcList.DocumentElement, true));
                // The setter rebuilds the tree on each CurrentItem change, so clearing it here
                // only releases it after it has been imported.
                _ProcList = null;
            }
            AnnotationInfo ai = FirstExeAnnotation(CurrentItem);
            if (ai != null && ai.Config.Length > 0)
            {
                XmlDocument xc = new XmlDocument();
                // The stored config is parsed as XML, so it must have a single root element; that
                // root is copied under PromsAnnotationConfig.
                xc.LoadXml(ai.Config);
                ProcedureInfo pi = CurrentItem.MyProcedure;
                XmlNode xn = xd.DocumentElement.SelectSingleNode("//PromsAnnotationConfig");
                xn.AppendChild(xd.ImportNode(xc.DocumentElement, true));
            }
            AddAttribute(xd.DocumentElement, "ItemID", CurrentItem.ItemID);
            AddAttribute(xd.DocumentElement, "ROPath", _ROPath);
            AddAttribute(xd.DocumentElement, "FromType", _FromType);
            AddAttribute(xd.DocumentElement, "Type", CurrentItem.MyContent.Type);
            PipeToClient.Send(xd.OuterXml);
            PipeFromClient.Listen();
        }

        private void AddAttribute(XmlElement xe, string name, object value)
        {
            XmlAttribute xa = xe.OwnerDocument.CreateAttribute(name);
            // Values are written through ToString, so an ItemID of 42 becomes the text "42".
            xa.Value = value.ToString();
            xe.Attributes.Append(xa);

        }
        private PipeClient _PipeToClient = null;
        public PipeClient PipeToClient
        {
            get
            {
                // Created on first use from _PipeOut, so ExeType must already have been read to
                // fill in the pipe name.
                if (_PipeToClient == null)
                    _PipeToClient = new PipeClient(_PipeOut);
                return _PipeToClient;
            }
        }

        private PipeServer _PipeFromClient = null;
        public PipeServer PipeFromClient
        {
            get
            {
                if (_PipeFromClient == null)
                {
                    // Named from _PipeIn; the handler is attached only once, when the server is
                    // created.
                    _PipeFromClient = new PipeServer(_PipeIn);
                    _PipeFromClient.PipeMessage += new DelegateMessage(PipesMessageHandler);
                }
                return _PipeFromClient;
            }
        }

        private void PipesMessageHandler(string message)
        {
            try
            {
                // Pipe messages may arrive off the UI thread, so the handler re-invokes itself on
                // the control's thread before ProcessMessage touches controls. Any exception is
                // written to the console and not rethrown.
                if (this.InvokeRequired)
                    this.Invoke(new NewMessageDelegate(PipesMessageHandler), new object[] { message });
                else
                    ProcessMessage(message);
            }
            catch (Exception exc)
            {
                Console.WriteLine(
                String.Format("{0} - {1}", exc.GetType().FullName, exc.Message));
            }
        }
        /// <summary>
        /// Handles only the SaveAnnotationConfig mode. If the item has an integration annotation,
        /// an empty config deletes it and a non-empty one replaces its config and stamps the date
        /// and user. If it has none, a non-empty config creates an annotation of type ExeType with
        /// the text "New", and an empty config does nothing. Every change reloads the grid.
        /// </summary>
        private void ProcessMessage(string message)
        {
            Console.WriteLine(message);
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(message);
            string mode = GetAttribute(xd, "ClientToProms", "Mode");
            switch (mode)
            {
                case "SaveAnnotationConfig":
                    int itemid = GetAttributeInt(xd, "ClientToProms", "ItemID");
                    // Inner XML of the first PromsAnnotationConfig element at any depth; it is
                    // empty when that element has no content.
                    string config = GetNode(xd, "PromsAnnotationConfig").InnerXml;
                    AnnotationInfo ai = FirstExeAnnotation(ItemInfo.Get(itemid));
                    if (ai != null)
                    {
                        Annotation ann = Annotation.Get(ai.AnnotationID);
                        try
                        {
                            if (config == "")
                            {
                                Annotation.DeleteAnnotation(ai);
                                UpdateAnnotationGrid();
                            }
                            else
                            {
                                ann.Config = config;
                                ann.DTS = DateTime.Now;
                                ann.UserID = ObvolorSettings.UserID;
                                ann.Save();
                                AnnotationInfo.Refresh(ann);
                                UpdateAnnotationGrid();
                            }
                        }
                        finally
                        {
                            // The editable object is disposed even when the delete or save throws.
                            if (ann != null) ann.Dispose();
                        }
                    }
                    else if (config != "")
                    {
                        using (Item item = Item.Get(itemid))
                        using (AnnotationType ati = AnnotationType.Get(ExeType))
                        using (Annotation ca = Annotation.MakeAnnotation(item,ati,null,"New",config))
                        {
                            ca.Save();
                            UpdateAnnotationGrid();
                        }
                    }
                    break;
                default:
                    Console.WriteLine("Unknown Message Type {0}", mode);
                    break;
            }

        }
        private XmlNode GetNode(XmlDocument xd, string nodeName)
        {
            // Searches descendants from the root, returning the first matching element at any
            // depth, or null when there is none.
            return xd.DocumentElement.SelectSingleNode("//" + nodeName);
        }
        private string GetAttribute(XmlDocument xd, string nodeName, string attrName)
        {
            // A missing node or attribute throws here; PipesMessageHandler's catch receives that
            // exception.
            return GetNode(xd, nodeName).Attributes[attrName].Value;
        }
        private int GetAttributeInt(XmlDocument xd, string nodeName, string attrName)
        {
            // Throws a FormatException for non-numeric text.
            return Int32.Parse(GetAttribute(xd, nodeName, attrName));
        }
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void UpdateAnnotationGrid(ItemInfo currentitem)
        {
            // Setting CurrentItem may also start the exchange with the client before the grid
            // reloads.
            CurrentItem = currentitem;
            UpdateAnnotationGrid();
        }
        /// <summary>
        /// Reloads the item's annotations from storage and rebinds the grid. It keeps the current
        /// annotation if it belongs to this item, otherwise it selects the first one or none.
        /// _LoadingGrid stays set throughout, so clicks and focus changes are suppressed.
        /// </summary>
        private void UpdateAnnotationGrid()
        {
            _LoadingGrid = true;
            if (CurrentItem == null)
                _Annotations = null;
            else
            {
                CurrentItem.RefreshItemAnnotations();
                _Annotations = CurrentItem.ItemAnnotations;
            }
            itemAnnotationsBindingSource.DataSource = _Annotations;
            dgAnnotations.Refresh();
            if ((CurrentAnnotation == null || CurrentItem.ItemID != CurrentAnnotation.ItemID))
            {
                if (_Annotations != null && _Annotations.Count > 0)
                    CurrentAnnotation = _Annotations[0];
                else
                    CurrentAnnotation = null;
            }
            FindCurrentAnnotation();
            _LoadingGrid = false;
            // With no rows there is nothing to remove, even if the current annotation was left
            // unchanged.
            if (_Annotations == null || _Annotations.Count == 0)
                btnRemoveAnnotation.Enabled = false;

        }
        /// <summary>
        /// Selects the grid row whose AnnotationID matches the current annotation. If nothing
        /// matches, found stays 0 and the first row is selected. It scrolls to the row only outside
        /// grid reloads. An out-of-range row, such as in an empty grid, throws and is only logged.
        /// </summary>
        public void FindCurrentAnnotation()
        {
            int found = 0;
            if (CurrentAnnotation != null)
            {
                if (_Annotations != null)
                {

                    foreach (AnnotationInfo annotationInfo in _Annotations)
                    {
                        if (annotationInfo.AnnotationID == CurrentAnnotation.AnnotationID)
                        {
                            found = _Annotations.IndexOf(annotationInfo);
                            break;
                        }
                    }
                    try
                    {
                        dgAnnotations.Rows[found].Selected = true;
                        if (!_LoadingGrid && dgAnnotations.FirstDisplayedScrollingRowIndex != -1)
                            dgAnnotations.FirstDisplayedScrollingRowIndex = found;
                    }
                    catch (Exception)
                    {
                        _MyLog.InfoFormat("Trying to open an annotation which has been removed");
                    }
                }
            }
        }
        /// <summary>
        /// Returns silently when no type is chosen or the text is empty. A new entry creates the
        /// annotation on the item and makes it current; an existing one gets its RTF, text, type,
        /// date and user updated. Both paths end by clearing dirty and reloading the grid.
        /// </summary>
        private void SaveAnnotation()
        {
            if (cbGridAnnoType.SelectedIndex == -1)
                return;
            if (rtxbComment.Text == string.Empty)
                return;
            // The combo's SelectedValue holds the TypeId bound in SetupAnnotations.
            using (AnnotationType ai = AnnotationType.Get((int)cbGridAnnoType.SelectedValue))
            {
                if (_AddingAnnotation)
                {
                    // Cleared before the CurrentAnnotation assignment below, so the setter's save
                    // check doesn't call SaveAnnotation again.
                    _AddingAnnotation = false;
                    using (Item ri = CurrentItem.Get())
                    using (Annotation annotation = Annotation.MakeAnnotation(
                           ri,
                           ai,
                           rtxbComment.Rtf,
                           rtxbComment.Text, ""))
                    {
                        // Assigning through the setter runs InitializeAnnotation for the new
                        // annotation.
                        CurrentAnnotation = AnnotationInfo.Get(annotation.AnnotationID);
                    }
                }
                else
                {
                    // Changes are made on an editable copy of the current annotation, saved, and
                    // then disposed.
                    using (Annotation ann = CurrentAnnotation.Get())
                    {
                        ann.RtfText = rtxbComment.Rtf;
                        ann.SearchText = rtxbComment.Text;
                        ann.MyAnnotationType = ai;
                        ann.DTS = DateTime.Now;
                        ann.UserID = ObvolorSettings.UserID;
                        ann.Save();
                    }
                }
            }
            // Runs after either branch, so Add and Remove are enabled again and Save and Cancel
            // are disabled.
            AnnotationDirty = false;

            UpdateAnnotationGrid();
        }
    }
}

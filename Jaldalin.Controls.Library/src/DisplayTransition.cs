/*
 * Lets the user pick a transition format, a procedure set, a procedure, a section and one or two
 * steps, then inserts a transition link into the attached StepRTB. The MyRTB setter hooks the
 * box's LinkChanged event, and each link change is pushed into CurTrans. The CurTrans setter
 * records the from item and format index, then calls TransitionFillIn, which calls InitControls to
 * refill every list in a fixed order and finally SetControlsEnabling. SaveSettings snapshots the
 * filled controls so SettingsChanged and SaveCancelEnabling can switch Save and Cancel on only
 * after a real change. _InitializingTrans stops the selection handlers from reacting while code
 * fills the controls, and range picks are held in _RangeNode1 and _RangeNode2.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using AT.STO.UI.Win;
using WELDAZA.CSLA.Library;
using System.Text;
using System.Collections;

namespace Jaldalin.Controls.Library
{
    public partial class DisplayTransition : UserControl
    {

        #region Variables


        #region Variables about the transition being inserted or modified

        /// <summary>
        /// The item the transition is written from. It is set from MyRTB.MyItemInfo in the CurTrans
        /// setter and put back from _SavCurItemFrom on Cancel. Its ActiveFormat supplies the
        /// TransTypeList that every format lookup in this control indexes.
        /// </summary>
        private ItemInfo _CurItemFrom;
        /// <summary>
        /// When editing, its MyItemToID, not the from item, seeds the procedure, section and step
        /// that InitControls shows.
        /// </summary>
        private TransitionInfo _CurTrans;   // the current existing transition, if null, it's a new one being created.
        // The following are in case the transition ID is needed to resume the editing of this transition...
        private int _II_Format;
        /// <summary>
        /// The _II_ fields hold the control state captured by SaveSettings right after a fill.
        /// SettingsChanged compares the live controls against them.
        /// </summary>
        private bool _II_PageNumber;
        private bool _II_IncStepNumber;
        private int _II_Procedure;
        private int _II_Section;
        /// <summary>
        /// This is refreshed only when the selected tree node carries an object, so otherwise it
        /// keeps the item id from an earlier snapshot.
        /// </summary>
        private int _II_ItemID;
        
        // The following are in case the datasets are needed to restore the form to the last save point.
        private ItemInfo _SavCurItemFrom;
        /// <summary>
        /// Format index restored by btnTranCancel_Click together with _SavCurItemFrom.
        /// </summary>
        private int _SavTranFmtIndx;
        /// <summary>
        /// First and second nodes of a range pick in tvTran. Both are null when no range is in
        /// progress, and only _RangeNode1 is set while the second end is awaited.
        /// </summary>
        private VETreeNode _RangeNode1;
        private VETreeNode _RangeNode2;

        #endregion

        /// <summary>
        /// The rich text box that receives the transition. Its LinkChanged event is hooked in the
        /// MyRTB setter, and btnTranSave_Click inserts into it.
        /// </summary>
        private StepRTB _MyRTB;
        /// <summary>
        /// Used only by btnTranSave_Click to log inserted link text.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// For an edit, this is the procedure holding the from item; for a new transition, it is
        /// the same as _CurrentProcedure. listBoxTranFmt_Click resets the procedure list to it when
        /// switching to a ToProc format.
        /// </summary>
        private ItemInfo _CurrentItemProcedure;
        private ItemInfo _CurrentToProcedure;
        /// <summary>
        /// The procedure of the transition target. It drives the set drop-down, the procedure combo
        /// and the section list.
        /// </summary>
        private ItemInfo _CurrentProcedure;
        /// <summary>
        /// Position of _CurrentProcedure in cbTranProcs, recorded by cbTranProcsFillIn.
        /// SetControlsEnabling reselects it when the format does not let the user pick sets.
        /// </summary>
        private int _CurrentProcIndex;
        /// <summary>
        /// True when the set drop-down got exactly one node, so there is nothing to choose.
        /// SetControlsEnabling then keeps it disabled even for ToSets formats.
        /// </summary>
        private bool _AlwaysDisableSets;
        /// <summary>
        /// The panels' original back colors, captured in InitControls before anything paints them
        /// Cornsilk. SetControlsEnabling and tvTranFillIn restore them.
        /// </summary>
        private Color _OrigGroupPanelSets;
        private Color _OrigGroupPanelProcs;
        private Color _OrigGroupPanelSects;
        private Color _OrigGroupPanelSteps;
        /// <summary>
        /// Set while code fills controls, so the SelectedIndexChanged, AfterSelect and
        /// CheckedChanged handlers skip work triggered by programmatic selection.
        /// </summary>
        private bool _InitializingTrans;
        /// <summary>
        /// Static, so it is shared by every instance. It is passed with Mydvi to UserInfo.CanEdit
        /// wherever Save is enabled.
        /// </summary>
        private static UserInfo _MyUserInfo = null;

        #endregion

        #region Properties

        /// <summary>
        /// Null means a new transition is being created at the cursor of MyRTB. A non-null value
        /// means an existing transition is being edited. Either way, a changed value refills all
        /// controls.
        /// </summary>
        public TransitionInfo CurTrans
        {
            get { return _CurTrans; }
            set
            {
                // While the control is hidden the assignment is dropped, so _CurTrans keeps its
                // previous value.
                if (!Visible) return;

                #region Get Possible New Transition Info

                if (value == null)
                {
                    // A new transition needs the box's item as its from item, so without a box
                    // nothing is done.
                    if (MyRTB == null) return;
                    // return if no transition to change.
                    if (_CurTrans == value && _CurItemFrom == MyRTB.MyItemInfo) return;
                    // It has changed to a new one or the user is in the middle of creating a new one
                    // while in the middle of modifying an existing one.
                    _CurItemFrom = MyRTB.MyItemInfo;
                    // New transitions start on the first format in the list.
                    _TranFmtIndx = 0;
                    bool isMyItemInfoEnhanced = ( MyRTB != null) && ( MyRTB.MyItemInfo != null ) && (MyRTB.MyItemInfo.IsEnhancedStep);
                    // Mydvi still holds the doc version from the previous fill here, because
                    // obvolorTreeComboSetsFillIn refreshes it later in TransitionFillIn.
                    btnTranSave.Enabled = ( !isMyItemInfoEnhanced && UserInfo.CanEdit(MyUserInfo,Mydvi) );
                    btnTranCancel.Enabled = true;
                }
                else
                {
                    // The same object reference means the same transition, so the refill is
                    // skipped.
                    if (_CurTrans == value) return; // no change
                    // The transition's TranType serves directly as the index into TransTypeList
                    // and listBoxTranFmt.
                    _TranFmtIndx = value.TranType;
                    _CurItemFrom = MyRTB.MyItemInfo;
                    // An existing transition opens with both buttons off. SaveCancelEnabling turns
                    // them on once a setting differs from the snapshot.
                    btnTranSave.Enabled = btnTranCancel.Enabled = false;
                }

                _CurTrans = value;
                // These are the values Cancel returns to.
                _SavCurItemFrom = _CurItemFrom;
                _SavTranFmtIndx = _TranFmtIndx;

                #endregion

                // The fill must come before SaveSettings so the snapshot records the filled
                // controls. That makes SettingsChanged start out false for an existing transition.
                TransitionFillIn();
                SaveSettings();
            }
        }
        /// <summary>
        /// The format index currently in effect. It stays -1 until CurTrans is first assigned while
        /// visible. listBoxTranFmt_Click compares the list selection against it to ignore
        /// reselecting the same format.
        /// </summary>
        private int _TranFmtIndx = -1;

        /// <summary>
        /// Records format, page-number and step-number checkboxes, procedure and section indexes,
        /// and the selected step's item id for SettingsChanged.
        /// </summary>
        private void SaveSettings()
        {
            // save these in case the settings have changed since clicking on the transition edit link.
            _II_Format = listBoxTranFmt.SelectedIndex;
            _II_PageNumber = cbPageNum.Checked;
            _II_IncStepNumber = cbIncStepNum.Checked;
            _II_Procedure = cbTranProcs.SelectedIndex;
            _II_Section = cbTranSects.SelectedIndex;
            if (tvTran.SelectedNode != null && ((VETreeNode)tvTran.SelectedNode).VEObject != null) 
                _II_ItemID = ((ItemInfo)((VETreeNode)tvTran.SelectedNode).VEObject).ItemID;

        }
        /// <summary>
        /// The page-number state read from an existing transition's config in SetControlsEnabling.
        /// cbPageNum_CheckedChanged compares the checkbox against it, and it is assigned only
        /// there.
        /// </summary>
        private bool _ModExistingPageNum = false;

        /// <summary>
        /// Always true for a new transition. For an existing one it is true when any control
        /// differs from the SaveSettings snapshot or the step tree is empty. For example, a
        /// snapshot taken with format 2 and a user now on format 3 returns true at the format
        /// check.
        /// </summary>
        private bool SettingsChanged
        {
            get
            {
                if (_CurTrans == null) return true;

                if (_II_Format != listBoxTranFmt.SelectedIndex) return true;

                if (_II_PageNumber != cbPageNum.Checked) return true;

                if (_II_IncStepNumber != cbIncStepNum.Checked) return true;

                if (_II_Procedure != cbTranProcs.SelectedIndex) return true;

                if (_II_Section != cbTranSects.SelectedIndex) return true;

                // An empty step tree always counts as a change.
                if (tvTran.Nodes.Count == 0) return true;

                // The item id is compared only when the selected node carries an ItemInfo, so
                // grouping nodes never count as a change here.
                if (tvTran.SelectedNode != null && ((VETreeNode)tvTran.SelectedNode).VEObject is ItemInfo)
                    if (_II_ItemID != ((ItemInfo)((VETreeNode)tvTran.SelectedNode).VEObject).ItemID) return true;

                return false;
            }
        }
        /// <summary>
        /// True when the selected format's TransUI has the UserRange flag. It is set in
        /// ListBoxTranFmtFillIn and listBoxTranFmt_Click, and it switches tvTran_AfterSelect into
        /// two-click range picking.
        /// </summary>
        private bool _DoingRange = false;
        /// <summary>
        /// Back color painted on range nodes. Unpainting uses tvTran.BackColor instead.
        /// </summary>
        private Color _RangeColor = Color.LightGray;
        public Color RangeColor
        {
            get { return _RangeColor; }
            set { _RangeColor = value; }
        }
        /// <summary>
        /// Assigning a box rewires LinkChanged to it and, when the cursor is not on a link, starts
        /// a new transition.
        /// </summary>
        public StepRTB MyRTB
        {
            get { return _MyRTB; }
            set
            {
                // Hidden controls ignore the assignment, as the CurTrans setter also does.
                if (!Visible) return;
                // The handler is detached from the old box first, so only the current box can
                // drive CurTrans.
                if (_MyRTB != null)
                    _MyRTB.LinkChanged -= new Jaldalin.Controls.Library.StepRTBLinkEvent(_MyRTB_LinkChanged);
                // With null the old handler is removed, but _MyRTB keeps referring to the old box.
                if (value == null) return;
                _MyRTB = value;
                _MyRTB.LinkChanged +=
                    new StepRTBLinkEvent(_MyRTB_LinkChanged);

                #region Set transition from the MyRTB link
                // Without link text the control switches to creating a new transition. Otherwise
                // CurTrans is not changed in this setter.
                if (_MyRTB.MyLinkText == null)
                {
                    CurTrans = null;
                }
                #endregion
            }
        }
        public static UserInfo MyUserInfo
        {
            get { return _MyUserInfo; }
            set { _MyUserInfo = value; }
        }

        #endregion

        #region Special Event Handlers

        /// <summary>
        /// Each link change in the box pushes that link's transition into CurTrans, which refills
        /// the controls.
        /// </summary>
        void _MyRTB_LinkChanged(object sender, StepPanelLinkEventArgs args)
        {
            CurTrans = args.MyLinkText.MyTransitionInfo;
        }
        /// <summary>
        /// Set by obvolorTreeComboSetsFillIn to the doc version holding the procedure shown, so
        /// edit-rights checks follow that set.
        /// </summary>
        public WELDAZA.CSLA.Library.DocVersionInfo Mydvi=null;

        #endregion



        #region Constructor(s)

        /// <summary>
        /// Only builds the designer controls. Lists are filled once CurTrans is assigned while the
        /// control is visible.
        /// </summary>
        public DisplayTransition()
        {
            InitializeComponent();
        }

        #endregion

        #region Creation and setting of controls.

        #region TransitionFillIn() - Fill controls based on CurTran, else existing step's format
        /// <summary>
        /// Refills every control for the current _CurTrans, _CurItemFrom and _TranFmtIndx. It is
        /// used by the CurTrans setter and by Cancel.
        /// </summary>
        private void TransitionFillIn()
        {
            // Blocks the list and tree handlers during the fill, so selections made by code do not
            // refill controls or toggle buttons.
            _InitializingTrans = true;

            #region if a new transition after range, reset preselects
            // Old range nodes belong to the tree about to be rebuilt, so their highlight and
            // references are dropped first.
            if (_RangeNode1 != null || _RangeNode2 != null) // reset them since a completely different tree
                ClearRangeTransition();
            #endregion

            InitControls();
            // Cancel is off after any fill; SaveCancelEnabling turns it on once settings change.
            btnTranCancel.Enabled = false;
            _InitializingTrans = false;

        }
        #endregion

        #region Init Controls and all their information
        /// <summary>
        /// Fills controls in a fixed order: format list, set drop-down, procedures, sections, step
        /// tree, then enabling. Each later step reads selections made by the earlier ones.
        /// </summary>
        private void InitControls()
        {

            // Colors are captured before SetControlsEnabling or tvTranFillIn paint the panels.
            _OrigGroupPanelSets = groupPanelTransitionSets.Style.BackColor;
            _OrigGroupPanelProcs = groupPanelTransitionProcs.Style.BackColor;
            _OrigGroupPanelSects = groupPanelTransitionSect.Style.BackColor;
            _OrigGroupPanelSteps = groupPanelTranstionSteps.Style.BackColor;

            #region Fill the List Box with all the transitions puts _SaveFmtIndx to selected item
            // This must run first because it selects the format and sets _DoingRange, both of
            // which are read below.
            ListBoxTranFmtFillIn();
            #endregion

            #region Select current transition storage location

            // Determine Procedure of the TO Transition
            // CurTrans is not null for a modify, so use it instead of From

            ItemInfo sfc = _CurTrans == null ? _CurItemFrom : _CurTrans.MyItemToID;

            // A target with no previous item, no item parts and no doc versions is not used as the
            // starting point; the from item is used instead.
            if (!sfc.PreviousID.HasValue && sfc.ItemPartCount == 0 && sfc.ItemDocVersionCount == 0)
                sfc = _CurItemFrom;

            // Go up to the procedure, remembering the first section passed on the way.
            // If starting at a procedure, use its default step section.

            ItemInfo earlsc = sfc;
            // The nearest enclosing section of the starting item, or null. Content type 0 is where
            // the climbing loops stop, 10000 to 19999 marks sections and 20000 and up marks steps.
            ItemInfo narrowsc = null;
            if (earlsc.MyContent.Type == 0)
            {
                // FindSectionStart returns -1 on failure, so only a positive id gives a section.
                int secstart = FindSectionStart(earlsc);
                if (secstart > 0) narrowsc = SectionInfo.Get(secstart);
            }
            else
            {
                while (earlsc.MyContent.Type != 0)
                {
                    // Only the first section met on the way up is kept. For a step inside a
                    // subsection inside a section, the subsection is kept.
                    if (earlsc.MyContent.Type >= 10000
                        && earlsc.MyContent.Type < 20000
                        && narrowsc == null) narrowsc = (ItemInfo)earlsc;
                    earlsc = earlsc.MyParent;
                }
            }


            _CurrentProcedure = earlsc;

            // _CurrentToProcedure will always be link maintained,  That is why it has to 
            //   be different place.
            _CurrentToProcedure = _CurrentProcedure;

            ItemInfo currentProceduresStep;

            // For a new transition the starting item came from the from item, so both procedures
            // are the same.
            if (_CurTrans == null)
                _CurrentItemProcedure = _CurrentProcedure;
            else
            {
                // When editing, the target may be in another procedure, so the from item's
                // procedure is found by climbing separately.
                currentProceduresStep = _CurItemFrom;
                // Get the procedure of the From item
                while (currentProceduresStep.MyContent.Type != 0) { currentProceduresStep = currentProceduresStep.MyParent; }
                _CurrentItemProcedure = currentProceduresStep;
            }

            // The set drop-down is filled first because it sets Mydvi, which the edit-rights
            // checks then use.
            obvolorTreeComboSetsFillIn(_CurrentProcedure);
            cbTranProcsFillIn(_CurrentProcedure);
            #endregion

            #region Pick out Proper Section to Fill Into Section ComboBox
            // A procedure without sections leaves both the section list and the tree empty.
            if (_CurrentProcedure.Sections != null)
            {
                // Preselect the enclosing section's id, or -1 when there is none.
                int insert_index = narrowsc == null ? -1 : narrowsc.ItemID;
                  
                E_TransUI tranUI = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[_TranFmtIndx].TransUI.Value;
                // ToStp formats always target the procedure's default step section, overriding the
                // enclosing section, and the tree starts at that section's first step. If no
                // default section exists, Save is disabled.
                if ((tranUI & E_TransUI.ToStp) == E_TransUI.ToStp)
                {
                    insert_index = FindSectionStart(_CurrentProcedure);
                    if (insert_index > -1)
                    {
                        narrowsc = ItemInfo.Get(insert_index);
                        sfc = narrowsc.Steps != null && narrowsc.Steps.Count > 0 ?
                        narrowsc.Steps[0] : null;
                    }
                    else
                        btnTranSave.Enabled = false;
                }
                // With no section, -1 is passed and cbTranSectsFillIn just clears the list.
                cbTranSectsFillIn(narrowsc, narrowsc == null ? -1 : insert_index, true);

                #region Fill in Step Section Tree
                ItemInfo treeitm = null;
                // A step-level starting item is shown in the tree unless the format is a range. In
                // that case the tree is built from the existing transition's two ends. Otherwise
                // the tree starts at the section's first step.
                if (sfc != null && sfc.MyContent.Type >= 20000)
                {
                    if (_DoingRange)
                    {
                        tvInitHiliteRange();
                    }
                    else
                        treeitm = sfc;
                }
                else
                    if (narrowsc != null && narrowsc.Steps != null
                        && narrowsc.Steps.Count > 0)
                    treeitm = narrowsc.Steps[0];
                // In range mode tvInitHiliteRange has already filled the tree, so it is not
                // rebuilt.
                if (!_DoingRange) tvTranFillIn(treeitm);
                #endregion

            }
            else
            {
                cbTranSects.Items.Clear();
                tvTran.Nodes.Clear();
            }
            #endregion

            // Runs last because it reads the filled lists and the selected format.
            SetControlsEnabling();
        }
        #endregion

        /// <summary>
        /// Rebuilds the tree so an existing range transition shows both ends selected and
        /// highlighted. It counts each end's depth below its high-level step, fills the tree from
        /// the start's high-level step, and builds ancestor paths for each end. tvFillInRangeNodes
        /// then walks those paths to set _RangeNode1 and _RangeNode2 before painting the range
        /// between them.
        /// </summary>
        private void tvInitHiliteRange()
        {
            ItemInfo startItem = _CurTrans.MyItemToID;
            ItemInfo endItem = _CurTrans.MyItemRangeID;

            // If either end has no active parent, nothing is filled or highlighted.
            if (endItem.ActiveParent == null || startItem.ActiveParent == null) return;

            #region Skip HL/NHL and those not in the tree.

            // The number of parent hops from the start item to its high-level step. For a substep
            // of a substep of a high-level step it is 2.
            int stepLevelStart = 0;
            while (!startItem.IsHigh)
            {
                stepLevelStart++;
                startItem = startItem.MyParent;
            }

            int stepLevelEnd = 0;
            while (!endItem.IsHigh)
            {
                stepLevelEnd++;
                endItem = endItem.MyParent;
            }

            // Each climb below stops at the first high-level ancestor, the same one the counting
            // loops reached.
            int loop = stepLevelStart+1;

            // Narrow in range items - from and to location
            ItemInfo fromItem = _CurTrans.MyItemToID;
            ItemInfo thruItem = _CurTrans.MyItemRangeID;
            // A type 2 range whose two ends are the same item runs to that item's last sibling.
            if (_CurTrans.TranType == 2 && fromItem.ItemID == thruItem.ItemID)
                thruItem = fromItem.LastSibling;
           
            while (loop != 0)
            {
                if (fromItem.IsHigh)
                {
                    break;
                }
                fromItem = fromItem.MyParent;
            }
            loop = stepLevelEnd + 1;

            while (loop != 0)
            {
                if (thruItem.IsHigh)
                {
                    break;
                }
                thruItem = thruItem.MyParent;
            }

            #endregion
            tvTranFillIn(fromItem);

            #region Set return based on order of fromItem and range item; also switch ends if appropriate
            ItemInfo fillinpath;
            // The end whose high-level step has the lower or equal ordinal becomes the path for
            // _RangeNode1. The other end becomes the path for _RangeNode2.
            fillinpath = fromItem.Ordinal <= thruItem.Ordinal ? _CurTrans.MyItemToID : _CurTrans.MyItemRangeID;
            ItemInfo fillinrange;

            if (_CurTrans.TranType == 2 && _CurTrans.MyItemToID == _CurTrans.MyItemRangeID)
            {
                // The same-item type 2 case again uses the last sibling as the far end.
                fillinrange = fromItem.Ordinal <= thruItem.Ordinal ? _CurTrans.MyItemToID.LastSibling : _CurTrans.MyItemToID;
            }
            else
                fillinrange = fromItem.Ordinal <= thruItem.Ordinal ? _CurTrans.MyItemRangeID : _CurTrans.MyItemToID;
            
            // After the loop, path[0] is the end item and path[level] its high-level ancestor.
            // tvFillInRangeNodes walks from path[level] down to path[0].
            List<ItemInfo> path = new List<ItemInfo>();

            ItemInfo currItem = fillinpath;
            for (int i = 0; i < stepLevelStart + 1; i++)
            {
                path.Insert(i, currItem);
                currItem = (ItemInfo)currItem.ActiveParent;
            }
            // An empty tree has no nodes to locate or highlight.
            if (tvTran.Nodes.Count == 0) return;
            // The flag true stores the final node in _RangeNode1.
            tvFillInRangeNodes(path, (VETreeNode)tvTran.Nodes[0], stepLevelStart, true);

            path.Clear();
            currItem = fillinrange;
            for (int i = 0; i < stepLevelEnd + 1; i++)
            {
                path.Insert(i, currItem);
                currItem = (ItemInfo)currItem.ActiveParent;
            }
            tvFillInRangeNodes(path, (VETreeNode)tvTran.Nodes[0], stepLevelEnd, false);
            #endregion
            // higlight nodes from List
            tvTranRangeHilites(true, _RangeNode1, _RangeNode2);
            // The start of the range becomes the selected node.
            tvTran.SelectedNode = _RangeNode1;
        }

        /// <summary>
        /// Scans tn and its following siblings for the node whose item id matches path[level]. It
        /// loads that node's children, then expands it and recurses into its first child with
        /// level-1. At level 0 it stores the node as range start or end. For level 2 it finds the
        /// high-level step, then its child, then the grandchild.
        /// </summary>
        private void tvFillInRangeNodes(List<ItemInfo> path, VETreeNode tn, int level, bool to)
        {
            VETreeNode foundnode = null;
            while (foundnode == null && tn != null)
            {
                ItemInfo itm = (ItemInfo)tn.VEObject;
                if (itm.ItemID == path[level].ItemID) foundnode = tn;
                tn = (VETreeNode)tn.NextNode;
            }
            // Children are loaded so the next level down can be searched.
            foundnode.LoadChildren(false);
            if (level > 0)
            {
                foundnode.Expand();
                tvFillInRangeNodes(path, (VETreeNode)foundnode.Nodes[0], level - 1, to);
            }
            else
            {
                if (to) _RangeNode1 = foundnode;
                else _RangeNode2 = foundnode;
            }
        }


        #region obvolorTreeComboSetsFillIn - Fill in ComboBox for Set Location
        /// <summary>
        /// Rebuilds the procedure-set drop-down along the folder path to prcitm's doc version.
        /// fldrstack runs from the nearest folder up to the outermost one kept. The loop pops from
        /// its end, so it descends top-down. A level is shown only where there is a choice: more
        /// than one child, or a single child with doc versions. Single pass-through folders get no
        /// node. Off-path folders with children get a "OBVOLOR_DUMMY" child so they show an expander;
        /// obvolorTreeComboSets_BeforeExpand replaces it.
        /// </summary>
        private void obvolorTreeComboSetsFillIn(ItemInfo prcitm)
        {
            // Collects folders from the doc version's folder upward, with the nearest folder
            // first.
            List<FolderInfo> fldrstack = new List<FolderInfo>();

            // The procedure's active parent is taken as its doc version. Mydvi follows it, so
            // CanEdit checks use this set.
            DocVersionInfo dvi = prcitm.ActiveParent as DocVersionInfo;
            Mydvi = dvi;
            FolderInfo fldr = dvi.ActiveParent as FolderInfo;
            while (fldr != null)
            {
                // Folder id 1 is left off the stack; the descent below starts from
                // FolderInfo.GetTop() instead.
                if (fldr.FolderID != 1)
                    fldrstack.Add(fldr);

                fldr = fldr.ActiveParent as FolderInfo;
            }

            // Now go down the parent stack, if there are mulitple folders having a one child, 
            //     "expand" it in the tree view by one access through it.

            FolderInfo container = FolderInfo.GetTop();
            DropDownNode node = null;
            obvolorTreeComboSets.DropDownControl.Nodes.Clear();
            // Counts every node added, including the fallback node, so a count of 1 marks a set
            // list with no choice.
            int mynodecount = 0;
            while (container.ChildFolderCount > 0)
            {
                if (container.ChildFolders.Count > 1 ||
                    container.ChildFolders.Count == 1 && container.ChildFolders[0].FolderDocVersionCount > 0)
                {
                    // Generate the folders
                    int idx = -1;
                    // The stack's last element is the path folder one level below the current
                    // container.
                    int next_path = fldrstack[fldrstack.Count - 1].FolderID;

                    foreach (FolderInfo chfld in container.SortedChildFolders)
                    {
                        DropDownNode newnode = new DropDownNode(chfld.FolderID,
                            chfld.ToString());
                        // Nodes of the first shown level go to the root; later levels nest under
                        // the path node chosen on the previous level.
                        int ch = node == null ? obvolorTreeComboSets.DropDownControl.Nodes.Add(newnode) : node.Nodes.Add(newnode);
                        mynodecount++;
                        newnode.Tag = chfld;
                        // The path child is remembered so the descent continues under it. Off-path
                        // children with subfolders get a dummy child instead.
                        if (chfld.FolderID == next_path)
                            idx = ch;
                        else if (chfld.ChildFolderCount > 0)
                        {
                            DropDownNode blank = new DropDownNode(0, "OBVOLOR_DUMMY"); // until expanded
                            newnode.Nodes.Add(blank);
                        }
                    }


                    // The path node becomes the parent for the next shown level, and in the end it
                    // is the node selected below.
                    node = node == null ? (DropDownNode)obvolorTreeComboSets.DropDownControl.Nodes[idx]
                        : (DropDownNode)node.Nodes[idx];
                }
                // Move the container one folder down the path and pop that folder from the stack.
                container = fldrstack.Count > 0 ? FolderInfo.Get(fldrstack[fldrstack.Count - 1].FolderID) : null;
                if (fldrstack.Count > 0) fldrstack.RemoveAt(fldrstack.Count - 1);
            }

            // No folders, so take the parent of this procedure...
            if (obvolorTreeComboSets.DropDownControl.Nodes.Count == 0)
            {
                // If no level offered a choice, a single node for the doc version's own folder is
                // shown.
                mynodecount++;
                container = dvi.MyFolder;

                node = new DropDownNode(container.FolderID,
                    container.ToString());
                obvolorTreeComboSets.DropDownControl.Nodes.Add(node);
                node.Tag = container;
            }

            // With a single node there is nothing to choose, so SetControlsEnabling keeps the
            // drop-down disabled.
            if (mynodecount == 1)
                _AlwaysDisableSets = true;
            else
                _AlwaysDisableSets = false;


            #region Select first one
            // The last node on the path, the one closest to the procedure, is preselected.
            obvolorTreeComboSets.Value = node;
            obvolorTreeComboSets.DropDownControl.SelectedNode = node;
            #endregion

            // Dummy-marked folders are filled on demand by obvolorTreeComboSets_BeforeExpand.
            obvolorTreeComboSets.DropDownControl.BeforeExpand += new TreeViewCancelEventHandler(obvolorTreeComboSets_BeforeExpand);
        }
        #endregion

        #region FillInTransFormatList - Fill in ComboBox for Transition Format from Current Plant Format
        /// <summary>
        /// Lists every transition format of the from item's format, with "?." removed from menu and
        /// format texts. It then selects _TranFmtIndx and sets range mode from that format's flags.
        /// </summary>
        private void ListBoxTranFmtFillIn()
        {
            TransTypeList tt = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList;
            listBoxTranFmt.Items.Clear();
            // Entries run from 0 to MaxIndex-1, so a list index is also a TransTypeList index.
            // Later code relies on this when it indexes with SelectedIndex.
            for (int lp = 0; lp < tt.MaxIndex; lp++)
                listBoxTranFmt.Items.Add(new TransItem(tt[lp].TransMenu.Replace("?.", ""),
                    tt[lp].TransFormat.Replace("?.", "")));

            // This fires listBoxTranFmt_Click, which returns at once because TransitionFillIn has
            // set _InitializingTrans.
            listBoxTranFmt.SelectedIndex = _TranFmtIndx;
            // Yellow marks a new transition still on the default first format; any other case is
            // Orange.
            groupPanelTranFmt.Style.BackColor = _CurTrans == null && _TranFmtIndx == 0
                ? Color.Yellow : Color.Orange;

            E_TransUI tranType = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[_TranFmtIndx].TransUI.Value;
            _DoingRange = ((tranType & E_TransUI.UserRange) == E_TransUI.UserRange) ? true : false;
        }
        #endregion

        #region tvStepSetsFillIn - Fill in Tree for current Step Sequence


        /// <summary>
        /// Clears the tree and, when the selected section allows it, lists the high-level steps of
        /// startitm's sequence as top nodes. It selects startitm's high-level step, or the first
        /// node.
        /// </summary>
        private void tvTranFillIn(ItemInfo startitm)
        {
            tvTran.Nodes.Clear();
            // The panel goes back to its original color and turns Cornsilk only if steps are
            // actually listed.
            groupPanelTranstionSteps.Style.BackColor = _OrigGroupPanelSteps;
            if (startitm == null) return;

            // This reads the section combo, so callers must fill cbTranSects before calling.
            ItemInfo tempitm = (ItemInfo)cbTranSects.SelectedItem;
            // A section with subsections shows steps only when its SectionConfig has
            // SubSection_Edit set to "Y". Any other section always qualifies.
            bool doit = !(tempitm.IsSection && tempitm.Sections != null && tempitm.Sections.Count > 0)
                || (tempitm.MyConfig is SectionConfig && ((SectionConfig)tempitm.MyConfig).SubSection_Edit == "Y");

            if (!doit) return;

            // Items above step level, with content type below 20000, give an empty tree.
            if (startitm.MyContent.Type < 20000) return;


            groupPanelTranstionSteps.Style.BackColor = Color.Cornsilk;

            ItemInfo hlstep = startitm.MyHLS;

            // Listing starts at the first sibling of the high-level step so the whole sequence is
            // shown. Without a high-level step, it starts at startitm's first sibling.
            startitm = startitm.IsInRNO
                ? hlstep.FirstSibling
                : hlstep != null ? hlstep.FirstSibling : startitm.FirstSibling;


            bool sssSelected = false;
            while (startitm != null)
            {
                VETreeNode node = new VETreeNode(startitm, false);
                node.Tag = startitm;
                int i = tvTran.Nodes.Add(node);
                if (hlstep != null && startitm.ItemID == hlstep.ItemID)
                {
                    tvTran.SelectedNode = tvTran.Nodes[i];
                    sssSelected = true;
                }
                // Move to the next item in sequence, stopping when there is none.
                startitm = startitm.NextItem != null && startitm.NextItems.Count > 0 ?
                    startitm.NextItems[0] : null;
            }
            // startitm was non-null on entry, so at least one node exists to fall back to.
            if (!sssSelected)
                tvTran.SelectedNode = tvTran.Nodes[0];

            // Expanding a node reloads its children through tvTran_BeforeExpand.
            tvTran.BeforeExpand += new TreeViewCancelEventHandler(tvTran_BeforeExpand);

            // This is a kludge to get the expanded view to display correctly...
            tvTran.ItemHeight++;
            tvTran.ItemHeight--;
        }
        #endregion

        #region cbStepSetFillIn - Fill the Section ComboBox for a given proc in dv
        /// <summary>
        /// Adds the sections at secitm's sibling level to cbTranSects, recursing into subsections
        /// with clear false. It selects the entry whose id equals secstart. Subsections appear
        /// right after their parent: sections A (with A1, A2) and B list as A, A1, A2, B.
        /// </summary>
        private void cbTranSectsFillIn(ItemInfo secitm,int secstart,bool clear)
        {
            if (clear)
                cbTranSects.Items.Clear();
            // After clearing, a null item or one above section level adds nothing.
            if (secitm == null || secitm.MyContent.Type < 10000) return;
            // In a top-level call without a requested id, secitm itself is preselected.
            if (clear && secstart < 0)
                secstart = secitm.ItemID;
            secitm = secitm.FirstSibling;
            while (secitm != null)
            {
                // This reads the format from the list selection, not _TranFmtIndx. When
                // listBoxTranFmt_Click calls in, the new format is already selected but
                // _TranFmtIndx is not yet updated.
                E_TransUI tranuimask = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[listBoxTranFmt.SelectedIndex].TransUI.Value;
                // Without the ToCaution flag only step sections are listed; with it every section
                // is listed.
                if ((tranuimask & E_TransUI.ToCaution) != E_TransUI.ToCaution && secitm.IsStepSection ||
                    (tranuimask & E_TransUI.ToCaution) == E_TransUI.ToCaution)
                {
                    int i = cbTranSects.Items.Add(secitm);
                    if (secitm.ItemID == secstart)
                        cbTranSects.SelectedIndex = i;

                }
                if (secitm.Sections != null && secitm.Sections.Count > 0)
                    cbTranSectsFillIn(secitm.Sections[0], secstart, false);
                secitm = secitm.NextItem != null && secitm.NextItems.Count > 0 ?
                    secitm.NextItems[0] : null;
            }
            // Nested calls run this too, so index 0 may be selected early and then replaced when a
            // later sibling matches secstart.
            if (cbTranSects.SelectedIndex == -1)
                cbTranSects.SelectedIndex = 0;

            cbTranSects.Refresh();
        }
        #endregion

        #region Fill in ComboProcedures
        /// <summary>
        /// Fill in 'cbTranProcs' combo box with the procedures that are siblings of 'prcitm'
        /// </summary>
        /// <param name="prcitm">
        /// The procedure to be selected in the list.
        /// </param>
        private void cbTranProcsFillIn(ItemInfo prcitm)
        {
            // If the wanted procedure is already selected, the list is not rebuilt.
            ItemInfo sel = null;
            if (cbTranProcs.Items.Count > 0)
                sel = cbTranProcs.SelectedItem as ItemInfo;
            if (sel != null && prcitm.ItemID == sel.ItemID) return;

            cbTranProcs.Items.Clear();


            ItemInfo parprc = prcitm; // leave pointer to procedure selected before!
            // All siblings from the first one are listed, so the combo holds every procedure of
            // the set.
            prcitm = prcitm.FirstSibling;
            while (prcitm != null)
            {
                int i = cbTranProcs.Items.Add(prcitm);
                // Procedures are matched by content id, both for _CurrentProcIndex and for the
                // selection.
                if (_CurrentProcedure.ContentID == prcitm.MyContent.ContentID)
                    _CurrentProcIndex = i;
                // Selecting fires cbTranProcs_SelectedIndexChanged, which refills sections unless
                // _InitializingTrans is set.
                if (prcitm.MyContent.ContentID == parprc.MyContent.ContentID)
                    cbTranProcs.SelectedIndex = i;
                prcitm = prcitm.NextItem != null && prcitm.NextItems.Count > 0 ?
                    prcitm.NextItems[0] : null;
            }
        }
        #endregion
        #endregion

        #region Controls Event Code

        #region SetControlsEnabling - To Turn On or Off Controls Based on Format Selection
        /// <summary>
        /// Reads the selected format's TransUI flags and sets the enabled state and highlight color
        /// of each group. It also sets the range controls and the step-number and page-number
        /// checkboxes.
        /// </summary>
        private void SetControlsEnabling()
        {
            // Reset all the panels
            groupPanelTransitionSets.Style.BackColor = _OrigGroupPanelSets;
            groupPanelTransitionProcs.Style.BackColor = _OrigGroupPanelProcs;
            groupPanelTransitionSect.Style.BackColor = _OrigGroupPanelSects;

            if (_CurItemFrom == null) return;

            int idx = listBoxTranFmt.SelectedIndex;
            // An out-of-range selection falls back to format 0.
            if (listBoxTranFmt.SelectedIndex < 0 || listBoxTranFmt.SelectedIndex > listBoxTranFmt.Items.Count)
                idx = 0;

            E_TransUI tranType = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[idx].TransUI.Value;

            #region To/From Procedure Set Combo handling
            obvolorTreeComboSets.Enabled = false;
            // ToSets formats open the set drop-down, unless it has a single node, and the
            // procedure combo. Other formats lock the procedure combo to the current procedure.
            if ((tranType & E_TransUI.ToSets) == E_TransUI.ToSets)
            {
                if (!_AlwaysDisableSets)
                {
                    obvolorTreeComboSets.Enabled = true;
                    groupPanelTransitionSets.Style.BackColor = Color.Cornsilk;
                }
                cbTranProcs.Enabled = true;
                groupPanelTransitionProcs.Style.BackColor = Color.Cornsilk;
            }
            // Choose the 1st one that is in this set (see _CurrentProcIndex)!!
            else
            {
                // Changing the index here fires cbTranProcs_SelectedIndexChanged, which refills
                // sections unless _InitializingTrans is set.
                cbTranProcs.SelectedIndex = _CurrentProcIndex > 0 ? _CurrentProcIndex : 0;
                cbTranProcs.Enabled = false;
            }
            #endregion

            #region Section Combo Box

            // Sections open only when the list is not empty and one of these holds: ToStp with
            // DoSectionTransitions in the format, AllSS, or ToNote.
            if (cbTranSects.Items.Count > 0 && (((tranType & E_TransUI.ToStp) == E_TransUI.ToStp) &&
                _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.DoSectionTransitions ||
                ((tranType & E_TransUI.AllSS) == E_TransUI.AllSS ||
                    (tranType & E_TransUI.ToNote) == E_TransUI.ToNote)))
            {
                cbTranSects.Enabled = true;
                groupPanelTransitionSect.Style.BackColor = Color.Cornsilk;
            }
            else
            {
                cbTranSects.Enabled = false;
            }
            #endregion

            // The range clear button and tip show only in range mode.
            btnTranRangeClear.Visible = lblxTranRangeTip.Visible = _DoingRange;
            if (_DoingRange)
            {
                lblxTranRangeTip.BackColor = Color.Yellow;
            }
            // Leaving range mode drops any leftover highlight and range nodes.
            if (!_DoingRange && _RangeNode1 != null) ClearRangeTransition();

            #region Step Transition controls

            // Initialize it so that the transition can still be seen...
            int level;
            // A filled tree is enabled here; the ToCaution checks below may disable it again.
            if (tvTran.Nodes.Count > 0) tvTran.Enabled = true;

            #region iff inserting at the wrong place
            TransitionConfig trancfg;
            if ((tranType & E_TransUI.ToCaution) == E_TransUI.ToCaution)
            {
                // ToCaution formats show the step-number box checked. An existing transition that
                // points above step level unchecks it and disables the tree.
                cbIncStepNum.Visible = true;
                cbIncStepNum.Checked = true;
                if (_CurTrans != null && _CurTrans.MyItemToID.MyContent.Type < 20000)
                {
                    cbIncStepNum.Checked = false;
                    tvTran.Enabled = false;
                }
                // Counts the step sections in the from item's procedure.
                level = 0;
                foreach (ItemInfo sec in ((ItemInfo)_CurItemFrom.MyProcedure).Sections)
                    if (sec.IsStepSection) level++;

                // A ToProc and AllSS format in a procedure with exactly one step section keeps the
                // tree enabled and hides the step-number box.
                if ((tranType & E_TransUI.ToProc) == E_TransUI.ToProc && (tranType & E_TransUI.AllSS) == E_TransUI.AllSS && level == 1)
                {
                    tvTran.Enabled = true;
                    cbIncStepNum.Visible = false;
                }
            }
            else
                cbIncStepNum.Visible = false;
            #endregion
            // Page numbers are offered only when the format uses a transition modifier and the
            // selected format's Type is 1, 2 or 4.
            cbPageNum.Visible = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.UseTransitionModifier &&
                (_CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[idx].Type == 1 ||
                _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[idx].Type == 2 ||
                _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[idx].Type == 4);

            // Reset first, so a new transition or a hidden box always ends unchecked.
            cbPageNum.Checked = false;
            if (cbPageNum.Visible)
            {
                if (CurTrans != null)
                {
                    trancfg = new TransitionConfig(CurTrans.Config);
                    // The chained assignment stores _ModExistingPageNum before setting Checked.
                    // cbPageNum_CheckedChanged then sees both equal and leaves the buttons alone.
                    // A config value of "true" in any case counts.
                    cbPageNum.Checked = _ModExistingPageNum = trancfg != null && trancfg.Transition_Formatted.ToUpper() == "TRUE" ? true : false;
                }
            }
            #endregion
        }
        #endregion

        #region SetProcedureSetsFrom / To Handlers

        /// <summary>
        /// Replaces a node's dummy child with real content. That is the node's child folders, each
        /// with its own dummy if it has children, or, for a folder without subfolders, its
        /// VersionType 0 doc versions. The expanded node then becomes the drop-down's value.
        /// </summary>
        private void obvolorTreeComboSets_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            DropDownNode node = (DropDownNode)e.Node;
            DropDownNode tn = null;
            if (node.Nodes.Count > 0)
                tn = (DropDownNode)node.Nodes[0];
            // If its the dummy node, delete it and load the folder below...
            if (tn.Text == "OBVOLOR_DUMMY")
            {
                node.Nodes.Clear();
                // Have to clear it
                object obj = node.Tag;
                // A node whose tag is not a folder is left with no children.
                if (!(obj is FolderInfo)) return;
                FolderInfo fi = (FolderInfo)obj;
                if (fi.ChildFolderCount > 0)
                {
                    foreach (FolderInfo chfld in fi.SortedChildFolders)
                    {
                        DropDownNode newnode = new DropDownNode(chfld.FolderID,
                            chfld.ToString());
                        node.Nodes.Add(newnode);
                        newnode.Tag = chfld;
                        if (chfld.HasChildren)
                        {
                            DropDownNode blank = new DropDownNode(0, "OBVOLOR_DUMMY"); // until expanded
                            newnode.Nodes.Add(blank);
                        }
                    }
                }
                else if (fi.FolderDocVersionCount > 0)
                {
                    foreach (DocVersionInfo fdvi in fi.FolderDocVersions)
                    {
                        DocVersionInfo dvi = fdvi as DocVersionInfo;
                        if (dvi.VersionType == 0)
                        {
                            DropDownNode newnode = new DropDownNode(dvi.VersionID,
                                dvi.ToString());
                            newnode.Tag = dvi;
                            node.Nodes.Add(newnode);
                        }
                    }
                }
            }

            // Expanding a node also selects it, so FinishEditing works on the last expanded node.
            obvolorTreeComboSets.Value = node;
            obvolorTreeComboSets.DropDownControl.SelectedNode = node;
        }

        /// <summary>
        /// Accepts either a doc version node, or a folder with no subfolders that holds exactly one
        /// VersionType 0 doc version. For example, a folder with two such doc versions counts 2 and
        /// is rejected. On rejection the procedure, section and step controls are disabled.
        /// </summary>
        private void DropDown_FinishEditing(object sender, DropDownValueChangedEventArgs e)
        {
            DropDownNode newnode = (DropDownNode)obvolorTreeComboSets.DropDownControl.SelectedNode;

            object obj = newnode.Tag;
            bool doit = false;
            FolderInfo fi = null;
            if (obj is FolderInfo)
            {
                fi = (FolderInfo)obj;
                if (fi.ChildFolderCount == 0)
                {
                    int enabled = 0;
                    foreach (DocVersionInfo fdvi in fi.FolderDocVersions)
                    {
                        DocVersionInfo dvi = fdvi as DocVersionInfo;
                        if (dvi.VersionType == 0) enabled++;
                    }
                    if (enabled == 1) doit = true;
                }
            }
            else if (obj is DocVersionInfo) doit = true;

            if (doit == false)
            {
                MessageBox.Show("Based on your selection, cannot get list of procedures, narrow the procedure set selection.");
                cbTranProcs.Enabled = false;
                cbTranSects.Enabled = false;
                tvTran.Enabled = false;
                return;
            }

            DocVersionInfo dvisel = null;
            // For a folder, the first VersionType 0 doc version is used; the check above ensures
            // it is the only one.
            if (fi != null)
            {
                foreach (DocVersionInfo fdvi in fi.FolderDocVersions)
                {
                    DocVersionInfo dvi = fdvi as DocVersionInfo;
                    if (dvi.VersionType == 0)
                    {
                        dvisel = dvi;
                        break;
                    }
                }
            }
            else
                dvisel = (DocVersionInfo)obj;

            #region Check for Procedure(s) if none, exit out
            // An empty set disables everything downstream, since no target can be chosen in it.
            if (dvisel.Procedures.Count < 1)
            {
                MessageBox.Show("There are no procedures in this set. Cannot insert a transition within it.");
                cbTranProcs.Enabled = false;
                cbTranSects.Enabled = false;
                tvTran.Enabled = false;
                return;
            }
            #endregion

            // The procedure list is rebuilt around the set's first procedure, and
            // SetControlsEnabling then applies the format rules to the new lists.
            cbTranProcsFillIn(dvisel.Procedures[0]);
            cbTranProcs.SelectedIndex = 0;
            SetControlsEnabling();
        }
        #endregion

        #region cbTranFmt_Click
        /// <summary>
        /// Wired to SelectedIndexChanged. It switches the format, refills procedures and sections
        /// when the new format first requires a procedure, rebuilds the tree, and updates range
        /// mode and buttons.
        /// </summary>
        private void listBoxTranFmt_Click(object sender, EventArgs e)
        {
            if (_InitializingTrans) return;

            // Reselecting the same format does nothing.
            if (listBoxTranFmt.SelectedIndex == _TranFmtIndx) return;
            if (_RangeNode1 != null) ClearRangeTransition();

            #region See if section selection is required and fill it in...
            E_TransUI oldFormatUI = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[_TranFmtIndx].TransUI.Value;
            E_TransUI newFormatUI = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[listBoxTranFmt.SelectedIndex].TransUI.Value;
            // Because == and != bind equally and left to right, this holds only when the new
            // format has ToProc and the old one does not. Going from a format without ToProc to
            // one with it passes; ToProc to ToProc does not.
            if ((newFormatUI & E_TransUI.ToProc) == E_TransUI.ToProc &&
                (oldFormatUI & E_TransUI.ToProc) == E_TransUI.ToProc != ((newFormatUI & E_TransUI.ToProc) == E_TransUI.ToProc))
            {
                // The procedure is reset to _CurrentItemProcedure before the list is refilled
                // around it.
                cbTranProcsFillIn(_CurrentProcedure = _CurrentItemProcedure);


                #region Find Step Section Start
                ItemInfo progression;
                progression = _CurItemFrom;

                ItemInfo narrowsc = null;

                // Finds the from item's nearest enclosing section, the first section met while
                // climbing to the procedure.
                while (progression.MyContent.Type != 0)
                {
                    if (progression.MyContent.Type >= 10000
                        && progression.MyContent.Type < 20000
                        && narrowsc == null) narrowsc = (ItemInfo)progression;
                    progression = progression.MyParent;
                }


                int secstartid = FindSectionStart(_CurrentProcedure);
                // With no default step section, Save is disabled.
                if (secstartid == -1)
                    btnTranSave.Enabled = false;
                #endregion

                IList ar = _CurrentProcedure.GetChildren();

                // Preselect the enclosing section, else the default one; ToStp formats always use
                // the default.
                int insert_pos = narrowsc == null ? secstartid : narrowsc.ItemID;
                if ((newFormatUI & E_TransUI.ToStp) == E_TransUI.ToStp)
                    insert_pos = secstartid;

                // The procedure's first child starts the walk, since cbTranSectsFillIn goes
                // through its siblings.
                if (ar != null && ar.Count > 0)
                cbTranSectsFillIn((ItemInfo)ar[0],insert_pos, true);
            }
            #endregion
            // Remember the local selected format index.
            _TranFmtIndx = listBoxTranFmt.SelectedIndex;
            // Same color rule as ListBoxTranFmtFillIn: Yellow only for a new transition on the
            // first format.
            groupPanelTranFmt.Style.BackColor = _CurTrans == null && _TranFmtIndx == 0
                ? Color.Yellow : Color.Orange;
            E_TransUI tranType = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[_TranFmtIndx].TransUI.Value;
            _DoingRange = ((tranType & E_TransUI.UserRange) == E_TransUI.UserRange) ? true : false;
            // Reset After the step section is corrected...
            if (cbTranSects.Items.Count > 0)
            {
                ItemInfo item = (ItemInfo)cbTranSects.SelectedItem;

                // A non-step section, or no selection, leaves the tree empty and disabled.
                if (item == null || !item.IsStepSection)
                {
                    tvTran.Nodes.Clear();
                    tvTran.Enabled = false;
                }
                else
                {
                    // Guarded so tvTran_AfterSelect ignores the node the fill selects.
                    _InitializingTrans = true;
                    tvTranFillIn(item.Steps != null && item.Steps.Count > 0
                        ? item.Steps[0] : null);
                    tvTran.Enabled = true;
                    _InitializingTrans = false;
                }
            }
            SetControlsEnabling();
            // Range mode starts with no selection, so the user's next click becomes the range
            // start.
            if (_DoingRange) tvTran.SelectedNode = null;
            SaveCancelEnabling();
        }


         #endregion

        #region tvTran_BeforeExpand
        /// <summary>
        /// Clearing ChildrenLoaded makes every expand reload the node's children.
        /// </summary>
        private void tvTran_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            VETreeNode node = (VETreeNode)e.Node;
            node.ChildrenLoaded = false;
            node.LoadChildren(false);
        }
        #endregion

        #region cbStepSets_SelectedIndexChanged
        /// <summary>
        /// Also wired to the combo's Click. It rebuilds the tree for the chosen section and updates
        /// the buttons.
        /// </summary>
        private void cbTranSects_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_InitializingTrans) return;
            ItemInfo item = (ItemInfo)cbTranSects.SelectedItem;
            if (!item.IsStepSection)
            {
                tvTran.Nodes.Clear();
                tvTran.Enabled = false;

                #region Modify button and formatting
                SaveCancelEnabling();
                #endregion
            }
            else
             {
                _InitializingTrans = true;
                tvTranFillIn(item.Steps != null && item.Steps.Count > 0
                    ? item.Steps[0] : null);
                tvTran.Enabled = true;
                // The rebuilt tree holds new nodes, so old range nodes are dropped without
                // unpainting and the next click starts a new range.
                if (_DoingRange)
                {
                    tvTran.SelectedNode = null;
                    if (_RangeNode1 != null || _RangeNode2 != null)
                        _RangeNode1 = _RangeNode2 = null;
                }
                _InitializingTrans = false;
                SaveCancelEnabling();
            }
        }
        #endregion

        #region FindSectionStart - Accounts for Section Naming and Back-Up Edit
        // Retrieves the section from the ProcedureConfig "SectionStart" value
        // if all else fails, looks for a step section by its settings or title
        private int FindSectionStart(ItemInfo prcitm)
        {
            // Search order: the config's SectionStart, a section marked Section_OriginalSteps "Y",
            // a title containing "PROCEDURE STEPS", a title equal to "PROCEDURE", then the first
            // step section whose format sets NoDefaultSectReq. Failing all these, a message is
            // shown and -1 returned.
            ProcedureConfig prccfg = (ProcedureConfig)prcitm.MyConfig;
            int secid = -1;    // -1 arbitrary...
            // An empty SectionStart counts as unset.
            string secStart = prccfg == null ? null : prccfg.SectionStart;
            SectionInfo sec = null;
            if (secStart != null && secStart != "")
            {
                // SectionStart must hold a numeric item id, as Convert.ToInt32 throws otherwise.
                secid = Convert.ToInt32(secStart);
                sec = SectionInfo.Get(secid);
            }

            if (sec != null)
            {
                // A section that belongs to this procedure is used as it is.
                if (sec.MyProcedure.ItemID == prcitm.ItemID)
                    return secid;

                // A section from another procedure is matched here by display number and text.
                foreach (SectionInfo sci in prcitm.Sections)
                {
                    if (sec.DisplayNumber == sci.DisplayNumber && sec.DisplayText == sci.DisplayText)
                    {
                        // Reset this so Import Matching will be better
                        using (Procedure p = Procedure.Get(prcitm.ItemID))
                        {
                            // The procedure is saved only when the stored id differs.
                            if (p.ProcedureConfig.SectionStart != sci.ItemID.ToString())
                            {
                                p.ProcedureConfig.SectionStart = sci.ItemID.ToString();
                                p.Save();
                            }
                        }

                        return sci.ItemID;
                    }
                }
            }

            // Try Look for (Doing) On It
            if (prcitm.Sections != null)
            {
                foreach (SectionInfo sci in prcitm.Sections)
                {
                    // if the section has a config and has the (Doing) text
                    SectionConfig n = sci.MyConfig as SectionConfig;
                    // The first section flagged this way wins.
                    if (n != null && n.Section_OriginalSteps == "Y")
                    {
                        return sci.ItemID;
                    }
                }

                // Look for "PROCEDURE STEPS" First becuase "PROCEDURE" is matched before "PROCEDURE STEPS"
                foreach (SectionInfo sci in prcitm.Sections)
                {
                    SectionInfo si = (SectionInfo)sci;
                    if (si.DisplayText.ToUpper().Contains("PROCEDURE STEPS"))
                        return si.ItemID;
                }

                foreach (SectionInfo sci in prcitm.Sections)
                {
                    SectionInfo si = (SectionInfo)sci;
                    // Only an exact title, compared in upper case, matches here.
                    if (si.DisplayText.ToUpper().Equals("PROCEDURE"))
                        return si.ItemID;
                }
            }

            // Last Chance, use the first step section if the format does not require a default section
            if (prcitm.Sections != null)
            {
                foreach (SectionInfo sci in prcitm.Sections)
                {
                    // Each section's own format decides whether it can serve without a configured
                    // default.
                    if (sci.IsStepSection && ((SectionInfo)sci).ActiveFormat.PlantFormat.FormatData.TransData.NoDefaultSectReq)
                        return sci.ItemID;
                }
            }

            // Bummer, give up.
            MessageBox.Show("No default step section was found.  Set the appropriate Step Section as the default by using the " +
                "Section Property Page, Format Tab.", "Transition using Default Step Section in Format", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            // Callers react to -1 by disabling Save.
            return -1;
        }
        #endregion

        #region cbTranProcs_SelectedIndexChanged

        /// <summary>
        /// Refills the sections for the chosen procedure and re-evaluates the buttons.
        /// </summary>
        private void cbTranProcs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_InitializingTrans) return;

            ItemInfo prcitm = (ItemInfo)cbTranProcs.SelectedItem;
            // A procedure without sections leaves the section list and tree empty.
            if (prcitm == null || prcitm.Sections == null || prcitm.Sections.Count < 1)
            {
                cbTranSects.Items.Clear();
                tvTran.Nodes.Clear();
                return;
            }
            int insert_pos = FindSectionStart(prcitm);
            // Save is disabled here, reassigned from edit rights below, and finally decided by
            // SaveCancelEnabling.
            if (insert_pos == -1)
                btnTranSave.Enabled = false;
            IList ar = prcitm.GetChildren();
            // The procedure's first child starts the section walk.
            cbTranSectsFillIn((ItemInfo)ar[0],insert_pos, true);
            bool isMyItemInfoEnhanced = (MyRTB != null) && (MyRTB.MyItemInfo != null) && (MyRTB.MyItemInfo.IsEnhancedStep);
            btnTranSave.Enabled = (!isMyItemInfoEnhanced && UserInfo.CanEdit(MyUserInfo,Mydvi));
            SaveCancelEnabling();
        }
        #endregion

        #region tvTran_AfterSelect
        /// <summary>
        /// Handles user picks in the tree. A ToCaution node without an object enables Save. A
        /// grouping node gets a message. A real step updates the buttons and, in range mode,
        /// records the first or second range end.
        /// </summary>
        private void tvTran_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_InitializingTrans) return;
        
            E_TransUI tranType = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[listBoxTranFmt.SelectedIndex].TransUI.Value;

            #region Get to item node or range node
            // For ToCaution formats, a node without an object is accepted and Save follows edit
            // rights.
            if ((tranType & E_TransUI.ToCaution) == E_TransUI.ToCaution &&
                ((VETreeNode)tvTran.SelectedNode).VEObject == null)
            {
                bool isMyItemInfoEnhanced = (MyRTB != null) && (MyRTB.MyItemInfo != null) && (MyRTB.MyItemInfo.IsEnhancedStep);
                btnTranSave.Enabled = (!isMyItemInfoEnhanced && UserInfo.CanEdit(MyUserInfo, Mydvi));
            }
            else
            {
                VETreeNode vetn = (VETreeNode)tvTran.SelectedNode;
                ItemInfo item = vetn.VEObject as ItemInfo;
                if (item == null)
                    // Can select "RNO" or "Steps" (an artificially created item). Skip it. 
                    MessageBox.Show("Must select a valid step, not a grouping part such as 'RNO', 'Steps', etc");
                else
                {
                    // This runs before the range logic, which may then override Save.
                    SaveCancelEnabling();
                    if (_DoingRange)
                    {
                        // A first click, or a click after a complete pair, starts a new range: the
                        // old highlight is removed, the node becomes the start and Save is off
                        // until the end is picked. For example, clicking A then B highlights A
                        // through B, and clicking C starts again from C.
                        if ((_RangeNode1 == null || _RangeNode1 != null && _RangeNode2 != null))
                        {
                            if (_RangeNode1 != null)
                                tvTranRangeHilites(false, _RangeNode1, _RangeNode2);
                            tvTran.SelectedNode.BackColor = _RangeColor; // BackGround Selected Node
                            _RangeNode1 = (VETreeNode)tvTran.SelectedNode;
                            _RangeNode2 = null;
                            lblxTranRangeTip.Text = "Select Last Step \r\nfor Range";
                            lblxTranRangeTip.BackColor = Color.LightPink;
                            btnTranSave.Enabled = false;
                        }
                        else // condition range
                        {
                           if (_RangeNode2 != null)
                               tvTranRangeHilites(false, _RangeNode1, _RangeNode2);
                           // The second click completes the range: the span is painted, the tip
                           // asks for a new first pick and Save follows edit rights.
                           _RangeNode2 = (VETreeNode)tvTran.SelectedNode;
                           tvTran.SelectedNode.BackColor = _RangeColor;
                           tvTranRangeHilites(true, _RangeNode1, _RangeNode2);
                           lblxTranRangeTip.Text = "Select First Transition\r\nfor Range";
                           lblxTranRangeTip.BackColor = Color.Yellow;
                            bool isMyItemInfoEnhanced = (MyRTB != null) && (MyRTB.MyItemInfo != null) && (MyRTB.MyItemInfo.IsEnhancedStep);
                            btnTranSave.Enabled = (!isMyItemInfoEnhanced && UserInfo.CanEdit(MyUserInfo, Mydvi));
                        }
                    }
                }
             }
            #endregion
        }
        #endregion

        #region SaveCancelEnabling
        /// <summary>
        /// Save needs a non-enhanced source, a change from the snapshot and edit rights. Cancel is
        /// offered only when editing an existing transition and something changed.
        /// </summary>
        private void SaveCancelEnabling()
        {
            // Turn On Cancel and Save Only when different
            bool sc = SettingsChanged;
            bool isMyItemInfoEnhanced = (MyRTB != null) && (MyRTB.MyItemInfo != null) && (MyRTB.MyItemInfo.IsEnhancedStep);
            btnTranSave.Enabled = (!isMyItemInfoEnhanced && sc != false && UserInfo.CanEdit(MyUserInfo,Mydvi));
            btnTranCancel.Enabled = _CurTrans == null ? false : sc;

        }
        #endregion
        #region btnTranCancel_Click - Will Cancel any current Transition selection if we are in modify
        /// <summary>
        /// Restores the saved from item and format and refills. _CurTrans is kept, so the original
        /// transition is shown again.
        /// </summary>
        private void btnTranCancel_Click(object sender, EventArgs e)
        {
            btnTranSave.Enabled = false;
            btnTranCancel.Enabled = false;
            _CurItemFrom = _SavCurItemFrom;
            _TranFmtIndx = _SavTranFmtIndx;
            TransitionFillIn();
        }

        #endregion

        #region btnTranRangeClear_Click - Will Clear the range selection of color codation.
        /// <summary>
        /// Removes the range highlight and forgets both range ends.
        /// </summary>
        private void btnTranRangeClear_Click(object sender, EventArgs e)
        {
            ClearRangeTransition();
        }
        #endregion

        #region btnTranOk_Click 
        // Insert Transition Into Rich TextBox
        private void btnTranSave_Click(object sender, EventArgs e)
        {
            // This placeholder is replaced by TransitionText.GetResolvedText before insertion.
            string txttra = "(Resolved Transition Text)";

            // Build a Possible Transition Link - Add VLNID to it when Steep Added
            string linkTransFormat = null;

            // The format flags choose which branch below picks the target: range, step, section or
            // procedure. Later branches run only while no target has been picked.
            E_TransUI tranType = _CurItemFrom.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[listBoxTranFmt.SelectedIndex].TransUI.Value;
            // Every format except ToCaution requires a selected tree node.
            if (!((tranType & E_TransUI.ToCaution) == E_TransUI.ToCaution))
            {
                if (tvTran.SelectedNode == null)
                {
                    MessageBox.Show("Must 'Select Step' for transition 'to'");
                    return;
                }
            }
            ItemInfo tos = null; ItemInfo through = null;

            #region Range Stuff
            // A range link carries the format index, a literal <NewID> token, and both item ids,
            // with the earlier one first.
            if ((tranType & E_TransUI.UserRange) == E_TransUI.UserRange)
            {
                if (_RangeNode1 == null)
                {
                    MessageBox.Show("Must 'Select Step' for transition 'to'");
                    return;
                }
                tos = (ItemInfo)_RangeNode1.VEObject;
                if (_RangeNode2 == null && tvTran.SelectedNode == null)
                {
                    MessageBox.Show("Must 'Select Step' for range transition 'to'");
                    return;
                }
                // Without a second pick the current selection is the other end. After a single
                // click that is _RangeNode1 itself, which gives a one-item range.
                if (_RangeNode2 == null) _RangeNode2 = (VETreeNode)tvTran.SelectedNode;
                through = (ItemInfo)_RangeNode2.VEObject;
                // Both ends must be at step level, content type 20000 or more.
                if (tos.MyContent.Type < 20000 ||
                    through.MyContent.Type < 20000)
                {
                    MessageBox.Show("Must select two items at the step level or below, i.e. no sections, procedures, etc.");
                    return;
                }
                if (tos.ItemID != through.ItemID)
                {
                    bool swap = false;
                    // If item of range 1 is before item of range 2, don't match...
                    if (tos.MyHLS.Ordinal > through.MyHLS.Ordinal)
                        swap = true;
                    else if (tos.StepLevel == through.StepLevel && tos.Ordinal > through.Ordinal)
                        swap = true;

                    // Ends are swapped so the earlier item comes first. That happens when tos's
                    // high-level step has the higher ordinal, or both are at the same level and
                    // tos has the higher ordinal. For example, tos under high-level step 3 and
                    // through under step 1 are swapped.
                    if (swap)
                    {
                        ItemInfo tt = tos;
                        tos = through;
                        through = tt;
                    }
                }
                linkTransFormat = string.Format("#Link:TransitionRange:{0} <NewID> {1} {2}",
                        listBoxTranFmt.SelectedIndex.ToString(), tos.ItemID, through.ItemID);
            }
            #endregion

            #region Step and Caution Stuff
            else if ((tranType & E_TransUI.ToSStp) == E_TransUI.ToSStp)
            {
                // The selected step is used when the step-number box is hidden or checked.
                // Otherwise the target falls back to the section, then the procedure.
                if (tvTran.SelectedNode != null && (!cbIncStepNum.Visible || cbIncStepNum.Checked))
                {
                    VETreeNode vetn = (VETreeNode)tvTran.SelectedNode;
                    tos = (ItemInfo)vetn.VEObject;
                }
                else
                {
                    tos = (ItemInfo)cbTranSects.SelectedItem;
                    if (tos == null)
                        tos = (ItemInfo)cbTranProcs.SelectedItem;

                }

                if (tos != null)
                    linkTransFormat = string.Format("#Link:Transition:{0} <NewID> {1}",
                        listBoxTranFmt.SelectedIndex.ToString(), tos.ItemID);

            }
            #endregion

            #region Sections Stuff

            // Section formats apply only when no target was picked yet.
            if (tos == null && (tranType & E_TransUI.AllSS) == E_TransUI.AllSS)
            {
                // A disabled tree means the section itself is the target.
                if (!tvTran.Enabled || (tos != null && tos.IsAccPages))
                    tos = (ItemInfo)cbTranSects.SelectedItem;
                else
                {
                    VETreeNode vetn = (VETreeNode)tvTran.SelectedNode;
                    // A node without a Tag falls back to the section.
                    if (vetn == null || vetn.Tag == null)
                        tos = (ItemInfo)cbTranSects.SelectedItem;
                    else
                        tos = (ItemInfo)vetn.VEObject;
                }
                if (tos == null)
                {
                    MessageBox.Show("Must 'Select Section' or 'Select Step' for transition 'to'");
                    return;
                }
                linkTransFormat = string.Format("#Link:Transition:{0} <NewID> {1}",
                        listBoxTranFmt.SelectedIndex.ToString(), tos.ItemID);

            }
            #endregion

            #region Procedure Stuff
            // Procedure and set formats fall back to the selected procedure.
            if (tos == null && ((tranType & E_TransUI.ToProc) == E_TransUI.ToProc
                || (tranType & E_TransUI.ToSets) == E_TransUI.ToSets))
            {
                tos = (ItemInfo)cbTranProcs.SelectedItem;
                if (tos == null)
                {
                    MessageBox.Show("Must select an item for transition 'to'");
                    return;
                }
                linkTransFormat = string.Format("#Link:Transition:{0} <NewID> {1}",
                        listBoxTranFmt.SelectedIndex.ToString(), tos.ItemID);
            }
            #endregion

            #region Validate
            // The command checks whether the source and destination applicability allow the link.
            // Status 0 rejects it with both steps' applicability shown.
            ProposedTransition ctbc = CanTransitionBeCreatedCommand.Execute(MyRTB.MyItemInfo.ItemID,
                                                                                tos.ItemID);
            if (ctbc.Status == 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Applicability of source and destination steps will not allow transistion to be created.");
                sb.AppendLine();
                sb.AppendLine(String.Format("Source step {0} has applicability of {1}", ctbc.FromStep, ctbc.FromAppl));
                sb.AppendLine(String.Format("Destination step {0} has applicability of {1}", ctbc.ToStep, ctbc.ToAppl));
                MessageBox.Show(sb.ToString());
                return;
            }
            else if (listBoxTranFmt.Text.Contains("{Step Text}") && tos.ItemID == MyRTB.MyItemInfo.ItemID)
            {
                // A format whose displayed text contains {Step Text} cannot point back at the from
                // item.
                MessageBox.Show("You cannot add a transition to itself for a transition that includes Step Text",
                        "Cannot add recusive transition",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                return;
            }
            else if (tos != null && !tos.IsNumbered || through != null && !through.IsNumbered)
            {
                // Both the target and any range end must be numbered or lettered steps.
                MessageBox.Show("For transitions containing step references, the transition must be to a numbered or lettered step.",
                        "Cannot add transition to a non-seqential step",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                return;
            }
            #endregion
            #region resolve transition text

            // Resolve Special Transitions
            bool cp = cbPageNum.Visible && cbPageNum.Checked;
            // A single target is passed as both ends. The page-number flag counts only when its
            // box is visible and checked.
            txttra = TransitionText.GetResolvedText(_MyRTB.MyItemInfo, listBoxTranFmt.SelectedIndex, tos, through == null ? tos : through,cp);
            #endregion

            // Paste in and update Transition in memory

            #region Paste/Update the transition into the Screen

            int insertPosition = _MyRTB.SelectionStart;
            // The selection is captured before OnReturnToEditor and then reapplied, so the link
            // replaces exactly what was selected.
            int insertLength = _MyRTB.SelectionLength;

            _MyRTB.OnReturnToEditor(this, new EventArgs());
            _MyRTB.Select(insertPosition, insertLength);
            //Make sure linktext is replace if any selected
            _MyRTB.InsertTran(txttra, linkTransFormat);
            // Contents are saved right after insertion, before the caret is moved.
            _MyRTB.OnDoSaveContents(this, new EventArgs());
            _MyRTB.Select(insertPosition + 7 + txttra.Length, 0);

            string linktext = _MyRTB.Text.Substring(_MyRTB.SelectionStart, _MyRTB.SelectionLength);
            // Link text still holding NewID or CTID is logged with the item id when info logging
            // is on.
            if (_MyLog.IsInfoEnabled && (linktext.Contains("NewID") || linktext.Contains("CTID"))) _MyLog.InfoFormat("ItemID {0}, LinkText '{1}'",
                                _MyRTB.MyItemInfo.ItemID, linktext);
            // The caret goes to the end of the current selection, and focus returns to the box.
            int nextSel = _MyRTB.SelectionStart + _MyRTB.SelectionLength; // to go to endning
            _MyRTB.Select(nextSel, 0);
            _MyRTB.Focus();
            #endregion
        }
        #endregion

        #region ClearRangeTransition - Clear the tree view colors for a selected range of steps
        /// <summary>
        /// Unpaints the range, resets the tip text and forgets both ends. The tip's back color is
        /// left as it is.
        /// </summary>
        private void ClearRangeTransition()
        {
            if (_RangeNode1 == null && _RangeNode2 == null) return;
            tvTranRangeHilites(false, _RangeNode1, _RangeNode2);
            lblxTranRangeTip.Text = "Select First Transition\r\nfor Range";
            _RangeNode1 = _RangeNode2 = null;
        }
        #endregion

        #region tvTranRangeHilites - Hilite Tree View for Transition Range
        /// <summary>
        /// Paints (on) or unpaints every node from node1 to node2 in tree order. It orders the two
        /// by their high-level steps' positions, then finds sibling ancestors parent1 and parent2.
        /// It paints forward from node1 up to parent1, the siblings after parent1 through parent2,
        /// and backward from node2 up to parent2. A single node1 is painted alone.
        /// </summary>
        private void tvTranRangeHilites(bool on,VETreeNode node1,VETreeNode node2)
        {

            if (node1 == null && node2 == null) return;
            #region if node1 is not null and node2 is null
            if (node1 != null && node2 == null)
            {
                node1.BackColor = on ? _RangeColor : tvTran.BackColor;
                return;
            }
            #endregion

            #region Make sure one is before another
            // Take both nodes and drill-up the tree until the have the same parent id

            ItemInfo item1 = (ItemInfo)node1.VEObject;
            ItemInfo item2 = (ItemInfo)node2.VEObject;

          
            #region skip high lvl and non high lvl items

            // Ordering compares the high-level steps, so each item climbs to its own.
            while (!item1.IsHigh)
            {
                item1 = item1.MyParent;
            }

            while (!item2.IsHigh)
            {
                item2 = item2.MyParent;
            }

            #endregion

            // See if they are in order, and if not switch references...
            ItemInfoList children = (ItemInfoList)item1.MyParent.GetChildren();
            int found1 = -1;
            int found2 = -1;
            // Positions are 1-based among the parent's children. For example, if item1 is the 3rd
            // child and item2 the 1st, 3 > 2... rather 3 > 1, so the nodes are swapped.
            int i = 1;
            foreach (ItemInfo child in children)
            {
                if (child.ItemID == item1.ItemID) found1 = i;
                if (child.ItemID == item2.ItemID) found2 = i;
                i++;
                if (found1 != -1 && found2 != -1)
                    break;
            }
            if (found1 > found2)
            {
                VETreeNode tt = node2;
                node2 = node1;
                node1 = tt;
            }
            #endregion

            #region Hilite from node1 to matching parent node
            // Hilite from node1 to parent1
            VETreeNode parent1 = node1;
            // Searches for an ancestor of node1 (itself included) and an ancestor of node2 (itself
            // included) that share a parent. For node1 under high-level step A and node2 being
            // high-level step C, this yields parent1 = A and parent2 = C.
            VETreeNode parent2 = node2;
            bool same_parent = false;
            while (!same_parent && parent1 != null)
            {
                while (!same_parent & parent2 != null)
                {
                    if (parent1.Parent == parent2.Parent)
                        same_parent = true;
                    else
                        parent2 = (VETreeNode)parent2.Parent;
                }
                if (!same_parent)
                {
                    parent2 = node2;
                    parent1 = (VETreeNode)parent1.Parent;
                }
            }

            #region Hilite part of branch from node1 to matching parent
            // Walks forward through siblings, climbing to the parent when a list ends. It stops on
            // reaching parent1, which is not painted here, or parent2, which also clears parent1
            // so the middle pass is skipped.
            VETreeNode tempnode1 = node1;
            while (tempnode1 != null)
            {
                tempnode1.BackColor = on ? _RangeColor : tvTran.BackColor;
                tempnode1 = (VETreeNode)(tempnode1.NextNode == null
                    ? tempnode1.Parent : tempnode1.NextNode);
                if (tempnode1 == parent1) tempnode1 = null;
                if (tempnode1 == parent2)
                {
                    tempnode1 = null;
                    parent1 = null;
                }
            }
            #endregion

            #region Hilite rest of node branch from node1 back to root
            // Paints the siblings after parent1 up to and including parent2.
            tempnode1 = parent1 == null ? null : (VETreeNode)parent1.NextNode;
            VETreeNode next;
            while (tempnode1 != null)
            {
                tempnode1.BackColor = on ? _RangeColor : tvTran.BackColor;
                next = tempnode1 == parent2 ? null : (VETreeNode)tempnode1.NextNode;
                tempnode1 = next;
            }
            #endregion

            #region Hilite From parent node2 to node2, i.e. middle part of branch
            // Walks backward from node2 through earlier siblings and up to parents until parent2;
            // skipped when node2 is itself parent2.
            tempnode1 = parent2 == node2 ? null : node2;
            while (tempnode1 != null)
            {
                tempnode1.BackColor = on ? _RangeColor : tvTran.BackColor;
                tempnode1 = (VETreeNode)(tempnode1.PrevNode == null
                    ? tempnode1.Parent : tempnode1.PrevNode);
                if (tempnode1 == parent2) tempnode1 = null;
            }
            #endregion

            // highlight the node itself...
            parent2.BackColor = on ? _RangeColor : tvTran.BackColor;

            #endregion

        }

        #endregion

        #region Check box handlers
        /// <summary>
        /// The tree follows the step-number box, and the buttons are re-evaluated except during a
        /// fill.
        /// </summary>
        private void cbIncStepNum_CheckedChanged(object sender, EventArgs e)
        {
            tvTran.Enabled = cbIncStepNum.Checked;
            if (!_InitializingTrans) SaveCancelEnabling();
        }

        /// <summary>
        /// _ModExistingPageNum holds the state read from an existing transition's config; for a new
        /// transition it keeps its last assigned value.
        /// </summary>
        private void cbPageNum_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the page-number box from its original state enables Cancel, and enables
            // Save if the user can edit and the source is not an enhanced step.
            if (_ModExistingPageNum != cbPageNum.Checked)
            {
                btnTranCancel.Enabled = true;
                bool isMyItemInfoEnhanced = (MyRTB != null) && (MyRTB.MyItemInfo != null) && (MyRTB.MyItemInfo.IsEnhancedStep);
                btnTranSave.Enabled = (!isMyItemInfoEnhanced && UserInfo.CanEdit(MyUserInfo, Mydvi));
            }
        }
        #endregion
        #endregion
    }
}

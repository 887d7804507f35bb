using System;
using System.Windows.Forms;

namespace Jaldalin.Controls.Library {
	public class DisplayTags : System.Windows.Forms.UserControl {
		private static WELDAZA.CSLA.Library.UserInfo _MyUserInfo;
		EditItem _NotVisibleEditItem;
		EditItem _MyEditItem;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelPaginate;
		private DevComponents.DotNetBar.Controls.ComboBoxEx cmbCheckoff;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelCheckoff;
		private DevComponents.DotNetBar.Controls.CheckBoxX cbPageBreak;
		private DevComponents.DotNetBar.Controls.CheckBoxX cbCAS;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelChgBar;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelChgStepType;
		private DevComponents.DotNetBar.LabelX lblNoTypeChgReason;
		private System.Windows.Forms.CheckBox cbChgAll;
		private System.Windows.Forms.ListBox listBoxStepTypes;
		private System.Windows.Forms.RadioButton rbChgBarOff;
		private System.Windows.Forms.RadioButton rbChgBarOn;
		private DevComponents.DotNetBar.SuperTooltip superTooltipTags;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelIncludeOn;
		private DevComponents.DotNetBar.Controls.CheckBoxX cbPlaceKeeper;
		private DevComponents.DotNetBar.Controls.CheckBoxX cbPlaceKeeperCont;
		private System.Windows.Forms.TextBox tbChgID;
		private System.Windows.Forms.Label lblChgId;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelWcnTrnResp;
		private System.Windows.Forms.TextBox tbRespons;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelFigSize;
		private System.Windows.Forms.TextBox tbFSHt;
		private System.Windows.Forms.TextBox tbFSWd;
		private System.Windows.Forms.Label lblFSHt;
		private System.Windows.Forms.Label lblFSWidth;
		private System.Windows.Forms.Button btnFsSav;
		private System.Windows.Forms.TrackBar trBarFS;
		private System.Windows.Forms.Button btnFSrestore;
		private DevComponents.DotNetBar.Controls.CheckBoxX cbPrefPageBreak;
		private System.ComponentModel.IContainer components = null;
		WELDAZA.CSLA.Library.ItemInfo _CurItemInfo = null;
		public WELDAZA.CSLA.Library.ItemInfo CurItemInfo {
			get {
				return _CurItemInfo;
			}
			set {
				_CurItemInfo = value;
			}
		}
		
		public EditItem NotVisibleEditItem {
			get {
				return _NotVisibleEditItem;
			}
			set {
				_NotVisibleEditItem = null;
				if(value != null && value.MyItemInfo != null) if(value.MyItemInfo.IsStep) _NotVisibleEditItem = value;
			}
		}
		public EditItem MyEditItem {
			get {
				return _MyEditItem;
			}
			set {
				if(!Visible) {
					NotVisibleEditItem = value;
					CurItemInfo = null;
					return;
				}
				NotVisibleEditItem = null;
				if(value == null) {
					ClearControls();
					return;
				}
				if(CurItemInfo != null && CurItemInfo.ItemID == value.MyItemInfo.ItemID) return;
				if(!value.MyItemInfo.IsStep) {
					ClearControls();
					return;
				}
				_MyEditItem = value;
				CurItemInfo = value.MyItemInfo;
                _MyEditItem.MyStepPropertiesPanel = this;
				cbChgAll.Checked = false;
				TagsFillIn();
			}
		}
		
		public bool IsVisible {
			get { return Visible; }
			set { if(Visible != value) Visible = value; }
		}
		
		bool _Initalizing = false;
		
		private System.Collections.Generic.IList<int> _MyStepTypeInd = null;
		public WELDAZA.CSLA.Library.DocVersionInfo Mydvi = null;
		public DisplayTags() {
			InitializeComponent();
			_MyStepTypeInd = new System.Collections.Generic.List<int>();
		}
		
		void ClearControls() {
			cmbCheckoff.Enabled = false;
			cbPageBreak.Enabled = false;
			cbPrefPageBreak.Enabled = false;
			cbPlaceKeeper.Enabled = false;
			cbPlaceKeeperCont.Enabled = false;
			cbCAS.Enabled = false;
			rbChgBarOff.Enabled = false;
			rbChgBarOn.Enabled = false;
			listBoxStepTypes.Items.Clear();
			_MyStepTypeInd.Clear();
			_Initalizing = true;
			tbChgID.Text = "";
			_Initalizing = false;
			tbChgID.Enabled = false;
			lblChgId.Visible = tbChgID.Visible = false;
			CurItemInfo = null;
		}
		
		// return true if step is an RNO part of a high level step
		// that has a checkoff set
		private bool StepOverRide() {
            WELDAZA.CSLA.Library.ItemInfo parent = CurItemInfo.MyActiveParent as WELDAZA.CSLA.Library.ItemInfo;
            if (CurItemInfo.IsRNOPart && null != parent && parent.IsHigh)
            {
                WELDAZA.CSLA.Library.StepConfig parentconfig = parent.MyConfig as WELDAZA.CSLA.Library.StepConfig;
                if (null != parentconfig && parentconfig.Step_CheckOffIndex != -1)
                    return true;
            }
			return false;
		}
		
		public void HighlightChangeStep() {
			return;
		}
		#region EditingData
		
		public void FocusOnImageSize() {
			tbFSWd.Focus();
			tbFSWd.SelectionLength = 0;
			tbFSWd.SelectionStart = tbFSWd.TextLength;
		}
		public void ToggleChangeBar()
		{
			if (rbChgBarOff.Checked)
				rbChgBarOn.Checked = true;
			else
				rbChgBarOff.Checked = true;
		}
		public void ToggleContActSummary()
		{
			if (cbCAS.Enabled)
				cbCAS.Checked = !cbCAS.Checked;
		}
		public void TogglePlaceKeeper()
		{
			if (cbPlaceKeeper.Enabled)
				cbPlaceKeeper.Checked = !cbPlaceKeeper.Checked;
		}
		public void TogglePlaceKeeperContAct()
		{
			if (cbPlaceKeeperCont.Enabled)
				cbPlaceKeeperCont.Checked = !cbPlaceKeeperCont.Checked;
		}
        /// <summary>
        /// Update PageBreak CheckBox to be checked or unchecked.
        /// </summary>
        public void UpdatePageBreakCheckBox()
        {
            WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
            if (CurItemInfo.IsHigh)
                cbPageBreak.Checked = false;
            if (MyConfig != null && CurItemInfo.IsHigh)
                cbPageBreak.Checked = MyConfig.Step_NewManualPagebreak;
            else
                cbPageBreak.Checked = false;
            return;
        }
		
		#endregion
		
		#region ControlMethods
		public static WELDAZA.CSLA.Library.UserInfo MyUserInfo {
			get {
				return _MyUserInfo;
			}
			set {
				_MyUserInfo = value;
			}
		}
		void TagsFillIn() {
			
			_Initalizing = true;
			groupPanelChgBar.Style.BackColor = System.Drawing.Color.Cornsilk;
			groupPanelChgStepType.Style.BackColor = System.Drawing.Color.Cornsilk;
			groupPanelPaginate.Style.BackColor = System.Drawing.Color.Cornsilk;
			groupPanelCheckoff.Style.BackColor = System.Drawing.Color.Cornsilk;
			groupPanelIncludeOn.Style.BackColor = System.Drawing.Color.Cornsilk;
            groupPanelWcnTrnResp.Style.BackColor = System.Drawing.Color.Cornsilk;
			groupPanelFigSize.Style.BackColor = System.Drawing.Color.Cornsilk;
			
			cbPageBreak.Checked = cbPrefPageBreak.Checked =
				cbPlaceKeeper.Checked = cbPlaceKeeperCont.Checked = false;
			
			// manual page break only on high level steps
			cbPageBreak.Enabled = CurItemInfo.IsHigh;
			
			cbPrefPageBreak.Enabled = cbPrefPageBreak.Visible = !CurItemInfo.IsInSupInfo && CurItemInfo.MyDocStyle.SupplementalInformation;
			
			// Placekeeper and continuous action
			if(!CurItemInfo.IsFigure && !CurItemInfo.IsRtfRaw) {
				cbPlaceKeeper.Enabled = ((WELDAZA.CSLA.Library.SectionConfig)CurItemInfo.ActiveSection.MyConfig).Section_Placekeeper == "Y";
				cbPlaceKeeperCont.Enabled = cbPlaceKeeper.Enabled && !CurItemInfo.IsInRNO && !CurItemInfo.IsHigh;
			}
			else {
				cbPlaceKeeper.Enabled = cbPlaceKeeperCont.Enabled = false;
			}
			
			rbChgBarOff.Enabled = true;
			rbChgBarOn.Enabled  = true;
			
			WELDAZA.CSLA.Library.FormatData tmpformat = CurItemInfo.ActiveFormat.PlantFormat.FormatData;
			WELDAZA.CSLA.Library.StepConfig config = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			int layouttypeIndex = CurItemInfo.FormatStepType;
			cmbCheckoff.Enabled = true;
			// Caution and Note steps only get a checkoff box if the format ties tabs to level
			if ((CurItemInfo.IsCaution || CurItemInfo.IsNote)  &
				!tmpformat.SectData.StepSectionData.StepSectionLayoutData.TieTabToLevel) cmbCheckoff.Enabled = false;
			
			if(config != null && CurItemInfo.IsRNOPart && config.Step_CheckOffIndex != -1 && !tmpformat.StepDataList[layouttypeIndex].CheckOffSameAsParent)
				cmbCheckoff.Enabled = false;
			if (StepOverRide()) cmbCheckoff.Enabled = false;
            cbCAS.Enabled = !CurItemInfo.IsFigure && !CurItemInfo.IsRtfRaw;
			if (((CurItemInfo.ActiveFormat.PlantFormat.FormatData.PurchaseOptions.Value & WELDAZA.CSLA.Library.E_PurchaseOptions.UnChecked1) == WELDAZA.CSLA.Library.E_PurchaseOptions.UnChecked1) ||
			    ((CurItemInfo.ActiveFormat.PlantFormat.FormatData.PurchaseOptions.Value & WELDAZA.CSLA.Library.E_PurchaseOptions.UnChecked2) == WELDAZA.CSLA.Library.E_PurchaseOptions.UnChecked2))
			{
				cbCAS.Enabled = false;
				cbPageBreak.Enabled = false;
				cbPlaceKeeper.Enabled = false;
				cbPlaceKeeperCont.Enabled = false;
			}
			else if(config == null)
			{
				if (CurItemInfo.IsHigh)
					cbPageBreak.Checked = false;
				cbCAS.Checked = CurItemInfo.IncludeOnContActSum;
				cbPlaceKeeper.Checked = false;
				cbPlaceKeeperCont.Checked = false;
			}
			else
			{
                if (CurItemInfo.IsHigh)
				    cbPageBreak.Checked = config.Step_NewManualPagebreak;
                
                if (cbPrefPageBreak.Enabled)
                    cbPrefPageBreak.Checked = config.Step_PreferredPagebreak;
                
				cbPlaceKeeper.Checked = config.Step_Placekeeper == "Y";
				cbPlaceKeeperCont.Checked = config.Step_Placekeeper == "C";
				cbCAS.Checked = config.Step_CAS != null? config.Step_CAS == "True" : CurItemInfo.IncludeOnContActSum ;
			}
			// checkoffs may be limited to substeps only
			bool ccts = true;
			if(tmpformat.ProcData.CheckOffData.CheckoffOnSubStepsOnly) {
				cmbCheckoff.Enabled = ccts = CurItemInfo.IsType("Substep");
			}
			
			if(ccts)
			if(tmpformat.ProcData.CheckOffData.CheckOffList != null && tmpformat.ProcData.CheckOffData.CheckOffList.MaxIndex != 0) {
				cmbCheckoff.Items.Clear();
				foreach(WELDAZA.CSLA.Library.CheckOff c in tmpformat.ProcData.CheckOffData.CheckOffList)
				{
					cmbCheckoff.Items.Add(c.MenuItem);
				}
				
				if(config != null && config.Step_CheckOffIndex != -1)
					cmbCheckoff.SelectedIndex = config.Step_CheckOffIndex <= cmbCheckoff.Items.Count-1?config.Step_CheckOffIndex:0;
			}
			if(ccts && (tmpformat.ProcData.CheckOffData.CheckOffList == null || tmpformat.ProcData.CheckOffData.CheckOffList.MaxIndex == 0) // none
			   || tmpformat.ProcData.CheckOffData.Menu == "Signoff")
			{
				WELDAZA.CSLA.Library.SectionConfig sc = CurItemInfo.ActiveSection.MyConfig as WELDAZA.CSLA.Library.SectionConfig;
				if(sc.Section_CheckoffListSelection > 0)
					if(cmbCheckoff.Items.Count > 0)
						cmbCheckoff.SelectedIndex = sc.Section_CheckoffListSelection - (tmpformat.ProcData.CheckOffData.Menu == "Signoff"?0:1);
				cmbCheckoff.Enabled = false; // Don't allow changing, as the section config overrides
			}

			if (CurItemInfo.HasChanges)
			{
				rbChgBarOff.Text = "OFF (Override)";
				rbChgBarOn.Text = "ON";
			}
			else {
				rbChgBarOn.Text = "ON (Override)";
				rbChgBarOff.Text = "OFF";
			}
			
			if (config == null || config.Step_CBOverride == null) {
				rbChgBarOn.Checked = CurItemInfo.HasChanges;
				rbChgBarOff.Checked = !rbChgBarOn.Checked;
			}
			else {
				rbChgBarOff.Checked = config.Step_CBOverride == "Off";
				rbChgBarOn.Checked = config.Step_CBOverride == "On";
			}
			
			if (CurItemInfo.ActiveFormat.PlantFormat.FormatData.ProcData.ChangeBarData.ChangeIds) {
				WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
				tbChgID.Text = MyConfig.Step_ChangeID;
				tbChgID.Enabled = true;
				lblChgId.Visible = tbChgID.Visible = true;
			} else {
				lblChgId.Visible = tbChgID.Visible = false;
			}
			
			WELDAZA.CSLA.Library.StepData topType = tmpformat.StepDataList[layouttypeIndex];
			if(!CurItemInfo.IsRNOPart) {
				topType = tmpformat.StepTopUnderBase(topType, layouttypeIndex);
			}
			
			listBoxStepTypes.Items.Clear();
			listBoxStepTypes.SelectedIndex = DoListStepTypes(tmpformat, topType, tmpformat.StepDataList[layouttypeIndex].Type);
			lblNoTypeChgReason.Visible = listBoxStepTypes.Items.Count <= 0;
			cbChgAll.Enabled = listBoxStepTypes.Items.Count > 0;
			listBoxStepTypes.Visible = listBoxStepTypes.Items.Count > 0;
			
			cbPlaceKeeper.Enabled = MyEditItem.MyItemInfo.CanSetPlacekeeper;
			
			groupPanelWcnTrnResp.Visible = tmpformat.PrintData.WCNTraining && MyEditItem.MyItemInfo.IsHigh;
			if (groupPanelWcnTrnResp.Visible)
			{
				WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
				tbRespons.Text = MyConfig.Step_Responsibility;
			}
			
			groupPanelCheckoff.Enabled = groupPanelChgBar.Enabled =
				groupPanelChgStepType.Enabled = groupPanelIncludeOn.Enabled = groupPanelPaginate.Enabled =
                groupPanelWcnTrnResp.Enabled = WELDAZA.CSLA.Library.UserInfo.CanEdit(MyUserInfo, Mydvi);
			
			if (groupPanelFigSize.Visible = MyEditItem.MyItemInfo.IsFigure &&
			    (MyEditItem.MyItemInfo.MyContent.MyImage != null || MyEditItem.MyItemInfo.MyContent.Text.ToUpper().Contains("#LINK")))
			{
				int ht = (MyEditItem as ImageItem).MyPictureBox.Height;
				int width = (MyEditItem as ImageItem).MyPictureBox.Width;
				_origFigureSizeRatio = (((float)ht) / ((float)width));
				float maxWd = (float)MyEditItem.MyItemInfo.MyDocStyle.Layout.PageWidth.Value -
					(float)MyEditItem.MyItemInfo.MyDocStyle.Layout.LeftMargin.Value;
				// height may exceed page length
				float maxHt = (float)MyEditItem.MyItemInfo.MyDocStyle.Layout.PageLength.Value -
					(float)MyEditItem.MyItemInfo.MyDocStyle.Layout.TopMargin.Value - 36.0f;
				float maxwdht = Math.Min(maxWd, maxHt / _origFigureSizeRatio);
				trBarFS.Maximum = Math.Max((int)maxwdht, trBarFS.Maximum);
				if (width > trBarFS.Maximum)
					trBarFS.Maximum = width + 1;
				trBarFS.Minimum = Math.Min(width, 72);
				trBarFS.Value = width;
				ImageItem img = MyEditItem as ImageItem;
				_origFigureSizeWidth = img.MyPictureBox.Width;
				tbFSWd.Text = img.MyPictureBox.Width.ToString();
				tbFSHt.Text = img.MyPictureBox.Height.ToString();
			}
				else // hide for non-images
			{
				groupPanelFigSize.Visible = false;
			}
			_Initalizing = false;
		}
		
		// returns index of the current type if found
		int DoListStepTypes(WELDAZA.CSLA.Library.FormatData fmtdata, WELDAZA.CSLA.Library.StepData topType, string curType) {
			int curIndex = -1;
			System.Collections.Generic.List<WELDAZA.CSLA.Library.StepDataRetval> list = null;
			// no step type list for supplemental information parts
			if(!CurItemInfo.IsSupInfoPart)
					list = fmtdata.StepGetLevelTypes(false, topType,
				                                 ref curIndex, curType, CurItemInfo);
			if(list == null || list.Count == 0) {
				if(listBoxStepTypes.Items.Count == 0) lblNoTypeChgReason.Text = topType.StepEditData.TypeMenu.NoChgReason;
			} else {
				_MyStepTypeInd.Clear();
				// figures show AER as Left
				string flStr;
				foreach(WELDAZA.CSLA.Library.StepDataRetval x in list)
				{
					flStr = ((CurItemInfo.IsFigure) && x.Name.Contains("AER")) ? flStr = x.Name.Replace("AER", "Left") : flStr = x.Name;
					listBoxStepTypes.Items.Add(flStr);
					_MyStepTypeInd.Add(x.Index);
				}
			}
			return curIndex;
		}
		
		void cbPageBreak_CheckedChanged(object sender, System.EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			if(MyConfig == null) return;
			MyEditItem.ChangeBarForConfigItemChange = false;
			MyConfig.Step_NewManualPagebreak = cbPageBreak.Checked;
			MyEditItem.ChangeBarForConfigItemChange = true;
		}
		
		void cbCAS_CheckedChanged(object sender, System.EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			if(MyConfig == null) return;
			MyEditItem.ChangeBarForConfigItemChange = false;
			MyConfig.Step_CAS = cbCAS.Checked ? "True" : "False";
			MyEditItem.ChangeBarForConfigItemChange = true;
		}
		
		void cbPlacekeeper_CheckedChanged(object sender, System.EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			if(MyConfig == null) return;
			MyEditItem.ChangeBarForConfigItemChange = false;
			MyConfig.Step_Placekeeper = cbPlaceKeeper.Checked ? "Y" : "N";
			MyEditItem.ChangeBarForConfigItemChange = true;
			// uncheck the other option if set
			if(cbPlaceKeeper.Checked) {
				_Initalizing = true;
				cbPlaceKeeperCont.Checked = false;
				_Initalizing = false;
			}
		}
		
		void cbPlaceKeeperCont_CheckedChanged(object sender, System.EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			if(MyConfig == null) return;
			MyEditItem.ChangeBarForConfigItemChange = false;
			MyConfig.Step_Placekeeper = cbPlaceKeeperCont.Checked ? "C" : "N";
			MyEditItem.ChangeBarForConfigItemChange = true;
			if(cbPlaceKeeperCont.Checked) {
				_Initalizing = true;
				cbPlaceKeeper.Checked = false;
				_Initalizing = false;
			}
		}
		
		void listBoxStepTypes_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (_Initalizing) return;
            EditItem inSyncStep = this.MyEditItem;
			MyEditItem.SaveContents();
			WELDAZA.CSLA.Library.FormatData curr_format = CurItemInfo.ActiveFormat.PlantFormat.FormatData;
			string msg = null;
			if(cbChgAll.Checked) {
                // change all steps in the group
                WELDAZA.CSLA.Library.ItemInfo topMilestep = CurItemInfo.FirstSibling;
                // tabs are reset from the first sibling
                inSyncStep = MyEditItem.MyStepPanel._LookupEditItems[topMilestep.ItemID];

                for (; topMilestep != null; topMilestep = (topMilestep.NextItem != null && topMilestep.NextItems.Count > 0) ? topMilestep.NextItems[0] : null)
                {
				    using(WELDAZA.CSLA.Library.Content c = WELDAZA.CSLA.Library.Content.Get(topMilestep.MyContent.ContentID))
				    {
					    c.Type = 20000 + curr_format.StepDataList[_MyStepTypeInd[listBoxStepTypes.SelectedIndex]].Index;
					    c.DTS = DateTime.Now;
					    c.UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
					    c.Save();
				    }
                }
				msg = string.Format("All Step Types at this level were changed to {0}", listBoxStepTypes.Items[listBoxStepTypes.SelectedIndex]);
			}
			else {
				using(WELDAZA.CSLA.Library.Content c = WELDAZA.CSLA.Library.Content.Get(CurItemInfo.MyContent.ContentID)) {
					c.Type = 20000 + curr_format.StepDataList[_MyStepTypeInd[listBoxStepTypes.SelectedIndex]].Index;
					c.DTS = DateTime.Now;
					c.UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
					c.Save();
				}
				msg = string.Format("This Step Type was changed to {0}", listBoxStepTypes.Items[listBoxStepTypes.SelectedIndex]);
			}
			inSyncStep.SetAllTabs();
			MessageBox.Show(msg);
		}
		
		private void groupPanelCheckoff_VisibleChanged(object sender, System.EventArgs e) {
			if (Visible && NotVisibleEditItem != null)
				MyEditItem = NotVisibleEditItem;
		}
		
		void rbChgBarOvrRideOn_CheckedChanged(object sender, System.EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			if(rbChgBarOn.Checked) {
				WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
				MyConfig.Step_CBOverride = CurItemInfo.HasChanges ? null : "On";
			}
		}
		
		void rbChgBarOvrRideOff_CheckedChanged(object sender, System.EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			if(rbChgBarOff.Checked) {
				WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
				MyConfig.Step_CBOverride = CurItemInfo.HasChanges ? "Off" : null;
			}
		}
		
		void cmbCheckoff_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			int checkoffind = cmbCheckoff.SelectedIndex;
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			MyConfig.Step_CheckOffIndex = checkoffind;
			
		}
		void tbChgID_TextChanged(object sender, EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			if (MyConfig.Step_ChangeID != tbChgID.Text) {
				MyConfig.Step_ChangeID = tbChgID.Text;
				MyConfig.Step_CBOverride = null;
			}
			return;
		}
		
		void tbRespons_Leave(object sender, EventArgs e) {
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			if(MyConfig == null) return;
			// save if different
			if ((MyConfig.Step_Responsibility != null && MyConfig.Step_Responsibility != "" || tbRespons.Text != null && tbRespons.Text != "") &&
			    ( MyConfig.Step_Responsibility != tbRespons.Text))
			    if (MessageBox.Show(this,"Do you want to save the Responsibility Text?", "Confirm Save", MessageBoxButtons.YesNo, 
			       MessageBoxIcon.Question) == DialogResult.Yes)
				{	
					MyEditItem.SaveContents();
					MyConfig.Step_Responsibility = tbRespons.Text;
				}
				else //restore prior value
					tbRespons.Text = MyConfig.Step_Responsibility;
		}
		
		float _origFigureSizeRatio = 0.0f;
		int _origFigureSizeWidth = 0;
		
		private void btnFsSav_Click(object sender, EventArgs e) {
			if (MyEditItem is ImageItem)
			{
				int wd = 0;
				int ht = 0;
				try{
					wd = int.Parse(tbFSWd.Text);
					ht = int.Parse(tbFSHt.Text);
				} catch(Exception){
					wd = 0;
					ht = 0;
				}
				if(wd != 0 && ht != 0)
					(MyEditItem as ImageItem).SizeImage(wd , ht);
			}
		}
		
		private void trBarFS_Scroll(object sender, EventArgs e) {
			int wd = trBarFS.Value;
			int ht = (int)(_origFigureSizeRatio * wd);
			(MyEditItem as ImageItem).SizeImage(wd, ht);
			tbFSWd.Text = wd.ToString();
			tbFSHt.Text = ht.ToString();
		}
		
		private void btnFSrestore_Click(object sender, EventArgs e) {
			tbFSWd.Text = _origFigureSizeWidth.ToString();
			int ht = (int)(_origFigureSizeRatio * _origFigureSizeWidth);
			tbFSHt.Text = ht.ToString();
			(MyEditItem as ImageItem).SizeImage(_origFigureSizeWidth, ht);
			trBarFS.Value = _origFigureSizeWidth;
		}
		
		private void tbFSWd_Leave(object sender, EventArgs e) {
			bool fail = false;
			int wd = 0;
			try{
				wd = int.Parse(tbFSWd.Text);
			} catch(Exception){
				fail = true;
			}
			if(fail || wd < trBarFS.Minimum || wd > trBarFS.Maximum) {
				string error = string.Format("Invalid width, must be integer and greater than 72 (inch) and less than {0}", trBarFS.Maximum);
				MessageBox.Show(error, "Invalid Width data");
				return;
			}
			tbFSHt.Text = ((int)(int.Parse(tbFSWd.Text) * _origFigureSizeRatio)).ToString();
			trBarFS.Value = int.Parse(tbFSWd.Text);
		}
		
		#region PrfEd - Preferred Page Break
		private void cbPrefPageBreak_CheckedChanged(object sender, EventArgs e) {
			if(_Initalizing) return;
			MyEditItem.SaveContents();
			WELDAZA.CSLA.Library.StepConfig MyConfig = CurItemInfo.MyConfig as WELDAZA.CSLA.Library.StepConfig;
			if(MyConfig == null) return;
			MyEditItem.ChangeBarForConfigItemChange = false;
			MyConfig.Step_PreferredPagebreak = cbPrefPageBreak.Checked;
			MyEditItem.ChangeBarForConfigItemChange = true;
		}
		#endregion
		
		#endregion
		
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.groupPanelPaginate = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.cbPrefPageBreak = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbPageBreak = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbCAS = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cmbCheckoff = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.groupPanelCheckoff = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.groupPanelChgBar = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.tbChgID = new System.Windows.Forms.TextBox();
			this.lblChgId = new System.Windows.Forms.Label();
			this.rbChgBarOff = new System.Windows.Forms.RadioButton();
			this.rbChgBarOn = new System.Windows.Forms.RadioButton();
			this.groupPanelChgStepType = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.lblNoTypeChgReason = new DevComponents.DotNetBar.LabelX();
			this.cbChgAll = new System.Windows.Forms.CheckBox();
			this.listBoxStepTypes = new System.Windows.Forms.ListBox();
			this.superTooltipTags = new DevComponents.DotNetBar.SuperTooltip();
			this.cbPlaceKeeperCont = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbPlaceKeeper = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.groupPanelIncludeOn = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.groupPanelWcnTrnResp = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.tbRespons = new System.Windows.Forms.TextBox();
			this.groupPanelFigSize = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.btnFSrestore = new System.Windows.Forms.Button();
			this.trBarFS = new System.Windows.Forms.TrackBar();
			this.btnFsSav = new System.Windows.Forms.Button();
			this.tbFSHt = new System.Windows.Forms.TextBox();
			this.tbFSWd = new System.Windows.Forms.TextBox();
			this.lblFSHt = new System.Windows.Forms.Label();
			this.lblFSWidth = new System.Windows.Forms.Label();
			this.groupPanelPaginate.SuspendLayout();
			this.groupPanelCheckoff.SuspendLayout();
			this.groupPanelChgBar.SuspendLayout();
			this.groupPanelChgStepType.SuspendLayout();
			this.groupPanelIncludeOn.SuspendLayout();
			this.groupPanelWcnTrnResp.SuspendLayout();
			this.groupPanelFigSize.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trBarFS)).BeginInit();
			this.SuspendLayout();
			// 
			// groupPanelPaginate
			// 
			this.groupPanelPaginate.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelPaginate.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelPaginate.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelPaginate.Controls.Add(this.cbPrefPageBreak);
			this.groupPanelPaginate.Controls.Add(this.cbPageBreak);
			this.groupPanelPaginate.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelPaginate.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupPanelPaginate.Location = new System.Drawing.Point(0, 406);
			this.groupPanelPaginate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupPanelPaginate.Name = "groupPanelPaginate";
			this.groupPanelPaginate.Size = new System.Drawing.Size(269, 71);
			this.groupPanelPaginate.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelPaginate.Style.BackColorGradientAngle = 90;
			this.groupPanelPaginate.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelPaginate.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPaginate.Style.BorderBottomWidth = 1;
			this.groupPanelPaginate.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelPaginate.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPaginate.Style.BorderLeftWidth = 1;
			this.groupPanelPaginate.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPaginate.Style.BorderRightWidth = 1;
			this.groupPanelPaginate.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPaginate.Style.BorderTopWidth = 1;
			this.groupPanelPaginate.Style.CornerDiameter = 4;
			this.groupPanelPaginate.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelPaginate.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelPaginate.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelPaginate.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelPaginate.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelPaginate.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelPaginate.TabIndex = 11;
			this.groupPanelPaginate.Text = "Pagination";
			// 
			// cbPrefPageBreak
			// 
			this.cbPrefPageBreak.AutoSize = true;
			this.cbPrefPageBreak.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbPrefPageBreak.Location = new System.Drawing.Point(4, 23);
			this.cbPrefPageBreak.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbPrefPageBreak.Name = "cbPrefPageBreak";
			this.cbPrefPageBreak.Size = new System.Drawing.Size(238, 17);
			this.superTooltipTags.SetSuperTooltip(this.cbPrefPageBreak, new DevComponents.DotNetBar.SuperTooltipInfo("Preferred Page Break for Supplemental Info", "", "When set, starts this step at the top of a page.\r\n\r\nkeyboard command: <Ctrl><Enter>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.cbPrefPageBreak.TabIndex = 1;
			this.cbPrefPageBreak.Text = "Preferred Page Break (for Sup Info)";
			this.cbPrefPageBreak.CheckedChanged += new System.EventHandler(this.cbPrefPageBreak_CheckedChanged);
			// 
			// cbPageBreak
			// 
			this.cbPageBreak.AutoSize = true;
			this.cbPageBreak.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbPageBreak.Location = new System.Drawing.Point(4, 2);
			this.cbPageBreak.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbPageBreak.Name = "cbPageBreak";
			this.cbPageBreak.Size = new System.Drawing.Size(140, 17);
			this.superTooltipTags.SetSuperTooltip(this.cbPageBreak, new DevComponents.DotNetBar.SuperTooltipInfo("Manual Page Break", "", "When set, starts this step at the top of a page.\r\n\r\nkeyboard command: <Ctrl><Enter>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.cbPageBreak.TabIndex = 0;
			this.cbPageBreak.Text = "Manual Page  Break";
			this.cbPageBreak.CheckedChanged += new System.EventHandler(this.cbPageBreak_CheckedChanged);
			// 
			// cbCAS
			// 
			this.cbCAS.AutoSize = true;
			this.cbCAS.BackColor = System.Drawing.Color.Transparent;
			this.cbCAS.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbCAS.Location = new System.Drawing.Point(4, 11);
			this.cbCAS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbCAS.Name = "cbCAS";
			this.cbCAS.Size = new System.Drawing.Size(187, 17);
			this.superTooltipTags.SetSuperTooltip(this.cbCAS, new DevComponents.DotNetBar.SuperTooltipInfo("Continuous Action Summary", "", "Include this in the Continuous Action Summary section\r\n\r\nkeyboard command: <Shift><F7>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.cbCAS.TabIndex = 1;
			this.cbCAS.Text = "Continuous Action Summary";
			this.cbCAS.CheckedChanged += new System.EventHandler(this.cbCAS_CheckedChanged);
			// 
			// cmbCheckoff
			// 
			this.cmbCheckoff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbCheckoff.DisplayMember = "Text";
			this.cmbCheckoff.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbCheckoff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCheckoff.FormattingEnabled = true;
			this.cmbCheckoff.ItemHeight = 17;
			this.cmbCheckoff.Location = new System.Drawing.Point(4, 21);
			this.cmbCheckoff.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cmbCheckoff.Name = "cmbCheckoff";
			this.cmbCheckoff.Size = new System.Drawing.Size(257, 23);
			this.cmbCheckoff.TabIndex = 0;
			this.cmbCheckoff.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbCheckoff.WatermarkText = "select signoff / checkoff";
			this.cmbCheckoff.SelectedIndexChanged += new System.EventHandler(this.cmbCheckoff_SelectedIndexChanged);
			// 
			// groupPanelCheckoff
			// 
			this.groupPanelCheckoff.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelCheckoff.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelCheckoff.Controls.Add(this.cmbCheckoff);
			this.groupPanelCheckoff.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelCheckoff.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupPanelCheckoff.Location = new System.Drawing.Point(0, 178);
			this.groupPanelCheckoff.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupPanelCheckoff.Name = "groupPanelCheckoff";
			this.groupPanelCheckoff.Size = new System.Drawing.Size(269, 95);
			this.groupPanelCheckoff.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelCheckoff.Style.BackColorGradientAngle = 90;
			this.groupPanelCheckoff.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelCheckoff.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCheckoff.Style.BorderBottomWidth = 1;
			this.groupPanelCheckoff.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelCheckoff.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCheckoff.Style.BorderLeftWidth = 1;
			this.groupPanelCheckoff.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCheckoff.Style.BorderRightWidth = 1;
			this.groupPanelCheckoff.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelCheckoff.Style.BorderTopWidth = 1;
			this.groupPanelCheckoff.Style.CornerDiameter = 4;
			this.groupPanelCheckoff.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelCheckoff.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelCheckoff.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelCheckoff.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelCheckoff.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelCheckoff.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelCheckoff.TabIndex = 8;
			this.groupPanelCheckoff.Text = "Signoff / Checkoff";
			this.groupPanelCheckoff.VisibleChanged += new System.EventHandler(this.groupPanelCheckoff_VisibleChanged);
			// 
			// groupPanelChgBar
			// 
			this.groupPanelChgBar.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelChgBar.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelChgBar.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelChgBar.Controls.Add(this.tbChgID);
			this.groupPanelChgBar.Controls.Add(this.lblChgId);
			this.groupPanelChgBar.Controls.Add(this.rbChgBarOff);
			this.groupPanelChgBar.Controls.Add(this.rbChgBarOn);
			this.groupPanelChgBar.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelChgBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupPanelChgBar.Location = new System.Drawing.Point(0, 273);
			this.groupPanelChgBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupPanelChgBar.Name = "groupPanelChgBar";
			this.groupPanelChgBar.Size = new System.Drawing.Size(269, 133);
			this.groupPanelChgBar.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelChgBar.Style.BackColorGradientAngle = 90;
			this.groupPanelChgBar.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelChgBar.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgBar.Style.BorderBottomWidth = 1;
			this.groupPanelChgBar.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelChgBar.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgBar.Style.BorderLeftWidth = 1;
			this.groupPanelChgBar.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgBar.Style.BorderRightWidth = 1;
			this.groupPanelChgBar.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgBar.Style.BorderTopWidth = 1;
			this.groupPanelChgBar.Style.CornerDiameter = 4;
			this.groupPanelChgBar.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelChgBar.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelChgBar.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelChgBar.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelChgBar.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelChgBar.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.superTooltipTags.SetSuperTooltip(this.groupPanelChgBar, new DevComponents.DotNetBar.SuperTooltipInfo("Change Bars", "", "This allows you to toggle the change bar on/off.\r\nkeyboard command: <Alt><F2>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.groupPanelChgBar.TabIndex = 18;
			this.groupPanelChgBar.Text = "Change Bar";
			// 
			// tbChgID
			// 
			this.tbChgID.Location = new System.Drawing.Point(0, 82);
			this.tbChgID.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tbChgID.Name = "tbChgID";
			this.tbChgID.Size = new System.Drawing.Size(107, 22);
			this.tbChgID.TabIndex = 4;
			this.tbChgID.TextChanged += new System.EventHandler(this.tbChgID_TextChanged);
			// 
			// lblChgId
			// 
			this.lblChgId.AutoSize = true;
			this.lblChgId.Location = new System.Drawing.Point(0, 64);
			this.lblChgId.Name = "lblChgId";
			this.lblChgId.Size = new System.Drawing.Size(74, 17);
			this.lblChgId.TabIndex = 3;
			this.lblChgId.Text = "Change ID";
			// 
			// rbChgBarOff
			// 
			this.rbChgBarOff.AutoSize = true;
			this.rbChgBarOff.Location = new System.Drawing.Point(0, 32);
			this.rbChgBarOff.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.rbChgBarOff.Name = "rbChgBarOff";
			this.rbChgBarOff.Size = new System.Drawing.Size(56, 21);
			this.superTooltipTags.SetSuperTooltip(this.rbChgBarOff, new DevComponents.DotNetBar.SuperTooltipInfo("Change Bar OFF", "", "Turn change bar off.  Note that 'OVERRIDE' will turn off a change bar even though text is changed.\r\n\r\nkeyboard command: <Alt><F2>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.rbChgBarOff.TabIndex = 2;
			this.rbChgBarOff.TabStop = true;
			this.rbChgBarOff.Text = "OFF";
			this.rbChgBarOff.UseVisualStyleBackColor = true;
			this.rbChgBarOff.CheckedChanged += new System.EventHandler(this.rbChgBarOvrRideOff_CheckedChanged);
			// 
			// rbChgBarOn
			// 
			this.rbChgBarOn.AutoSize = true;
			this.rbChgBarOn.Location = new System.Drawing.Point(0, 5);
			this.rbChgBarOn.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.rbChgBarOn.Name = "rbChgBarOn";
			this.rbChgBarOn.Size = new System.Drawing.Size(50, 21);
			this.superTooltipTags.SetSuperTooltip(this.rbChgBarOn, new DevComponents.DotNetBar.SuperTooltipInfo("Change Bar ON", "", "Add a change bar on this step\r\n\r\nkeyboard command: <Alt><F2>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.rbChgBarOn.TabIndex = 1;
			this.rbChgBarOn.TabStop = true;
			this.rbChgBarOn.Text = "ON";
			this.rbChgBarOn.UseVisualStyleBackColor = true;
			this.rbChgBarOn.CheckedChanged += new System.EventHandler(this.rbChgBarOvrRideOn_CheckedChanged);
			// 
			// groupPanelChgStepType
			// 
			this.groupPanelChgStepType.BackColor = System.Drawing.SystemColors.Control;
			this.groupPanelChgStepType.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelChgStepType.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelChgStepType.Controls.Add(this.lblNoTypeChgReason);
			this.groupPanelChgStepType.Controls.Add(this.cbChgAll);
			this.groupPanelChgStepType.Controls.Add(this.listBoxStepTypes);
			this.groupPanelChgStepType.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelChgStepType.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupPanelChgStepType.Location = new System.Drawing.Point(0, 0);
			this.groupPanelChgStepType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupPanelChgStepType.Name = "groupPanelChgStepType";
			this.groupPanelChgStepType.Size = new System.Drawing.Size(269, 178);
			this.groupPanelChgStepType.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelChgStepType.Style.BackColorGradientAngle = 90;
			this.groupPanelChgStepType.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelChgStepType.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgStepType.Style.BorderBottomWidth = 1;
			this.groupPanelChgStepType.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelChgStepType.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgStepType.Style.BorderLeftWidth = 1;
			this.groupPanelChgStepType.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgStepType.Style.BorderRightWidth = 1;
			this.groupPanelChgStepType.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelChgStepType.Style.BorderTopWidth = 1;
			this.groupPanelChgStepType.Style.CornerDiameter = 4;
			this.groupPanelChgStepType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelChgStepType.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelChgStepType.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelChgStepType.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelChgStepType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelChgStepType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelChgStepType.TabIndex = 19;
			this.groupPanelChgStepType.Text = "Change Step Type";
			// 
			// lblNoTypeChgReason
			// 
			this.lblNoTypeChgReason.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNoTypeChgReason.BackColor = System.Drawing.Color.Transparent;
			this.lblNoTypeChgReason.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblNoTypeChgReason.ForeColor = System.Drawing.Color.Red;
			this.lblNoTypeChgReason.Location = new System.Drawing.Point(3, 34);
			this.lblNoTypeChgReason.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.lblNoTypeChgReason.Name = "lblNoTypeChgReason";
			this.lblNoTypeChgReason.Size = new System.Drawing.Size(259, 118);
			this.lblNoTypeChgReason.TabIndex = 5;
			// 
			// cbChgAll
			// 
			this.cbChgAll.AutoSize = true;
			this.cbChgAll.BackColor = System.Drawing.Color.Transparent;
			this.cbChgAll.Location = new System.Drawing.Point(3, 7);
			this.cbChgAll.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbChgAll.Name = "cbChgAll";
			this.cbChgAll.Size = new System.Drawing.Size(153, 21);
			this.superTooltipTags.SetSuperTooltip(this.cbChgAll, new DevComponents.DotNetBar.SuperTooltipInfo("Change Step Type - All At Level", "", "When checked, all steps at the level of current step will have their step type changed to the selected type in list below...", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.cbChgAll.TabIndex = 4;
			this.cbChgAll.Text = "Change All At Level";
			this.cbChgAll.UseVisualStyleBackColor = false;
			// 
			// listBoxStepTypes
			// 
			this.listBoxStepTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxStepTypes.FormattingEnabled = true;
			this.listBoxStepTypes.ItemHeight = 16;
			this.listBoxStepTypes.Location = new System.Drawing.Point(3, 34);
			this.listBoxStepTypes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.listBoxStepTypes.Name = "listBoxStepTypes";
			this.listBoxStepTypes.Size = new System.Drawing.Size(257, 116);
			this.superTooltipTags.SetSuperTooltip(this.listBoxStepTypes, new DevComponents.DotNetBar.SuperTooltipInfo("Possible Step Types", "", "This list allows change of type showing all selections of any possible step type for the current step.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.listBoxStepTypes.TabIndex = 3;
			this.listBoxStepTypes.SelectedIndexChanged += new System.EventHandler(this.listBoxStepTypes_SelectedIndexChanged);
			// 
			// superTooltipTags
			// 
			this.superTooltipTags.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray);
			this.superTooltipTags.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			// 
			// cbPlaceKeeperCont
			// 
			this.cbPlaceKeeperCont.AutoSize = true;
			this.cbPlaceKeeperCont.BackColor = System.Drawing.Color.Transparent;
			this.cbPlaceKeeperCont.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbPlaceKeeperCont.Location = new System.Drawing.Point(4, 58);
			this.cbPlaceKeeperCont.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbPlaceKeeperCont.Name = "cbPlaceKeeperCont";
			this.cbPlaceKeeperCont.Size = new System.Drawing.Size(183, 17);
			this.superTooltipTags.SetSuperTooltip(this.cbPlaceKeeperCont, new DevComponents.DotNetBar.SuperTooltipInfo("Placekeeper Continuous Action", "", "Include this on the Placekeeper marked as a Continuous Action\r\n\r\nkeyboard command: <Shift><Ctrl><F7>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.cbPlaceKeeperCont.TabIndex = 1;
			this.cbPlaceKeeperCont.Text = "Placekeeper as Cont Action";
			this.cbPlaceKeeperCont.CheckedChanged += new System.EventHandler(this.cbPlaceKeeperCont_CheckedChanged);
			// 
			// cbPlaceKeeper
			// 
			this.cbPlaceKeeper.AutoSize = true;
			this.cbPlaceKeeper.BackColor = System.Drawing.Color.Transparent;
			this.cbPlaceKeeper.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbPlaceKeeper.Location = new System.Drawing.Point(4, 34);
			this.cbPlaceKeeper.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbPlaceKeeper.Name = "cbPlaceKeeper";
			this.cbPlaceKeeper.Size = new System.Drawing.Size(95, 17);
			this.superTooltipTags.SetSuperTooltip(this.cbPlaceKeeper, new DevComponents.DotNetBar.SuperTooltipInfo("Placekeeper", "", "Include this on the Placekeeper\r\n\r\nkeyboard command: <Ctrl><F7>", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
			this.cbPlaceKeeper.TabIndex = 1;
			this.cbPlaceKeeper.Text = "Placekeeper";
			this.cbPlaceKeeper.CheckedChanged += new System.EventHandler(this.cbPlacekeeper_CheckedChanged);
			// 
			// groupPanelIncludeOn
			// 
			this.groupPanelIncludeOn.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelIncludeOn.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelIncludeOn.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelIncludeOn.Controls.Add(this.cbPlaceKeeperCont);
			this.groupPanelIncludeOn.Controls.Add(this.cbPlaceKeeper);
			this.groupPanelIncludeOn.Controls.Add(this.cbCAS);
			this.groupPanelIncludeOn.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelIncludeOn.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupPanelIncludeOn.Location = new System.Drawing.Point(0, 477);
			this.groupPanelIncludeOn.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupPanelIncludeOn.Name = "groupPanelIncludeOn";
			this.groupPanelIncludeOn.Size = new System.Drawing.Size(269, 116);
			this.groupPanelIncludeOn.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelIncludeOn.Style.BackColorGradientAngle = 90;
			this.groupPanelIncludeOn.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelIncludeOn.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelIncludeOn.Style.BorderBottomWidth = 1;
			this.groupPanelIncludeOn.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelIncludeOn.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelIncludeOn.Style.BorderLeftWidth = 1;
			this.groupPanelIncludeOn.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelIncludeOn.Style.BorderRightWidth = 1;
			this.groupPanelIncludeOn.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelIncludeOn.Style.BorderTopWidth = 1;
			this.groupPanelIncludeOn.Style.CornerDiameter = 4;
			this.groupPanelIncludeOn.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelIncludeOn.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelIncludeOn.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelIncludeOn.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelIncludeOn.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelIncludeOn.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelIncludeOn.TabIndex = 17;
			this.groupPanelIncludeOn.Text = "Include On";
			// 
			// groupPanelWcnTrnResp
			// 
			this.groupPanelWcnTrnResp.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelWcnTrnResp.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelWcnTrnResp.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelWcnTrnResp.Controls.Add(this.tbRespons);
			this.groupPanelWcnTrnResp.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelWcnTrnResp.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupPanelWcnTrnResp.Location = new System.Drawing.Point(0, 593);
			this.groupPanelWcnTrnResp.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
			this.groupPanelWcnTrnResp.Name = "groupPanelWcnTrnResp";
			this.groupPanelWcnTrnResp.Size = new System.Drawing.Size(269, 170);
			this.groupPanelWcnTrnResp.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelWcnTrnResp.Style.BackColorGradientAngle = 90;
			this.groupPanelWcnTrnResp.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelWcnTrnResp.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelWcnTrnResp.Style.BorderBottomWidth = 1;
			this.groupPanelWcnTrnResp.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelWcnTrnResp.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelWcnTrnResp.Style.BorderLeftWidth = 1;
			this.groupPanelWcnTrnResp.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelWcnTrnResp.Style.BorderRightWidth = 1;
			this.groupPanelWcnTrnResp.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelWcnTrnResp.Style.BorderTopWidth = 1;
			this.groupPanelWcnTrnResp.Style.CornerDiameter = 4;
			this.groupPanelWcnTrnResp.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelWcnTrnResp.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelWcnTrnResp.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelWcnTrnResp.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelWcnTrnResp.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelWcnTrnResp.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelWcnTrnResp.TabIndex = 20;
			this.groupPanelWcnTrnResp.Text = "Responsibilty";
			// 
			// tbRespons
			// 
			this.tbRespons.Location = new System.Drawing.Point(36, 20);
			this.tbRespons.Margin = new System.Windows.Forms.Padding(4);
			this.tbRespons.Multiline = true;
			this.tbRespons.Name = "tbRespons";
			this.tbRespons.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbRespons.Size = new System.Drawing.Size(217, 99);
			this.tbRespons.TabIndex = 0;
			this.tbRespons.Leave += new System.EventHandler(this.tbRespons_Leave);
			// 
			// groupPanelFigSize
			// 
			this.groupPanelFigSize.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelFigSize.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanelFigSize.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelFigSize.Controls.Add(this.btnFSrestore);
			this.groupPanelFigSize.Controls.Add(this.trBarFS);
			this.groupPanelFigSize.Controls.Add(this.btnFsSav);
			this.groupPanelFigSize.Controls.Add(this.tbFSHt);
			this.groupPanelFigSize.Controls.Add(this.tbFSWd);
			this.groupPanelFigSize.Controls.Add(this.lblFSHt);
			this.groupPanelFigSize.Controls.Add(this.lblFSWidth);
			this.groupPanelFigSize.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelFigSize.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupPanelFigSize.Location = new System.Drawing.Point(0, 763);
			this.groupPanelFigSize.Name = "groupPanelFigSize";
			this.groupPanelFigSize.Size = new System.Drawing.Size(269, 166);
			this.groupPanelFigSize.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanelFigSize.Style.BackColorGradientAngle = 90;
			this.groupPanelFigSize.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanelFigSize.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelFigSize.Style.BorderBottomWidth = 1;
			this.groupPanelFigSize.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanelFigSize.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelFigSize.Style.BorderLeftWidth = 1;
			this.groupPanelFigSize.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelFigSize.Style.BorderRightWidth = 1;
			this.groupPanelFigSize.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelFigSize.Style.BorderTopWidth = 1;
			this.groupPanelFigSize.Style.CornerDiameter = 4;
			this.groupPanelFigSize.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelFigSize.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanelFigSize.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanelFigSize.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelFigSize.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelFigSize.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelFigSize.TabIndex = 21;
			this.groupPanelFigSize.Text = "Image Size";
			// 
			// btnFSrestore
			// 
			this.btnFSrestore.Location = new System.Drawing.Point(150, 33);
			this.btnFSrestore.Name = "btnFSrestore";
			this.btnFSrestore.Size = new System.Drawing.Size(72, 32);
			this.btnFSrestore.TabIndex = 6;
			this.btnFSrestore.Text = "Restore";
			this.btnFSrestore.UseVisualStyleBackColor = true;
			this.btnFSrestore.Click += new System.EventHandler(this.btnFSrestore_Click);
			// 
			// trBarFS
			// 
			this.trBarFS.Location = new System.Drawing.Point(15, 71);
			this.trBarFS.Maximum = 700;
			this.trBarFS.Minimum = 50;
			this.trBarFS.Name = "trBarFS";
			this.trBarFS.Size = new System.Drawing.Size(172, 56);
			this.trBarFS.TabIndex = 5;
			this.trBarFS.Value = 50;
			this.trBarFS.Scroll += new System.EventHandler(this.trBarFS_Scroll);
			// 
			// btnFsSav
			// 
			this.btnFsSav.Location = new System.Drawing.Point(150, 3);
			this.btnFsSav.Name = "btnFsSav";
			this.btnFsSav.Size = new System.Drawing.Size(62, 24);
			this.btnFsSav.TabIndex = 4;
			this.btnFsSav.Text = "Set";
			this.btnFsSav.UseVisualStyleBackColor = true;
			this.btnFsSav.Click += new System.EventHandler(this.btnFsSav_Click);
			// 
			// tbFSHt
			// 
			this.tbFSHt.Enabled = false;
			this.tbFSHt.Location = new System.Drawing.Point(56, 33);
			this.tbFSHt.Name = "tbFSHt";
			this.tbFSHt.Size = new System.Drawing.Size(78, 22);
			this.tbFSHt.TabIndex = 3;
			// 
			// tbFSWd
			// 
			this.tbFSWd.Location = new System.Drawing.Point(56, 5);
			this.tbFSWd.Name = "tbFSWd";
			this.tbFSWd.Size = new System.Drawing.Size(78, 22);
			this.tbFSWd.TabIndex = 2;
			this.tbFSWd.Leave += new System.EventHandler(this.tbFSWd_Leave);
			// 
			// lblFSHt
			// 
			this.lblFSHt.AutoSize = true;
			this.lblFSHt.Location = new System.Drawing.Point(5, 34);
			this.lblFSHt.Name = "lblFSHt";
			this.lblFSHt.Size = new System.Drawing.Size(49, 17);
			this.lblFSHt.TabIndex = 1;
			this.lblFSHt.Text = "Height";
			// 
			// lblFSWidth
			// 
			this.lblFSWidth.AutoSize = true;
			this.lblFSWidth.Location = new System.Drawing.Point(6, 7);
			this.lblFSWidth.Name = "lblFSWidth";
			this.lblFSWidth.Size = new System.Drawing.Size(44, 17);
			this.lblFSWidth.TabIndex = 0;
			this.lblFSWidth.Text = "Width";
			// 
			// DisplayTags
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupPanelFigSize);
			this.Controls.Add(this.groupPanelWcnTrnResp);
			this.Controls.Add(this.groupPanelIncludeOn);
			this.Controls.Add(this.groupPanelPaginate);
			this.Controls.Add(this.groupPanelChgBar);
			this.Controls.Add(this.groupPanelCheckoff);
			this.Controls.Add(this.groupPanelChgStepType);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "DisplayTags";
			this.Size = new System.Drawing.Size(269, 987);
			this.groupPanelPaginate.ResumeLayout(false);
			this.groupPanelPaginate.PerformLayout();
			this.groupPanelCheckoff.ResumeLayout(false);
			this.groupPanelChgBar.ResumeLayout(false);
			this.groupPanelChgBar.PerformLayout();
			this.groupPanelChgStepType.ResumeLayout(false);
			this.groupPanelChgStepType.PerformLayout();
			this.groupPanelIncludeOn.ResumeLayout(false);
			this.groupPanelIncludeOn.PerformLayout();
			this.groupPanelWcnTrnResp.ResumeLayout(false);
			this.groupPanelWcnTrnResp.PerformLayout();
			this.groupPanelFigSize.ResumeLayout(false);
			this.groupPanelFigSize.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trBarFS)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

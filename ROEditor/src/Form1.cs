using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using ctlXMLEditLib;
using RODBInterface;
using ROFST_FILE;
using Jaldalin.Base.Library;
using Org.Mentalis.Files;

namespace ROEditor
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{   
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd); 

		#region Internal Attributes Section
        /// <summary>
        /// Used to determine wheather this RO is a duplicate of another.
        /// Its use affects the save process.
        /// </summary>
		private bool duplicate_active
		{
			get
			{
				return _duplicate_active;
			}

			// The duplicate label follows this flag, so set it through this property and not
			// through the field.
			set
			{
				_duplicate_active = value;
				lblDuplicateRO.Visible = value;
			}
		}
        private ctlXMLEdit ctlXMLEdit2;

		#endregion
    
        #region Accessor Functions
			public TextBox CurrentTextBox
			{
				get
				{
					return _CurrentTextBox;
				}
				set
				{
					_CurrentTextBox = value;
				}
			}
		#endregion

		#region Class Attributes and Constructors
		private RODB myrodb;
		private string DbConnectPath;
		private const int ROGROUPIMAGE  = 0;
		private const int ROIMAGE       = 1;
		private System.ComponentModel.IContainer components;
		private Splitter splitter1;
		private MainMenu mainMenu1;
		private MenuItem menuItem10;
		private MenuItem menuNewGroup;
		private MenuItem menuEdit;
		private MenuItem menuEditCopy;
		private MenuItem menuEditCut;
		private MenuItem menuEditPaste;
		private MenuItem menuTools;
		private MenuItem menuToolsROFST;
		private MenuItem menuHelp;
		private MenuItem menuHelpAbout;
		private Panel panel1;
		private MenuItem menuRO;
		private MenuItem menuRONew;
		private MenuItem menuNewRefObj;
		private MenuItem menuROEdit;
		private MenuItem menuRODelete;
		private MenuItem menuROSave;
		private MenuItem menuROProperties;
		private MenuItem menuROExit;
		private MenuItem menuItem1;

		public Form1(string PassedInPath, string specificro)
		{
			InitializeComponent();
			DbConnectPath = PassedInPath;
			// Context Menu-
			MenuItem[] RoMenuItems = new MenuItem[]{
													   new MenuItem("Expand/Collaspe", new System.EventHandler(roTreeView_ToggleExpandCollapse)),
													   menuRONew.CloneMenu(),
													   menuROEdit.CloneMenu(),
													   menuRODelete.CloneMenu(),
												       menuROSave.CloneMenu(),
													   menuROProperties.CloneMenu()
												   };

			// Other code reaches these items by index: 0 Expand/Collapse, 1 New, 2 Edit, 3 Delete,
			// 4 Save, 5 Properties. Inserting or reordering items here shifts those indices.
			ContextMenu RoContextMenu = new ContextMenu(RoMenuItems);

			// -End of Context Menue


			// Setup Tree View for RO Editor-
			myrodb = new RODB(DbConnectPath );
			myroXmlDoc          = myrodb.RODB_GetRoot();
			rootXml             = (ObvolorXmlElement) myroXmlDoc.FirstChild;
			rootNode            = new TreeNode("Referenced Objects", ROGROUPIMAGE, ROGROUPIMAGE);
			rootNode.Tag        = rootXml;


			roTreeView.Nodes.Add(rootNode);
			roTreeView.AfterSelect       += new System.Windows.Forms.TreeViewEventHandler(roTreeView_AfterSelect);
			roTreeView.DoubleClick       += new System.EventHandler(roTreeView_OnDoubleClick);
			roTreeView.BeforeExpand      += new System.Windows.Forms.TreeViewCancelEventHandler(roTreeView_BeforeExpand);
			roTreeView.Sorted             = true;
			roTreeView.ContextMenu = RoContextMenu;
			roTreeView.MouseDown    += new MouseEventHandler(this.roTreeView_OnMouseDown);
			
			#region Attempt to get all groups attached to root
			bool RoGetResult = myrodb.RODB_GetRootGroups((ObvolorXmlElement) myroXmlDoc.FirstChild);
			if (RoGetResult == false)
				this.Close();

			ObvolorXmlElement rogroup = (ObvolorXmlElement) myroXmlDoc.FirstChild.FirstChild;
			while (rogroup != null)
			{
				// Top-level group names are stored encoded and are decoded for display. Deeper
				// groups show their MenuTitle instead.
				TreeNode tnd           = new TreeNode(this.CvtFldToUserFld(rogroup.InnerText), ROGROUPIMAGE, ROGROUPIMAGE);
				tnd.Tag                = rogroup;
				rootNode.Nodes.Add(tnd);
				string kfld            = rogroup.GetAttribute("HasChild");
				if (kfld == "True")
				{
					// A placeholder child makes the expand button appear without reading the
					// children. LoadKids removes it by its text on first expand.
					TreeNode treenod       = new TreeNode("OBVOLOR_DUMMY_FOR_TREE");
					treenod.Tag            = rogroup;
					tnd.Nodes.Add(treenod);
				}
				rogroup = (ObvolorXmlElement) rogroup.NextSibling;
			}
			newone =  null;
			#endregion
			rootNode.Expand();
			duplicate_active = false;
			if(specificro != null)
				DoSpecificRO(specificro);
			}
        #endregion

		#region Methods to handle event
			private void DoSpecificRO(string specificro)
			{
				ArrayList HierArray = new ArrayList();
				// specificro holds a 4-digit hex table number followed by an 8-character record
				// id, so it needs at least 12 characters. The table number is rewritten as "RO"
				// plus 6 decimal digits: "001A" gives 26, then "RO000026".
				int decparent = System.Convert.ToInt32(specificro.Substring(0, 4), 16);
				string strparent = System.Convert.ToString(decparent, 10);
				string strdecparent = strparent.PadLeft(6, '0');
				string tabl = "RO" + strdecparent;
				string recid = specificro.Substring(4, 8);
				ObvolorXmlElement childref = myrodb.RODB_ReadRO(tabl, recid);
				if(childref == null)
				{
					MessageBox.Show("Could not find this RO", "RO Not Found", MessageBoxButtons.OK);
				}
				else
				{
					// add the one we are doing
					string parentid = childref.GetAttribute("ParentID");
					string lastparentid = parentid;
					ObvolorXmlElement lastchild = childref;
					// Walks up the parents within the same table, recording each parent's RecID,
					// until the "00000000" parent id is read. HierArray runs from the RO's nearest
					// parent to the topmost subgroup, so it is read backwards below.
					while(parentid != null && parentid != "00000000")
					{
						ObvolorXmlElement parentele = myrodb.RODB_ReadRO(tabl, parentid);
						if(parentele != null)
						{
							parentid = parentele.GetAttribute("ParentID");
							HierArray.Add(parentele.GetAttribute("RecID"));
							if(parentid == "00000000")
								break;
							parentele.AppendChild(lastchild);
							lastchild = parentele;
						}
						else
							parentid = null;
					}
					// did the last group

					// now HierArray contains the heirarchy down to the RO that was selected
					// move table thru the tree
					TreeNode curlevelnode = rootNode.FirstNode;
					// The first step, at the highest index, matches root-level nodes by their
					// "Table" attribute against the RO's table. Deeper steps match by RecID.
					// LoadKids at each level builds the child nodes before descending.
					for(int i=(HierArray.Count - 1);i>=0;i--)
					{
						ObvolorXmlElement vlnelw = (ObvolorXmlElement) curlevelnode.Tag;
						string cid = vlnelw.GetAttribute(i == (HierArray.Count - 1) ? "Table" : "RecID");
						string gid = null;
						if(i == (HierArray.Count - 1))
							gid = childref.GetAttribute("Table");
						else
							gid = (string)HierArray[i];
						while(cid != gid)
						{
							curlevelnode = curlevelnode.NextNode;
							vlnelw = (ObvolorXmlElement) curlevelnode.Tag;
							cid = vlnelw.GetAttribute(i == (HierArray.Count - 1) ? "Table" : "RecID");
						}
						if(curlevelnode == null)
						{
							MessageBox.Show("Error editting RO");
							return;
						}
						// expand under it, in case it has kids, most likely it is at least 2 deep
						LoadKids(curlevelnode);
						curlevelnode = curlevelnode.FirstNode;
					}

					if(curlevelnode == null)
					{
						MessageBox.Show("Error editting RO");
						return;
					}
					else
					{
						// find the element in the node
						ObvolorXmlElement vlnelz = (ObvolorXmlElement) curlevelnode.Tag;
						string cidz = vlnelz.GetAttribute("RecID");
						while(cidz != childref.GetAttribute("RecID"))
						{
							curlevelnode = curlevelnode.NextNode;
							vlnelz = (ObvolorXmlElement) curlevelnode.Tag;
							cidz = vlnelz.GetAttribute("RecID");
						}
						if(curlevelnode == null)
							MessageBox.Show("Error editting RO");
						else
							roTreeView.SelectedNode = curlevelnode;
					}
				}
			}

		/// <summary>
		/// On node selection
		///  Load the editing window if there is one.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>


		protected void roTreeView_AfterSelect(Object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Selecting the current node again does nothing. This also covers the handler
			// restoring the previous selection itself.
			if(LastSelectedNode != null && LastSelectedNode.Equals(roTreeView.SelectedNode))
				return;
			TreeNode selectednode = roTreeView.SelectedNode;
			if(LastSelectedNode == null)
				LastSelectedNode = selectednode;
			if(selectednode != null)
			{
				if(!LastSelectedNode.Equals(selectednode))
				{
					// -1 means the user chose Cancel at the save prompt or the save failed. The
					// old selection is restored so the unsaved edit stays open.
					int i = roTreeView_ClearEditDisplay(false);
					if(i == -1)
					{
						roTreeView.SelectedNode = LastSelectedNode;
						return;
					}
					LastSelectedNode = selectednode;
				}

				// A new element is attached to the XML tree as soon as it is created. Leaving it
				// by selecting another node discards it unsaved.
				if(newone != null)
				{
					// remove new one from parent add in save
					XmlNode parentx = newone.ParentNode;
					parentx.RemoveChild(newone);
					newone = null;
				}
				menuROSave.Enabled = tbtnSave.Enabled;
				// Index 4 is the cloned Save item of the context menu.
				roTreeView.ContextMenu.MenuItems[4].Enabled = tbtnSave.Enabled;
				ObvolorXmlElement curelem = (ObvolorXmlElement) selectednode.Tag;
				if(curelem.Name == "obvolorGroup")
				{
					menuROProperties.Enabled = true;
				}
				else
				{
					menuROProperties.Enabled = false;
				}
				// disable delete if Root is the selection
				if(curelem.Name == "RO_Root")
				{
					menuRODelete.Enabled = false;
					menuNewRefObj.Enabled = false;
				}
				else
				{
					menuRODelete.Enabled = true;
					menuNewRefObj.Enabled = true;
				}
				// if group and root not allow enable for Edit, New-Subgroup
				menuROEdit.Enabled = roTreeView_IsSubgroupOrRO();
				//change group elements
				LoadKids(selectednode);
				if(curelem.Name == "RO_Root" || curelem.Name == "obvolorGroup")
					updateRoListView(selectednode); // clears the screen if root is chosen
				else
					EditRO(curelem);
			}
		}

			/// <summary>
			/// Turns a display name into an XML element name. A leading digit gets "__" in front,
			/// spaces become "__", and every character other than a letter, digit, '-', '.' or '_'
			/// becomes "-._" plus its decimal code in three digits. Example: "Flow (gpm)" becomes
			/// "Flow__-._040gpm-._041". Names shorter than 2 characters pass through unchanged.
			/// </summary>
			private string CvtUserFldToFld(string fldname)
			{
                if (fldname.Length < 2)
                    return fldname;

				string parsed1;
				if(Char.IsDigit(fldname, 0))
					parsed1 = "__" + fldname;
				else
					parsed1 = fldname;

				string updfldname = parsed1.Replace(" ", "__");

				int updflen = updfldname.Length;
				int fldchk = 0;
				string allowed = "-._";
				string finalrename = "";
				while(fldchk < updflen)
				{
					char fllt = updfldname[fldchk];
					if(Char.IsLetterOrDigit(fllt) || allowed.IndexOf(fllt) != -1)
						finalrename += fllt;
					else
					{
						int fllt1 = (int) fllt;
						finalrename += allowed + fllt1.ToString("D3");
					}
					fldchk++;
				}
				return finalrename;
			}

			/// <summary>
			/// Reverses CvtUserFldToFld. A "__" prefix is stripped only when a digit follows it,
			/// remaining "__" become spaces, and each "-._" plus three digits becomes that
			/// character code. Example: "__3__Flow__-._040gpm-._041" becomes "3 Flow (gpm)". Names
			/// shorter than 2 characters pass through unchanged.
			/// </summary>
			private string CvtFldToUserFld(string fldname)
			{
                if (fldname.Length < 2)
                    return fldname;

				string parsed11;
				if(fldname.Substring(0, 2) == "__" && Char.IsDigit(fldname, 2))
					parsed11 = fldname.Substring(2, fldname.Length - 2);
				else
					parsed11 = fldname;
				string parsed2 = parsed11.Replace("__", " ");

				int updflen = parsed2.Length;
				int fldchk = 0;
				string allowed = "-._";
				string finalrename = "";
				int nexthit;
				// An escape is six characters long, so shorter names are not scanned. The loop
				// stops once fewer than six characters remain after the last escape.
				if(parsed2.Length > 5)
					nexthit = parsed2.IndexOf(allowed, fldchk);
				else
					nexthit = -1;
				while(nexthit >= 0)
				{
					finalrename += parsed2.Substring(fldchk, nexthit - fldchk);
					string intfld = parsed2.Substring(nexthit + 3, 3);
					short fllt1 = Convert.ToInt16(intfld, 10);
					finalrename += Convert.ToChar(fllt1).ToString();
					fldchk = nexthit + 6;
					if((fldchk + 6) <= updflen)
						nexthit = parsed2.IndexOf(allowed, fldchk);
					else
						nexthit = -1;
				}
				if(fldchk < updflen)
					finalrename += parsed2.Substring(fldchk, updflen - fldchk);
				return finalrename;
			}
        #endregion

		#region Menu Tree View Callbacks
		protected void roTreeView_ToggleExpandCollapse(Object sender, EventArgs e)
		{
				TreeNode seltreenode = roTreeView.SelectedNode;
				if(seltreenode.IsExpanded)
					seltreenode.Collapse();
				else
					seltreenode.Expand();
		}
		/// <summary>
		/// A right click first selects the node under the pointer, so the context menu acts on that
		/// node. The menu items' text and enabled state are then set for it.
		/// </summary>
		protected void roTreeView_OnMouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
				// -------------------------- mouse
				if (e.Button == MouseButtons.Right )
				{
					// Point where the mouse is clicked.
					TreeNode theSelectedNode = roTreeView.GetNodeAt(e.X, e.Y);
					if(theSelectedNode != null)
					{
						roTreeView.SelectedNode = theSelectedNode;	
						LastSelectedNode = theSelectedNode;
					}
					else
						theSelectedNode = roTreeView.SelectedNode;
					if(theSelectedNode != null)
					{
						// Expand/Collapse is offered only when the node has child nodes, counting
						// the placeholder.
						if(theSelectedNode.GetNodeCount(false) > 0)
						{
							if(theSelectedNode.IsExpanded)
								roTreeView.ContextMenu.MenuItems[0].Text = "Collapse";
							else
								roTreeView.ContextMenu.MenuItems[0].Text = "Expand";
							roTreeView.ContextMenu.MenuItems[0].Enabled = true;
						}
						else
						{
							roTreeView.ContextMenu.MenuItems[0].Text = "Expand/Collapse";
							roTreeView.ContextMenu.MenuItems[0].Enabled = false;
						}
						roTreeView.ContextMenu.MenuItems[4].Enabled = tbtnSave.Enabled;
						menuROSave.Enabled = tbtnSave.Enabled;
						ObvolorXmlElement curelem = (ObvolorXmlElement) theSelectedNode.Tag;
						if(curelem.Name == "obvolorGroup")
							roTreeView.ContextMenu.MenuItems[5].Enabled = true;
						else
							roTreeView.ContextMenu.MenuItems[5].Enabled = false;
						if(curelem.Name == "RO_Root")
						{
							roTreeView.ContextMenu.MenuItems[3].Enabled = false;
							// This is the cloned "Referenced Object" item of the New submenu. No
							// RO can be created directly under the root.
							roTreeView.ContextMenu.MenuItems[1].MenuItems[1].Enabled = false;
						}
						else
						{
							roTreeView.ContextMenu.MenuItems[3].Enabled = true;
							roTreeView.ContextMenu.MenuItems[1].MenuItems[1].Enabled = true;
						}
						roTreeView.ContextMenu.MenuItems[2].Enabled = roTreeView_IsSubgroupOrRO();
					}
				}
		}



		/// <summary>
		/// True for ROs and subgroups. False for the root and for top-level groups, whose parent is
		/// the root. A node must be selected.
		/// </summary>
		protected bool roTreeView_IsSubgroupOrRO()
		{
			bool retisok = false;
			TreeNode seltreenode = roTreeView.SelectedNode;
			ObvolorXmlElement curelem = (ObvolorXmlElement) seltreenode.Tag;
			if(curelem.Name != "RO_Root")
			{
				// only if a group or an ro
				if(curelem.Name == "obvolorGroup")
				{
					// check for root being the parent
					TreeNode parentnode  = seltreenode.Parent;
					ObvolorXmlElement parele = (ObvolorXmlElement) parentnode.Tag;
					retisok = parele.Name == "obvolorGroup";
				}
				else
				{
					retisok = true;
				}
			}
			return retisok;
		}

		/// <summary>
		/// Closes the editor and, unless cancel is true, first offers to save changed data; a new
		/// element left unsaved is taken out of the tree with it. Returns -1 when the user cancels
		/// or the save fails, leaving the editor open. Returns 0 otherwise, including when no
		/// editor is open.
		/// </summary>
		protected  int roTreeView_ClearEditDisplay(bool cancel)
		{
			if(ctlXMLEdit2 != null)
			{
				// check for changes on current editing window
				if(cancel == false)
				{
					bool dc = ctlXMLEdit2.DataChanged();
					if(dc == true)
					{
						DialogResult Rs= MessageBox.Show("Do you want to save your changes?", "Warning:", MessageBoxButtons.YesNoCancel);
						if(Rs == DialogResult.Yes)
						{
							TreeNode dump = null;
							bool saveres = SaveRO(ref dump);
							if(saveres == false)
								return -1;
						}
						else
						{
							if(Rs == DialogResult.Cancel)
								return -1;
						}
					}
				}
				// A new element left unsaved goes with its editor, so none stays in the tree.
				if(newone != null)
				{
					newone.ParentNode.RemoveChild(newone);
					newone = null;
				}
				ctlXMLEdit2.Dispose();
				this.panel2.Controls.Remove(ctlXMLEdit2);
				panel2.Visible = false;
				tbtnSave.Enabled=false;
				menuROSave.Enabled = tbtnSave.Enabled;
				tbtnRestore.Enabled=false;
				tbtnSaveAs.Enabled=false;
				tbtnDuplicate.Enabled=false;
				tbtnZoom.Enabled = false;
				tbtnZoom.Text = "Zoom";

				ctlXMLEdit2 = null;
			}
			CurrentTextBox = null;
			tbtnCancel.Enabled = false;
			roTreeView_ResetEditMenu();
			duplicate_active = false;
			return 0;
		}
		protected  void roListView_ClearListDisplay()
		{
		//clear whats on it
			if(roListView != null)
			{
				roListView.Dispose();
				this.panel1.Controls.Remove(roListView);
				roListView = null;
			}
		}
		/// <summary>
		/// Builds the definition-driven editor for curelem. Controls placed directly on the editor
		/// get TextChanged and Click handlers. Controls inside a GroupBox get only Click, which is
		/// why ctlXMLEdit2_ClickControl turns on saving for radio buttons.
		/// </summary>
		private void CreateCtlXmlEdit2(ObvolorXmlElement curelem, XmlSchema myschema, ArrayList reqfields)
		{
			ctlXMLEdit2 		  = new ctlXMLEdit(curelem, myschema, reqfields);
			ctlXMLEdit2.AutoScroll=true;
			ctlXMLEdit2.Font=new System.Drawing.Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			ctlXMLEdit2.Name="ctlXMLEdit2";
			ctlXMLEdit2.Size= new System.Drawing.Size(ctlXMLEdit2.GetMaxWidth(), ctlXMLEdit2.GetMaxLength());
			panel2.Visible=true;
			// The panel is the editor's size plus 20 in width and 10 in height.
			panel2.Size= new System.Drawing.Size(ctlXMLEdit2.GetMaxWidth() + 20, ctlXMLEdit2.GetMaxLength() + 10);
			panel1.BorderStyle= BorderStyle.Fixed3D;
			ctlXMLEdit2.TabIndex=4;
			ctlXMLEdit2.Tag="";
			// 
			// subscribe to data changed events
			//
			IEnumerator en = ctlXMLEdit2.Controls.GetEnumerator();
			while(en.MoveNext())
			{
				Control cttl = (Control) en.Current;
				if(cttl is GroupBox)
				{
					IEnumerator en1 = cttl.Controls.GetEnumerator();
					while(en1.MoveNext())
					{
						Control cttl1 = (Control) en1.Current;
						cttl1.Click += new EventHandler(ctlXMLEdit2_ClickControl);
					}
				}
				else
				{
					cttl.TextChanged += new EventHandler(ctlXMLEdit2_TextChanged);
					cttl.Click += new EventHandler(ctlXMLEdit2_ClickControl);
				}
			}
			
			// 
			// put it all together
			panel2.Controls.Add(ctlXMLEdit2);
			tbtnCancel.Enabled=true;
		}
		private void EditRO(ObvolorXmlElement curelem)
		{
			// do if it is a group and not a root and it will clear editing window
			if(curelem.Name == "RO_Root" || curelem.ParentNode.Name == "RO_Root")
				return;
			// clear editing window will hit right button; a new element being edited is saved or
			// dropped there, so it is let go only after that
			int clresp = roTreeView_ClearEditDisplay(false);
			if(clresp == -1)
				return;
			newone = null;
			// clear what is on it
			roListView_ClearListDisplay();
			// get schema and req fields lyst if it called this
			XmlSchema myschema = null;
			if(curelem.Name != "obvolorGroup")
			{
				myschema = myrodb.RODB_GetSchema(curelem);
				if(myschema ==  null)
				{
					MessageBox.Show("RO Definition does not exist, check RO Definition under Properties for the Group that contains this RO.");
					return;
				}
			}
			else
			{
				// group/subgroup
				ObvolorXmlElement tempxml = curelem;
				// Top-level groups returned above, so a subgroup always takes its definition from
				// its parent element.
				if(curelem.ParentNode.Name != "RO_Root")
					tempxml = (ObvolorXmlElement)tempxml.ParentNode;
				myschema = myrodb.RODB_GetGroupSchema(tempxml);
				if(myschema == null)
				{
					MessageBox.Show("Subgroup Definition does not exist, check Subgroup Definition under Properties for the Group that contains this Subgroup.");
					return;
				}
			}
			ArrayList reqfields = curelem.GetRequiredFields();
			// this is an RO(VG=SubGroup) setup the window
			CreateCtlXmlEdit2(curelem, myschema, reqfields);
			panel2.Controls.Add(ctlXMLEdit2);
			tbtnSave.Enabled=false;
			tbtnRestore.Enabled=false;
			tbtnCancel.Enabled=true;
			tbtnSaveAs.Enabled=false;
			tbtnDuplicate.Enabled=true;
			tbtnZoom.Enabled = false;
			// put the cursor on the text box
			ctlXMLEdit2.Focus();

		}
		protected void roTreeView_OnDoubleClick(Object sender, EventArgs e)
		{
				// find out which node
				ObvolorXmlElement curelem = (ObvolorXmlElement) roTreeView.SelectedNode.Tag;
				EditRO(curelem);
		}
        #endregion
        #region Menu Edit Callbacks
		protected void roTreeView_ResetEditMenu()
		{
			menuEditCopy.Enabled     = false;    
			menuEditCut.Enabled      = false;    
			menuEditPaste.Enabled    = false; 
			menuEditDelete.Enabled   = false;
			menuEditSelAll.Enabled   = false;
			menuEditUndo.Enabled     = false;
		}

		/// <summary>
		/// Sets the current edit box and checks to see if undo should be enabled.
		/// </summary>
		protected void ctlXMLEdit2_ClickControl(Object sender, EventArgs e)
		{
			TextBox ttlt = new TextBox();
			CurrentTextBox   = null; 
			roTreeView_ResetEditMenu();

            // This is an exact type comparison, so only plain TextBox senders qualify and controls
            // derived from TextBox do not.
            if (sender.GetType() == ttlt.GetType())  // only for ovverided text boxes
            {
                ttlt = (TextBox)sender;
                CurrentTextBox = ttlt;  // set current edit box

                // Enable the "Zoom" button only if the textbox contains a filename i.e. a graph name.  00048719
                if (CurrentTextBox.Multiline)
                {
                    tbtnZoom.Text = "Zoom";
                    tbtnZoom.Enabled = true;
                }
                else if (CurrentTextBox == ctlXMLEdit2.GetGraphicsFiletextbox() && CurrentTextBox.Text != null && CurrentTextBox.Text != "")
                {
                    tbtnZoom.Enabled = true;
                    tbtnZoom.Text = "View Image";
                }
                else
                {
                    tbtnZoom.Text = "Zoom";
                    tbtnZoom.Enabled = false;
                }

                if (ttlt.CanUndo) // see if undo is available
                    menuEditUndo.Enabled = true;
                if (ttlt.TextLength != ttlt.SelectionLength) // see if select all should be allowed
                {
                    menuEditSelAll.Enabled = true;
                }
                if (ttlt.SelectionLength > 0)                // some text is selected
                {
                    menuEditDelete.Enabled = true;
                    menuEditCopy.Enabled = true;
                    menuEditCut.Enabled = true;
                }
                // see if clipboard has any text in it and paste is allowed
                object cout = Clipboard.GetDataObject();
                if (cout != null)
                    menuEditPaste.Enabled = true;
            }
            else if (sender is RadioButton)
            {
                // to allow save incase someone change the value of a radio button
                tbtnCancel.Enabled=true;
                tbtnSave.Enabled=true;
                tbtnRestore.Enabled=true ;
                tbtnSaveAs.Enabled=true;
            }

			menuROSave.Enabled = tbtnSave.Enabled;
		}
		/// <summary>
		/// Called when data has changed to allow save
		/// </summary>
		protected void ctlXMLEdit2_TextChanged(Object sender, EventArgs e)
		{
			if(CurrentTextBox != null)
			{
				menuEditUndo.Enabled = true;
				menuEditSelAll.Enabled = (CurrentTextBox.TextLength > 0);
			}

			// to allow save
			tbtnSave.Enabled=true;
			tbtnRestore.Enabled=true ;
			tbtnSaveAs.Enabled=true;
			tbtnCancel.Enabled=true;
			menuROSave.Enabled = tbtnSave.Enabled;
		}
        #endregion

		#region Method to load RO trees on an expansion
        /// <summary>
        /// Only get the kids on the first go, in case new added.
        /// This is still not perfect.
		/// Don't call this on the root only on a group!
		/// </summary>
		/// <param name="enode"></param>
		private void LoadKids(TreeNode enode)
		{
				ObvolorXmlElement curelem = (ObvolorXmlElement) enode.Tag;
				string khaschild = curelem.GetAttribute("HasChild");
				string kchildloaded = curelem.GetAttribute("ChildLoaded");
				if(khaschild == "True" && kchildloaded == "False")
				{
					// show expand button if item does not exist in treeview
					XmlNode xch = curelem;
					// Nodes with HasChild "True" received a placeholder when they were added, so
					// FirstNode is expected here.
					if(enode.FirstNode.Text == "OBVOLOR_DUMMY_FOR_TREE")
						enode.FirstNode.Remove();
					Cursor.Current = Cursors.WaitCursor;
					myrodb.RODB_GetChildData(curelem, true);
					XmlNode treenode  = xch.FirstChild; 
					while(treenode != null)
					{
						if(treenode is ObvolorXmlElement)
						{
							ObvolorXmlElement trnod = (ObvolorXmlElement) treenode;
							if(trnod.Name == "obvolorGroup")
							{
								TreeNode tnd           = new TreeNode(trnod.GetAttribute("MenuTitle"), ROGROUPIMAGE, ROGROUPIMAGE);
								tnd.Tag                = trnod;
								enode.Nodes.Add(tnd);
								string child           = "False";
								string childload       = "False";
								if(trnod.HasAttribute("HasChild") == true)
									child = trnod.GetAttribute("HasChild");
								if(trnod.HasAttribute("ChildLoaded") == true)
									childload = trnod.GetAttribute("ChildLoaded");
								if(child == "True" && childload == "False" )
								{
									TreeNode treenod    = new TreeNode("OBVOLOR_DUMMY_FOR_TREE");
									tnd.Nodes.Add(treenod);
								}
							}
							else
							{
								int clen =treenode.ChildNodes.Count;
								string mtle = trnod.GetAttribute("MenuTitle");
								if(!(clen <= 0 || mtle.Equals("")))
								{
									TreeNode tnd           = new TreeNode(mtle, ROIMAGE, ROIMAGE);
									tnd.Tag                = trnod;
									enode.Nodes.Add(tnd);
								}
							}
						}
						treenode = treenode.NextSibling;
					}
					Cursor.Current = Cursors.Default;
				}
		}

        /// <summary>
        /// Will get all its kids
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected void roTreeView_BeforeExpand(Object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
				// Reset all children once expanded, in case new ones added
			LoadKids(e.Node);
		}
        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.imageListRoTree = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuRO = new System.Windows.Forms.MenuItem();
			this.menuRONew = new System.Windows.Forms.MenuItem();
			this.menuNewGroup = new System.Windows.Forms.MenuItem();
			this.menuNewRefObj = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuROEdit = new System.Windows.Forms.MenuItem();
			this.menuRODelete = new System.Windows.Forms.MenuItem();
			this.menuROSave = new System.Windows.Forms.MenuItem();
			this.menuROProperties = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuROExit = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuEditUndo = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuEditCut = new System.Windows.Forms.MenuItem();
			this.menuEditCopy = new System.Windows.Forms.MenuItem();
			this.menuEditPaste = new System.Windows.Forms.MenuItem();
			this.menuEditDelete = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuEditSelAll = new System.Windows.Forms.MenuItem();
			this.menuTools = new System.Windows.Forms.MenuItem();
			this.menuToolsROFST = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.roTreeView = new System.Windows.Forms.TreeView();
			this.tbar = new System.Windows.Forms.ToolBar();
			this.tbtnSave = new System.Windows.Forms.ToolBarButton();
			this.tbtnCancel = new System.Windows.Forms.ToolBarButton();
			this.tbtnRestore = new System.Windows.Forms.ToolBarButton();
			this.tbtnSaveAs = new System.Windows.Forms.ToolBarButton();
			this.tbtnDuplicate = new System.Windows.Forms.ToolBarButton();
			this.tbtnZoom = new System.Windows.Forms.ToolBarButton();
			this.imageListToolBar = new System.Windows.Forms.ImageList(this.components);
			this.lblDuplicateRO = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListRoTree
			// 
			this.imageListRoTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRoTree.ImageStream")));
			this.imageListRoTree.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListRoTree.Images.SetKeyName(0, "");
			this.imageListRoTree.Images.SetKeyName(1, "");
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(220, 28);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(8, 591);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuRO,
																					  this.menuEdit,
																					  this.menuTools,
																					  this.menuHelp,
																					  this.menuItem2});
			// 
			// menuRO
			// 
			this.menuRO.Index = 0;
			this.menuRO.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.menuRONew,
																				   this.menuItem1,
																				   this.menuROEdit,
																				   this.menuRODelete,
																				   this.menuROSave,
																				   this.menuROProperties,
																				   this.menuItem10,
																				   this.menuROExit});
			this.menuRO.Text = "RO";
			// 
			// menuRONew
			// 
			this.menuRONew.Index = 0;
			this.menuRONew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuNewGroup,
																					  this.menuNewRefObj});
			this.menuRONew.Text = "New ...";
			// 
			// menuNewGroup
			// 
			this.menuNewGroup.Index = 0;
			this.menuNewGroup.Text = "Group";
			this.menuNewGroup.Click += new System.EventHandler(this.menuNewGroup_Click);
			// 
			// menuNewRefObj
			// 
			this.menuNewRefObj.Index = 1;
			this.menuNewRefObj.Text = "Referenced Object";
			this.menuNewRefObj.Click += new System.EventHandler(this.menuNewRefObj_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// menuROEdit
			// 
			this.menuROEdit.Enabled = false;
			this.menuROEdit.Index = 2;
			this.menuROEdit.Text = "Edit";
			this.menuROEdit.Click += new System.EventHandler(this.menuROEdit_Click);
			// 
			// menuRODelete
			// 
			this.menuRODelete.Index = 3;
			this.menuRODelete.Text = "Delete";
			this.menuRODelete.Click += new System.EventHandler(this.menuRODelete_Click);
			// 
			// menuROSave
			// 
			this.menuROSave.Enabled = false;
			this.menuROSave.Index = 4;
			this.menuROSave.Text = "Save";
			this.menuROSave.Click += new System.EventHandler(this.menuROSave_Click);
			// 
			// menuROProperties
			// 
			this.menuROProperties.Index = 5;
			this.menuROProperties.Text = "Properties";
			this.menuROProperties.Click += new System.EventHandler(this.menuROProperties_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 6;
			this.menuItem10.Text = "-";
			// 
			// menuROExit
			// 
			this.menuROExit.Index = 7;
			this.menuROExit.Text = "Exit RO Editor";
			this.menuROExit.Click += new System.EventHandler(this.menuROExit_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Index = 1;
			this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuEditUndo,
																					 this.menuItem3,
																					 this.menuEditCut,
																					 this.menuEditCopy,
																					 this.menuEditPaste,
																					 this.menuEditDelete,
																					 this.menuItem5,
																					 this.menuEditSelAll});
			this.menuEdit.Text = "Edit";
			// 
			// menuEditUndo
			// 
			this.menuEditUndo.Enabled = false;
			this.menuEditUndo.Index = 0;
			this.menuEditUndo.Text = "&Undo";
			this.menuEditUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// menuEditCut
			// 
			this.menuEditCut.Enabled = false;
			this.menuEditCut.Index = 2;
			this.menuEditCut.Text = "Cu&t";
			this.menuEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Enabled = false;
			this.menuEditCopy.Index = 3;
			this.menuEditCopy.Text = "&Copy";
			this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
			// 
			// menuEditPaste
			// 
			this.menuEditPaste.Enabled = false;
			this.menuEditPaste.Index = 4;
			this.menuEditPaste.Text = "&Paste";
			this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
			// 
			// menuEditDelete
			// 
			this.menuEditDelete.Enabled = false;
			this.menuEditDelete.Index = 5;
			this.menuEditDelete.Text = "&Delete";
			this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 6;
			this.menuItem5.Text = "-";
			// 
			// menuEditSelAll
			// 
			this.menuEditSelAll.Enabled = false;
			this.menuEditSelAll.Index = 7;
			this.menuEditSelAll.Text = "Select &All";
			this.menuEditSelAll.Click += new System.EventHandler(this.menuEditSelAll_Click);
			// 
			// menuTools
			// 
			this.menuTools.Index = 2;
			this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuToolsROFST});
			this.menuTools.Text = "Tools";
			// 
			// menuToolsROFST
			// 
			this.menuToolsROFST.Index = 0;
			this.menuToolsROFST.Text = "Create RO.FST";
			this.menuToolsROFST.Click += new System.EventHandler(this.menuToolsROFST_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 3;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuHelpAbout});
			this.menuHelp.Text = "Help";
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 0;
			this.menuHelpAbout.Text = "About";
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 4;
			this.menuItem2.Text = "";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(228, 28);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(588, 591);
			this.panel1.TabIndex = 5;
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(235, 118);
			this.panel2.TabIndex = 0;
			this.panel2.Visible = false;
			// 
			// roTreeView
			// 
			this.roTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.roTreeView.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.roTreeView.ImageIndex = 0;
			this.roTreeView.ImageList = this.imageListRoTree;
			this.roTreeView.ItemHeight = 18;
			this.roTreeView.Location = new System.Drawing.Point(0, 28);
			this.roTreeView.Name = "roTreeView";
			this.roTreeView.SelectedImageIndex = 0;
			this.roTreeView.Size = new System.Drawing.Size(220, 591);
			this.roTreeView.TabIndex = 3;
			this.roTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.roTreeView_AfterSelect_1);
			// 
			// tbar
			// 
			this.tbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					this.tbtnSave,
																					this.tbtnCancel,
																					this.tbtnRestore,
																					this.tbtnSaveAs,
																					this.tbtnDuplicate,
																					this.tbtnZoom});
			this.tbar.DropDownArrows = true;
			this.tbar.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbar.ImageList = this.imageListToolBar;
			this.tbar.Location = new System.Drawing.Point(0, 0);
			this.tbar.Name = "tbar";
			this.tbar.ShowToolTips = true;
			this.tbar.Size = new System.Drawing.Size(816, 28);
			this.tbar.TabIndex = 0;
			this.tbar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.tbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbar_OnClick);
			// 
			// tbtnSave
			// 
			this.tbtnSave.Enabled = false;
			this.tbtnSave.ImageIndex = 0;
			this.tbtnSave.Name = "tbtnSave";
			this.tbtnSave.Text = "Save";
			// 
			// tbtnCancel
			// 
			this.tbtnCancel.Enabled = false;
			this.tbtnCancel.ImageIndex = 1;
			this.tbtnCancel.Name = "tbtnCancel";
			this.tbtnCancel.Text = "Cancel";
			// 
			// tbtnRestore
			// 
			this.tbtnRestore.Enabled = false;
			this.tbtnRestore.ImageIndex = 2;
			this.tbtnRestore.Name = "tbtnRestore";
			this.tbtnRestore.Text = "Restore";
			// 
			// tbtnSaveAs
			// 
			this.tbtnSaveAs.Enabled = false;
			this.tbtnSaveAs.ImageIndex = 3;
			this.tbtnSaveAs.Name = "tbtnSaveAs";
			this.tbtnSaveAs.Text = "Save As";
			// 
			// tbtnDuplicate
			// 
			this.tbtnDuplicate.Enabled = false;
			this.tbtnDuplicate.ImageIndex = 4;
			this.tbtnDuplicate.Name = "tbtnDuplicate";
			this.tbtnDuplicate.Text = "Duplicate";
			// 
			// tbtnZoom
			// 
			this.tbtnZoom.Enabled = false;
			this.tbtnZoom.ImageIndex = 5;
			this.tbtnZoom.Name = "tbtnZoom";
			this.tbtnZoom.Text = "Zoom";
			// 
			// imageListToolBar
			// 
			this.imageListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBar.ImageStream")));
			this.imageListToolBar.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListToolBar.Images.SetKeyName(0, "");
			this.imageListToolBar.Images.SetKeyName(1, "");
			this.imageListToolBar.Images.SetKeyName(2, "");
			this.imageListToolBar.Images.SetKeyName(3, "");
			this.imageListToolBar.Images.SetKeyName(4, "");
			this.imageListToolBar.Images.SetKeyName(5, "");
			// 
			// lblDuplicateRO
			// 
			this.lblDuplicateRO.AutoSize = true;
			this.lblDuplicateRO.ForeColor = System.Drawing.Color.Red;
			this.lblDuplicateRO.Location = new System.Drawing.Point(491, 9);
			this.lblDuplicateRO.Name = "lblDuplicateRO";
			this.lblDuplicateRO.Size = new System.Drawing.Size(139, 13);
			this.lblDuplicateRO.TabIndex = 6;
			this.lblDuplicateRO.Text = "Working With Duplicate RO";
			this.lblDuplicateRO.Visible = false;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(816, 619);
			this.Controls.Add(this.lblDuplicateRO);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.roTreeView);
			this.Controls.Add(this.tbar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "RO Edit";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

		/// <summary>
		/// Brings forward the first process with this executable's name that runs in a different
		/// Windows session. Does nothing when there is none.
		/// </summary>
		private static void BringWindowToFront() {

 			Process current = Process.GetCurrentProcess(); 
			Process[] processes = Process.GetProcessesByName(current.ProcessName); 
			Process process = null; 
			for (int i = 0; i < processes.Length; i++) { 
				if (processes[i].SessionId != current.SessionId) { 
					process = processes[i]; 
					break; 
				} 
			} if (process == null) return; 
			SetForegroundWindow(process.MainWindowHandle); }

		/// <summary>
		/// The main entry point for the RO editor
		/// </summary>
		[STAThread]
		static void Main(string[] args) {
			// args[0], when given, is the RO directory and args[1] is an RO id to open. Without
			// arguments the directory is searched for. An empty location means the current
			// directory already is the RO directory.
			bool RoIsOk                      = true;
			FileStream logstrm               = null;
			FileInfo userlog                 = null;
			//
			// CHANGE: 'seamless' deep path access
			//
			// Based on R/O project defaults (i.e. PROC.INI) attempt to find the
			// RO Directory if the app is launched anywhere under <RO Dir>
			//
			string specificro               = null;
			string DatabaseLocn = "";
			if (args.Length > 0)
			{
               DatabaseLocn = args[0];
			}
			else
			{
				DatabaseLocn = FindTheRODirectory();
			}
			if (args.Length > 1)
				specificro                   = args[1];
			try
			{
				bool result                      = CheckForDataConversion(DatabaseLocn);
				// Declining the conversion clears the location, which ends startup with the "could
				// not locate" message.
				if(!result)
					DatabaseLocn                   = null;
			}
			catch(Exception dex)
			{
				MessageBox.Show(dex.Message, "Error on check for data conversion");
			}
			//
			// Attempt to change directories
			//
			if (DatabaseLocn == null)
			{
				MessageBox.Show(
					"Could not locate a Referenced Objects (RO) directory.\n\n" +
					"It should be inside your VExxx directory or at the same " +
					"level as your VExxx directory.",
					"RO Editor");
				RoIsOk = false;
			}
			else if (DatabaseLocn.Equals(""))
			{
				DatabaseLocn = System.IO.Directory.GetCurrentDirectory();
			}
			else
			{
				try
				{
					System.IO.Directory.SetCurrentDirectory(DatabaseLocn);
					// A relative path found by the search is made full here, as from the RO
					// directory it would no longer name it.
					DatabaseLocn = System.IO.Directory.GetCurrentDirectory();
				}
				catch (Exception err)
				{
					MessageBox.Show(err.Message, err.GetType().ToString());
				}
			}
			if(RoIsOk)
			{
				// Message to those who open this application.
				try
				{
					// Only allow the current user to open the application if they 
					// are not listed in the log file.  This will cover a hard crash
					// and the next user will get the message
		 
					// Remove file if nobody executing
					userlog                      = new FileInfo("RoEditor.own");
					// RoEditor.own is the single-user lock. A running editor keeps it open, so
					// Delete fails and the file's content, the owner and start time, is shown. A
					// file left behind by a crashed session deletes without complaint.
					try{userlog.Delete(); } catch(Exception m) 
					{
						logstrm                   = userlog.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
						TextReader logreader             = new StreamReader(logstrm);
						string message                   = logreader.ReadToEnd();
						MessageBox.Show(m.Message + "\r\n\r\n" + message, "RO Editor In Use", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);}
					logstrm                      = userlog.Open(FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
					TextReader logreader1             = new StreamReader(logstrm);
					string currentuser                = logreader1.ReadToEnd();
					logreader1.Close();
					// Close if current user is on the list (most likely hard crash)
					if(currentuser.Contains(Environment.UserName.ToUpper()))
					{
						// The current user already appears in the file. The other window is
						// brought forward and this instance exits.
						BringWindowToFront();
						return;
					}
				}
				catch(Exception err)
				{
					MessageBox.Show(err.Message, "fileinfo");
				}

				// Write em in if they work
				try
				{
					// Create truncates the file, and FileShare.Read lets other instances read it
					// but not delete or rewrite it. The stream stays open until Application.Run
					// returns, which is what holds the lock. An IOException here means another
					// process holds the file.
					logstrm                   = userlog.Open(FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
					TextWriter w              = new StreamWriter(logstrm);
					w.WriteLine("Current User:  {0}, Date and Time Started:  {1}", 
						Environment.UserName.ToUpper(), 
						DateTime.Now.ToString("MM/dd/yyyy @ hh:mm"));
					w.Flush();
				}
				catch(System.IO.IOException)
				{
					// Someone else owns the file, check to see if they are Opening the app.
					// If they are then close this one, else give a message
					logstrm                   = userlog.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite); ;
					TextReader r              = new StreamReader(logstrm);
					string message            = r.ReadToEnd();
					r.Close();
					// Names are written upper-cased, so the lookup also uses ToUpper.
					if(message.Contains(Environment.UserName.ToUpper()))
					{
						BringWindowToFront();
					}		
					else
						MessageBox.Show(message, "Another user is executing the RoEditor");
					return;
				}
				// continue on.
				//
				// CHANGES: look for access (duh) and if its there
				//
				if (!System.IO.File.Exists("ROMaster.mdb") && 
					!UsingSQLServer(System.IO.Directory.GetCurrentDirectory()))
				{
					string mssg = "The RO directory (" + 
						System.IO.Directory.GetCurrentDirectory() +
						") is empty." + 
						"\n\n Create an empty RO database?";
					DialogResult dr = MessageBox.Show(mssg, "RO Editor",
						MessageBoxButtons.YesNo);
					if (dr != DialogResult.Yes)
						RoIsOk = false;
					else
					{
						// starter file (so that on try all other oddball situations
						// are masked!)
						string strtfl = Application.StartupPath + "\\ROMaster.mdb";
						string endfl = System.IO.Directory.GetCurrentDirectory() + "\\ROMaster.mdb";
						// The empty ROMaster.mdb shipped beside the executable is copied into the
						// RO directory. The check just above found no file there.
						System.IO.File.Copy(strtfl, endfl);
					}
				}
			}
			if(RoIsOk)
			{
				// and now, on with the show
				Application.Run(new Form1(DatabaseLocn, specificro));
				// The stream is closed before the lock file is deleted, so that Delete can
				// succeed.
				if(logstrm != null)
				{
					logstrm.Close();
					userlog.Delete();
				}
				Application.Exit();
				return;
			}
		}
		/// <summary>
		/// Returns "" when the current directory already ends in \RO, a path that may be relative
		/// to the current directory when one is found, and null when none exists and none was
		/// created. ROPATH under [RO Defaults] in PROC.INI is used first and is not checked for
		/// existence. Otherwise the order is ..\RO, then ..\..\..\..\RO under a TMPCHG directory,
		/// or ..\..\RO elsewhere.
		/// </summary>
		private static string FindTheRODirectory()
		{
			string TheRODirectory = "";
			string thedir = System.IO.Directory.GetCurrentDirectory();
			thedir = thedir.ToUpper();
			// in_SPECS is set only when PROC.INI exists. Only then, and not under TMPCHG, is
			// creating a directory offered.
			bool in_SPECS = false;
			//
			// CHANGE: only need to try if we are NOT already under the 
			//         R/O directory (duh)
			//
			if(thedir.EndsWith("\\RO") == false)
			{
				//
				// CHANGE: all R/O Directory setup through PROC.INI
				//
				if (System.IO.File.Exists("PROC.INI"))
				{
					in_SPECS = true;
					IniReader ini = new IniReader("PROC.INI");
					TheRODirectory = ini.ReadString("RO Defaults", "ROPATH", "");
				}
				if (TheRODirectory.Equals(""))
				{
					//
					// R/O Is not setup through PROC.INI so we 
					// have to make some guesses
					//
					TheRODirectory = @"..\RO";
					if(!System.IO.Directory.Exists(TheRODirectory))
					{
						if(thedir.EndsWith("TMPCHG"))
						{
							in_SPECS = false;
							TheRODirectory = @"..\..\..\..\RO";
						}
						else
							TheRODirectory = @"..\..\RO";
						//
						// If we have not found the RO Directory AND, even
						// more importantly, we have been told NOT to allow
						// browsing for the RoDirectory.  In
						// this case we first prompt for approval to create
						// RO directory in the default location (under 
						// <ProcDataDir>\RO )
						//
						if (!System.IO.Directory.Exists(TheRODirectory) && in_SPECS)
						{
							int lstslash = thedir.LastIndexOf(@"\");
							// The offered location is an RO directory beside the current one.
							TheRODirectory = thedir.Substring(0, lstslash+1) + "RO";
							string mssg = "A RO directory (folder) does not exist.\n\n" 
								+ " Create a RO directory in the default location (" + TheRODirectory + ")?";
							DialogResult dr = MessageBox.Show(mssg, "RO Editor",
								MessageBoxButtons.YesNo);
							if(dr == DialogResult.Yes)
							{
								System.IO.Directory.CreateDirectory(TheRODirectory);
							}
							else
							{
								TheRODirectory = null;
							}
						}
						else if (!System.IO.Directory.Exists(TheRODirectory))
						{
							TheRODirectory = null;
						}
					}
				}
			}
			return TheRODirectory;
		}
	/// <summary>
	/// A Path of two or more characters under [Database Server] in ROAPP.INI means the data is on a
	/// server, so no ROMaster.mdb is expected.
	/// </summary>
	private static bool UsingSQLServer(string ROdir)
	{
	        bool usesSQLSever = false;
			string roapppath = ROdir + "\\" + "ROAPP.INI";
			IniReader roappini = new IniReader(roapppath);
			string servname = roappini.ReadString("Database Server", "Path", "");
			if (servname.Length > 1)
				usesSQLSever = true;
			return usesSQLSever;
	}
		/// <summary>
		/// Conversion is offered only when ROMASTER.DB exists, ROMaster.mdb does not, and no server
		/// is configured. Returns false only when the user declines.
		/// </summary>
		private static bool CheckForDataConversion(string ROdir)
		{
			bool userchoosedconversion = true;
			if(ROdir != null)
			{
				string parfile = ROdir;
				string accessfile = ROdir;
				if(!ROdir.Equals(""))
				{
					parfile += @"\";
					accessfile += @"\";
				}
				parfile += "ROMASTER.DB";
				accessfile += "ROMaster.mdb";
				// everything done in minutes
				if(System.IO.File.Exists(parfile) &&
					!System.IO.File.Exists(accessfile) &&
                    !UsingSQLServer(ROdir))
				{
				    DialogResult dr = MessageBox.Show("The RO data needs to be converted for the New RO Editor.\n\n" +
						" Proceed with the data conversion?", 
						"RO Editor", MessageBoxButtons.YesNo);
					if(dr == DialogResult.Yes)
					{
						string curdir = System.IO.Directory.GetCurrentDirectory();
						string tmprodir = ROdir;
						if(ROdir.Equals(""))
							tmprodir = curdir;
						else
							tmprodir = System.IO.Path.GetFullPath(ROdir);
						string convexe = Application.StartupPath + @"\ParadoxConversion.exe ";
						// The converter runs from the RO directory's parent with the RO directory's
						// full path as its quoted argument, so a relative RO path found by the
						// directory search still names it. The current directory is set back
						// afterwards because the later steps resolve that path from it.
						System.IO.Directory.SetCurrentDirectory(tmprodir + @"\..\");
						System.Diagnostics.Process pexec = new System.Diagnostics.Process();
						pexec.StartInfo.FileName = convexe;
						pexec.StartInfo.Arguments = "\"" + tmprodir + "\"";
						pexec.Start();
						pexec.WaitForExit();
						System.IO.Directory.SetCurrentDirectory(curdir);
					}
					else
						userchoosedconversion = false;
				}
			}
			return userchoosedconversion;
		}

        #region MenuItem Callbacks
			private void menuROSave_Click(object sender, System.EventArgs e)
			{
				// fool to the tool bar
				tbar_SaveClick();
			}

			private void menuROExit_Click(object sender, System.EventArgs e)
			{
				this.Close();
				Application.Exit();
			}

			/// <summary>
			/// Drops a group's loaded children so the next expand reads them again. Tree children
			/// are removed, XML children carrying a RecID are removed, and ChildLoaded becomes
			/// "False". A placeholder is put back only when the node had children.
			/// </summary>
			private void CleanUpTree(ObvolorXmlElement curelem, TreeNode nd)
			{
				nd.Collapse();
				int kidkount = nd.Nodes.Count;
				bool kidadded = false;
				if(kidkount > 0) // add one back so it can expand
					kidadded = true;
				for(int i=0;i<kidkount;i++)
				{
					nd.Nodes[0].Remove();
				}
				string khaschild       = curelem.GetAttribute("HasChild");
				string kchildloaded    = curelem.GetAttribute("ChildLoaded");
				if(khaschild == "True" && kchildloaded == "True")
				{
					XmlNode xch = curelem.FirstChild; 
					while(xch != null)
					{
						ObvolorXmlElement chldnod = null;
						if(xch is ObvolorXmlElement)
						{
							ObvolorXmlElement trnod = (ObvolorXmlElement) xch;
							if(trnod.HasAttribute("RecID"))
								chldnod = trnod;
						}
						// Advance before removing, because a removed node's NextSibling no longer
						// leads through the list.
						xch = xch.NextSibling;
						if(chldnod != null)
							curelem.RemoveChild(chldnod);
					}
					curelem.SetAttribute("ChildLoaded", "False");

				}
				if(kidadded)
				{
					TreeNode treenod       = new TreeNode("OBVOLOR_DUMMY_FOR_TREE");
					nd.Nodes.Add(treenod);
				}
			}

			/// <summary>
			/// Every top-level group left with a TreeNotData attribute after GroupDefFrm closes is
			/// reset through CleanUpTree and the flag is removed. If any group was reset, the
			/// editor is closed.
			/// </summary>
			private void menuROProperties_Click(object sender, System.EventArgs e)
			{
				roListView_ClearListDisplay();
				// for iteration to remove all expand/nodes below root
				bool nodroped = false;
				ObvolorXmlElement curelem = (ObvolorXmlElement) roTreeView.SelectedNode.Tag;
				LoadKids(roTreeView.SelectedNode);
				// if Group show properties
				if(curelem.Name == "obvolorGroup")
				{
					GroupDefFrm grpdeffrm = new GroupDefFrm(curelem, myrodb, roTreeView.SelectedNode.Text, -1);
					grpdeffrm.ShowDialog();
					grpdeffrm.Dispose(); // left to the finalizer, a window it owns (a message box) ends the editor
					// on return if this is a group change its display
					if(curelem.ParentNode != null && curelem.ParentNode.Name == "RO_Root")
						roTreeView.SelectedNode.Text = this.CvtFldToUserFld(curelem.FirstChild.Value);
					// incase group was removed
					if(curelem.HasAttribute("TreeNotData") == true)
					{
						nodroped = true;
						this.CleanUpTree(curelem, roTreeView.SelectedNode);
						curelem.RemoveAttribute("TreeNotData");
					}
					// need to iterate thru tree checking for nodes removed.
					ObvolorXmlElement walker = (ObvolorXmlElement) rootXml.FirstChild;
					while(walker != null)
					{
						if(walker.HasAttribute("TreeNotData") == true)
						{
							walker.RemoveAttribute("TreeNotData");
							// MAke sure it was not removed by above code.
							int actualkids = rootNode.GetNodeCount(false);
							for(int i=0;i<actualkids;i++)
							{
								// find the corrisponding node
								TreeNode trnd = rootNode.Nodes[i];
								if(trnd.Tag == walker)
								{
									nodroped = true;
									this.CleanUpTree(walker, trnd);
								}
							}
						}
						walker = (ObvolorXmlElement) walker.NextSibling;
					}
					roTreeView.Refresh();
					if(nodroped)
						roTreeView_ClearEditDisplay(false);
				}
			}

			private void menuNewGroup_Click(object sender, System.EventArgs e)
			{
				ObvolorXmlElement curelem = (ObvolorXmlElement) roTreeView.SelectedNode.Tag;

				// At the root, GroupNewFrm adds groups itself and flags them with TreeNotData.
				// Each flagged group gets a tree node here.
				if(curelem.Name == "RO_Root")
				{
					GroupNewFrm grpnewfrm = new GroupNewFrm(myrodb, curelem);
					grpnewfrm.ShowDialog();
					grpnewfrm.Dispose();
					// see if flag was set to indicate this was added
					ObvolorXmlElement walker = (ObvolorXmlElement) curelem.FirstChild;
					while(walker != null)
					{
						if(walker.HasAttribute("TreeNotData") == true)
						{
							walker.RemoveAttribute("TreeNotData");
							TreeNode newnode           = new TreeNode(walker.GetAttribute("MenuTitle"), ROGROUPIMAGE, ROGROUPIMAGE);
							newnode.Tag                = walker;
							roTreeView.SelectedNode.Nodes.Add(newnode);
							roTreeView.Refresh();
							updateRoListView(roTreeView.SelectedNode);
						}
						walker = (ObvolorXmlElement) walker.NextSibling;

					}
				}
				else // RO or SUBGROUP gotta edit it
				{
					// get schema for RO Subgroup
					XmlSchema myschema = myrodb.RODB_GetGroupSchema(curelem);
					if(myschema == null)
					{
						MessageBox.Show("Subgroup Definition does not exist, check Subgroup Definition under Properties for the Group that contains this Subgroup.");
						return;
					}
					// clear editing window will hit right button; done before the new element
					// exists, so a Yes saves the edited RO itself and a Cancel leaves nothing.
					int clresp = roTreeView_ClearEditDisplay(false);
					if(clresp == -1)
						return;
					// As for a new RO, the selected group's children are read first.
					LoadKids(roTreeView.SelectedNode);
						// create a new one
					ObvolorXmlElement newonetmp = (ObvolorXmlElement) curelem.OwnerDocument.CreateElement("obvolorGroup");
					if(curelem.Name != "obvolorGroup") // if the user clicked 'RO'
					{
						curelem.ParentNode.AppendChild(newonetmp);
						TreeNewparent = roTreeView.SelectedNode.Parent;
					}
					else
					{
						curelem.AppendChild(newonetmp); // user clicked 'Group'
						TreeNewparent = roTreeView.SelectedNode;
					}
					newone = newonetmp;
					ArrayList reqfields=curelem.GetRequiredFields();
					// clear what is on it
					roListView_ClearListDisplay();
					CreateCtlXmlEdit2(newonetmp, myschema, reqfields);
					// put the cursor on the text box
					ctlXMLEdit2.Focus();

					tbtnSave.Enabled=false;
					tbtnZoom.Enabled = false;
					tbtnCancel.Enabled=true;
					
				}
			}

			private void menuNewRefObj_Click(object sender, System.EventArgs e)
			{
				int clresp = roTreeView_ClearEditDisplay(false);
				if(clresp == -1)
					return;
				// clear what is on it
				roListView_ClearListDisplay();
				// The group left selected after Create RO.FST or Properties has its children
				// dropped; they are read now, so the saved RO is not listed again on expand.
				LoadKids(roTreeView.SelectedNode);
				ObvolorXmlElement parelem = (ObvolorXmlElement) roTreeView.SelectedNode.Tag;
				XmlSchema myschema = myrodb.RODB_GetSchema(parelem);
				if(myschema == null)
				{
					MessageBox.Show("RO Definition does not exist, check RO Definition under Properties for the Group that contains this RO.");
					return;
				}
				XmlNode walker = parelem.ParentNode;
				ObvolorXmlElement vngroupnd = parelem;
				// Climbs to the top-level group. That group's leading text, before any child
				// element, names the element type of its ROs, and it is encoded so it forms a
				// valid XML name.
				while(walker.Name != "RO_Root")
				{
						vngroupnd = (ObvolorXmlElement) walker;
						walker = (ObvolorXmlElement) walker.ParentNode;
				}
				int txtl = vngroupnd.InnerXml.IndexOf("<");
				string tagnm = null;
				if(txtl < 0)
					tagnm = vngroupnd.InnerText;
				else
					tagnm = vngroupnd.InnerXml.Substring(0, txtl);
				// This local newone hides the field until it is stored in this.newone below.
				ObvolorXmlElement newone = (ObvolorXmlElement) parelem.OwnerDocument.CreateElement(CvtUserFldToFld(tagnm));
				if(parelem.Name != "obvolorGroup") // if the user clicked 'RO'
				{
					parelem.ParentNode.AppendChild(newone);
					TreeNewparent = roTreeView.SelectedNode.Parent;
				}
				else // user clicked 'Group'
				{
					parelem.AppendChild(newone); 
					TreeNewparent = roTreeView.SelectedNode;
				}
				this.newone = newone;
				ArrayList reqfields=newone.GetRequiredFields();
				this.CreateCtlXmlEdit2(newone, myschema, reqfields);
				// put the cursor on the text box
				ctlXMLEdit2.Focus();
				tbtnZoom.Enabled = false;
				tbtnSave.Enabled=false;
				tbtnCancel.Enabled=true;
			}

			private void menuRODelete_Click(object sender, System.EventArgs e)
			{
				bool delres = false;
				// Top-level groups, whose parent is the root, are deleted through RODB_DeleteGroup
				// and everything else through RODB_DeleteRO. The XML and the tree change only when
				// the database delete reports success.
				XmlNode elem = (XmlNode) roTreeView.SelectedNode.Tag;
				//Selected is  Group
				if(elem.ParentNode.Name == "RO_Root")
					delres = myrodb.RODB_DeleteGroup(elem, null, null);
				else
					delres= myrodb.RODB_DeleteRO(elem);
				if(delres == true)
				{
					XmlNode parel  = elem.ParentNode;
					parel.RemoveChild(elem);
					// The deleted RO's edit form goes too, so it can no longer be saved.
					roTreeView_ClearEditDisplay(true);
					// The list is refreshed from the parent before the selected node is removed.
					updateRoListView(roTreeView.SelectedNode.Parent);
					roTreeView.SelectedNode.Remove();
					roTreeView.Refresh();
				}
			}

			private void menuEditCut_Click(object sender, System.EventArgs e)
			{
				if(CurrentTextBox != null)
				{
					CurrentTextBox.Cut();
					menuEditCopy.Enabled     = false;    
					menuEditCut.Enabled      = false;    
					menuEditPaste.Enabled    = true; 
					menuEditDelete.Enabled   = false;
					menuEditSelAll.Enabled   = false;
					menuEditUndo.Enabled     = true;
				}
			}

			private void menuEditCopy_Click(object sender, System.EventArgs e)
			{
				if(CurrentTextBox != null)
				{
					CurrentTextBox.Copy();
				}
			}

			private void menuEditPaste_Click(object sender, System.EventArgs e)
			{
				if(CurrentTextBox != null)
				{
					CurrentTextBox.Paste();
					menuEditCopy.Enabled     = false;    
					menuEditCut.Enabled      = false;    
					menuEditPaste.Enabled    = true; 
					menuEditDelete.Enabled   = false;
					menuEditSelAll.Enabled   = true;
					menuEditUndo.Enabled     = true;
				}
			}

			private void menuToolsROFST_Click(object sender, System.EventArgs e)
			{
				Cursor.Current = Cursors.WaitCursor;
				RO_FST trfst = new RO_FST(myrodb, myroXmlDoc);
				trfst.Create();
				// reset the tree here use the ClearEdit
				ObvolorXmlElement walker = (ObvolorXmlElement) rootXml.FirstChild;
					while(walker != null)
					{
						if(walker.HasAttribute("TreeNotData") == true)
						{
							walker.RemoveAttribute("TreeNotData");
							// MAke sure it was not removed by above code.
							int actualkids = rootNode.GetNodeCount(false);
							for(int i=0;i<actualkids;i++)
							{
								// find the corrisponding node
								TreeNode trnd = rootNode.Nodes[i];
								if(trnd.Tag == walker)
								{
									this.CleanUpTree(walker, trnd);
								}
							}
						}
						walker = (ObvolorXmlElement) walker.NextSibling;
					}
				roTreeView.Refresh();
				// The list's items hold the ROs the clean-up took out of the tree, so it goes too.
				roListView_ClearListDisplay();
				roTreeView_ClearEditDisplay(false);
				Cursor.Current = Cursors.Default;
			}

			private void menuHelpAbout_Click(object sender, System.EventArgs e)
			{
				AboutROEditor about = new AboutROEditor();
				about.ShowDialog();
			}

			private void menuROEdit_Click(object sender, System.EventArgs e)
			{
				roTreeView_OnDoubleClick(sender, e);
			}

			private void menuEditUndo_Click(object sender, System.EventArgs e)
			{
				if(CurrentTextBox != null)
				{
					CurrentTextBox.Undo();
					// After ClearUndo there is nothing left to undo, which is why Undo is disabled
					// below.
					CurrentTextBox.ClearUndo();
					menuEditCopy.Enabled     = true;
					menuEditCut.Enabled      = true;
					menuEditPaste.Enabled    = true; 
					menuEditDelete.Enabled   = true;
					menuEditSelAll.Enabled   = (CurrentTextBox.TextLength != CurrentTextBox.SelectionLength);
					menuEditUndo.Enabled     = false;
					}
			}

			private void menuEditDelete_Click(object sender, System.EventArgs e)
			{
				if(CurrentTextBox != null)
				{
					DialogResult Res = MessageBox.Show("You will not be able to Undo this delete.\n Continue with delete?", 
						"Warning:", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if(Res == DialogResult.Yes)
					{
						CurrentTextBox.Clear();
						menuEditCopy.Enabled     = false;
						menuEditCut.Enabled      = false;
						menuEditPaste.Enabled    = true; 
						menuEditDelete.Enabled   = false;
						menuEditSelAll.Enabled   = false;
						menuEditUndo.Enabled     = false;
					}
				}
			}

			private void menuEditSelAll_Click(object sender, System.EventArgs e)
			{
				if(CurrentTextBox != null)
				{
					CurrentTextBox.SelectAll();
					menuEditCopy.Enabled     = true;
					menuEditCut.Enabled      = true;
					menuEditPaste.Enabled    = true; 
					menuEditDelete.Enabled   = true;
					menuEditSelAll.Enabled   = false;
				}
			}
        #endregion

        #region Button Callbacks

			private void tbar_OnClick(object obj, ToolBarButtonClickEventArgs tbbcea)
			{
				ToolBarButton b = tbbcea.Button;
				// Buttons are told apart by their Text, so changing a caption changes which action
				// that button runs.
				if(b.Text == "Cancel")
					tbar_CancelClick();
				else if(b.Text == "Save")
					tbar_SaveClick();
				else if(b.Text == "Save As")
					tbar_SaveAsClick();
				else if(b.Text == "Duplicate")
					tbar_DuplicateClick();
				else if(b.Text == "Restore")
					tbar_RestoreClick();
				else if(b.Text == "Zoom" || b.Text == "View Image")
					ctlXMLEdit2.btnZoom_click(null,null);
			}
			private void tbar_RestoreClick()
			{
				ctlXMLEdit2.RestoreData();
				tbtnRestore.Enabled=false;
				tbtnDuplicate.Enabled=true;
				tbtnSave.Enabled=false;
				tbtnSaveAs.Enabled=false ;
				duplicate_active = false;
			}
			private void tbar_CancelClick()
			{
				// remove new one if created
				if(newone != null)
				{
					XmlNode parenent = newone.ParentNode;
					parenent.RemoveChild(newone);
					newone = null;
				}
				this.roTreeView_ClearEditDisplay(true);
			}
			/// <summary>
			/// Saves the editor into the pending new element (newone) or into the selected node's
			/// element. For ROs the AccPageID is rebuilt from its template and must be unique. For
			/// both ROs and groups the MenuTitle built from the menu template must be unique.
			/// Returns false before any database write when one of these fails, and when the write
			/// fails. newt gets a tree node only when a new element was inserted.
			/// </summary>
			private bool SaveRO(ref TreeNode newt)
			{
				// also handles new creation
				bool rep = ctlXMLEdit2.SaveData();
				if(rep == false)
				{
					MessageBox.Show("Save Failed");
					return false;
				}
				ObvolorXmlElement curelem;
				if(newone != null)
					curelem = newone;
				else
					curelem = (ObvolorXmlElement) roTreeView.SelectedNode.Tag;
				// Create/Update Path to Object stored in RO Element
				string menuTemplate;
				if(curelem.Name != "obvolorGroup")
				{
					menuTemplate = curelem.GetMenuValueTemplate("MenuItem");
					// Retrieve Template for AccPageID String
					string AccPageIDTemplate = curelem.GetAccPageIDTemplate();
					string newAccPageID = curelem.GetAccPageIDString(AccPageIDTemplate);
					// A null AccPageID stops the save without a message.
					if(newAccPageID == null)
						return false;
					// to display order
					if(newone != null) // set table name for duplicate detection
					{
						// A new element takes its Table from its parent, for duplicate detection.
						XmlNode parenent = curelem.ParentNode;
						ObvolorXmlElement parele = (ObvolorXmlElement) parenent;
						string tabl = parele.GetAttribute("Table");
						curelem.SetAttribute("Table", tabl);
					}
					string nwp = newAccPageID.Trim();
					string opf = curelem.GetAttribute("AccPageID");
					string oap = opf.Trim();
					// An unchanged AccPageID is not checked again, so an existing record is not
					// compared against its own id.
					if(nwp != oap)
					{
						bool isdup = myrodb.IsDuplicateAccPageID(curelem, newAccPageID);
						if(isdup)
						{
							MessageBox.Show("The fields used for the \"Accessory Pages Access\" values must be unique. The fields used in these values can be found under \"Properties\" of an RO Group. Cannot save.", "Problem saving data");
							return false;
						}
						curelem.SetAttribute("AccPageID", curelem.GetAccPageIDString(AccPageIDTemplate));
					}

				}
				else
				{
					menuTemplate = curelem.GetMenuValueTemplate("GroupMenuItem");
				}
				string roop = curelem.GetMenuString
					(menuTemplate, false);
				// Code to deal with what has to be rewritten if one used a duplicate RO
				// Their will be not RecID on the element and the menutitle will have
				// been changed.
				bool chkdup = curelem.IsDuplicateMenuTitle(roop);
				if(chkdup)
				{
					MessageBox.Show("The fields used for the \"Menu\" values must be unique. The fields used in these values can be found under \"Properties\" of an RO Group. Cannot save.", "Problem saving data");
					return false;
				}
				curelem.SetAttribute("MenuTitle", roop);
				if(newone != null)
				{
					chkdup = myrodb.RODB_InsertRO(curelem);
					if(chkdup == true)
					{
						// add new one to the tree
						int imagindx = curelem.Name == "obvolorGroup" ? ROGROUPIMAGE : ROIMAGE;
						newt = new TreeNode(roop, imagindx, imagindx);
						newt.Tag = curelem;
						TreeNewparent.Nodes.Add(newt);
					}
				}
				else
				{
					// update existing
					newt = null;
					chkdup = myrodb.RODB_WriteRO((ObvolorXmlElement) roTreeView.SelectedNode.Tag);
					if(chkdup == true)
					{
						roTreeView.SelectedNode.Text = roop;
					}
				}
				// A failed database write keeps the editor open with its data still unsaved, and a
				// new element pending, so Cancel or leaving it still takes it out of the tree.
				if(chkdup == false)
				{
					ctlXMLEdit2.SetNotSaved();
					return false;
				}
				// Clearing newone here means Cancel and selection changes no longer detach the
				// element just saved.
				newone = null;
				return true;
			}
			private void tbar_SaveClick()
			{
				// In duplicate mode Save acts as Save As and creates a new record.
				if(duplicate_active == true)
					tbar_SaveAsClick();
				else
				{
					TreeNode dump = null;
					bool rep = SaveRO(ref dump);
					if(rep == false)
						return;
					if(dump != null)
					{
						dump.TreeView.SelectedNode = dump;
						roTreeView.Refresh();
					}
					else
						roTreeView.Refresh();
					tbtnCancel.Enabled=true;
					tbtnDuplicate.Enabled=true;
					tbtnRestore.Enabled=false;
					tbtnSave.Enabled=false;
					tbtnSaveAs.Enabled=false;
					menuROSave.Enabled = false;
				}
			}

			/// <summary>
			/// Saves the edited data as a new record and keeps the original one.
			/// </summary>
			private void tbar_SaveAsClick()
			{
				ObvolorXmlElement selectedele = (ObvolorXmlElement) roTreeView.SelectedNode.Tag;

				// Make a copy of Selected RO before saving current changes
				// Use this to "put back" changes incase of an error
				ObvolorXmlElement savedele = (ObvolorXmlElement) selectedele.Clone();
				string origdata = selectedele.InnerXml;
				// Save off parent when needed for subs and groups
				XmlNode parenent = selectedele.ParentNode;
				bool rep = ctlXMLEdit2.SaveData();
				if(rep == false)
				{
					tbtnRestore.Enabled=false;
					MessageBox.Show("Save Failed");
					return;
				}
				// Create/Update Path to Object stored in RO Element
				string AccPageIDTemplate = null;
				string savid      = selectedele.GetAttribute("RecID"); 
				string menuTemplate;
				if(selectedele.Name != "obvolorGroup")
				{
					menuTemplate = selectedele.GetMenuValueTemplate("MenuItem");
					// Retrieve Template for AccPageID String
					AccPageIDTemplate = selectedele.GetAccPageIDTemplate();
					string newAccPageID = selectedele.GetAccPageIDString(AccPageIDTemplate);

					// dup check-
					// remove it if there to replace it in the line. Happens to have to save an object
                    // in the save as
					selectedele.RemoveAttribute("RecID");
					bool isdup = myrodb.IsDuplicateAccPageID(selectedele, newAccPageID);
					selectedele.SetAttribute("RecID", savid);
					if(isdup)
					{
						MessageBox.Show("The fields used for the \"Accessory Pages Access\" values must be unique. The fields used in these values can be found under \"Properties\" of an RO Group. Cannot save.", "Problem saving data");
						ctlXMLEdit2.SetNotSaved();
						tbtnRestore.Enabled=false;

						ctlXMLEdit2.RestoreInnerXml(origdata);
						return;
					}

				}
					else
					{
						menuTemplate = selectedele.GetMenuValueTemplate("GroupMenuItem");
					}
					string roop = selectedele.GetMenuString
						(menuTemplate, false);

				// The clone sits beside the edited element before the menu-title check, so the
				// original's title counts against the new one. On failure it is detached again.
				parenent.AppendChild(savedele);
				bool chkdup = selectedele.IsDuplicateMenuTitle(roop);
				if(chkdup)
				{
					MessageBox.Show("The fields used for the \"Menu\" values must be unique. The fields used in these values can be found under \"Properties\" of an RO Group. Cannot save.", "Problem saving data");
					parenent.RemoveChild(savedele);
					tbtnRestore.Enabled=false;
					ctlXMLEdit2.SetNotSaved();
					ctlXMLEdit2.RestoreInnerXml(origdata);
					return;
				}
				if(AccPageIDTemplate != null)
				selectedele.SetAttribute("AccPageID", selectedele.GetAccPageIDString(AccPageIDTemplate));
				selectedele.SetAttribute("MenuTitle", roop);
				// Blank out this RO so that it will show up as a new RO
				selectedele.RemoveAttribute("RecID");
				rep = myrodb.RODB_InsertRO(selectedele);
				if(rep == true)
				{
					// add the upate to the tree
					int imagindx = selectedele.Name == "obvolorGroup" ? ROGROUPIMAGE : ROIMAGE;
					TreeNode treen = new TreeNode(roop, imagindx, imagindx);
					treen.Tag = selectedele;
					roTreeView.SelectedNode.Parent.Nodes.Add(treen);
					// The old tree node now points at the clone that holds the original data.
					roTreeView.SelectedNode.Tag = savedele;
					LastSelectedNode = treen;
					treen.TreeView.SelectedNode = treen;
					roTreeView.Refresh();
					tbtnRestore.Enabled=false;
					tbtnSave.Enabled=false;
					tbtnCancel.Enabled=true;
					tbtnSaveAs.Enabled=false;
					tbtnDuplicate.Enabled=true;
					duplicate_active = false;
				}
				else
				{
					selectedele.SetAttribute("RecID", savid); // throw it back incase error
					// As for a refused menu title: the clone is detached, the original gets its
					// data back and the edits stay unsaved in the editor.
					parenent.RemoveChild(savedele);
					selectedele.SetAttribute("MenuTitle", savedele.GetAttribute("MenuTitle"));
					if(AccPageIDTemplate != null)
					selectedele.SetAttribute("AccPageID", savedele.GetAttribute("AccPageID"));
					tbtnRestore.Enabled=false;
					ctlXMLEdit2.SetNotSaved();
					ctlXMLEdit2.RestoreInnerXml(origdata);
				}
				newone = null;
			}
            
			/// <summary>
			/// This only sets the mode; the next Save goes through Save As.
			/// </summary>
			private void tbar_DuplicateClick()
			{
				duplicate_active = true;
				tbtnDuplicate.Enabled = false;
			}

			protected void tbar_ZoomClick(Object sender, EventArgs e)
			{
                ctlXMLEdit2.btnZoom_click(sender, e);
			}
        #endregion

        #region Attributes for ListView/ TreeNode and Dbl Callback
		private TreeNode LastSelectedNode;
		private TextBox _CurrentTextBox;
		private ObvolorXmlElement rootXml;
		private TreeNode rootNode;
		private ImageList imageListRoTree;
		private TreeView roTreeView;
		private ListView roListView;
		private XmlDocument myroXmlDoc;
		private ObvolorXmlElement newone;
		private MenuItem menuItem3;
		private MenuItem menuItem5;
		private TreeNode TreeNewparent;
		private ToolBar tbar;
		private MenuItem menuEditUndo;
		private MenuItem menuEditDelete;
		private MenuItem menuEditSelAll;
		private bool _duplicate_active;
		private Panel panel2;
		private ToolBarButton tbtnSave;
		private ToolBarButton tbtnRestore;
		private ToolBarButton tbtnCancel;
		private ToolBarButton tbtnSaveAs;
		private ToolBarButton tbtnDuplicate;
		private MenuItem menuItem2;
		private ImageList imageListToolBar;
		private Label lblDuplicateRO;
		private ToolBarButton tbtnZoom;
		
		#region Method to Dispaly menu under root
		/// <summary>
		/// Fills the list with a group's children. Columns come only from the root's fields in use.
		/// Only field types 1, 2, 4 and 128 get a column, and the rows below apply the same filter
		/// so subitems line up with their headers.
		/// </summary>
		private void DisplayGroupElements(ObvolorXmlElement selele)
		{
			ROFields.ROField field;
				string fieldname;
				string setData    = null;
				roListView.Clear();
				bool monitem = true;
				// the root lists only groups; a group's fields in use give the columns
				ArrayList fldList = null;
				if(selele.Name != "RO_Root")
				{
					ArrayList allfieldlist = myrodb.RODB_GetFields(selele, 0);
					fldList               = myrodb.RODB_GetFieldsInUse(selele, allfieldlist, "FieldsInUse", ref setData, true);
				}
				if(fldList != null)
				{
					for(int i=0;i<fldList.Count;i++)
					{
						field = (ROFields.ROField)fldList[i];
						if(field.GetFieldname != null)
						{
							switch(field.GetFieldType)
							{
								case 1 :
								case 2 :
								case 4 :
								case 128 :
									roListView.Columns.Add(field.GetFieldname, 100, HorizontalAlignment.Left);
									break;
							}
						}
					}
				}

					XmlNode walker = selele.FirstChild;
					while(walker != null)
					{
						if(walker is ObvolorXmlElement)
						{
							ObvolorXmlElement isvn = (ObvolorXmlElement) walker;
							// group is a noun and a verb so it must be displayed
							if(isvn.Name == "obvolorGroup")
							{
								if(selele.Name == "RO_Root")
									fieldname = this.CvtFldToUserFld(isvn.FirstChild.Value);
								else
									fieldname = isvn.GetAttribute("MenuTitle");
								ListViewItem lstitm = new ListViewItem(fieldname, 0);
								roListView.Items.Add(lstitm);
								lstitm.Tag = isvn;
							}
								// objects  only if it has kids
							else
							{

								int kidcount  = walker.ChildNodes.Count;
								string mtitl = isvn.GetAttribute("MenuTitle");
								// An RO is listed when it has more than one child node, or exactly
								// one child node and a non-empty MenuTitle.
								if(!(kidcount <= 1 && (kidcount != 1 || mtitl.Equals(""))))
								{
									monitem = false;
									ListViewItem lstitm = null;
									bool firsttime = true;
									for(int i=0;i<fldList.Count;i++)
									{
										field = (ROFields.ROField)fldList[i];
										if(field.GetFieldname != null)
										{
											switch(field.GetFieldType)
											{
												case 1 :
												case 2 :
												case 4 :
												case 128 :
													string uservl           = field.GetFieldname;
													string keptvlname       = field.MakeFieldName(uservl);
													// The value is looked up as a direct child, then one
													// level deeper, then as the current entry of a
													// multi-valued field. A missing value shows as a
													// single space.
													XmlNode kepnod          = isvn.SelectSingleNode(keptvlname);
													if(kepnod == null) // for new ref objs, we need not worry about pilot-base-ref-obj, doMEA-needs-Modification(subgroup ref)
														kepnod          = isvn.SelectSingleNode("*/" + keptvlname);
													//This is for Multi Attribute Data to show up in list box which is occurence 1.
													if(kepnod == null)
														kepnod          = isvn.GetCurrentOfMultiFields(isvn,keptvlname);
													string fvalue       = null;
													if(kepnod == null)
														fvalue = " ";
													else
														fvalue          = kepnod.InnerText;
													if(firsttime)
													{
														lstitm = new ListViewItem(fvalue, 1);
														firsttime = false;
														lstitm.Tag = isvn;
													}
													else
														lstitm.SubItems.Add(fvalue);
													break;
											}
										}
									}
									roListView.Items.Add(lstitm);
								}
							}
						}
						walker = walker.NextSibling;
					} // end of while

					// When there are no RO rows, the field columns are replaced by a single
					// "Group" column.
					if(monitem)
					{
						roListView.Columns.Clear();
						roListView.Columns.Add("Group", 250, HorizontalAlignment.Left);
					}
					roListView.Visible = true ;
		}
		/// <summary>
		/// For an RO node the list is kept unless it shows another parent's children. For the root
		/// and for groups the list is created once and then refilled.
		/// </summary>
		private void updateRoListView(TreeNode node)
		{
			ObvolorXmlElement curelem = (ObvolorXmlElement) node.Tag;
			if(curelem.Name != "obvolorGroup" && curelem.Name != "RO_Root")
			{
				ObvolorXmlElement firstchildinview = null;
				if(roListView != null && roListView.Items.Count > 0) 
				{
					// Each item's Tag holds its element, so the first item's parent identifies the
					// group being listed.
					firstchildinview = (ObvolorXmlElement) roListView.Items[0].Tag;
					// remove the current tree view this is not child of others
					if(curelem.ParentNode != firstchildinview.ParentNode)
						this.roListView_ClearListDisplay();
				}
			}
			else
			{
                if (roListView == null)
                {
                    roListView = new ListView();
                    this.panel1.Controls.Add(roListView);
                    roListView.Dock = System.Windows.Forms.DockStyle.Fill;
                    roListView.LargeImageList = this.imageListRoTree;
                    roListView.Name = "roListView";
                    roListView.Size = new System.Drawing.Size(688, 700);
                    roListView.AllowColumnReorder = true;
                    roListView.FullRowSelect = true;
                    roListView.SmallImageList = this.imageListRoTree;
                    roListView.TabIndex = 5;
                    roListView.DoubleClick +=new EventHandler(roListView_OnDoubleClick);
                    roListView.View = System.Windows.Forms.View.Details;
                    //
                    // add sorting
                    // 
                    MyListViewComparer lister = new MyListViewComparer();
                    roListView.ListViewItemSorter = lister;

                    // Add event
                    roListView.ColumnClick +=
                        new System.Windows.Forms.ColumnClickEventHandler(this.roListView_Column_Header_OnClick);
                }
				DisplayGroupElements(curelem);
			}
		}
        /// <summary>
        /// When a column header is clicked, this causes the items list
        /// to be sorted by the item clicks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void roListView_Column_Header_OnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            int colClicked = e.Column;
            MyListViewComparer lister = (MyListViewComparer)
                roListView.ListViewItemSorter;

            // Set the clicked column to be sorted
            lister.SetColumnToSortBy(colClicked);
            // sort the list
            roListView.Sort();
        }

		#endregion
		/// <summary>
		/// The node is expanded first so LoadKids builds its child nodes. The matching tree node is
		/// then found by text: the decoded name for top-level groups and the MenuTitle otherwise.
		/// Groups are only navigated to; ROs also open in the editor.
		/// </summary>
		private void roListView_OnDoubleClick(object sender, EventArgs e)
		{
			// do the whole thing, why not, user is expanding.
			bool roisnotfind = false;
			System.Windows.Forms.ListView.SelectedListViewItemCollection schoseras = roListView.SelectedItems;
			// An item is expected to be selected.
			System.Windows.Forms.ListViewItem schosenv = schoseras[0];
			TreeNode tres = roTreeView.SelectedNode;
			tres.Expand();
			ObvolorXmlElement velem = (ObvolorXmlElement) schosenv.Tag;
			string tempfldname;
			if(velem.ParentNode != null && velem.ParentNode.Name == "RO_Root")
			{
				roisnotfind = true;
				tempfldname = this.CvtFldToUserFld(velem.FirstChild.Value);
			}
			else
			    tempfldname = velem.GetAttribute("MenuTitle");
			foreach(TreeNode tnd in tres.Nodes)
			{
				if(tnd.Text.Equals(tempfldname))
				{
					roTreeView.SelectedNode = tnd;
					tnd.Expand();
					this.updateRoListView(tnd);
					break;
				}
			}
			if(velem.Name == "obvolorGroup" || roisnotfind)
				return;
			this.EditRO(velem);
		}

        #endregion

		/// <summary>
		/// The designer wires this empty AfterSelect handler. The selection logic is in
		/// roTreeView_AfterSelect, which the constructor attaches.
		/// </summary>
		private void roTreeView_AfterSelect_1(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
	}
	}// end of class
}

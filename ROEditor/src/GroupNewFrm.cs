using System;
using System.Drawing;
using System.Windows.Forms;
using ROFields;
using RODBInterface;

namespace ROEditor
{
	/// <summary>
	/// Creates a top-level group: its own table (named by ROMaster's current group table), its
	/// registration in ROMaster, its group record and a copy of the field definitions. The new
	/// group is added under the root flagged TreeNotData, for Form1 to give it a tree node.
	/// </summary>
	public class GroupNewFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblGroup;
		private System.Windows.Forms.TextBox tbGroup;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private RODBInterface.RODB myrodb;
		private RODBInterface.ObvolorXmlElement rootelem;

		private System.ComponentModel.Container components = null;

		public GroupNewFrm(RODBInterface.RODB rodb, RODBInterface.ObvolorXmlElement root)
		{
			myrodb = rodb;
			rootelem = root;
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblGroup = new System.Windows.Forms.Label();
			this.tbGroup = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblGroup
			// 
			this.lblGroup.Location = new System.Drawing.Point(24, 16);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Size = new System.Drawing.Size(56, 16);
			this.lblGroup.TabIndex = 0;
			this.lblGroup.Text = "Group:";
			// 
			// tbGroup
			// 
			this.tbGroup.Location = new System.Drawing.Point(88, 16);
			this.tbGroup.Name = "tbGroup";
			this.tbGroup.Size = new System.Drawing.Size(248, 22);
			this.tbGroup.TabIndex = 1;
			this.tbGroup.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(24, 56);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(144, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(144, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// GroupNewFrm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(360, 96);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.tbGroup,
																		  this.lblGroup});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GroupNewFrm";
			this.Text = "New Group";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (tbGroup.Text == "")
			{
				MessageBox.Show("Cannot have empty group name.");
				return;
			}
			// Top groups' names are their menu titles, which must be unique as an RO's are.
			foreach (System.Xml.XmlNode sib in rootelem.ChildNodes)
				if (sib is System.Xml.XmlElement && ((System.Xml.XmlElement)sib).GetAttribute("MenuTitle") == tbGroup.Text)
				{
					MessageBox.Show("The fields used for the \"Menu\" values must be unique. The fields used in these values can be found under \"Properties\" of an RO Group. Cannot save.", "Problem saving data");
					return;
				}
			string tbl = myrodb.RODB_GetNextGroupTable();
			if (tbl == null)
				return;
			string masterid = myrodb.RODB_AddNewTable(tbl, tbGroup.Text);
			if (masterid == null)
				return;
			// The group record's text is the group's name in stored form; its ROs are elements of
			// that name.
			ObvolorXmlElement grp = (ObvolorXmlElement)rootelem.OwnerDocument.CreateElement("obvolorGroup");
			grp.InnerText = new ROField(null, null, null, 0).MakeFieldName(tbGroup.Text);
			grp.SetAttribute("MenuTitle", tbGroup.Text);
			grp.SetAttribute("Table", tbl);
			// The new table's next-id record starts at 00000001: that id is the group record's.
			grp.SetAttribute("RecID", "00000001");
			grp.SetAttribute("ParentID", "00000000");
			if (!myrodb.RODB_InsertGroup(grp))
				return;
			myrodb.RODB_CopyFieldDefs("ROMaster", tbl, 0);
			grp.MyROID = grp.GetAttribute("RecID");
			// A top group holds its fields in use (the copied field definitions) and its return
			// value, which RO.FST's writer and the definition dialog take from the top group.
			System.Collections.ArrayList copied = myrodb.RODB_GetFields(grp, (uint)EditLevel.RO_EDIT_RO);
			string inuse = "";
			foreach (ROField fld in copied)
				inuse += (inuse == "" ? "" : " ") + fld.GetRecID;
			grp.SetAttribute("FieldsInUse", inuse);
			grp.SetAttribute("RetVal", "");
			if (!myrodb.RODB_WriteGroup(grp, grp))
				return;
			grp.SetAttribute("MasterRecID", masterid);
			grp.SetAttribute("HasChild", "False");
			grp.SetAttribute("ChildLoaded", "True");
			grp.SetAttribute("TreeNotData", "True");
			rootelem.AppendChild(grp);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}

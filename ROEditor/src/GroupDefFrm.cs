/*
 * Edits one group element of an XML tree: its displayed name and its accessory page ID prefix and
 * value, which fall back to the nearest ancestor that defines them. FillInData loads the boxes and
 * snapshots them. OK compares against the snapshots, checks that the value names one in-use field,
 * and writes the element through RODB. When the value changed, it then walks the whole subtree,
 * loading unloaded children and recomputing AccPageID on the non-group items. Only a group
 * directly under RO_Root is editable.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using ROFields;
using RODBInterface;
using WelnoNo;
namespace ROEditor
{
	public class GroupDefFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblGroup;
		private System.Windows.Forms.TextBox tbGroup;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblPrefix;
		private System.Windows.Forms.Label lblValue;
		private System.Windows.Forms.TextBox tbPrefix;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.Button btnRODef;
		private System.Windows.Forms.Button btnSubDef;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private RODBInterface.RODB myrodb;
		private RODBInterface.ObvolorXmlElement elem;
		/// <summary>
		/// Holds the stored name until FillInData replaces it with the displayed form, which OK
		/// compares and substitutes in the name text.
		/// </summary>
		private string origGroup;
		private string origPrefix;
		private string origValue;
		private int dbtype;

		private System.ComponentModel.Container components = null;

		public GroupDefFrm(RODBInterface.ObvolorXmlElement pelem, RODBInterface.RODB rodb, string gpname, int idbtype)
		{
			myrodb = rodb;
			elem = pelem;
			origGroup = gpname;
			dbtype = idbtype;

			// FillInData fills and enables controls, so it must follow InitializeComponent.
			InitializeComponent();
			FillInData();
		}
		private string CvtUserFldToFld(string fldname)
		{
			if (fldname.Length < 2)
				return fldname;
			string name;
			if (Char.IsDigit(fldname, 0) == true)
				name = "__" + fldname;
			else
				name = fldname;

			string tmp1 = name.Replace(" ", "__");
			int len = tmp1.Length;
			int i;
			string establishedinvalidchars = "-._";
			string ret = "";
			for (i = 0; i < len; i++)
			{
				char let = tmp1[i];
				if ((Char.IsLetterOrDigit(let) == false) && (establishedinvalidchars.IndexOf(let) == -1))
				{
					int ival = let;
					ret += establishedinvalidchars + ival.ToString("D3");
				}
				else
				{
					ret += let;
				}
			}
			return ret;
		}
		/// <summary>
		/// Reverses CvtUserFldToFld: drops "__" before a leading digit, turns each "__" into a
		/// space, then replaces each "-._" marker and the three digits after it with that char
		/// code's character. Example: "__1st__Val-._033" gives "1st Val-._033", then "1st Val!".
		/// Markers are only searched for while six or more characters remain.
		/// </summary>
		private string CvtFldToUserFld(string fldname)
		{
			if (fldname.Length < 2)
				return fldname;
			string name;
			// for now the conversion back drops the initial "__" but this conversion won't work
			// for FieldType.ImageType!!
			if ((fldname.Substring(0, 2) == "__") && Char.IsDigit(fldname, 2))
				name = fldname.Substring(2, fldname.Length - 2);
			else
				name = fldname;
			string name1 = name.Replace("__", " ");
			int len = name1.Length;
			int i = 0;
			string establishedinvalidchars = "-._";
			string ret = "";
			int index;
			if (len < 6)
				index = -1;
			else
				index = name1.IndexOf(establishedinvalidchars, i);
			while (index >= 0)
			{
				ret += name1.Substring(i, index - i);
				string ival = name1.Substring(index+3, 3);
				int val = Convert.ToInt16(ival, 10);
				ret += Convert.ToChar(val).ToString();
				i = index+6;
				if (i + 6 > len)
					index = -1;
				else
					index = name1.IndexOf(establishedinvalidchars, i);
			}
			if (i < len)
				ret += name1.Substring(i, len - i);
			return ret;
		}
		/// <summary>
		/// Both branches return the same name; the boxes are editable only for a group whose parent
		/// is RO_Root, and OK relies on that to skip saving.
		/// </summary>
		private string DetermineGroupName()
		{
			if (((XmlElement)elem).ParentNode.Name == "RO_Root")
			{
				tbGroup.Enabled = true;
				tbPrefix.Enabled = true;
				tbValue.Enabled = true;
				return (CvtFldToUserFld(origGroup));
			}
			else
			{
				tbGroup.Enabled = false;
				tbPrefix.Enabled = false;
				tbValue.Enabled = false;
				return (CvtFldToUserFld(origGroup));
			}
		}
		private void FillInData()
		{
			tbGroup.Text = DetermineGroupName();
			string tPrefix = elem.GetAttribute("AccPageIDPrefix");
			string tValue = elem.GetAttribute("AccPageID");
			XmlNode parent = elem.ParentNode;

			// GetAttribute returns "" for a missing attribute, so each missing value comes from
			// the nearest ancestor that has it; the walk stops after RO_Root or once both are
			// found.
			while (parent != null && (tPrefix == "" || tValue == ""))
			{
				if (tPrefix == "")
					tPrefix = ((XmlElement)parent).GetAttribute("AccPageIDPrefix");
				if (tValue == "")
					tValue = ((XmlElement)parent).GetAttribute("AccPageID");
				if (parent.Name != "RO_Root")
					parent = parent.ParentNode;
				else
					parent = null;
			}
			if (tPrefix != "")
				tbPrefix.Text = tPrefix;
			else
				tbPrefix.Text = "";
			if (tValue != "")
				tbValue.Text = CvtFldToUserFld(tValue);
			else
				tbValue.Text = "";

			// Snapshots of what is displayed; OK treats a difference from these, or a Modified
			// box, as an edit.
			origGroup = tbGroup.Text;
			origPrefix = tbPrefix.Text;
			origValue = tbValue.Text;
		}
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblGroup = new System.Windows.Forms.Label();
			this.tbGroup = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.tbPrefix = new System.Windows.Forms.TextBox();
			this.lblValue = new System.Windows.Forms.Label();
			this.lblPrefix = new System.Windows.Forms.Label();
			this.btnRODef = new System.Windows.Forms.Button();
			this.btnSubDef = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblGroup
			// 
			this.lblGroup.Location = new System.Drawing.Point(24, 8);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Size = new System.Drawing.Size(56, 16);
			this.lblGroup.TabIndex = 0;
			this.lblGroup.Text = "Group:";
			// 
			// tbGroup
			// 
			this.tbGroup.Location = new System.Drawing.Point(88, 8);
			this.tbGroup.Name = "tbGroup";
			this.tbGroup.Size = new System.Drawing.Size(248, 22);
			this.tbGroup.TabIndex = 1;
			this.tbGroup.Text = "textBox1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.tbValue,
																					this.tbPrefix,
																					this.lblValue,
																					this.lblPrefix});
			this.groupBox1.Location = new System.Drawing.Point(24, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 96);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Accessory Page Access";
			// 
			// tbValue
			// 
			this.tbValue.Location = new System.Drawing.Point(72, 56);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(216, 22);
			this.tbValue.TabIndex = 3;
			this.tbValue.Text = "textBox1";
			// 
			// tbPrefix
			// 
			this.tbPrefix.Location = new System.Drawing.Point(72, 24);
			this.tbPrefix.Name = "tbPrefix";
			this.tbPrefix.Size = new System.Drawing.Size(216, 22);
			this.tbPrefix.TabIndex = 2;
			this.tbPrefix.Text = "textBox1";
			// 
			// lblValue
			// 
			this.lblValue.Location = new System.Drawing.Point(16, 56);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(48, 16);
			this.lblValue.TabIndex = 1;
			this.lblValue.Text = "Value:";
			// 
			// lblPrefix
			// 
			this.lblPrefix.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPrefix.Location = new System.Drawing.Point(16, 24);
			this.lblPrefix.Name = "lblPrefix";
			this.lblPrefix.Size = new System.Drawing.Size(48, 16);
			this.lblPrefix.TabIndex = 0;
			this.lblPrefix.Text = "Prefix:";
			// 
			// btnRODef
			// 
			this.btnRODef.Location = new System.Drawing.Point(24, 168);
			this.btnRODef.Name = "btnRODef";
			this.btnRODef.Size = new System.Drawing.Size(312, 24);
			this.btnRODef.TabIndex = 3;
			this.btnRODef.Text = "Referenced Object Definition...";
			this.btnRODef.Click += new System.EventHandler(this.btnRODef_Click);
			// 
			// btnSubDef
			// 
			this.btnSubDef.Location = new System.Drawing.Point(24, 208);
			this.btnSubDef.Name = "btnSubDef";
			this.btnSubDef.Size = new System.Drawing.Size(312, 24);
			this.btnSubDef.TabIndex = 4;
			this.btnSubDef.Text = "Subgroup Definition ...";
			this.btnSubDef.Click += new System.EventHandler(this.btnSubDef_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(24, 248);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(144, 24);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 248);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(144, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// GroupDefFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(368, 293);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.btnSubDef,
																		  this.btnRODef,
																		  this.groupBox1,
																		  this.tbGroup,
																		  this.lblGroup});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "GroupDefFrm";
			this.Text = "Group Definition";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Recomputes AccPageID from newtmpl for each direct non-group child with two or more child
		/// nodes, or one child node and a non-empty MenuTitle. Each is written at once; the first
		/// failed write returns false and leaves earlier writes in place.
		/// </summary>
		private bool ProcessRROAccPageIDChange(RODBInterface.ObvolorXmlElement mnuele, string newtmpl)
		{
			// must recompute Acc Page ID for all rro nodes
			bool success;
			XmlNode menuitem = mnuele.FirstChild;
			while (menuitem != null)
			{
				if (menuitem is RODBInterface.ObvolorXmlElement)
				{
					RODBInterface.ObvolorXmlElement tmpele = (RODBInterface.ObvolorXmlElement)menuitem;
					if (tmpele.Name != "obvolorGroup")
					{
						int cnt = menuitem.ChildNodes.Count;
						string tmstr = tmpele.GetAttribute("MenuTitle");
						if (!((cnt <= 1) && (cnt != 1 || tmstr.Equals(""))))  // dont do fields
						{
							string accpgid = tmpele.GetAccPageIDString(newtmpl);
							tmpele.SetAttribute("AccPageID", accpgid);
							success = myrodb.RODB_WriteRO(tmpele);
							if (!success)
								return false;

						}
					}
				}
				menuitem = menuitem.NextSibling;
			}
			return true;
		}
		/// <summary>
		/// Depth-first over grp: each subgroup is loaded if needed, its title is shown, and it is
		/// processed recursively. grp's own items are recomputed after each subgroup and again at
		/// the end, and any failure returns false at once.
		/// </summary>
		private bool UpdateAccPageID(RODBInterface.ObvolorXmlElement grp, string newtmpl, 
			WelnoNo.WelnoNoMessage StatMsgWindow)
		{
			bool success;
			XmlNode itemnode = grp.FirstChild;
			while (itemnode != null)
			{
				if (itemnode is RODBInterface.ObvolorXmlElement)
				{
					RODBInterface.ObvolorXmlElement mnuitem = (RODBInterface.ObvolorXmlElement)itemnode;
					if (mnuitem.Name == "obvolorGroup")
					{
						string hasc = mnuitem.GetAttribute("HasChild");
						string chld = mnuitem.GetAttribute("ChildLoaded");
						// Children are fetched only when HasChild is "True" and ChildLoaded is
						// "False"; TreeNotData goes on the dialog's element, not on the subgroup.
						if (hasc == "True" && chld == "False")
						{
							((XmlElement)this.elem).SetAttribute("TreeNotData", "True");
							// get the children
							myrodb.RODB_GetChildData(mnuitem, true);
							mnuitem.SetAttribute("ChildLoaded", "True");
						}
						StatMsgWindow.StatusMessage = mnuitem.GetAttribute("MenuTitle");
						success = UpdateAccPageID(mnuitem, newtmpl, StatMsgWindow);	// this will cause a load of the entire file.
						if (!success)
							return (false);
						success = ProcessRROAccPageIDChange(grp, newtmpl);
						if (!success)
							return false;
					}
				}
				itemnode = itemnode.NextSibling;
			}
			success = ProcessRROAccPageIDChange(grp, newtmpl);
			if (!success)
				return (false);
			return true;
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A group not directly under RO_Root was shown read-only, so nothing is saved.
			if (tbGroup.Enabled == false)
			{
				this.Close();
				return;
			}
			if (elem.ParentNode.Name == "RO_Root")
			{
				// When dbtype is 3, a top-level group needs FieldsInUse, a value and
				// GroupFieldsInUse before anything is written.
				if (dbtype == 3)
				{
					string ref1 = elem.GetAttribute("FieldsInUse");
					if (ref1 == null || ref1 == "")
					{
						MessageBox.Show("No fields defined for Referenced Objects", "Group Definition Error");
						return;
					}
					ref1 = tbValue.Text;
					if (ref1 == null || ref1 == "")
					{
						MessageBox.Show("No Value defined for this group", "Group Definition Error");
						return;
					}
					ref1 = elem.GetAttribute("GroupFieldsInUse");
					if (ref1 == null || ref1 == "")
					{
						MessageBox.Show("No fields defined for subgroup", "Group Definition Error");
						return;
					}
				}
			}
			bool success;
			bool dotheupdate = false;
			bool doTheAccPageIDUpdate = false;
			// Runs when the element has its own AccPageID and the box differs from the snapshot,
			// or whenever the user typed in the box.
			if (((elem.HasAttribute("AccPageID")) && (tbValue.Text != origValue)) || (tbValue.Modified))
			{
				string garb = "";
				ArrayList fldlist = myrodb.RODB_GetFields(elem, 2u);
				ArrayList iulist = myrodb.RODB_GetFieldsInUse(elem, fldlist, "FieldsInUse", ref(garb), true);
				// The value must hold one field name in angle brackets that exactly matches an
				// in-use field's name; each failed check shows a message and returns with nothing
				// written.
				int loc1 = tbValue.Text.IndexOf("<");
				int loc2 = tbValue.Text.IndexOf(">");
				if (!((loc1 != -1) && (loc2 != -1)))
				{
					MessageBox.Show("Missing bracket (<or>) in value definition.");
					return;
				}
				int loc3 = tbValue.Text.IndexOf("<", loc1+1);
				if (loc3 != -1)
				{
					MessageBox.Show("Cannot have two fields in accessory page id.");
					return;
				}
				string valname = tbValue.Text.Substring(loc1+1, loc2-loc1 - 1);
				bool found = false;
				for (int i=0; i<iulist.Count; i++)
				{
					ROField rof = (ROField)iulist[i];
					string fldstr = rof.GetFieldname;
					if (fldstr == valname)
						// in use.
					{
						found = true;
						break;
					}
				}
				if (found == false)
				{
					MessageBox.Show(tbValue.Text + " not in InUse field list");
					return;
				}
				dotheupdate = true;
				doTheAccPageIDUpdate = true;
				// Rebuilds the value with the bracketed name in stored form, keeping the text
				// around it. Example: "PG-<Tag Id>" has loc1 3 and loc2 10, its last index, so the
				// result is "PG-<" + "Tag__Id" + ">".
				System.Text.StringBuilder str = new System.Text.StringBuilder();
				if (loc1 > 0)
					str.Append(tbValue.Text.Substring(0, loc1 + 1));
				else
					str.Append("<");
				str.Append(CvtUserFldToFld(tbValue.Text.Substring(loc1 + 1, loc2 - loc1 - 1)));
				if (loc2 < tbValue.Text.Length - 1)
					str.Append(tbValue.Text.Substring(loc2));
				else
					str.Append(">");
				((XmlElement)this.elem).SetAttribute("AccPageID", str.ToString());
			}
			if (tbGroup.Text != origGroup)  //change in the name attribute node
			{
				RODBInterface.ObvolorXmlElement tel = elem;
				tel.FirstChild.Value = tel.FirstChild.Value.Replace(origGroup, tbGroup.Text);
				dotheupdate = true;
			}
			if (((elem.HasAttribute("AccPageIDPrefix"))  && (tbPrefix.Text != origPrefix))||
				(tbPrefix.Modified))
			{
				((XmlElement)this.elem).SetAttribute(
					"AccPageIDPrefix", tbPrefix.Text);
				dotheupdate = true;
			}
			bool updresult = true;
			// The element is written only if something changed; the subtree pass runs only after
			// that write succeeds and the value changed.
			if (dotheupdate)
				updresult = myrodb.RODB_WriteRO(elem);

			if (dotheupdate && updresult != false && doTheAccPageIDUpdate)
			{
				// Put up a status message window to alert the user as to what is happening...
				Cursor.Current = Cursors.WaitCursor;
				WelnoNoMessage StatMsgWindow = new WelnoNoMessage("Status of Accessory Page ID Change");
				// The box text, in user form, is passed as the template rather than the converted
				// attribute.
				updresult = UpdateAccPageID(elem, tbValue.Text, StatMsgWindow);
				Cursor.Current = Cursors.Default;
				StatMsgWindow.Dispose();
			}
			if (!updresult)
				MessageBox.Show("Could not save data.");
			this.Close();
		}

		private void btnRODef_Click(object sender, System.EventArgs e)
		{
			// create a field selection list gui from the InUse text
			RODefFrm rofrm = new RODefFrm(elem, myrodb, "FieldsInUse", this.tbGroup.Text, dbtype);
			rofrm.ShowDialog();
			rofrm.Dispose();
			// Refreshes the value box from the element's own or nearest ancestor's AccPageID;
			// origValue is not reset, so on OK a differing refreshed value counts as an edit when
			// the element has the attribute.
			string tValue = elem.GetAttribute("AccPageID");
			XmlNode parent = elem.ParentNode;

			while (parent != null && tValue == "")
			{
				if (tValue == "")
					tValue = ((XmlElement)parent).GetAttribute("AccPageID");
				if (parent.Name != "RO_Root")
					parent = parent.ParentNode;
				else
					parent = null;
			}
			if (tValue != "")
				tbValue.Text = CvtFldToUserFld(tValue);
			else
				tbValue.Text = "";
		}

		private void btnSubDef_Click(object sender, System.EventArgs e)
		{
			// Same dialog on the subgroup field list; unlike the definition button, nothing is
			// refreshed afterwards.
			RODefFrm rofrm = new RODefFrm(elem, myrodb, "GroupFieldsInUse", this.tbGroup.Text, dbtype);
			rofrm.ShowDialog();
			rofrm.Dispose();
		}
	}
}

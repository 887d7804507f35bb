/*
 * Dialog that edits one RO or subgroup definition held as an ObvolorXmlElement: its menu value,
 * its return value (RO level only) and which fields are in use. On open it fills the text boxes
 * from the element or from the nearest ancestor that sets them. It also loads the available and
 * in-use field lists from the RODB, keeping each ArrayList in step with its list box by index. A
 * recursive scanner checks the return value's {} and <> syntax, and a simpler scan checks the menu
 * value's <field,n,m> tokens. OK validates only changed values and writes the changed attributes
 * back through the RODB; when the menu value changed, it also rebuilds and writes MenuTitle for
 * the ROs and groups beneath the element.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using RODBInterface;
using ROFields;
using System.Collections;
using WelnoNo;

namespace ROEditor
{
	public class RODefFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblGroup;
		private System.Windows.Forms.Label lblRetVal;
		private System.Windows.Forms.Label lblMenuVal;
		private System.Windows.Forms.TextBox tbRetVal;
		private System.Windows.Forms.TextBox tbMenuVal;
		private System.Windows.Forms.Label lblGroupText;
		private System.Windows.Forms.GroupBox gbFields;
		private System.Windows.Forms.Label lblInUse;
		private System.Windows.Forms.Label lblAvail;
		private System.Windows.Forms.ListBox lboxInUse;
		private System.Windows.Forms.ListBox lboxAvail;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnNew;
        /// <summary>
        /// Database access used for every read and write in this form; the form receives it and
        /// does not create it.
        /// </summary>
        private RODBInterface.RODB myrodb;
		/// <summary>
		/// Fields not in use. The handlers read this list at lboxAvail's selected index, so every
		/// insert or removal must be made in both at the same position.
		/// </summary>
		private ArrayList AvailList;

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Fields in use, kept aligned with lboxInUse by index like AvailList. Both validators
		/// check field names against this list.
		/// </summary>
		private ArrayList InUseList;
		private RODBInterface.ObvolorXmlElement elem;
		/// <summary>
		/// RO_EDIT_RO when the constructor's fields argument is exactly "FieldsInUse", otherwise
		/// RO_EDIT_GROUP. It decides which attributes are read and written and how menu titles are
		/// rebuilt.
		/// </summary>
		private uint editlevel;
		private string strFieldsInUse;	// FieldsInUse ==  RetVal=; FieldsInUse == subgroupinuse (for Subgroups)
		/// <summary>
		/// Filled through the ref argument of RODB_GetFieldsInUse; btnOK_Click compares the rebuilt
		/// record-ID list with it to decide whether to write.
		/// </summary>
		private string origFieldsInUse;
		/// <summary>
		/// Text-box contents right after loading; OK validates and writes only values that differ
		/// from these.
		/// </summary>
		private string origRetVal;
		private string origMenuItem;
		/// <summary>
		/// Messages from the return-value scanner. ValidReturnFieldSpec creates or clears it before
		/// each scan, and syntax and missingDelimiter append to it, so it must exist before either
		/// is called.
		/// </summary>
		private System.Text.StringBuilder parseerror;
		/// <summary>
		/// hi and lo hold the span of the first error. A nonzero hi stops every scanning loop, so
		/// zero means no positional error has been recorded yet.
		/// </summary>
		private int hi;
		private int lo;
        /// <summary>
        /// Compared with dbType.ACCESS in FillInData to decide whether an empty fields list
        /// disables OK.
        /// </summary>
        private int dbtype;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// editlevel is set before InitializeComponent and FillInData, because the title and every
        /// attribute read depend on it. FillInData needs the controls, so it runs after
        /// InitializeComponent.
        /// </summary>
        public RODefFrm(ObvolorXmlElement pelem, RODB rodb, string fields, string grptxt, int idbtype)
		{
			myrodb = rodb;
			strFieldsInUse = fields;
			dbtype = idbtype;
            if (fields == "FieldsInUse") editlevel = (uint)EditLevel.RO_EDIT_RO;
            else editlevel = (uint)EditLevel.RO_EDIT_GROUP;
            elem = pelem;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			if (editlevel == (uint)EditLevel.RO_EDIT_GROUP)
				this.Text="Subgroup Definition";
			FillInData(grptxt);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblGroup = new System.Windows.Forms.Label();
			this.lblRetVal = new System.Windows.Forms.Label();
			this.lblMenuVal = new System.Windows.Forms.Label();
			this.tbRetVal = new System.Windows.Forms.TextBox();
			this.tbMenuVal = new System.Windows.Forms.TextBox();
			this.lblGroupText = new System.Windows.Forms.Label();
			this.gbFields = new System.Windows.Forms.GroupBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lboxAvail = new System.Windows.Forms.ListBox();
			this.lboxInUse = new System.Windows.Forms.ListBox();
			this.lblAvail = new System.Windows.Forms.Label();
			this.lblInUse = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbFields.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblGroup
			// 
			this.lblGroup.Location = new System.Drawing.Point(24, 0);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Size = new System.Drawing.Size(88, 16);
			this.lblGroup.TabIndex = 0;
			this.lblGroup.Text = "Group:";
			this.lblGroup.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblRetVal
			// 
			this.lblRetVal.Location = new System.Drawing.Point(16, 32);
			this.lblRetVal.Name = "lblRetVal";
			this.lblRetVal.Size = new System.Drawing.Size(96, 16);
			this.lblRetVal.TabIndex = 1;
			this.lblRetVal.Text = "Return Value:";
			this.lblRetVal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblMenuVal
			// 
			this.lblMenuVal.Location = new System.Drawing.Point(16, 64);
			this.lblMenuVal.Name = "lblMenuVal";
			this.lblMenuVal.Size = new System.Drawing.Size(96, 16);
			this.lblMenuVal.TabIndex = 2;
			this.lblMenuVal.Text = "Menu Value:";
			this.lblMenuVal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbRetVal
			// 
			this.tbRetVal.Location = new System.Drawing.Point(120, 32);
			this.tbRetVal.Name = "tbRetVal";
			this.tbRetVal.Size = new System.Drawing.Size(464, 22);
			this.tbRetVal.TabIndex = 4;
			this.tbRetVal.Text = "textBox1";
			// 
			// tbMenuVal
			// 
			this.tbMenuVal.Location = new System.Drawing.Point(120, 64);
			this.tbMenuVal.Name = "tbMenuVal";
			this.tbMenuVal.Size = new System.Drawing.Size(464, 22);
			this.tbMenuVal.TabIndex = 5;
			this.tbMenuVal.Text = "textBox1";
			// 
			// lblGroupText
			// 
			this.lblGroupText.Location = new System.Drawing.Point(120, 0);
			this.lblGroupText.Name = "lblGroupText";
			this.lblGroupText.Size = new System.Drawing.Size(464, 16);
			this.lblGroupText.TabIndex = 7;
			this.lblGroupText.Text = "label1";
			// 
			// gbFields
			// 
			this.gbFields.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.btnNew,
																				   this.btnRemove,
																				   this.btnEdit,
																				   this.btnAdd,
																				   this.lboxAvail,
																				   this.lboxInUse,
																				   this.lblAvail,
																				   this.lblInUse});
			this.gbFields.Location = new System.Drawing.Point(8, 112);
			this.gbFields.Name = "gbFields";
			this.gbFields.Size = new System.Drawing.Size(704, 224);
			this.gbFields.TabIndex = 8;
			this.gbFields.TabStop = false;
			this.gbFields.Text = "Fields";
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(608, 48);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(80, 24);
			this.btnNew.TabIndex = 7;
			this.btnNew.Text = "New...";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Enabled = false;
			this.btnRemove.Location = new System.Drawing.Point(272, 144);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 24);
			this.btnRemove.TabIndex = 6;
			this.btnRemove.Text = "Remove>>";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Enabled = false;
			this.btnEdit.Location = new System.Drawing.Point(272, 96);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(80, 24);
			this.btnEdit.TabIndex = 5;
			this.btnEdit.Text = "Edit...";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Enabled = false;
			this.btnAdd.Location = new System.Drawing.Point(272, 48);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 24);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = "<< Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lboxAvail
			// 
			this.lboxAvail.ItemHeight = 14;
			this.lboxAvail.Location = new System.Drawing.Point(376, 48);
			this.lboxAvail.Name = "lboxAvail";
			this.lboxAvail.Size = new System.Drawing.Size(216, 144);
			this.lboxAvail.TabIndex = 3;
			// 
			// lboxInUse
			// 
			this.lboxInUse.ItemHeight = 14;
			this.lboxInUse.Location = new System.Drawing.Point(24, 48);
			this.lboxInUse.Name = "lboxInUse";
			this.lboxInUse.Size = new System.Drawing.Size(216, 144);
			this.lboxInUse.TabIndex = 2;
			// 
			// lblAvail
			// 
			this.lblAvail.Location = new System.Drawing.Point(384, 24);
			this.lblAvail.Name = "lblAvail";
			this.lblAvail.Size = new System.Drawing.Size(80, 16);
			this.lblAvail.TabIndex = 1;
			this.lblAvail.Text = "Available:";
			// 
			// lblInUse
			// 
			this.lblInUse.Location = new System.Drawing.Point(24, 24);
			this.lblInUse.Name = "lblInUse";
			this.lblInUse.Size = new System.Drawing.Size(64, 16);
			this.lblInUse.TabIndex = 0;
			this.lblInUse.Text = "In Use:";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(512, 376);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(616, 376);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			// 
			// RODefFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(792, 437);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.gbFields,
																		  this.lblGroupText,
																		  this.tbMenuVal,
																		  this.tbRetVal,
																		  this.lblMenuVal,
																		  this.lblRetVal,
																		  this.lblGroup});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "RODefFrm";
			this.Text = "Referenced Object Definition";
			this.gbFields.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Appends names from AvailList to lboxAvail, skipping null names. It does not clear the
		/// box first.
		/// </summary>
		private void FillInAvailable()
		{
            ROFields.ROField f;
			for(int i = 0; i < AvailList.Count; i++)
			{
                f = (ROFields.ROField)AvailList[i];
                if (f.GetFieldname != null)
                    lboxAvail.Items.Add(f.GetFieldname);
			}
		}

		/// <summary>
		/// The available list is fetched first because RODB_GetFieldsInUse is given it. If
		/// InUseList comes back null, lboxInUse stays empty.
		/// </summary>
		private void SetUpListBoxes()
        {
            AvailList = myrodb.RODB_GetFields(elem, editlevel);
			// Fill In fields already in use
			InUseList = myrodb.RODB_GetFieldsInUse(elem,AvailList,strFieldsInUse,ref origFieldsInUse,true);
			FillInAvailable();
            ROFields.ROField f;
			if (InUseList != null)
			{
				for(int i = 0; i < InUseList.Count; i++)
				{
                    f = (ROFields.ROField)InUseList[i];
                    if (f.GetFieldname != null)
                        lboxInUse.Items.Add(f.GetFieldname);
				}
			}
		}
		
		/// <summary>
		/// Shows the menu value, and at RO level the return value. Each one comes from elem or,
		/// when elem's attribute is empty, from the nearest ancestor that has it, and is shown
		/// through CvtFldToUserFld.
		/// </summary>
		private void DoValueTextBoxes()
		{
			string strRetVal="";
			string strMenu="";
			RODBInterface.ObvolorXmlElement tmpele;
			if (editlevel == (uint)EditLevel.RO_EDIT_GROUP)
			{
				strMenu = ((XmlElement)elem).GetAttribute("GroupMenuItem");
				tbRetVal.Visible = false;
				lblRetVal.Visible = false;
				tmpele = (ObvolorXmlElement)((XmlNode)elem).ParentNode;
				// Climbs parents until a value is found. RO_Root is read but is the last element
				// checked, so the walk never goes above it.
				while ((tmpele!=null) && (strMenu == ""))
				{
					if (strMenu == "")
						strMenu = ((XmlElement)tmpele).GetAttribute("GroupMenuItem");
					if (((XmlNode)tmpele).Name != "RO_Root")
						tmpele = (ObvolorXmlElement)((XmlNode)tmpele).ParentNode;
					else
						tmpele=null;
				}
				if (strMenu != "")
					tbMenuVal.Text = CvtFldToUserFld(strMenu);
				else
					tbMenuVal.Text = "";
			}
			else
			{
				strMenu = ((XmlElement)elem).GetAttribute("MenuItem");
				strRetVal = ((XmlElement)elem).GetAttribute("RetVal");
				tbRetVal.Visible = true;
				lblRetVal.Visible = true;

				tmpele = (ObvolorXmlElement)((XmlNode)elem).ParentNode;
				// Both values are sought in one climb. Once either is found it is kept while the
				// climb goes on for the other; for example, RetVal may come from elem and MenuItem
				// from its grandparent.
				while ((tmpele!=null) && ((strMenu == "")|| (strRetVal == "")))
				{
					if (strMenu == "")
						strMenu = ((XmlElement)tmpele).GetAttribute("MenuItem");
					if (strRetVal == "")
						strRetVal = ((XmlElement)tmpele).GetAttribute("RetVal");
					if (((XmlNode)tmpele).Name != "RO_Root")
						tmpele = (ObvolorXmlElement)((XmlNode)tmpele).ParentNode;
					else
						tmpele=null;
				}
				if (strMenu != "")
					tbMenuVal.Text = CvtFldToUserFld(strMenu);
				else
					tbMenuVal.Text = "";
				if (strRetVal != "")
					tbRetVal.Text = CvtFldToUserFld(strRetVal);
				else
					tbRetVal.Text = "";
			}
		}

		private void FillInData(string grptxt)
		{
			lblGroupText.Text=grptxt;
			DoValueTextBoxes();
			SetUpListBoxes();

			// Do stuff for adding and removing fields
			lboxInUse.Enter += new EventHandler(lboxInUse_GotFocus);
			lboxAvail.Enter += new EventHandler(lboxAvail_GotFocus);
			// The originals are taken after the boxes are filled, so OK can tell user edits apart
			// from inherited values.
			origRetVal = tbRetVal.Text;
			origMenuItem = tbMenuVal.Text;
			string tmpfieldsinuse;
			// For an Access database, a top-level element whose own fields attribute is missing or
			// empty starts with OK disabled. btnAdd_Click enables it once a field is added.
			if ((((XmlNode)elem).ParentNode.Name == "RO_Root") && (dbtype==(int)dbType.ACCESS))
			{
				if (editlevel == (uint)EditLevel.RO_EDIT_RO)
					tmpfieldsinuse = ((XmlElement)elem).GetAttribute("FieldsInUse");
				else
					tmpfieldsinuse = ((XmlElement)elem).GetAttribute("GroupFieldsInUse");
				if ((tmpfieldsinuse == null) || (tmpfieldsinuse == ""))
					btnOK.Enabled = false;
			}
		}

		/// <summary>
		/// Entering one box clears the other's selection, so btnEdit_Click (which checks lboxInUse
		/// first) acts on the box last used, and only the matching move button is enabled.
		/// </summary>
		protected void lboxInUse_GotFocus(object sender, EventArgs e)
		{
			lboxAvail.ClearSelected();
			btnRemove.Enabled=true;
			btnAdd.Enabled=false;
			btnEdit.Enabled=true;
		}
		protected void lboxAvail_GotFocus(object sender, EventArgs e)
		{
			lboxInUse.ClearSelected();
			btnAdd.Enabled=true;
			btnRemove.Enabled=false;
			btnEdit.Enabled=true;
		}

		/// <summary>
		/// Moves the selected in-use field to the end of the available list as a new ROField with
		/// the same name, IDs and type. Box and ArrayList lose the same index so they stay aligned.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			if (lboxInUse.SelectedIndex >= 0)
			{
				int tmpint = lboxInUse.SelectedIndex;
				lboxInUse.Items.RemoveAt(tmpint);
                ROFields.ROField tmpfield = (ROFields.ROField)InUseList[tmpint];
                ROFields.ROField newfield = new ROFields.ROField(tmpfield.GetFieldname, tmpfield.GetRecID, tmpfield.GetMasterRecID, tmpfield.GetFieldType);
				AvailList.Add(newfield);
				lboxAvail.Items.Add(newfield.GetFieldname);
				InUseList.RemoveAt(tmpint);
				lboxAvail.Refresh();
				lboxInUse.Refresh();
			}
		}

		/// <summary>
		/// Mirror of btnRemove_Click in the other direction. It also re-enables OK, which
		/// FillInData may have disabled.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if (lboxAvail.SelectedIndex >= 0)
			{
				int tmpint = lboxAvail.SelectedIndex;
				lboxAvail.Items.RemoveAt(tmpint);
                ROFields.ROField tmpfield = (ROFields.ROField)AvailList[tmpint];
                ROFields.ROField newfield = new ROFields.ROField(tmpfield.GetFieldname, tmpfield.GetRecID, tmpfield.GetMasterRecID, tmpfield.GetFieldType);
				InUseList.Add(newfield);
				lboxInUse.Items.Add(newfield.GetFieldname);
				AvailList.RemoveAt(tmpint);
				lboxAvail.Refresh();
				lboxInUse.Refresh();
                btnOK.Enabled = true;
			}
		}


		/// <summary>
		/// Records the error span and message. ValidReturnFieldSpec stops on any message even when
		/// hi is still zero.
		/// </summary>
		private void syntax(string prob, int start, int end)
		{
			lo=start;hi=end;
			parseerror.Append("Invalid Syntax - ");
			parseerror.Append(prob);
		}

		/// <summary>
		/// Records the span and a message naming the character found at chr's position in delim; a
		/// character not in delim gives "?".
		/// </summary>
		void missingDelimiter(char chr, int start, int end)
		{
			lo = start; hi = end;
			string delim = "{}{<><";
			int pos = delim.IndexOf(chr, 0);
			parseerror.Append("Couldn't find matching ");
			if (pos > -1)
				parseerror.Append(delim.Substring(pos, 1));
			else
				parseerror.Append("?");
		}

		bool isWhiteSpace(char chr)
		{
			// The null character is explicitly not whitespace.
			return chr != 0 && " \t\n\r".IndexOf(chr) != -1;
		}

		/// <summary>
		/// Returns 1 when the last non-whitespace character in str[start..end] is chr, else 0.
		/// Example: "{a} " with chr '}' trims the space and returns 1. An all-whitespace range
		/// returns 0.
		/// </summary>
		int endsIn(char chr,string str, int start, int end)
		{
			// trim off trailing whitespace
			while(start <= end && isWhiteSpace(str[end]))
				end--;
			if(start <= end && str[end] == chr)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// Checks the text inside one top-level {} pair, with start and end excluding the braces.
		/// It looks only at the first &lt;, &gt;, {, } or = found: a nested { requires the text to
		/// end in }, while &lt;, } or &gt; is an error. Finding = or none of these passes.
		/// </summary>
		void processBrace(string str, int start, int end)
		{
			// Count end-start+1 covers str[start..end] inclusive.
			int posfnd = str.IndexOfAny("<>{}=".ToCharArray(),start,end-start+1);
			if (posfnd != -1)
			{
				switch(str[posfnd])
				{
					case '{':
						if(endsIn('}',str, posfnd, end) == 0)
						{
							syntax("should end with }", posfnd, end);
						}
						break;
					case '<':
						syntax("< not permitted here", posfnd, posfnd);
						break;
					case '}':
						syntax("} not permitted here",start, posfnd );
						break;
					case '>':
						syntax("> not permitted here",start, posfnd );
						break;
					case '=':
						break;
					case '|':
						break;
				}
			}
		}

		/**
		*	Scan for matching '}', processing as we go. Handle '<' and '{'
		*	recursively.
		*/
		int findMatchingBrace(string str,
												int start, int end)
		{
			// start is the index of a '{'. Returns the index of its matching '}', since the loop
			// stops without stepping past it, or the index where scanning stopped on an error.
			// Example: "{a}" from 0 scans 'a', stops at 2 and returns 2.
			int i = start + 1;
			int fieldstart = i;
			int matched = 1;
 
			while(hi == 0 && i <= end && matched != 0)
			{
				char chr = str[i];
				switch(chr)
				{
					case '{':
						// The nested call returns the index of its own '}', which the increment
						// steps over; "{x{y}z}" therefore continues at 'z'.
						i = findMatchingBrace(str, i, end);
						i++; /* final } */
						break;

					case '}':
						matched = 0;
						break;

					case '>':
						missingDelimiter(chr, fieldstart, i);
						break;

					case '<':
						// Count end-i searches str[i+1..end]. A <...> name is skipped whole, so a
						// { or } before its > is reported as an unmatched < rather than treated as
						// nesting.
						int posfnd = str.IndexOfAny("{}<>".ToCharArray(),i+1, end-i);
						if (posfnd == -1)
						{
							missingDelimiter(chr, fieldstart, end);
						}
						else if (str[posfnd] != '>')
						{
							missingDelimiter(chr, fieldstart, posfnd);
						}
						else
						{
							fieldstart = i = posfnd + 1;
						}
						break;
					default:
						i++;
						break;
				}
			}
			// Running past end without finding '}' reports the opening brace.
			if(hi == 0 && matched != 0)
				missingDelimiter('{', start, end);

			return i;
		}

		/// <summary>
		/// Scans str[start..end] left to right. {...} groups are matched recursively and their
		/// contents checked by processBrace, each &lt;name&gt; must match an in-use field, and a
		/// stray } or &gt; is an error. The first error is shown in a message box and false is
		/// returned. Empty input, where end is below start, passes.
		/// </summary>
		private bool ValidReturnFieldSpec(string str,int start, int end)
		{
			if (parseerror == null)
				parseerror = new System.Text.StringBuilder();
			else
				parseerror.Remove(0,parseerror.Length);
			int i = start;
			int fieldstart = start;
			int matched;
			// Reset before scanning because hi also stops findMatchingBrace.
			lo = hi = 0;
 
			while(hi == 0 && parseerror.Length == 0 && i <= end)
			{
				char chr = str[i];
				switch(chr)
				{
					case '{':
						matched = this.findMatchingBrace(str, i, end);
						if( hi == 0)
						{
							processBrace(str, i+1, matched-1);
							// Scanning resumes just after the closing brace.
							i = matched + 1;
							fieldstart = i;
						}
						break;

					case '}':
						missingDelimiter(chr, fieldstart, i);
						break;

					case '>':
						missingDelimiter(chr, fieldstart, i);
						break;

					case '<':
						int oldpos = i+1;
						i = str.IndexOfAny("<>{}".ToCharArray(),i+1, end-i);
						if (i == -1)
							missingDelimiter('<', start, end);
						else if (str[i] != '>') 
							missingDelimiter('<', start, i);
						else
						{
							// The name is the text between < and >, compared case-sensitively with
							// each in-use field name.
							string tmpstr = str.Substring(oldpos, i - oldpos);
							bool fnd = false;
							for(int j = 0; j < InUseList.Count; j++)
							{
                                ROFields.ROField tmpfield = (ROFields.ROField)InUseList[j];
								string tmpfieldname = tmpfield.GetFieldname;
								if (tmpstr == tmpfieldname)
								{
									fnd = true;
									break;
								}
							}
							if (!fnd)
								syntax(tmpstr + " invalid field name", oldpos, i);
							start = i+1;
							i++;
						}
						break;
					default:
						i++;
						break;
				}
			}
			if(parseerror.Length > 0)
			{
				MessageBox.Show(parseerror.ToString(),"Error in validating return value");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks each &lt;...&gt; token of the menu value. Text after a first comma, and after a
		/// second one, must parse as Int32, and the name before the first comma must match an
		/// in-use field. Example: "&lt;Name,10,2&gt;" checks "10", then "2", then "Name". It stops
		/// at the first failure with a message box.
		/// </summary>
		private bool ValidFieldSpec(string field)
		{
			int posbegin = field.IndexOf("<");
			int posend;
			int offset = 0;
			while(posbegin != -1)
			{
				// Math.Max keeps the search for > after the previous token's closing >.
				posend = field.IndexOf(">",Math.Max(offset,posbegin));
				if (posend == -1)
				{
					MessageBox.Show("Missing > in Menu value.");
					return false;
				}
				string tmpstr = field.Substring(posbegin + 1,posend - posbegin - 1);
				int posfnd = tmpstr.IndexOf(",");
				if (posfnd != -1)
				{
					int posfnd2 = tmpstr.IndexOf(",",posfnd+1);
					if (posfnd2 != -1)
					{
						// An empty middle part, as in "<Name,,2>", skips the first number check.
						if (posfnd2 - posfnd > 1)
						{
							string fmtstr = tmpstr.Substring(posfnd+1,posfnd2 - posfnd-1);
							try
							{
								int i = Convert.ToInt32(fmtstr);
							}
							catch(System.Exception exerr)
							{
								MessageBox.Show(exerr.Message,"invalid format number");
								return false;
							}
						}
						// An empty last part, as in "<Name,10,>", fails Convert.ToInt32 and is
						// reported as an invalid format number.
						if (posfnd2 < tmpstr.Length)
						{
							string fmtstr = tmpstr.Substring(posfnd2+1,tmpstr.Length-posfnd2-1);
							try
							{
								int i = Convert.ToInt32(fmtstr);
							}
							catch(System.Exception exerr)
							{
								MessageBox.Show(exerr.Message,"invalid format number");
								return false;
							}
						}
					}
					else
					{
						string fmtstr = tmpstr.Substring(posfnd+1);
						try
						{
							int i = Convert.ToInt32(fmtstr);
						}
						catch(System.Exception exerr)
						{
							MessageBox.Show(exerr.Message,"invalid format number");
							return false;
						}
					}
					// Only the part before the first comma is the field name.
					tmpstr = tmpstr.Substring(0,posfnd);
				}
				bool fnd=false;
				for(int i = 0; i < InUseList.Count; i++)
				{
                    ROFields.ROField tmpfield = (ROFields.ROField)InUseList[i];
					string tmpfieldname = tmpfield.GetFieldname;
					if (tmpstr == tmpfieldname) 
					{
						fnd=true;
						break;
					}
				}
				if (!fnd)
				{
					MessageBox.Show("Menu Value not in In Use field list");
					return false;
				}
				if (posbegin > field.Length)
					posbegin = -1;
				else 
				{
					offset = posend+1;
					posbegin = field.IndexOf("<",posbegin+1);
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds MenuTitle for the direct child ROs of mnuele that already have children and
		/// a title, and writes each one. Returns false at the first write that fails.
		/// </summary>
		private bool ProcessRROMenuChange(RODBInterface.ObvolorXmlElement mnuele, string newtmpl)
		{
			bool retcd;
			XmlNode xcrNode = ((XmlNode)mnuele).FirstChild;	//xcrNode.ChildNodes.Item(i); is xcrNode.ChildNodes[i]  BTW
			while (xcrNode != null)
			{	// Look through all children
				if (xcrNode is RODBInterface.ObvolorXmlElement)	// determine if it is Obvolor 
				{
					RODBInterface.ObvolorXmlElement tmpvlnelem = (RODBInterface.ObvolorXmlElement)xcrNode;
					if (tmpvlnelem.Name != "obvolorGroup")	// Is this an RO (not an obvolorGroup)?
					{
						int n = xcrNode.ChildNodes.Count;
						string tmptext = ((XmlElement)tmpvlnelem).GetAttribute("MenuTitle");
						if (n>=1 && !tmptext.Equals(""))
						{	
							// RO titles are built with false here, while group titles in
							// UpdateMenuTitles use true.
							string strmeni = tmpvlnelem.GetMenuString(newtmpl, false);
							((XmlElement)tmpvlnelem).SetAttribute("MenuTitle", strmeni);
							retcd = myrodb.RODB_WriteRO(tmpvlnelem);
							if (!retcd)
								return false;
						}
					}
				}
				xcrNode=xcrNode.NextSibling;
			}
			return true;
		}

		/// <summary>
		/// Walks mnuele's child groups depth first, loading any children not yet loaded. A group
		/// that carries its own stredittype attribute is skipped, so it and its subtree keep their
		/// own template. At RO level it rewrites MenuTitle for the direct ROs of mnuele; at group
		/// level it rebuilds and writes each visited group's MenuTitle after that group's subtree.
		/// </summary>
		private bool UpdateMenuTitles(RODBInterface.ObvolorXmlElement mnuele, string newtmpl, string stredittype, WelnoNoMessage StatMsgWindow)
		{
			bool retcd;
			string tmphaschild,tmpchildloaded;
			XmlNode xcrNode = ((XmlNode)mnuele).FirstChild;	//xcrNode.ChildNodes.Item(i); is xcrNode.ChildNodes[i]  BTW
			while (xcrNode != null)
			{	// Look through all children
				if (xcrNode is RODBInterface.ObvolorXmlElement)	// determine if it is Obvolor 
				{
					RODBInterface.ObvolorXmlElement tmpvlnelem = (RODBInterface.ObvolorXmlElement)xcrNode;
					if ((tmpvlnelem.Name == "obvolorGroup") &&
						(!((XmlElement)tmpvlnelem).HasAttribute(stredittype))) // Is this a group (obvolorGroup)?
					{
						tmphaschild = ((XmlElement)tmpvlnelem).GetAttribute("HasChild");
						tmpchildloaded = ((XmlElement)tmpvlnelem).GetAttribute("ChildLoaded");
						// Children are fetched only when HasChild is "True" and ChildLoaded is
						// exactly "False". ChildLoaded is then set so a later pass does not fetch
						// them again.
						if ((tmphaschild == "True") && (tmpchildloaded == "False"))
						{	// Has child so lets get all the data
							myrodb.RODB_GetChildData(tmpvlnelem,true);
							((XmlElement)tmpvlnelem).SetAttribute("ChildLoaded","True");
						}

						StatMsgWindow.StatusMessage = ((XmlElement)tmpvlnelem).GetAttribute("MenuTitle");
						retcd = UpdateMenuTitles(tmpvlnelem,newtmpl,stredittype,StatMsgWindow);
						if (!retcd)
							return false;

                        if (editlevel == (uint)EditLevel.RO_EDIT_RO)
						{
							// This passes mnuele, not the child group, so the current level's ROs
							// are rewritten once for each qualifying subgroup. The child's own ROs
							// are handled inside the recursive call.
							retcd = ProcessRROMenuChange(mnuele,newtmpl);
							if (!retcd)
								return false;
						}
						else if (editlevel == (uint)EditLevel.RO_EDIT_GROUP)
						{	// We need to first update the menus then write out the changes
						// Update the Menu
							string strmeni = tmpvlnelem.GetMenuString(newtmpl,true);
							((XmlElement)tmpvlnelem).SetAttribute("MenuTitle", strmeni);
							retcd = myrodb.RODB_WriteGroup(xcrNode, tmpvlnelem);
							if (!retcd)
								return false;
						}
					}
				}
				xcrNode=xcrNode.NextSibling;
			}
			// At RO level the direct ROs of mnuele are rewritten here too, which covers levels
			// that have no qualifying subgroups.
			if (stredittype == "MenuItem")
			{
				retcd = ProcessRROMenuChange(mnuele,newtmpl);
				if (!retcd)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Converts displayed text to stored form. A leading digit gets a "__" prefix and each
		/// space becomes "__". Any character other than a letter, digit, '-', '.' or '_' becomes
		/// "-._" plus its code in at least three decimal digits. Example: "2 a/b" becomes
		/// "__2__a-._047b". Text shorter than two characters is returned unchanged.
		/// </summary>
		private string CvtUserFldToFld(string fldname)
		{	// first replace all spaces with __
			string spaceconv;
            if (fldname.Length < 2)
                return fldname;
			if (Char.IsDigit(fldname,0))
				spaceconv = "__"+fldname;
			else
				spaceconv = fldname;

			string newstr = spaceconv.Replace(" ","__");

			int n = newstr.Length;
			int i = 0;
			string acchars = "-._";
			string retstr="";
			while (i<n)
			{
				char chr = newstr[i];
				if ((Char.IsLetterOrDigit(chr))||(acchars.IndexOf(chr) != -1)) //Found Char that is Number, Letter or [-._]
					retstr += chr.ToString();
				else
				{
					int tmpstr = (int)chr;
					retstr += acchars+tmpstr.ToString("D3");
				}
				i++;
			}
			return retstr;
		}

		/// <summary>
		/// Reverses CvtUserFldToFld. It drops a leading "__" only when a digit follows, turns each
		/// remaining "__" into a space, and replaces each "-._" followed by three digits with the
		/// character of that code. Example: "__2__a-._047b" gives "2 a/b". Text shorter than six
		/// characters after the space step decodes no escapes.
		/// </summary>
		private string CvtFldToUserFld(string fldname)
		{
			string spaceconv;
			const string acchars="-._";
            if (fldname.Length < 2)
                return fldname;
			// The prefix is removed before the "__" replacement; otherwise it would become a
			// leading space.
			if (fldname.Substring(0,2) == "__" && Char.IsDigit(fldname,2))
				spaceconv = fldname.Substring(2,(fldname.Length-2));
			else
				spaceconv = fldname;

			string newstr = spaceconv.Replace("__"," ");

			int n = newstr.Length;
			int i=0;
			int fnd;
			string retstr="";
			if (newstr.Length<6)
				fnd = -1;
			else
				fnd = newstr.IndexOf(acchars,i);
            while (fnd >= 0)
			{
				retstr += newstr.Substring(i,fnd - i);
				string tmpstr = newstr.Substring(fnd+3,3);
				int tmpint = Convert.ToInt16(tmpstr,10);
				retstr += Convert.ToChar(tmpint).ToString();
				i=fnd+6;
				// Searching stops once fewer than six characters remain, which is the length of
				// one escape.
				if ((i + 6) > n)
					fnd = -1;
				else
					fnd = newstr.IndexOf(acchars,i);
			}
			if (i < n)
				retstr += newstr.Substring(i,n - i);
			return retstr;
		}

		/// <summary>
		/// Validates changed values first and returns, leaving the dialog open, if either fails.
		/// Then it sets only the attributes that changed for this level, writes elem, and rebuilds
		/// menu titles below elem when the menu value changed.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool retcd;
			if(origRetVal != tbRetVal.Text)
			{
				retcd = ValidReturnFieldSpec(tbRetVal.Text,0,tbRetVal.Text.Length-1);
				if (!retcd)
					return;
			}
			if (origMenuItem != tbMenuVal.Text)
			{//Check syntax of Menu Value
				retcd = ValidFieldSpec(tbMenuVal.Text);
				if (!retcd)
					return;
			}
			string fldsinuse = origFieldsInUse;
			string ninuse = null;
			// ninuse holds the in-use record IDs joined by spaces in list order, and stays null
			// when no field has a name. For example, IDs 12 and 40 give "12 40".
			for (int i = 0; i < InUseList.Count; i++)
			{
                ROFields.ROField tmpfield = (ROFields.ROField)InUseList[i];
                if (tmpfield.GetFieldname != null)
				{
					ninuse += tmpfield.GetRecID;
					if ((i+1) < InUseList.Count) ninuse += " ";
				}
			}
			string editbase=null;
			bool dochanges = false;
            if (editlevel == (uint)EditLevel.RO_EDIT_RO)
			{
				// RetVal is stored in converted form, while the menu text is stored exactly as
				// typed.
				if (tbRetVal.Text != origRetVal)  
				{
					dochanges = true;
					((XmlElement)elem).SetAttribute("RetVal", CvtUserFldToFld(tbRetVal.Text));
				}
				if (tbMenuVal.Text != origMenuItem)  
				{
					dochanges = true;
					((XmlElement)elem).SetAttribute("MenuItem", tbMenuVal.Text);
					editbase="MenuItem";
				}
				if (ninuse != origFieldsInUse)  
				{
					((XmlElement)elem).SetAttribute("FieldsInUse", ninuse);
					dochanges = true;
				}
			}
			else if (editlevel == (uint)EditLevel.RO_EDIT_GROUP)
			{
				if (tbMenuVal.Text != origMenuItem)  
				{
					dochanges = true;
					((XmlElement)elem).SetAttribute("GroupMenuItem", tbMenuVal.Text);
					editbase="GroupMenuItem";
				}
				if (ninuse != origFieldsInUse)  
				{
					((XmlElement)elem).SetAttribute("GroupFieldsInUse", ninuse);
					dochanges = true;
				}
			}
			if (dochanges) 	// Lets just indicate that this has changed
			{
				// elem is written once for all attribute changes, before any menu-title updates.
				retcd = myrodb.RODB_WriteRO(elem);
				if(editbase != null)
				{	// Lets do the real update of all the menu titles
					Cursor.Current = Cursors.WaitCursor;
					WelnoNoMessage StatMsgWindow;
					StatMsgWindow = new WelnoNo.WelnoNoMessage("Status of Menu Title Change");
					
					// The new menu text serves as the template. editbase names the attribute whose
					// presence on a subgroup stops the walk at that subgroup.
					retcd = UpdateMenuTitles(elem, tbMenuVal.Text, editbase,StatMsgWindow);
					StatMsgWindow.Dispose();
                    ((XmlElement)elem).SetAttribute("TreeNotData", "True");
					Cursor.Current = Cursors.Default;
				}
                // Climbs from elem to the nearest element holding Schema or FieldsInUse. If that
                // element holds Schema, the attribute is removed and RODB_GetSchema is called for
                // elem.
                if (editlevel == (uint)EditLevel.RO_EDIT_RO)  // Need to recheck schema for top level only
				{
					RODBInterface.ObvolorXmlElement tmpele = elem;
					while (tmpele != null)
					{
						if (((XmlElement)tmpele).HasAttribute("Schema") ||
							((XmlElement)tmpele).HasAttribute("FieldsInUse"))
							break;

						// before going up to the parent - make sure we have it
						tmpele = (RODBInterface.ObvolorXmlElement)((XmlNode)tmpele).ParentNode;
					}
					if (((XmlElement)tmpele).HasAttribute("Schema"))
					{
						((XmlElement)tmpele).RemoveAttribute("Schema");
						System.Xml.Schema.XmlSchema schema = myrodb.RODB_GetSchema(elem);
					}
				}
			}
			// OK closes the form only here, so a refused value above leaves it open for the
			// correction instead of dropping every change.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Edits the selected field, taking the in-use selection first and the available one
		/// otherwise. Only the listed type values open FieldTypeDefFrm; all others open
		/// FieldCombFrm. Both dialogs receive both lists. Afterwards only the box the field came
		/// from is rebuilt from its ArrayList, skipping null names.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// first Get selection - if none, exit
            ROFields.ROField fld;
			bool type=true;
			int i = lboxInUse.SelectedIndex; 
			if (i >= 0)
                fld = (ROFields.ROField)InUseList[i];
			else
			{
				type = false;
				i = lboxAvail.SelectedIndex; 
				if (i >= 0)
                    fld = (ROFields.ROField)AvailList[i];
				else
					return;
			}
			switch(fld.GetFieldType)
			{
				case 1: case 2: case 4: case 8: case 10: case 32:
					FieldTypeDefFrm dlg1 = new FieldTypeDefFrm(fld, myrodb, elem, editlevel, AvailList, InUseList);
					dlg1.ShowDialog();
					dlg1.Dispose();
                    break;
				default:
                    FieldCombFrm dlg2 = new FieldCombFrm(fld, myrodb, elem, editlevel, fld.GetFieldname, AvailList, InUseList);
                    dlg2.ShowDialog();
                    dlg2.Dispose();
                    break;
			}

            // Now update the names of the tables
			if (type)
			{
				lboxInUse.Items.Clear();
				for(i = 0; i < InUseList.Count; i++)
				{
                    fld = (ROFields.ROField)InUseList[i];
                    if (fld.GetFieldname != null)
						lboxInUse.Items.Add(fld.GetFieldname);
				}
			}
			else
			{
				lboxAvail.Items.Clear();
				for(i = 0; i < AvailList.Count; i++)
				{
                    fld = (ROFields.ROField)AvailList[i];
                    if (fld.GetFieldname != null)
						lboxAvail.Items.Add(fld.GetFieldname);
				}
			}
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// Create a dummy Field so if the cancel button is pushed we know not to make a change
            ROFields.ROField tmpfld = new ROFields.ROField(null, null, null, 0);
			// Now call the dialog to do the work
            FieldTypeDefFrm dlg1 = new FieldTypeDefFrm(tmpfld, myrodb, elem, editlevel, AvailList, InUseList);
            dlg1.ShowDialog();
            dlg1.Dispose();
			// lets see if they clicked the cancel button - if so we can get out now
            if (tmpfld.GetFieldname != null)
			{
				// The new field joins the available list, so the user must still add it before it
				// is in use.
				AvailList.Add(tmpfld);  // Lets add it so we can add the new field to the avail list
				lboxAvail.Items.Add(tmpfld.GetFieldname);
			}
		}
	}
}

/*
 * Lets the user name a field and pick its kind, then hands the field object on. Single line,
 * formatted single line, variable text, table and X/Y plot go to FieldTextFrm, combination goes to
 * FieldCombFrm, and an image field is saved here through RODB. The constructor presets the choice
 * from an existing field's type code and records its stored name and type. original_type staying 0
 * marks a new field, which decides between creating and updating a record.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ROFields;
using RODBInterface;

namespace ROEditor
{
	public class FieldTypeDefFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFldName;
		private System.Windows.Forms.TextBox tbFieldName;
		private System.Windows.Forms.GroupBox gbFldType;
		private System.Windows.Forms.RadioButton rbSingleLine;
		private System.Windows.Forms.RadioButton rbFormSingleLine;
		private System.Windows.Forms.RadioButton rbVariableTxt;
		private System.Windows.Forms.RadioButton rbTable;
		private System.Windows.Forms.RadioButton rbXYPlot;
		private System.Windows.Forms.RadioButton rbImage;
		private System.Windows.Forms.RadioButton rbCombination;
		private System.Windows.Forms.RadioButton rbMultiple;
		private System.Windows.Forms.Button btnContinue;
		private System.Windows.Forms.Button btnCancel;
		private ROFields.ROField myrof;
		private RODBInterface.RODB myrodb;
		private RODBInterface.ObvolorXmlElement myelem;
		/// <summary>
		/// Stored form of the field's name (from CvtUserFldToFld), handed on with updates; null for
		/// a new field.
		/// </summary>
		private string origname = null;
		/// <summary>
		/// Type code when the form opened; 0 means a new field, which chooses RODB_NewFieldRecord
		/// and clears the name when input is abandoned.
		/// </summary>
		private uint original_type = 0;
		private uint editlevel;
		private ArrayList avlist;
		private ArrayList iulist;

		private System.ComponentModel.Container components = null;

		public FieldTypeDefFrm(ROFields.ROField rof, RODBInterface.RODB rodb, RODBInterface.ObvolorXmlElement elem, uint elevel,
			ArrayList alist, ArrayList ilist)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			myrof = rof;
			myrodb = rodb;
			myelem = elem;
			editlevel = elevel;
			avlist = alist;
			iulist = ilist;

			origname = null;
			// A null name means a new field: nothing is preselected and every type except the
			// designer-disabled Multiple stays enabled.
			if (rof.GetFieldname != null)
			{
				origname = CvtUserFldToFld(rof.GetFieldname);
				original_type = rof.GetFieldType;
				uint fldtype = rof.GetFieldType;
				tbFieldName.Text = rof.GetFieldname;

				// Image is offered only to a field that already is an image, and an image field
				// cannot switch kinds; a code not matched below leaves no button checked.
				rbImage.Enabled = false;
				if (fldtype == 0x80)
					rbCombination.Checked = true;
				else if (fldtype == 0x04)
					rbFormSingleLine.Checked = true;
				else if (fldtype == 0x20)
				{
					rbImage.Enabled = true;
					rbImage.Checked = true;

					rbCombination.Enabled = false;
					rbFormSingleLine.Enabled = false;
					rbVariableTxt.Enabled = false;
					rbSingleLine.Enabled = false;
					rbTable.Enabled = false;
					rbXYPlot.Enabled = false;
				}
				else if (fldtype == 0x02)
					rbVariableTxt.Checked = true;
				else if (fldtype == 0x01)
					rbSingleLine.Checked = true;
				else if (fldtype == 0x0a)
					rbTable.Checked = true;
				else if (fldtype == 0x08)
					rbXYPlot.Checked = true;
			}
		}
		/// <summary>
		/// Turns a typed name into stored form: a leading digit gets "__" prepended, each space
		/// becomes "__", and each character that is not a letter, a digit or one of - . _ becomes
		/// "-._" plus its three-digit char code. Example: "1st Val!" becomes "__1st__Val-._033".
		/// Names under two characters come back unchanged.
		/// </summary>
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

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			if (this.tbFieldName.Text == "")
			{
				MessageBox.Show("Cannot have empty field name.");
				return;
			}
			// The typed name goes on unconverted to the child editors; only the image path
			// converts it here.
			myrof.SetFieldname(this.tbFieldName.Text);
			uint tmp = 0;
			if (this.rbSingleLine.Checked)
			{
				tmp = 1;
			}
			else if (rbFormSingleLine.Checked)
			{
				tmp = 4;
			}
			else if (rbVariableTxt.Checked)
			{
				tmp = 2;
			}
			else if (rbTable.Checked)
			{
				tmp = 0x0a;
			}
			else if (rbXYPlot.Checked)
			{
				tmp = 0x08;
			}
			else if (rbImage.Checked)
			{
				// Image fields are written here directly, with no follow-up editor.
				string fname = CvtUserFldToFld(this.tbFieldName.Text);
				myrof.SetFieldType(0x20);  // Image Field
				myrof.SetFieldname(fname);
				string schemastr = myrof.MakeImageSchemaString(this.tbFieldName.Text);
				bool success;
				// A new field creates a record; otherwise the update gets both the stored old name
				// and the new one.
				if (original_type == 0)
					success = myrodb.RODB_NewFieldRecord(myrof, myelem, schemastr, editlevel, null);
				else
					success = myrodb.RODB_UpdateFieldRecord(myrof, myelem, schemastr, origname, fname, editlevel, false);
				// A failed save keeps the dialog open, as in the text and combination editors; a new
				// field then gets no name, so the definition form leaves it out.
				if (!success)
				{
					if (original_type == 0)
						myrof.SetFieldname(null);
					return;
				}
				Close();
				return;
			}
			else if (rbCombination.Checked)
			{
				tmp = 0x80;
				myrof.SetFieldType(tmp);
				// The combination editor does all saving itself.
				FieldCombFrm fcfrm = new FieldCombFrm(myrof, this.myrodb, myelem, editlevel, origname, avlist, iulist);
				fcfrm.ShowDialog();
				fcfrm.Dispose();
				Close();
				return;  // will not do anything else!!
			}
			
			else
			{
				MessageBox.Show("Must define a field type.");
				// A new field left without a type is not saved, so it gets no name and the
				// definition form leaves it out.
				if (original_type == 0)
					myrof.SetFieldname(null);
				return;
			}

			// Reached only for the five text kinds; the type is set before FieldTextFrm opens, and
			// original_type and origname go with it.
			myrof.SetFieldType(tmp);
			FieldTextFrm ftfrm = new FieldTextFrm(myrof, myrodb, myelem, original_type, editlevel, origname, avlist, iulist);
			ftfrm.ShowDialog();
			ftfrm.Dispose();
			Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Only Continue has a handler; Cancel closes the modal form through its DialogResult
		/// before anything is set on the field.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFldName = new System.Windows.Forms.Label();
			this.tbFieldName = new System.Windows.Forms.TextBox();
			this.gbFldType = new System.Windows.Forms.GroupBox();
			this.rbMultiple = new System.Windows.Forms.RadioButton();
			this.rbCombination = new System.Windows.Forms.RadioButton();
			this.rbImage = new System.Windows.Forms.RadioButton();
			this.rbXYPlot = new System.Windows.Forms.RadioButton();
			this.rbTable = new System.Windows.Forms.RadioButton();
			this.rbVariableTxt = new System.Windows.Forms.RadioButton();
			this.rbFormSingleLine = new System.Windows.Forms.RadioButton();
			this.rbSingleLine = new System.Windows.Forms.RadioButton();
			this.btnContinue = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbFldType.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblFldName
			// 
			this.lblFldName.Location = new System.Drawing.Point(16, 8);
			this.lblFldName.Name = "lblFldName";
			this.lblFldName.Size = new System.Drawing.Size(88, 16);
			this.lblFldName.TabIndex = 0;
			this.lblFldName.Text = "Field Name:";
			// 
			// tbFieldName
			// 
			this.tbFieldName.Location = new System.Drawing.Point(120, 8);
			this.tbFieldName.Name = "tbFieldName";
			this.tbFieldName.Size = new System.Drawing.Size(368, 22);
			this.tbFieldName.TabIndex = 1;
			this.tbFieldName.Text = "";
			// 
			// gbFldType
			// 
			this.gbFldType.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.rbMultiple,
																				   this.rbCombination,
																				   this.rbImage,
																				   this.rbXYPlot,
																				   this.rbTable,
																				   this.rbVariableTxt,
																				   this.rbFormSingleLine,
																				   this.rbSingleLine});
			this.gbFldType.Location = new System.Drawing.Point(24, 40);
			this.gbFldType.Name = "gbFldType";
			this.gbFldType.Size = new System.Drawing.Size(464, 120);
			this.gbFldType.TabIndex = 2;
			this.gbFldType.TabStop = false;
			this.gbFldType.Text = "Field Type";
			// 
			// rbMultiple
			// 
			this.rbMultiple.Enabled = false;
			this.rbMultiple.Location = new System.Drawing.Point(248, 96);
			this.rbMultiple.Name = "rbMultiple";
			this.rbMultiple.Size = new System.Drawing.Size(128, 16);
			this.rbMultiple.TabIndex = 7;
			this.rbMultiple.Text = "Multiple Field";
			// 
			// rbCombination
			// 
			this.rbCombination.Location = new System.Drawing.Point(248, 72);
			this.rbCombination.Name = "rbCombination";
			this.rbCombination.Size = new System.Drawing.Size(128, 16);
			this.rbCombination.TabIndex = 6;
			this.rbCombination.Text = "Combination Field";
			// 
			// rbImage
			// 
			this.rbImage.Location = new System.Drawing.Point(248, 48);
			this.rbImage.Name = "rbImage";
			this.rbImage.Size = new System.Drawing.Size(128, 16);
			this.rbImage.TabIndex = 5;
			this.rbImage.Text = "Image";
			// 
			// rbXYPlot
			// 
			this.rbXYPlot.Location = new System.Drawing.Point(248, 24);
			this.rbXYPlot.Name = "rbXYPlot";
			this.rbXYPlot.Size = new System.Drawing.Size(128, 16);
			this.rbXYPlot.TabIndex = 4;
			this.rbXYPlot.Text = "X/Y Plot";
			// 
			// rbTable
			// 
			this.rbTable.Location = new System.Drawing.Point(24, 96);
			this.rbTable.Name = "rbTable";
			this.rbTable.Size = new System.Drawing.Size(128, 16);
			this.rbTable.TabIndex = 3;
			this.rbTable.Text = "Table";
			// 
			// rbVariableTxt
			// 
			this.rbVariableTxt.Location = new System.Drawing.Point(24, 72);
			this.rbVariableTxt.Name = "rbVariableTxt";
			this.rbVariableTxt.Size = new System.Drawing.Size(160, 16);
			this.rbVariableTxt.TabIndex = 2;
			this.rbVariableTxt.Text = "Variable Length Text";
			// 
			// rbFormSingleLine
			// 
			this.rbFormSingleLine.Location = new System.Drawing.Point(24, 48);
			this.rbFormSingleLine.Name = "rbFormSingleLine";
			this.rbFormSingleLine.Size = new System.Drawing.Size(184, 16);
			this.rbFormSingleLine.TabIndex = 1;
			this.rbFormSingleLine.Text = "Formatted Single Line Text";
			// 
			// rbSingleLine
			// 
			this.rbSingleLine.Location = new System.Drawing.Point(24, 24);
			this.rbSingleLine.Name = "rbSingleLine";
			this.rbSingleLine.Size = new System.Drawing.Size(128, 16);
			this.rbSingleLine.TabIndex = 0;
			this.rbSingleLine.Text = "Single Line Text";
			// 
			// btnContinue
			// 
			this.btnContinue.Location = new System.Drawing.Point(248, 176);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Size = new System.Drawing.Size(104, 24);
			this.btnContinue.TabIndex = 3;
			this.btnContinue.Text = "Continue ...";
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(384, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(104, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// FieldTypeDefFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(512, 221);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnContinue,
																		  this.gbFldType,
																		  this.tbFieldName,
																		  this.lblFldName});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FieldTypeDefFrm";
			this.Text = " Field Type Selection";
			this.gbFldType.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

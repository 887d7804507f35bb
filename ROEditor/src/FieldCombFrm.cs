using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ROFields;
using RODBInterface;

namespace ROEditor
{
	/// <summary>
	/// A combination field: which of its forms (fixed single line a, variable text b, table c,
	/// X/Y plot d) an RO may choose, each with its length. OK writes the field's schema piece: a
	/// new field record when there is no original name, else an update of the field.
	/// </summary>
	public class FieldCombFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFldName;
		private System.Windows.Forms.Label lblFldNameText;
		private System.Windows.Forms.Label lblLength;
		private System.Windows.Forms.CheckBox cbFixed;
		private System.Windows.Forms.TextBox tbFixed;
		private System.Windows.Forms.CheckBox cbMulti;
		private System.Windows.Forms.TextBox tbMulti;
		private System.Windows.Forms.CheckBox cbTable;
		private System.Windows.Forms.TextBox tbTable;
		private System.Windows.Forms.CheckBox cbXYPlot;
		private System.Windows.Forms.TextBox tbXYPlot;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private ROFields.ROField myrof;
		private RODBInterface.RODB myrodb;
		private RODBInterface.ObvolorXmlElement myelem;
		private uint editlevel;
		private string origname;
		private ArrayList avlist;
		private ArrayList iulist;

		private System.ComponentModel.Container components = null;

		public FieldCombFrm(ROFields.ROField rof, RODBInterface.RODB rodb, RODBInterface.ObvolorXmlElement elem, uint elevel,
			string oname, ArrayList alist, ArrayList ilist)
		{
			InitializeComponent();
			myrof = rof;
			myrodb = rodb;
			myelem = elem;
			editlevel = elevel;
			origname = oname;
			avlist = alist;
			iulist = ilist;
			lblFldNameText.Text = rof.GetFieldname;
			if (origname != null)
			{
				string piece = FieldTextFrm.SchemaPiece(myrodb, myrof, myelem);
				if (piece != null)
				{
					string name = rof.MakeFieldName(rof.GetFieldname);
					FillForm(piece, name + "a", cbFixed, tbFixed);
					FillForm(piece, name + "b", cbMulti, tbMulti);
					FillForm(piece, name + "c", cbTable, tbTable);
					FillForm(piece, name + "d", cbXYPlot, tbXYPlot);
				}
			}
		}

		private void FillForm(string piece, string elname, CheckBox cb, TextBox tb)
		{
			int i = piece.IndexOf("name=\"" + elname + "\"");
			cb.Checked = (i >= 0);
			if (i >= 0)
				tb.Text = FieldTextFrm.PieceValue(piece.Substring(i), "maxLength");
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
			this.lblFldName = new System.Windows.Forms.Label();
			this.lblFldNameText = new System.Windows.Forms.Label();
			this.lblLength = new System.Windows.Forms.Label();
			this.cbFixed = new System.Windows.Forms.CheckBox();
			this.tbFixed = new System.Windows.Forms.TextBox();
			this.cbMulti = new System.Windows.Forms.CheckBox();
			this.tbMulti = new System.Windows.Forms.TextBox();
			this.cbTable = new System.Windows.Forms.CheckBox();
			this.tbTable = new System.Windows.Forms.TextBox();
			this.cbXYPlot = new System.Windows.Forms.CheckBox();
			this.tbXYPlot = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFldName
			// 
			this.lblFldName.Location = new System.Drawing.Point(16, 8);
			this.lblFldName.Name = "lblFldName";
			this.lblFldName.Size = new System.Drawing.Size(96, 16);
			this.lblFldName.TabIndex = 0;
			this.lblFldName.Text = "Field Name:";
			// 
			// lblFldNameText
			// 
			this.lblFldNameText.Location = new System.Drawing.Point(120, 8);
			this.lblFldNameText.Name = "lblFldNameText";
			this.lblFldNameText.Size = new System.Drawing.Size(272, 16);
			this.lblFldNameText.TabIndex = 1;
			this.lblFldNameText.Text = "label1";
			// 
			// lblLength
			// 
			this.lblLength.Location = new System.Drawing.Point(200, 24);
			this.lblLength.Name = "lblLength";
			this.lblLength.Size = new System.Drawing.Size(96, 16);
			this.lblLength.TabIndex = 10;
			this.lblLength.Text = "Length:";
			// 
			// cbFixed
			// 
			this.cbFixed.Location = new System.Drawing.Point(16, 40);
			this.cbFixed.Name = "cbFixed";
			this.cbFixed.Size = new System.Drawing.Size(176, 20);
			this.cbFixed.TabIndex = 2;
			this.cbFixed.Text = "Fixed Single Line";
			// 
			// tbFixed
			// 
			this.tbFixed.Location = new System.Drawing.Point(200, 40);
			this.tbFixed.Name = "tbFixed";
			this.tbFixed.Size = new System.Drawing.Size(80, 22);
			this.tbFixed.TabIndex = 3;
			this.tbFixed.Text = "";
			// 
			// cbMulti
			// 
			this.cbMulti.Location = new System.Drawing.Point(16, 72);
			this.cbMulti.Name = "cbMulti";
			this.cbMulti.Size = new System.Drawing.Size(176, 20);
			this.cbMulti.TabIndex = 4;
			this.cbMulti.Text = "Variable Length Text";
			// 
			// tbMulti
			// 
			this.tbMulti.Location = new System.Drawing.Point(200, 72);
			this.tbMulti.Name = "tbMulti";
			this.tbMulti.Size = new System.Drawing.Size(80, 22);
			this.tbMulti.TabIndex = 5;
			this.tbMulti.Text = "";
			// 
			// cbTable
			// 
			this.cbTable.Location = new System.Drawing.Point(16, 104);
			this.cbTable.Name = "cbTable";
			this.cbTable.Size = new System.Drawing.Size(176, 20);
			this.cbTable.TabIndex = 6;
			this.cbTable.Text = "Table";
			// 
			// tbTable
			// 
			this.tbTable.Location = new System.Drawing.Point(200, 104);
			this.tbTable.Name = "tbTable";
			this.tbTable.Size = new System.Drawing.Size(80, 22);
			this.tbTable.TabIndex = 7;
			this.tbTable.Text = "";
			// 
			// cbXYPlot
			// 
			this.cbXYPlot.Location = new System.Drawing.Point(16, 136);
			this.cbXYPlot.Name = "cbXYPlot";
			this.cbXYPlot.Size = new System.Drawing.Size(176, 20);
			this.cbXYPlot.TabIndex = 8;
			this.cbXYPlot.Text = "X/Y Plot";
			// 
			// tbXYPlot
			// 
			this.tbXYPlot.Location = new System.Drawing.Point(200, 136);
			this.tbXYPlot.Name = "tbXYPlot";
			this.tbXYPlot.Size = new System.Drawing.Size(80, 22);
			this.tbXYPlot.TabIndex = 9;
			this.tbXYPlot.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(200, 176);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FieldCombFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(408, 216);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																				  this.tbFixed,
																				  this.cbFixed,
																				  this.tbMulti,
																				  this.cbMulti,
																				  this.tbTable,
																				  this.cbTable,
																				  this.tbXYPlot,
																				  this.cbXYPlot,
																		  this.lblLength,
																		  this.lblFldNameText,
																		  this.lblFldName});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FieldCombFrm";
			this.Text = "Combination Field Definition";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int len;
			if (!cbFixed.Checked && !cbMulti.Checked && !cbTable.Checked && !cbXYPlot.Checked)
			{
				MessageBox.Show("Must choose at least one form of the field.");
				return;
			}
			if ((cbFixed.Checked && !Int32.TryParse(tbFixed.Text, out len)) || (cbMulti.Checked && !Int32.TryParse(tbMulti.Text, out len))
				|| (cbTable.Checked && !Int32.TryParse(tbTable.Text, out len)) || (cbXYPlot.Checked && !Int32.TryParse(tbXYPlot.Text, out len)))
			{
				MessageBox.Show("The length of each chosen form must be a number.");
				return;
			}
			string schemastr = myrof.MakeComboSchemaString(myrof.GetFieldname, cbFixed.Checked, tbFixed.Text,
				cbMulti.Checked, tbMulti.Text, cbTable.Checked, tbTable.Text, cbXYPlot.Checked, tbXYPlot.Text);
			bool success;
			if (origname == null)
				success = myrodb.RODB_NewFieldRecord(myrof, myelem, schemastr, editlevel, "a");
			else
				success = myrodb.RODB_UpdateFieldRecord(myrof, myelem, schemastr, myrof.MakeFieldName(origname),
					myrof.MakeFieldName(myrof.GetFieldname), editlevel, true);
			if (!success)
				return;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// A new field that is not saved gets no name, so the definition form leaves it out.
			if (origname == null)
				myrof.SetFieldname(null);
		}
	}
}

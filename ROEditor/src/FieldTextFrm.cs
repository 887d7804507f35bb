using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ROFields;
using RODBInterface;

namespace ROEditor
{
	/// <summary>
	/// Length (and, for formatted single line text, pattern) of a text, table or X/Y plot field.
	/// OK writes the field's schema piece: a new field record when origType is 0, else an update
	/// of the field (and of its name wherever it is used).
	/// </summary>
	public class FieldTextFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFldName;
		private System.Windows.Forms.Label lblFldNameText;
		private System.Windows.Forms.Label lblLength;
		private System.Windows.Forms.TextBox tbLength;
		private System.Windows.Forms.Label lblPattern;
		private System.Windows.Forms.TextBox tbPattern;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private ROFields.ROField myrof;
		private RODBInterface.RODB myrodb;
		private RODBInterface.ObvolorXmlElement myelem;
		private uint origtype;
		private uint editlevel;
		private string origname;
		private ArrayList avlist;
		private ArrayList iulist;

		private System.ComponentModel.Container components = null;

		public FieldTextFrm(ROFields.ROField rof, RODBInterface.RODB rodb, RODBInterface.ObvolorXmlElement elem, uint origType,
			uint elevel, string oname, ArrayList alist, ArrayList ilist)
		{
			InitializeComponent();
			myrof = rof;
			myrodb = rodb;
			myelem = elem;
			origtype = origType;
			editlevel = elevel;
			origname = oname;
			avlist = alist;
			iulist = ilist;
			lblFldNameText.Text = rof.GetFieldname;
			tbPattern.Enabled = (rof.GetFieldType == (uint)FieldTypes.FrmtSingleTxt);
			if (origtype != 0)
			{
				string piece = SchemaPiece(myrodb, myrof, myelem);
				if (piece != null)
				{
					tbLength.Text = PieceValue(piece, "maxLength");
					tbPattern.Text = PieceValue(piece, "pattern");
				}
			}
		}

		/// <summary>
		/// The field's schema piece: the master's for a field defined in ROMaster, else the group's own.
		/// </summary>
		internal static string SchemaPiece(RODB rodb, ROField rof, ObvolorXmlElement elem)
		{
			if (rof.GetMasterRecID != null)
				return rodb.RODB_GetSchemaPiece(rof.GetMasterRecID, "ROMaster");
			return rodb.RODB_GetSchemaPiece(rof.GetRecID, elem.GetAttribute("Table"));
		}

		/// <summary>
		/// The value of the first &lt;xsd:facet value="..."&gt; in piece, "" if none.
		/// </summary>
		internal static string PieceValue(string piece, string facet)
		{
			int i = piece.IndexOf("<xsd:" + facet + " value=\"");
			if (i < 0) return "";
			i = piece.IndexOf('"', i) + 1;
			return piece.Substring(i, piece.IndexOf('"', i) - i);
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
			this.tbLength = new System.Windows.Forms.TextBox();
			this.lblPattern = new System.Windows.Forms.Label();
			this.tbPattern = new System.Windows.Forms.TextBox();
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
			this.lblLength.Location = new System.Drawing.Point(16, 40);
			this.lblLength.Name = "lblLength";
			this.lblLength.Size = new System.Drawing.Size(96, 16);
			this.lblLength.TabIndex = 2;
			this.lblLength.Text = "Field Length:";
			// 
			// tbLength
			// 
			this.tbLength.Location = new System.Drawing.Point(120, 40);
			this.tbLength.Name = "tbLength";
			this.tbLength.Size = new System.Drawing.Size(80, 22);
			this.tbLength.TabIndex = 3;
			this.tbLength.Text = "";
			// 
			// lblPattern
			// 
			this.lblPattern.Location = new System.Drawing.Point(16, 72);
			this.lblPattern.Name = "lblPattern";
			this.lblPattern.Size = new System.Drawing.Size(96, 16);
			this.lblPattern.TabIndex = 4;
			this.lblPattern.Text = "Pattern:";
			// 
			// tbPattern
			// 
			this.tbPattern.Location = new System.Drawing.Point(120, 72);
			this.tbPattern.Name = "tbPattern";
			this.tbPattern.Size = new System.Drawing.Size(272, 22);
			this.tbPattern.TabIndex = 5;
			this.tbPattern.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(200, 112);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FieldTextFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(408, 152);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.tbPattern,
																		  this.lblPattern,
																		  this.tbLength,
																		  this.lblLength,
																		  this.lblFldNameText,
																		  this.lblFldName});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FieldTextFrm";
			this.Text = "Field Definition";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int len;
			if (!Int32.TryParse(tbLength.Text, out len) || len < 1)
			{
				MessageBox.Show("The field length must be a number above 0.");
				return;
			}
			string schemastr = myrof.MakeSchemaString(myrof.GetFieldname, tbLength.Text, tbPattern.Text);
			bool success;
			if (origtype == 0)
				success = myrodb.RODB_NewFieldRecord(myrof, myelem, schemastr, editlevel, null);
			else
				success = myrodb.RODB_UpdateFieldRecord(myrof, myelem, schemastr, origname,
					myrof.MakeFieldName(myrof.GetFieldname), editlevel, false);
			if (!success)
				return;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// A new field that is not saved gets no name, so the definition form leaves it out.
			if (origtype == 0)
				myrof.SetFieldname(null);
		}
	}
}

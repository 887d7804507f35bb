using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WELDAZA
{
    /// <summary>
    /// Shows an object's properties (a config object or an edit item) in a property grid.
    /// </summary>
    public partial class frmPropGrid : Form
    {
        public frmPropGrid(object myObject, string title)
        {
            InitializeComponent();
            Text = title;
            pg.SelectedObject = new Labels(myObject);
        }
        /// <summary>
        /// The object's properties as the grid shows them. Mono's grid keeps a category and a
        /// property under their labels in one list, so a property labelled as its own category
        /// (a section's Format, in Format) took the category's place and its other properties
        /// (Section Type, ...) were not shown: such a property's label gets a trailing space.
        /// </summary>
        private class Labels : CustomTypeDescriptor
        {
            public Labels(object myObject) : base(myObject as ICustomTypeDescriptor ?? TypeDescriptor.GetProvider(myObject).GetTypeDescriptor(myObject)) { }
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                    pdc.Add(pd.DisplayName != pd.Category ? pd : TypeDescriptor.CreateProperty(pd.ComponentType, pd, new DisplayNameAttribute(pd.DisplayName + " ")));
                return pdc;
            }
        }
        /// <summary>
        /// Edit Item Properties shows the grid without ShowDialog, where a button's DialogResult closes nothing: OK and Cancel close it.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            if (!Modal) Close();
        }
        private void InitializeComponent()
        {
            this.pg = new System.Windows.Forms.PropertyGrid();
            this.panButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panButtons.SuspendLayout();
            this.SuspendLayout();
            this.pg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pg.Name = "pg";
            this.panButtons.Controls.Add(this.btnOK);
            this.panButtons.Controls.Add(this.btnCancel);
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panButtons.Size = new System.Drawing.Size(400, 36);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(232, 6);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btn_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(313, 6);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btn_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 500);
            this.Controls.Add(this.pg);
            this.Controls.Add(this.panButtons);
            this.Name = "frmPropGrid";
            this.panButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.PropertyGrid pg;
        private System.Windows.Forms.Panel panButtons;
        protected System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}

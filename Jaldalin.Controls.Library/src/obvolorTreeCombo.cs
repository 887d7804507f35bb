using System;
using System.Drawing;
using System.Windows.Forms;
using AT.STO.UI.Win;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// A combo box whose list is a tree (DropDownTree): the chosen node is shown as its text and
	/// FinishEditing tells the owner when the user has chosen.
	/// </summary>
	public class obvolorTreeCombo : UserControl
	{
		private ComboBox _Combo = new ComboBox();
		private ToolStripDropDown _DropDown = new ToolStripDropDown();
		private DropDownTree _DropDownControl = new DropDownTree();
		internal DropDownTree DropDownControl { get { return _DropDownControl; } }
		public event DropDownValueChangedEventHandler FinishEditing;
		public obvolorTreeCombo()
		{
			_Combo.Dock = DockStyle.Fill;
			_Combo.DropDownStyle = ComboBoxStyle.DropDownList;
			_Combo.DropDownHeight = 1;
			_Combo.DropDown += new EventHandler(_Combo_DropDown);
			Controls.Add(_Combo);
			_DropDownControl.Size = new Size(300, 250);
			ToolStripControlHost host = new ToolStripControlHost(_DropDownControl);
			host.AutoSize = false;
			host.Size = _DropDownControl.Size;
			_DropDown.Items.Add(host);
			_DropDownControl.FinishEditing += new DropDownValueChangedEventHandler(_DropDownControl_FinishEditing);
		}
		void _Combo_DropDown(object sender, EventArgs e)
		{
			_DropDownControl.Width = Math.Max(Width, 300);
			_DropDown.Show(this, 0, Height);
		}
		void _DropDownControl_FinishEditing(object sender, DropDownValueChangedEventArgs e)
		{
			_DropDown.Close();
			if (e.Value != null) Value = e.Value;
			if (FinishEditing != null) FinishEditing(this, e);
		}
		private object _Value;
		/// <summary>The chosen node; its text is shown.</summary>
		public object Value
		{
			get { return _Value; }
			set
			{
				_Value = value;
				_Combo.Items.Clear();
				TreeNode node = value as TreeNode;
				if (node != null) { _Combo.Items.Add(node.Text); _Combo.SelectedIndex = 0; }
			}
		}
	}
}

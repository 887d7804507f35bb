using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The command bar above a procedure's steps: its buttons follow the selected item and the
	/// view mode; for a figure it offers the figure's commands on the context menu.
	/// </summary>
	public class StepTabRibbon : UserControl
	{
		private ToolStrip _Strip = new ToolStrip();
		private ToolStripButton btnSave = new ToolStripButton("Save");
		private ContextMenuStrip _ContextMenu = new ContextMenuStrip();
		public StepTabRibbon()
		{
			_Strip.Dock = DockStyle.Fill;
			_Strip.Items.Add(btnSave);
			btnSave.Click += new EventHandler(btnSave_Click);
			Controls.Add(_Strip);
			Height = 25;
		}
		void btnSave_Click(object sender, EventArgs e)
		{
			if (MyEditItem != null) MyEditItem.SaveContents();
		}
		private StepRTB _MyStepRTB;
		public StepRTB MyStepRTB { get { return _MyStepRTB; } set { _MyStepRTB = value; } }
		private EditItem _MyEditItem;
		public EditItem MyEditItem
		{
			get { return _MyEditItem; }
			set { _MyEditItem = value; MyStepRTB = value == null ? null : value.MyStepRTB; }
		}
		/// <summary>Enables the commands that may change the item in edit mode only.</summary>
		public void SetButtonAndMenuEnabling(bool docontextmenus)
		{
			bool edit = MyEditItem != null && MyEditItem.MyStepPanel != null && MyEditItem.MyStepPanel.VwMode == E_ViewMode.Edit;
			btnSave.Enabled = edit;
			_ContextMenu.Enabled = edit;
		}
		public void ClearContextMenu()
		{
			_ContextMenu.Items.Clear();
		}
		/// <summary>The context menu of a figure: save the figure's changes.</summary>
		public void SetContextMenuImage(ImageItem imageItem)
		{
			_ContextMenu.Items.Clear();
			_ContextMenu.Items.Add("Save", null, delegate(object sender, EventArgs e) { imageItem.SaveContents(); });
			imageItem.ContextMenuStrip = _ContextMenu;
		}
	}
}

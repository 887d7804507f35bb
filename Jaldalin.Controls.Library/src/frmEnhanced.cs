/*
 * Shows one item in a DisplayTabControl that fills the form. The item is opened when the form
 * loads, and the window caption shows the item's folder path.
 */
using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public partial class frmEnhanced : Form
	{
		private ItemInfo _MyItemInfo;
		private DisplayTabControl tc;

		public SessionInfo MySessionInfo
		{
			get { return tc.MySessionInfo; }
			set { tc.MySessionInfo = value; }
		}
		public ItemInfo MyItemInfo
		{
			get { return _MyItemInfo; }
			set { _MyItemInfo = value; }
		}
		public frmEnhanced(ItemInfo ii)
		{
			_MyItemInfo = ii;
			InitializeComponent();
			SetCaption();
		}
		public void OpenItem()
		{
			tc.OpenItem(_MyItemInfo);
		}

		private void frmEnhanced_Load(object sender, EventArgs e)
		{
			OpenItem();
		}

		public DisplayTabControl MyDisplayTabClntrol
		{
			get { return tc; }
		}
		private void SetCaption()
		{
			FolderInfo par = _MyItemInfo.MyDocVersion.MyFolder;
			string sep = "";
			string txt = "";
			// Walks up the folders and puts each name in front of the text until it reaches the
			// root, whose FolderID equals its ParentID; the root's name is left out, so root > A >
			// B gives "A/B".
			while (par.FolderID != par.ParentID)
			{
				txt = par.Name + sep + txt;
				sep = "/";
				par = par.MyParent;
 
			}
			this.Text = txt;
		}

	}
}

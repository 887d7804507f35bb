using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The RO panel's tree: the RO databases of the procedure set's RO.FST, their groups and ROs
	/// (children loaded when a node is expanded); each RO shows its value.
	/// </summary>
	public partial class DisplayRO
	{
		private TreeView _RoTree;
		private ROFstInfo _MyROFST;
		public ROFstInfo MyROFST { get { return _MyROFST; } set { _MyROFST = value; } }
		private ROFSTLookup _MyROFSTLookup;
		public ROFSTLookup MyROFSTLookup
		{
			get { return _MyROFSTLookup; }
			set
			{
				if (_MyROFSTLookup == value && _RoTree != null) return;
				_MyROFSTLookup = value;
				RefreshRoTree();
			}
		}
		private StepRTB _MyRTB;
		/// <summary>The step text box that an RO is inserted into.</summary>
		public StepRTB MyRTB { get { return _MyRTB; } set { _MyRTB = value; } }
		private ProgressBarItem _ProgressBar;
		public ProgressBarItem ProgressBar { get { return _ProgressBar; } set { _ProgressBar = value; } }
		/// <summary>Fills the tree from MyROFSTLookup: one node per RO database, its groups below.</summary>
		public void RefreshRoTree()
		{
			if (_RoTree == null)
			{
				_RoTree = new TreeView();
				_RoTree.Dock = DockStyle.Fill;
				_RoTree.BeforeExpand += new TreeViewCancelEventHandler(_RoTree_BeforeExpand);
				_RoTree.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { InsertRO(e.Node); };
				_RoTree.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) InsertRO(_RoTree.SelectedNode); };
				Controls.Add(_RoTree);
			}
			_RoTree.BeginUpdate();
			_RoTree.Nodes.Clear();
			if (_MyROFSTLookup != null && _MyROFSTLookup.myHdr.myDbs != null)
				foreach (ROFSTLookup.rodbi db in _MyROFSTLookup.myHdr.myDbs)
				{
					TreeNode tn = _RoTree.Nodes.Add(db.dbiTitle);
					tn.Tag = db;
					if (db.children != null && db.children.Length > 0) tn.Nodes.Add("");
				}
			_RoTree.EndUpdate();
		}
		/// <summary>
		/// Puts the chosen RO's value, with its link, into the step text box at the caret and saves
		/// the step (which saves the RO usage).
		/// </summary>
		public bool InsertRO(TreeNode node)
		{
			if (node == null || !(node.Tag is ROFSTLookup.rochild) || _MyRTB == null || _MyRTB.ReadOnly || _MyRTB.MyItemInfo == null) return false;
			ROFSTLookup.rochild child = (ROFSTLookup.rochild)node.Tag;
			if (child.value == null) return false;
			ROFstInfo rofst = _MyROFST;
			DocVersionInfo dvi = _MyRTB.MyItemInfo.MyDocVersion;
			if (dvi != null && dvi.DocVersionAssociationCount > 0) rofst = dvi.DocVersionAssociations[0].MyROFst; // the step's own RO database, not the last draft's
			if (rofst == null) return false;
			string value = (_MyROFSTLookup == null ? null : _MyROFSTLookup.GetRoValue(child.roid)) ?? child.value;
			_MyRTB.InsertRO(value, "#Link:ReferencedObject:<NewID> " + child.roid + " " + rofst.RODbID);
			_MyRTB.OnDoSaveContents(this, EventArgs.Empty);
			_MyRTB.Focus();
			return true;
		}
		void _RoTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			ROFSTLookup.rochild[] children = null;
			if (e.Node.Tag is ROFSTLookup.rodbi) children = ((ROFSTLookup.rodbi)e.Node.Tag).children;
			else if (e.Node.Tag is ROFSTLookup.rochild) children = ((ROFSTLookup.rochild)e.Node.Tag).children;
			e.Node.Nodes.Clear();
			if (children == null) return;
			foreach (ROFSTLookup.rochild child in children)
			{
				string text = child.value == null ? child.title : child.title + " = " + child.value.Split('\r', '\n')[0]; // a node is one line: a table's first row, an image's file
				TreeNode tn = e.Node.Nodes.Add(text);
				tn.Tag = child;
				if (child.children != null && child.children.Length > 0) tn.Nodes.Add("");
			}
		}
	}
}

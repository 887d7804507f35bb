using System;
using System.Collections;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// A tree node that shows a folder, procedure set, procedure, section or step. Its children are
	/// loaded when it is expanded: until then it holds one dummy node, so that it shows an expander.
	/// </summary>
	public class VETreeNode : TreeNode
	{
		private const string DummyText = "OBVOLOR_DUMMY_FOR_TREE";
		private IVEDrillDownReadOnly _VEObject;
		public IVEDrillDownReadOnly VEObject { get { return _VEObject; } }
		private bool _ChildrenLoaded = false;
		public bool ChildrenLoaded { get { return _ChildrenLoaded; } set { _ChildrenLoaded = value; } }
		public event VETreeNodeEvent LoadingChildrenDone;
		public event VETreeNodeEvent LoadingChildrenMax;
		public event VETreeNodeEvent LoadingChildrenValue;
		public event VETreeNodeEvent LoadingChildrenSQL;
		public VETreeNode(IVEDrillDownReadOnly veObject) : this(veObject, true) { }
		public VETreeNode(IVEDrillDownReadOnly veObject, bool expanded) : base(veObject.ToString())
		{
			_VEObject = veObject;
			Tag = veObject;
			if (veObject.HasChildren) Nodes.Add(DummyText);
			// The text follows the item's number and text when they are saved (in the editor or its properties), while the node is in a tree.
			if (veObject is ItemInfo) (veObject as ItemInfo).MyContent.Changed += MyContent_Changed;
			// A node made while its item had no children (a new section) gets an expander when one is added (a step typed in the editor).
			if (veObject is ItemInfo) (veObject as ItemInfo).NewChild += MyItem_NewChild;
			// The list of children follows the items inserted, deleted or restored (in the editor or its History panel).
			if (veObject is ItemInfo) (veObject as ItemInfo).NewSiblingAfter += MyItem_NewSibling;
			if (veObject is ItemInfo) (veObject as ItemInfo).NewSiblingBefore += MyItem_NewSibling;
			if (veObject is ItemInfo) ItemInfo.ItemDeleted += ItemInfo_ItemDeleted;
			if (veObject is ItemInfo) ItemInfo.InfoRestored += ItemInfo_InfoRestored;
		}
		private void MyItem_NewChild(object sender, ItemInfoInsertEventArgs args)
		{
			if (TreeView == null) (_VEObject as ItemInfo).NewChild -= MyItem_NewChild;
			else if (Nodes.Count == 0) { _ChildrenLoaded = false; Nodes.Add(DummyText); }
			else if (_ChildrenLoaded) { _ChildrenLoaded = false; LoadChildren(false); }
		}
		private void MyItem_NewSibling(object sender, ItemInfoInsertEventArgs args)
		{
			if (TreeView == null) { (sender as ItemInfo).NewSiblingAfter -= MyItem_NewSibling; (sender as ItemInfo).NewSiblingBefore -= MyItem_NewSibling; }
			else (Parent == null ? TreeView.Nodes : Parent.Nodes).Insert(Index + (args.AddType == EAddpingPart.After ? 1 : 0), new VETreeNode(args.ItemInserted, false));
		}
		private void ItemInfo_ItemDeleted(object sender)
		{
			if (TreeView == null) ItemInfo.ItemDeleted -= ItemInfo_ItemDeleted;
			else if ((sender as ItemInfo).ItemID == (_VEObject as ItemInfo).ItemID) Remove();
		}
		private void ItemInfo_InfoRestored(object sender)
		{
			ItemInfo restored = sender as ItemInfo;
			if (TreeView == null) ItemInfo.InfoRestored -= ItemInfo_InfoRestored;
			else if (_ChildrenLoaded && restored != null && restored.MyParent != null && restored.MyParent.ItemID == (_VEObject as ItemInfo).ItemID) { _ChildrenLoaded = false; LoadChildren(false); }
		}
		private void MyContent_Changed(object sender)
		{
			if (TreeView == null) (sender as ContentInfo).Changed -= MyContent_Changed;
			else Text = _VEObject.ToString();
		}
		public static VETreeNode GetFolder(int folderID)
		{
			return new VETreeNode(FolderInfo.Get(folderID));
		}
		/// <summary>
		/// Fills the node with its object's children (once, unless ChildrenLoaded is cleared), each
		/// a VETreeNode; raises the loading events (count, each child, done) when asked to.
		/// </summary>
		public void LoadChildren(bool raiseEvents)
		{
			if (_ChildrenLoaded) return;
			IList children = _VEObject.GetChildren();
			int count = children == null ? 0 : children.Count;
			if (raiseEvents && LoadingChildrenSQL != null) LoadingChildrenSQL(this, new VETreeNodeEventArgs(_VEObject.ToString()));
			if (raiseEvents && LoadingChildrenMax != null) LoadingChildrenMax(this, new VETreeNodeEventArgs(count));
			if (TreeView != null) TreeView.BeginUpdate();
			Nodes.Clear();
			for (int i = 0; i < count; i++)
			{
				IVEDrillDownReadOnly child = children[i] as IVEDrillDownReadOnly;
				if (child != null) Nodes.Add(new VETreeNode(child, false));
				if (raiseEvents && LoadingChildrenValue != null) LoadingChildrenValue(this, new VETreeNodeEventArgs(i + 1));
			}
			if (TreeView != null) TreeView.EndUpdate();
			_ChildrenLoaded = true;
			if (raiseEvents && LoadingChildrenDone != null) LoadingChildrenDone(this, new VETreeNodeEventArgs());
		}
	}
}

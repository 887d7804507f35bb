using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public delegate void DisplayReportsEvent(object sender, DisplayReportsEventArgs args);
	/// <summary>A report asked for in the reports panel: its title and the procedure set it covers
	/// (and, for the RO usage report, each RO chosen with the steps of the set that use it).</summary>
	public class DisplayReportsEventArgs
	{
		private Dictionary<string, ItemInfoList> _ROUsages;
		public Dictionary<string, ItemInfoList> ROUsages { get { return _ROUsages; } set { _ROUsages = value; } }
		private string _ReportTitle;
		public string ReportTitle { get { return _ReportTitle; } }
		private DocVersionInfo _MyDocVersion;
		public DocVersionInfo MyDocVersion { get { return _MyDocVersion; } }
		public DisplayReportsEventArgs(string reportTitle, DocVersionInfo myDocVersion)
		{
			_ReportTitle = reportTitle;
			_MyDocVersion = myDocVersion;
		}
	}
	/// <summary>The reports panel: the reports of the selected procedure set, each printed through PrintRequest;
	/// the RO usage report covers the ROs ticked in the tree of the set's RO lookup.</summary>
	public class DisplayReports : UserControl
	{
		public event DisplayReportsEvent PrintRequest;
		private ListBox _Reports = new ListBox();
		private Button _Print = new Button();
		private TreeView _ROs = new TreeView();
		public DisplayReports()
		{
			_ROs.CheckBoxes = true;
			_ROs.Dock = DockStyle.Fill;
			_ROs.AfterCheck += delegate(object sender, TreeViewEventArgs e)
			{
				// a group's tick goes to the ROs in it
				if (e.Action != TreeViewAction.Unknown) CheckAll(e.Node.Nodes, e.Node.Checked);
			};
			_Print.Text = "Generate Report";
			_Print.Dock = DockStyle.Bottom;
			_Print.Click += new EventHandler(_Print_Click);
			_Reports.Dock = DockStyle.Top;
			_Reports.Items.Add("Transition Report");
			_Reports.Items.Add("RO Usage Report");
			Controls.Add(_ROs);
			Controls.Add(_Reports);
			Controls.Add(_Print);
		}
		private static void CheckAll(TreeNodeCollection nodes, bool check)
		{
			foreach (TreeNode tn in nodes)
			{
				tn.Checked = check;
				CheckAll(tn.Nodes, check);
			}
		}
		private void AddROs(TreeNodeCollection nodes, ROFSTLookup.rochild[] children)
		{
			if (children == null) return;
			foreach (ROFSTLookup.rochild child in children)
			{
				if (child.value == null && child.children == null) continue; // an empty group
				TreeNode tn = nodes.Add(child.value == null ? child.title : string.Format("{0} ({1})", child.title, child.value.Split('\r', '\n')[0]));
				if (child.value != null) tn.Tag = child.roid;
				AddROs(tn.Nodes, child.children);
			}
		}
		/// <summary>Each ticked RO with the steps of the procedure set that use it.</summary>
		private Dictionary<string, ItemInfoList> ROUsages(TreeNodeCollection nodes, int roDbID, Dictionary<string, ItemInfoList> usages)
		{
			foreach (TreeNode tn in nodes)
			{
				if (tn.Checked && tn.Tag is string)
					usages[tn.Text] = ItemInfoList.GetListFromROSearch(Mydocversion.VersionID.ToString(), "", roDbID + ":" + tn.Tag, "");
				ROUsages(tn.Nodes, roDbID, usages);
			}
			return usages;
		}
		void _Print_Click(object sender, EventArgs e)
		{
			if (PrintRequest == null || _Reports.SelectedItem == null || Mydocversion == null) return;
			DisplayReportsEventArgs args = new DisplayReportsEventArgs(_Reports.SelectedItem.ToString(), Mydocversion);
			if (args.ReportTitle == "RO Usage Report")
			{
				if (Mydocversion.DocVersionAssociationCount == 0) return;
				args.ROUsages = ROUsages(_ROs.Nodes, Mydocversion.DocVersionAssociations[0].MyROFst.RODbID, new Dictionary<string, ItemInfoList>());
			}
			PrintRequest(this, args);
		}
		private DocVersionInfo _Mydocversion;
		public DocVersionInfo Mydocversion { get { return _Mydocversion; } set { _Mydocversion = value; } }
		private ROFSTLookup _MyROFSTLookup;
		public ROFSTLookup MyROFSTLookup
		{
			get { return _MyROFSTLookup; }
			set
			{
				if (value == _MyROFSTLookup) return;
				_MyROFSTLookup = value;
				_ROs.Nodes.Clear();
				if (value == null) return;
				foreach (ROFSTLookup.rodbi db in value.myHdr.myDbs)
					AddROs(_ROs.Nodes.Add(db.dbiTitle).Nodes, db.children);
			}
		}
	}
}

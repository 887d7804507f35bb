using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public delegate void obvolorTreeViewEvent(object sender, obvolorTreeEventArgs args);
	public delegate DialogResult obvolorTreeViewPSIEvent(object sender, obvolorTreeEventArgs args);
	public delegate DialogResult obvolorTreeViewSIEvent(object sender, obvolorTreeEventArgs args);
	public delegate DialogResult obvolorTreeViewPropertyEvent(object sender, obvolorTreePropertyEventArgs args);
	public delegate void obvolorTreeViewItemInfoEvent(object sender, obvolorTreeItemInfoEventArgs args);
	public delegate bool obvolorTreeViewItemInfoDeleteEvent(object sender, obvolorTreeItemInfoEventArgs args);
	public delegate void obvolorTreeViewItemInfoInsertEvent(object sender, obvolorTreeItemInfoEventArgs args);
	public delegate void obvolorTreeViewItemInfoPasteEvent(object sender, obvolorTreeItemInfoPasteEventArgs args);
	public delegate string obvolorTreeViewGetChangeIdEvent(object sender, obvolorTreeItemInfoEventArgs args);
	public delegate ItemInfo obvolorTreeViewClipboardStatusEvent(object sender, obvolorTreeEventArgs args);
	public delegate void obvolorTreeViewPdfEvent(object sender, obvolorTreeViewPdfArgs args);
	public delegate void obvolorTreeViewTimeEvent(object sender, obvolorTreeTimeEventArgs args);
	public delegate void obvolorTreeViewStatusEvent(object sender, obvolorTreeStatusEventArgs args);
	public delegate void obvolorTreeViewSectionInfoEvent(object sender, obvolorTreeSectionInfoEventArgs args);
	public delegate void WordSectionDeletedEvent(object sender, WordSectionEventArgs args);

	/// <summary>A tree command on a node; Destination is the node it goes to (a paste), Index the menu choice, UnitIndex the unit of a multi-unit procedure set (-1 for none, 0 for all).</summary>
	public class obvolorTreeEventArgs
	{
		private TreeNode _Node;
		public TreeNode Node { get { return _Node; } set { _Node = value; } }
		private TreeNode _Destination;
		public TreeNode Destination { get { return _Destination; } set { _Destination = value; } }
		private int _Index;
		public int Index { get { return _Index; } set { _Index = value; } }
		private int _UnitIndex;
		public int UnitIndex { get { return _UnitIndex; } set { _UnitIndex = value; } }
		public obvolorTreeEventArgs(TreeNode node) : this(node, null, 0) { }
		public obvolorTreeEventArgs(TreeNode node, TreeNode destination, int index)
		{
			_Node = node;
			_Destination = destination;
			_Index = index;
		}
		public obvolorTreeEventArgs(TreeNode node, TreeNode destination, int index, int unitIndex) : this(node, destination, index)
		{
			_UnitIndex = unitIndex;
		}
	}
	public class obvolorTreeItemInfoEventArgs
	{
		private ItemInfo _MyItemInfo;
		public ItemInfo MyItemInfo { get { return _MyItemInfo; } set { _MyItemInfo = value; } }
		public obvolorTreeItemInfoEventArgs(ItemInfo myItemInfo) { _MyItemInfo = myItemInfo; }
	}
	public class obvolorTreeItemInfoPasteEventArgs
	{
		private ItemInfo _MyItemInfo;
		public ItemInfo MyItemInfo { get { return _MyItemInfo; } set { _MyItemInfo = value; } }
		private int _CopyStartID;
		public int CopyStartID { get { return _CopyStartID; } set { _CopyStartID = value; } }
		public obvolorTreeItemInfoPasteEventArgs(ItemInfo myItemInfo, int copyStartID)
		{
			_MyItemInfo = myItemInfo;
			_CopyStartID = copyStartID;
		}
	}
	/// <summary>The properties of a node: the config object shown and, by its kind, the config in its own type.</summary>
	public class obvolorTreePropertyEventArgs
	{
		private string _Title;
		public string Title { get { return _Title; } set { _Title = value; } }
		private object _ConfigObject;
		public object ConfigObject { get { return _ConfigObject; } set { _ConfigObject = value; } }
		public FolderConfig FolderConfig { get { return _ConfigObject as FolderConfig; } }
		public DocVersionConfig DocVersionConfig { get { return _ConfigObject as DocVersionConfig; } }
		public ProcedureConfig ProcedureConfig { get { return _ConfigObject as ProcedureConfig; } }
		public SectionConfig SectionConfig { get { return _ConfigObject as SectionConfig; } }
		public obvolorTreePropertyEventArgs(string title, object configObject)
		{
			_Title = title;
			_ConfigObject = configObject;
		}
	}
	public class obvolorTreeSectionInfoEventArgs
	{
		private SectionInfo _MySectionInfo;
		public SectionInfo MySectionInfo { get { return _MySectionInfo; } set { _MySectionInfo = value; } }
		private bool _IsDeleting;
		public bool IsDeleting { get { return _IsDeleting; } set { _IsDeleting = value; } }
		public obvolorTreeSectionInfoEventArgs(SectionInfo mySectionInfo) : this(mySectionInfo, false) { }
		public obvolorTreeSectionInfoEventArgs(SectionInfo mySectionInfo, bool isDeleting)
		{
			_MySectionInfo = mySectionInfo;
			_IsDeleting = isDeleting;
		}
	}
	public class obvolorTreeStatusEventArgs
	{
		private bool _MyStatus;
		public bool MyStatus { get { return _MyStatus; } set { _MyStatus = value; } }
		private string _MyMessage;
		public string MyMessage { get { return _MyMessage; } set { _MyMessage = value; } }
		public obvolorTreeStatusEventArgs(bool myStatus, string myMessage)
		{
			_MyStatus = myStatus;
			_MyMessage = myMessage;
		}
	}
	public class obvolorTreeTimeEventArgs
	{
		private TimeSpan _MyTimeSpan;
		public TimeSpan MyTimeSpan { get { return _MyTimeSpan; } set { _MyTimeSpan = value; } }
		private string _MyMessage;
		public string MyMessage { get { return _MyMessage; } set { _MyMessage = value; } }
		public obvolorTreeTimeEventArgs(DateTime start, string myMessage)
		{
			_MyTimeSpan = DateTime.Now - start;
			_MyMessage = myMessage;
		}
	}
	public class obvolorTreeViewPdfArgs
	{
		private byte[] _MyBuffer;
		public byte[] MyBuffer { get { return _MyBuffer; } set { _MyBuffer = value; } }
		private string _MyWatermark;
		public string MyWatermark { get { return _MyWatermark; } set { _MyWatermark = value; } }
		private string _MyFilename;
		public string MyFilename { get { return _MyFilename; } set { _MyFilename = value; } }
		public obvolorTreeViewPdfArgs(string myFilename, byte[] myBuffer, string myWatermark)
		{
			_MyFilename = myFilename;
			_MyBuffer = myBuffer;
			_MyWatermark = myWatermark;
		}
	}
	public class WordSectionEventArgs
	{
		private SectionInfo _MySectionInfo;
		public SectionInfo MySectionInfo { get { return _MySectionInfo; } set { _MySectionInfo = value; } }
		public WordSectionEventArgs(SectionInfo mySectionInfo) { _MySectionInfo = mySectionInfo; }
	}
}

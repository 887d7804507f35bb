using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Csla;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// The item's place in the tree and what it shows. Content.Type tells the kind of item:
	/// 0..9999 a procedure, 10000..19999 a section (DocStyle index = Type % 10000), 20000 and up a
	/// step (StepData index = Type % 10000). The items of one part are a chain linked by PreviousID;
	/// the first of them is the part's ItemID, and the part hangs off its parent's content by FromType.
	/// </summary>
	public partial class ItemInfo
	{
		#region Tree links
		// Set when a procedure tree is loaded; otherwise worked out from the database when asked for.
		internal IVEDrillDownReadOnly _ActiveParent;
		internal ItemInfo _MyParent;
		internal ItemInfo _ActiveSection;
		internal ProcedureInfo _MyProcedure;
		internal DocVersionInfo _MyDocVersion;
		internal int _Ordinal;
		private E_FromType? _FromType;
		/// <summary>
		/// The part this item is in: the part that its first sibling starts, or Procedure for the
		/// procedures of a procedure set.
		/// </summary>
		public E_FromType FromType
		{
			get
			{
				if (_FromType == null)
				{
					ItemInfo first = FirstSibling;
					if (first != this && first._FromType != null)
						_FromType = first._FromType;
					else if (first.ItemPartCount > 0)
						_FromType = (E_FromType)first.ItemParts[0].FromType;
					else
						_FromType = E_FromType.Procedure;
				}
				return _FromType.Value;
			}
			set { _FromType = value; }
		}
		public IVEDrillDownReadOnly ActiveParent
		{
			get
			{
				if (_ActiveParent == null && _MyParent != null) _ActiveParent = _MyParent;
				if (_ActiveParent == null)
				{
					ItemInfo first = FirstSibling;
					if (first.ItemPartCount > 0)
					{
						ContentInfo parentContent = ContentInfo.Get(first.ItemParts[0].ContentID);
						if (parentContent != null && parentContent.ContentItemCount > 0)
							_ActiveParent = parentContent.ContentItems[0];
					}
					else if (first.ItemDocVersionCount > 0)
						_ActiveParent = first.ItemDocVersions[0];
				}
				return _ActiveParent;
			}
		}
		public IVEDrillDownReadOnly MyActiveParent
		{
			get { return ActiveParent; }
		}
		public ItemInfo MyParent
		{
			get
			{
				if (_MyParent == null) _MyParent = ActiveParent as ItemInfo;
				return _MyParent;
			}
		}
		public ItemInfo ActiveSection
		{
			get
			{
				if (_ActiveSection == null)
				{
					if (IsSection) _ActiveSection = this;
					else if (MyParent != null) _ActiveSection = MyParent.ActiveSection;
				}
				return _ActiveSection;
			}
		}
		public ProcedureInfo MyProcedure
		{
			get
			{
				if (_MyProcedure == null)
				{
					ItemInfo tmp = this;
					while (tmp != null && !tmp.IsProcedure) tmp = tmp.MyParent;
					if (tmp != null) _MyProcedure = tmp as ProcedureInfo ?? ProcedureInfo.Get(tmp.ItemID);
				}
				return _MyProcedure;
			}
		}
		public DocVersionInfo MyDocVersion
		{
			get
			{
				if (_MyDocVersion == null)
				{
					IVEDrillDownReadOnly tmp = ActiveParent;
					while (tmp != null && !(tmp is DocVersionInfo)) tmp = tmp.ActiveParent;
					_MyDocVersion = tmp as DocVersionInfo;
				}
				return _MyDocVersion;
			}
		}
		public FormatInfo LocalFormat
		{
			get { return MyContent.MyFormat; }
		}
		public FormatInfo ActiveFormat
		{
			get { return LocalFormat ?? (ActiveParent != null ? ActiveParent.ActiveFormat : null); }
		}
		public DocStyle MyDocStyle
		{
			get
			{
				if (IsSection) return ActiveFormat.PlantFormat.DocStyles.DocStyleList[FormatStepType];
				return ActiveSection != null ? ActiveSection.MyDocStyle : null;
			}
		}
		[NonSerialized]
		private ConfigDynamicTypeDescriptor _MyConfig;
		/// <summary>
		/// The configuration of the typed item: ProcedureConfig, SectionConfig or StepConfig.
		/// </summary>
		public ConfigDynamicTypeDescriptor MyConfig
		{
			get
			{
				if (this is ProcedureInfo) return (this as ProcedureInfo).MyConfig;
				if (this is SectionInfo) return (this as SectionInfo).MyConfig;
				if (this is StepInfo) return (this as StepInfo).MyConfig;
				if (_MyConfig == null)
				{
					ItemInfo typed = IsProcedure ? ProcedureInfo.Get(ItemID) : IsSection ? (ItemInfo)SectionInfo.Get(ItemID) : StepInfo.Get(ItemID);
					if (typed != null) _MyConfig = typed.MyConfig;
				}
				return _MyConfig;
			}
		}
		public ItemInfo FirstSibling
		{
			get
			{
				ItemInfo tmp = this;
				while (tmp.MyPrevious != null) tmp = tmp.MyPrevious;
				return tmp;
			}
		}
		public ItemInfo NextItem
		{
			get { return NextItemCount > 0 ? NextItems[0] : null; }
		}
		public ItemInfo LastSibling
		{
			get
			{
				ItemInfo tmp = this;
				while (tmp.NextItem != null) tmp = tmp.NextItem;
				return tmp;
			}
		}
		/// <summary>
		/// Place among its siblings, starting at 1.
		/// </summary>
		public int Ordinal
		{
			get
			{
				if (_Ordinal <= 0) _Ordinal = MyPrevious == null ? 1 : MyPrevious.Ordinal + 1;
				return _Ordinal;
			}
		}
		/// <summary>
		/// 1 for a high level step, one more for each step above it.
		/// </summary>
		public int StepLevel
		{
			get
			{
				int level = 0;
				for (ItemInfo tmp = this; tmp != null && tmp.IsStep; tmp = tmp.MyParent) level++;
				return level;
			}
		}
		public ItemInfo MyHLS
		{
			get
			{
				ItemInfo tmp = this;
				while (tmp != null && tmp.IsStep && !tmp.IsHigh) tmp = tmp.MyParent;
				return tmp != null && tmp.IsHigh ? tmp : null;
			}
		}
		#endregion
		#region Type tests
		private int TypeValue
		{
			get { return MyContent.Type ?? 0; }
		}
		public bool IsFolder { get { return false; } }
		public bool IsDocVersion { get { return false; } }
		public bool IsProcedure { get { return TypeValue < 10000; } }
		public bool IsSection { get { return TypeValue >= 10000 && TypeValue < 20000; } }
		public bool IsStep { get { return TypeValue >= 20000; } }
		public bool IsProcedurePart { get { return FromType == E_FromType.Procedure; } }
		public bool IsSectionPart { get { return FromType == E_FromType.Section; } }
		public bool IsStepPart { get { return FromType == E_FromType.Step; } }
		public bool IsCautionPart { get { return FromType == E_FromType.Caution; } }
		public bool IsNotePart { get { return FromType == E_FromType.Note; } }
		public bool IsRNOPart { get { return FromType == E_FromType.RNO; } }
		public bool IsTablePart { get { return FromType == E_FromType.Table; } }
		public bool IsSupInfoPart { get { return FromType == E_FromType.SupInfo; } }
		/// <summary>
		/// True when the step's format type, or one it inherits from (ParentType), is named type.
		/// </summary>
		public bool IsType(string type)
		{
			if (!IsStep) return false;
			StepDataList sdl = ActiveFormat.PlantFormat.FormatData.StepDataList;
			StepData sd = sdl[FormatStepType];
			while (sd != null)
			{
				if (sd.Type == type) return true;
				if (string.IsNullOrEmpty(sd.ParentType) || sd.ParentType == sd.Type) return false;
				sd = sdl[sd.ParentType];
			}
			return false;
		}
		public bool IsCaution { get { return IsType("Caution"); } }
		public bool IsNote { get { return IsType("Note"); } }
		public bool IsTable { get { return IsType("Table"); } }
		public bool IsFigure { get { return IsType("Figure"); } }
		public bool IsRtfRaw { get { return IsType("RtfRaw"); } }
		public bool IsSequential { get { return IsType("Sequential"); } }
		/// <summary>
		/// A step that hangs directly off a section.
		/// </summary>
		public bool IsHigh
		{
			get { return IsStep && MyParent != null && MyParent.IsSection; }
		}
		public bool IsInRNO
		{
			get
			{
				for (ItemInfo tmp = this; tmp != null && tmp.IsStep; tmp = tmp.MyParent)
					if (tmp.IsRNOPart) return true;
				return false;
			}
		}
		public bool IsInSupInfo
		{
			get
			{
				for (ItemInfo tmp = this; tmp != null && tmp.IsStep; tmp = tmp.MyParent)
					if (tmp.IsSupInfoPart) return true;
				return false;
			}
		}
		public bool IsInFirstLevelSubStep
		{
			get { return IsStepPart && MyParent != null && MyParent.IsHigh; }
		}
		public bool IsNumbered
		{
			get { return !IsStep || !(IsCaution || IsNote || IsTable || IsFigure || IsRtfRaw); }
		}
		public bool IsStepSection
		{
			get { return IsSection && MyDocStyle != null && MyDocStyle.IsStepSection; }
		}
		/// <summary>
		/// In a section that is not a step section (attachments, Word documents).
		/// </summary>
		public bool IsAccPages
		{
			get { return ActiveSection != null && !ActiveSection.IsStepSection; }
		}
		public int FormatStepType
		{
			get { return TypeValue % 10000; }
		}
		public StepData FormatStepData
		{
			get { return ActiveFormat.PlantFormat.FormatData.StepDataList[IsStep ? FormatStepType : 0]; }
		}
		public bool IncludeOnContActSum
		{
			get { return IsStep && FormatStepData != null && !FormatStepData.ExcludeFromContActSum; }
		}
		#endregion
		#region Children
		private ItemInfoList Lookup(E_FromType fromType)
		{
			if (MyContent == null || MyContent.ContentPartCount == 0) return null;
			foreach (PartInfo part in MyContent.ContentParts)
				if (part.FromType == (int)fromType) return part.MyItems;
			return null;
		}
		// null when the item has no part of that kind
		public ItemInfoList Procedures { get { return Lookup(E_FromType.Procedure); } }
		public ItemInfoList Sections { get { return Lookup(E_FromType.Section); } }
		public ItemInfoList Steps { get { return Lookup(E_FromType.Step); } }
		public ItemInfoList Cautions { get { return Lookup(E_FromType.Caution); } }
		public ItemInfoList Notes { get { return Lookup(E_FromType.Note); } }
		public ItemInfoList RNOs { get { return Lookup(E_FromType.RNO); } }
		public ItemInfoList Tables { get { return Lookup(E_FromType.Table); } }
		public IList GetChildren()
		{
			if (IsProcedure) return Sections;
			if (IsSection) return Steps;
			List<ItemInfo> children = new List<ItemInfo>();
			if (MyContent.ContentPartCount > 0)
				foreach (PartInfo part in MyContent.ContentParts)
					foreach (ItemInfo child in part.MyItems) children.Add(child);
			return children.Count == 0 ? null : children;
		}
		public bool HasChildren
		{
			get { return MyContent.ContentPartCount > 0; }
		}
		public bool ProcHasSupInfoData
		{
			get { return HasSupInfo(this); }
		}
		private static bool HasSupInfo(ItemInfo ii)
		{
			if (ii.MyContent.ContentPartCount == 0) return false;
			foreach (PartInfo part in ii.MyContent.ContentParts)
			{
				if (part.FromType == (int)E_FromType.SupInfo) return true;
				foreach (ItemInfo child in part.MyItems)
					if (HasSupInfo(child)) return true;
			}
			return false;
		}
		#endregion
		#region Text
		public string DisplayNumber
		{
			get { return ConvertToDisplayText(MyContent.Number); }
		}
		public string DisplayText
		{
			get { return ConvertToDisplayText(MyContent.Text); }
		}
		/// <summary>
		/// Stored text to plain text: links keep only the words shown (their hidden text's end, \v0, too),
		/// RTF commands are dropped, and unicode escapes (a symbol's \u916?, or \'B0 below 256) become their characters.
		/// </summary>
		public static string ConvertToDisplayText(string txt)
		{
			if (txt == null) return null;
			string text = WELDAZA.CSLA.Library.DisplayText.StaticStripRtfCommands(StripLinks(txt)).Replace(@"\v0 ", "").Replace(@"\v0", "");
			return Regex.Replace(text, @"\\u(-?[0-9]+)\?|\\'([0-9a-fA-F]{2})", delegate(Match m) { return ((char)(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : Convert.ToInt32(m.Groups[2].Value, 16))).ToString(); });
		}
		/// <summary>
		/// Removes the hidden link parts (<START] and #Link:...[END>), keeping the text shown.
		/// </summary>
		public static string StripLinks(string text)
		{
			if (text == null) return null;
			string retval = Regex.Replace(text, @"\\v ?<START\]\\v0 ?", "");
			retval = Regex.Replace(retval, @"\\v ?#Link:[^\[]*\[END>", "");
			retval = Regex.Replace(retval, @"<START\]|#Link:[^\[]*\[END>", "");
			return retval;
		}
		private string PathSegment
		{
			get
			{
				if (!IsStep) return DisplayNumber != "" ? DisplayNumber : DisplayText;
				string prefix = IsCautionPart ? "Caution " : IsNotePart ? "Note " : IsRNOPart ? "RNO " : IsTablePart ? "Table " : IsSupInfoPart ? "SupInfo " : "";
				return prefix + Ordinal.ToString();
			}
		}
		public string Path
		{
			get
			{
				if (MyParent == null) return PathSegment;
				return MyParent.Path + (IsStep ? "." : " ") + PathSegment;
			}
		}
		/// <summary>
		/// The path within the procedure.
		/// </summary>
		public string ShortPath
		{
			get
			{
				if (MyParent == null || MyParent.IsProcedure) return PathSegment;
				return MyParent.ShortPath + "." + PathSegment;
			}
		}
		/// <summary>
		/// Procedure set path, then each level, separated by \u0007.
		/// </summary>
		public string SearchPath
		{
			get
			{
				string segment = IsStep ? PathSegment : (DisplayNumber + " " + DisplayText).Trim();
				if (MyParent != null) return MyParent.SearchPath + "\u0007" + segment;
				return (ActiveParent != null ? ActiveParent.SearchDVPath : "") + "\u0007" + segment;
			}
		}
		public string SearchDVPath
		{
			get { return MyDocVersion != null ? MyDocVersion.SearchDVPath : ""; }
		}
		/// <summary>
		/// SearchPath without the procedure set's path: the procedure, then each level.
		/// </summary>
		public string ShortSearchPath
		{
			get
			{
				string segment = IsStep ? PathSegment : (DisplayNumber + " " + DisplayText).Trim();
				return MyParent != null ? MyParent.ShortSearchPath + "\u0007" + segment : segment;
			}
		}
		public VE_Font GetItemFont()
		{
			FormatData fd = ActiveFormat.PlantFormat.FormatData;
			if (IsStep) return FormatStepData.Font;
			if (IsSection) return fd.SectData.SectionHeader.Font;
			return fd.Font;
		}
		/// <summary>
		/// Drops the bold, underline and italic commands that the item's font applies anyway.
		/// </summary>
		public string RemoveRtfStyles(string rtf)
		{
			VE_Font font = GetItemFont();
			if (rtf == null || font == null || font.Style == null) return rtf;
			E_Style style = (E_Style)font.Style;
			string retval = rtf;
			if ((style & E_Style.Bold) != 0) retval = Regex.Replace(retval, @"\\b0?(?=[ \\{}]|$) ?", "");
			if ((style & E_Style.Underline) != 0) retval = Regex.Replace(retval, @"\\ul(none|0)?(?=[ \\{}]|$) ?", "");
			if ((style & E_Style.Italics) != 0) retval = Regex.Replace(retval, @"\\i0?(?=[ \\{}]|$) ?", "");
			return retval;
		}
		[NonSerialized]
		internal Tab _MyTab;
		internal bool _TagsSetup = false;
		public Tab MyTab
		{
			get
			{
				if (!_TagsSetup) SetupTags();
				return _MyTab;
			}
		}
		[NonSerialized]
		private MetaTag _MyHeader;
		// set by SetupTags (a subclass's SetupTags sets it through this property)
		public MetaTag MyHeader
		{
			get { return _MyHeader; }
			set { _MyHeader = value; }
		}
		[NonSerialized]
		private MetaTag _MyFooter;
		// set by SetupTags (a subclass's SetupTags sets it through this property)
		public MetaTag MyFooter
		{
			get { return _MyFooter; }
			set { _MyFooter = value; }
		}
		/// <summary>
		/// The tab shown before the item: its number; for a step, the label its type's tab data
		/// gives (a caution's or note's), else its place among its siblings.
		/// </summary>
		public virtual void SetupTags()
		{
			_TagsSetup = true;
			string ident = IsStep && FormatStepData != null ? FormatStepData.TabData.IdentEdit : null;
			string tab = ident ?? (IsStep ? Ordinal.ToString() + "." : DisplayNumber);
			_MyTab = new Tab(GetItemFont());
			_MyTab.Text = tab;
			_MyTab.CleanText = tab;
			_MyHeader = null;
			_MyFooter = null;
		}
		private static string ReplaceLinkText(string text, string linkPattern, string newValue)
		{
			// the shown text sits between "<START]\v0 " and "\v #Link:..." of the same link
			Regex reg = new Regex(@"(<START\]\\v0 )((?:(?!<START\]).)*?)(\\v #Link:" + linkPattern + @")", RegexOptions.Singleline);
			return reg.Replace(text, delegate (Match m) { return m.Groups[1].Value + newValue + m.Groups[3].Value; });
		}
		private void SaveContentText(string newText)
		{
			if (newText == MyContent.Text) return;
			using (Content content = MyContent.Get())
			{
				content.Text = newText;
				content.Save();
			}
		}
		public void UpdateTransitionText()
		{
			UpdateTransitionText(null, false);
		}
		private void UpdateTransitionText(TransitionLookup tl, bool pageNumOnly)
		{
			if (MyContent.ContentTransitionCount == 0) return;
			string text = MyContent.Text;
			foreach (TransitionInfo tran in MyContent.ContentTransitions)
			{
				if (pageNumOnly && !TransitionShowsPage(tran)) continue;
				ItemInfo toItem = tran.MyItemToID;
				ItemInfo rangeItem = tran.MyItemRangeID;
				if (tl != null && toItem != null && tl.ContainsKey(toItem.ItemID)) toItem = tl[toItem.ItemID];
				if (tl != null && rangeItem != null && tl.ContainsKey(rangeItem.ItemID)) rangeItem = tl[rangeItem.ItemID];
				string newValue = tran.ResolvePathTo(ActiveFormat, this, tran.TranType, toItem, rangeItem);
				text = ReplaceLinkText(text, @"Transition[^:]*:[0-9]+ " + tran.TransitionID.ToString() + @"[ \[]", newValue);
			}
			SaveContentText(text);
		}
		private bool TransitionShowsPage(TransitionInfo tran)
		{
			string format = ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList[tran.TranType].TransFormat;
			return format != null && format.Contains("Page");
		}
		/// <summary>
		/// After a paste: the transitions of the pasted items show the new procedure numbers.
		/// </summary>
		public void UpdatePastedStepTransitionText()
		{
			if (MyContent.ContentPartCount == 0) return;
			foreach (PartInfo part in MyContent.ContentParts)
				foreach (ItemInfo child in part.MyItems)
				{
					child.UpdateTransitionText();
					child.UpdatePastedStepTransitionText();
				}
		}
		/// <summary>
		/// The referenced objects in the text show their values from the procedure set's RO.FST.
		/// </summary>
		public void UpdateROText()
		{
			if (MyContent.ContentRoUsageCount == 0) return;
			DocVersionInfo dvi = MyDocVersion;
			if (dvi == null || dvi.DocVersionAssociationCount == 0) return;
			ROFSTLookup lookup = dvi.DocVersionAssociations[0].MyROFst.GetROFSTLookup(dvi);
			string text = MyContent.Text;
			foreach (RoUsageInfo rou in MyContent.ContentRoUsages)
				text = ReplaceLinkText(text, "ReferencedObject:" + rou.ROUsageID.ToString() + " ", lookup.GetRoValue(rou.ROID));
			SaveContentText(text);
		}
		#endregion
		#region State
		private bool _IsItemNew;
		private bool _IsItemChanged;
		private bool _NewTransToUnNumberedItem = false;
		public bool NewTransToUnNumberedItem
		{
			get { return _NewTransToUnNumberedItem; }
			set { _NewTransToUnNumberedItem = value; }
		}
		/// <summary>
		/// Changed since the procedure's change bar date.
		/// </summary>
		public bool HasChanges
		{
			get
			{
				ProcedureInfo proc = MyProcedure;
				if (proc == null) return false;
				return MyContent.DTS > proc.ChangeBarDate || DTS > proc.ChangeBarDate;
			}
		}
		private SectionConfig ActiveSectionConfig
		{
			get { return ActiveSection == null ? null : ActiveSection.MyConfig as SectionConfig; }
		}
		public int ColumnMode
		{
			get
			{
				SectionConfig sc = ActiveSectionConfig;
				return sc == null ? 1 : (int)sc.Section_ColumnMode;
			}
		}
		public double MSWordPageCount
		{
			get
			{
				double pages;
				SectionConfig sc = ActiveSectionConfig;
				if (sc != null && double.TryParse(sc.Section_NumPages, out pages)) return pages;
				return 0;
			}
		}
		#endregion
		#region Editor
		private int _SearchAnnotationID;
		/// <summary>
		/// The annotation that an annotation search found on this item.
		/// </summary>
		public int SearchAnnotationID
		{
			get { return _SearchAnnotationID; }
		}
		private string _SearchAnnotationText = null;
		/// <summary>
		/// The annotation text a search result shows.
		/// </summary>
		public string SearchAnnotationText
		{
			get { return _SearchAnnotationText; }
			set { _SearchAnnotationText = value; }
		}
		/// <summary>
		/// A step of an enhanced procedure set (background or deviation), whose set points back to
		/// its source set (an Enhanced entry of Type 0).
		/// </summary>
		public bool IsEnhancedStep
		{
			get
			{
				if (!IsStep || MyDocVersion == null) return false;
				foreach (DVEnhancedDocument ed in MyDocVersion.DocVersionConfig.MyEnhancedDocuments)
					if (ed.Type == 0) return true;
				return false;
			}
		}
		public bool CanSetPlacekeeper
		{
			get
			{
				SectionConfig sc = ActiveSectionConfig;
				return IsStep && !IsFigure && !IsRtfRaw && sc != null && sc.Section_Placekeeper == "Y";
			}
		}
		/// <summary>
		/// The text of the item's editor tab: its procedure's number, and for a section its number or title.
		/// </summary>
		public string TabTitle
		{
			get
			{
				ProcedureInfo proc = MyProcedure;
				string procTitle = proc == null ? "" : (proc.DisplayNumber != "" ? proc.DisplayNumber : proc.DisplayText);
				if (!IsSection) return procTitle;
				return procTitle + " - " + (DisplayNumber != "" ? DisplayNumber : DisplayText);
			}
		}
		public string TabToolTip
		{
			get
			{
				ProcedureInfo proc = MyProcedure;
				string tip = proc == null ? "" : (proc.DisplayNumber + " - " + proc.DisplayText);
				if (IsSection) tip += "\r\n" + (DisplayNumber + " " + DisplayText).Trim();
				return tip;
			}
		}
		#endregion
		#region Approval
		private bool _IsSelected = false;
		public bool IsSelected
		{
			get { return _IsSelected; }
			set { _IsSelected = value; }
		}
		private string _Inconsistencies;
		[NonSerialized]
		private ConsistencyChecks _MyDifferences;
		/// <summary>
		/// The inconsistencies the approval lists return for a procedure: a ConsistencyChecks
		/// document, or the transitions into it (&lt;Inconsistencies&gt;&lt;TransitionInconsistency
		/// TransitionID=.../&gt;), each with the text it should show now. Empty when there are none.
		/// </summary>
		public ConsistencyChecks MyDifferences
		{
			get
			{
				if (_MyDifferences == null)
				{
					if (_Inconsistencies != null && _Inconsistencies.StartsWith("<ConsistencyChecks"))
						_MyDifferences = ConsistencyChecks.Get(_Inconsistencies);
					else
					{
						_MyDifferences = new ConsistencyChecks();
						if (!string.IsNullOrEmpty(_Inconsistencies)) AddTransitionInconsistencies(_MyDifferences, _Inconsistencies);
					}
				}
				return _MyDifferences;
			}
		}
		private static void AddTransitionInconsistencies(ConsistencyChecks cc, string xml)
		{
			XmlDocument xd = new XmlDocument();
			xd.LoadXml(xml);
			foreach (XmlNode xn in xd.SelectNodes("//TransitionInconsistency"))
			{
				int transitionID = int.Parse(xn.Attributes["TransitionID"].Value);
				TransitionInfo tran = TransitionInfo.Get(transitionID);
				ItemInfo from = tran == null || tran.MyContent.ContentItemCount == 0 ? null : tran.MyContent.ContentItems[0];
				string value = from == null ? "?" : tran.ResolvePathTo(from.ActiveFormat, from, tran.TranType, tran.MyItemToID, tran.MyItemRangeID);
				cc.TransitionConsistency.AddTransitionCheck(transitionID, value);
			}
		}
		public string MyDifferencesText
		{
			get
			{
				ConsistencyChecks cc = MyDifferences;
				if (cc == null) return "";
				StringBuilder sb = new StringBuilder();
				foreach (ROCheck rc in cc.ROConsistency.MyROChecks)
					sb.AppendLine(string.Format("RO {0}: '{1}' was '{2}'", rc.ROID, rc.ROValue, rc.OldROValue));
				foreach (TransitionCheck tc in cc.TransitionConsistency.MyTransitionChecks)
					sb.AppendLine(string.Format("Transition {0}: '{1}' was '{2}'", tc.TransitionID, tc.TransitionValue, tc.OldTransitionValue));
				foreach (LibDocCheck ldc in cc.LibDocConsistency.MyLibDocChecks)
					sb.AppendLine(ldc.ToString());
				return sb.ToString();
			}
		}
		public string MyDifferenceReasons
		{
			get
			{
				ConsistencyChecks cc = MyDifferences;
				List<string> reasons = new List<string>();
				if (cc != null && cc.ROConsistency.MyROChecks.Length > 0) reasons.Add("Referenced Objects");
				if (cc != null && cc.TransitionConsistency.MyTransitionChecks.Length > 0) reasons.Add("Transitions");
				if (cc != null && cc.LibDocConsistency.MyLibDocChecks.Length > 0) reasons.Add("Library Documents");
				return reasons.Count == 0 ? "No Inconsistencies" : string.Join(", ", reasons.ToArray());
			}
		}
		#endregion
		#region Check offs and templates
		/// <summary>
		/// The step's check-off selection, -1 when the item has no step configuration.
		/// </summary>
		public int CheckOffIndex()
		{
			StepConfig sc = MyConfig as StepConfig;
			return sc == null ? -1 : sc.Step_CheckOffIndex;
		}
		private bool SectionHasCheckOffs()
		{
			CheckOffData cod = ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData;
			if (cod == null || cod.CheckOffList == null || cod.CheckOffList.Count == 0) return false;
			return MyDocStyle != null && MyDocStyle.UseCheckOffs;
		}
		private int SectionConfigCheckOffIndex
		{
			get
			{
				SectionConfig sc = ActiveSectionConfig;
				return sc == null ? 0 : sc.Section_CheckoffListSelection;
			}
		}
		// Templates: a level 0 entry heads the entries (levels 1 and up) made for one step type;
		// an entry's step is of content type type + 20001.
		private int GetSmartTemplateTopLevelIndxOfThisType(int type)
		{
			TemplateList templates = ActiveFormat.PlantFormat.FormatData.Templates;
			for (int i = 0; i < templates.Count; i++)
				if (templates[i].level == 0 && templates[i].type + 20001 == type) return i;
			return -1;
		}
		private int GetSmartTemplateTopLevelIndx()
		{
			ItemInfo hls = MyHLS ?? this;
			return GetSmartTemplateTopLevelIndxOfThisType(hls.TypeValue);
		}
		private int GetSmartTemplateIndex(int topIndex, int type)
		{
			TemplateList templates = ActiveFormat.PlantFormat.FormatData.Templates;
			for (int i = topIndex + 1; i < templates.Count && templates[i].level > 0; i++)
				if (templates[i].type + 20001 == type) return i;
			return -1;
		}
		#endregion
		#region Loading a procedure tree
		protected static void SetFromType(ItemInfo item)
		{
			if (item == null || item.MyContent.ContentPartCount == 0) return;
			foreach (PartInfo part in item.MyContent.ContentParts)
				foreach (ItemInfo child in part.MyItems)
				{
					child._FromType = (E_FromType)part.FromType;
					SetFromType(child);
				}
		}
		internal static void SetParentSectionAndDocVersion(ItemInfo itemInfo, IVEDrillDownReadOnly itemParent, SectionInfo sectionInfo, ProcedureInfo procInfo, DocVersionInfo docVersionInfo)
		{
			SetParentSectionAndDocVersion(itemInfo, itemParent, sectionInfo, procInfo, docVersionInfo, null);
		}
		internal static void SetParentSectionAndDocVersion(ItemInfo itemInfo, IVEDrillDownReadOnly itemParent, SectionInfo sectionInfo, DocVersionInfo docVersionInfo, TransitionLookup tl)
		{
			SetParentSectionAndDocVersion(itemInfo, itemParent, sectionInfo, itemInfo as ProcedureInfo, docVersionInfo, tl);
		}
		/// <summary>
		/// Walks the tree from itemInfo and gives each item its parent, section, procedure and
		/// procedure set. With a lookup, transitions resolve to the items of that lookup (unit loads).
		/// </summary>
		internal static void SetParentSectionAndDocVersion(ItemInfo itemInfo, IVEDrillDownReadOnly itemParent, SectionInfo sectionInfo, ProcedureInfo procInfo, DocVersionInfo docVersionInfo, TransitionLookup tl)
		{
			WalkTree(itemInfo, itemParent, sectionInfo, procInfo, docVersionInfo, null);
		}
		private delegate void ItemVisit(ItemInfo item);
		private static void WalkTree(ItemInfo itemInfo, IVEDrillDownReadOnly itemParent, SectionInfo sectionInfo, ProcedureInfo procInfo, DocVersionInfo docVersionInfo, ItemVisit visit)
		{
			if (itemInfo == null) return;
			itemInfo._ActiveParent = itemParent;
			itemInfo._MyParent = itemParent as ItemInfo;
			if (itemInfo.IsSection && itemInfo is SectionInfo) sectionInfo = itemInfo as SectionInfo;
			itemInfo._ActiveSection = itemInfo.IsSection ? itemInfo : sectionInfo;
			itemInfo._MyProcedure = procInfo;
			itemInfo._MyDocVersion = docVersionInfo;
			if (visit != null) visit(itemInfo);
			if (itemInfo.MyContent.ContentPartCount == 0) return;
			foreach (PartInfo part in itemInfo.MyContent.ContentParts)
			{
				int ordinal = 0;
				foreach (ItemInfo child in part.MyItems)
				{
					child._FromType = (E_FromType)part.FromType;
					child._Ordinal = ++ordinal;
					WalkTree(child, itemInfo, sectionInfo, procInfo, docVersionInfo, visit);
				}
			}
		}
		internal static void MyRefreshTransitions(ItemInfo itemInfo, IVEDrillDownReadOnly itemParent, SectionInfo sectionInfo, ProcedureInfo procInfo, DocVersionInfo docVersionInfo, TransitionLookup tl)
		{
			WalkTree(itemInfo, itemParent, sectionInfo, procInfo, docVersionInfo, delegate (ItemInfo item) { item.UpdateTransitionText(tl, false); });
		}
		internal static void SetParentSectionAndDocVersionPageNum(ItemInfo itemInfo, IVEDrillDownReadOnly itemParent, SectionInfo sectionInfo, ProcedureInfo procInfo, DocVersionInfo docVersionInfo, TransitionLookup tl)
		{
			WalkTree(itemInfo, itemParent, sectionInfo, procInfo, docVersionInfo, delegate (ItemInfo item) { item.UpdateTransitionText(tl, true); });
		}
		internal static void MyRefreshReferenceObjects(ItemInfo itemInfo, IVEDrillDownReadOnly itemParent, SectionInfo sectionInfo, DocVersionInfo docVersionInfo)
		{
			WalkTree(itemInfo, itemParent, sectionInfo, itemInfo as ProcedureInfo, docVersionInfo, delegate (ItemInfo item) { item.UpdateROText(); });
		}
		#endregion
		#region Calling SP
		/// <summary>Adds an item after this one (of this one's type unless one is given) and returns it.</summary>
		public ItemInfo InsertSiblingAfter(string text, string number, int? type)
		{
			RefreshNextItems();
			ItemInfo next = NextItem;
			ItemInfo item = NewItemInfoFetch(ItemID, EAddpingPart.After, number, text, type, null, null, null, DateTime.Now, ObvolorSettings.UserID);
			RefreshNextItems();
			if (next != null) Item.RefreshMoved(next.ItemID);
			ResetOrdinals();
			OnNewSiblingAfter(new ItemInfoInsertEventArgs(item, EAddpingPart.After));
			((ItemInfo)ActiveParent).MyContent.RefreshContentParts();
			return item;
		}
		/// <summary>Adds an item as the first of this item's part fromType (cautions, notes, RNOs, substeps, ...) and returns it.</summary>
		public ItemInfo InsertChild(E_FromType fromType, int? type, string text)
		{
			ItemInfo first = Lookup(fromType) == null ? null : Lookup(fromType)[0];
			ItemInfo item = NewItemInfoFetch(ItemID, EAddpingPart.Child, null, text, type, (int)fromType, null, null, DateTime.Now, ObvolorSettings.UserID);
			if (first != null)
			{
				Item.RefreshMoved(first.ItemID);
				first.ResetOrdinals();
			}
			OnNewChild(new ItemInfoInsertEventArgs(item, EAddpingPart.Child));
			MyContent.RefreshContentParts();
			return item;
		}
		/// <summary>Pastes a copy of the item copyStartID (with what hangs from it) before or after this item, and returns the copy.</summary>
		public ItemInfo PasteSibling(int copyStartID, bool before)
		{
			RefreshNextItems();
			ItemInfo next = NextItem;
			int newItemID;
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "PasteItemSibling";
					cm.CommandTimeout = Database.DefaultTimeout;
					cm.Parameters.AddWithValue("@ItemID", ItemID);
					cm.Parameters.AddWithValue("@StartItemID", copyStartID);
					cm.Parameters.AddWithValue("@Before", before ? 1 : 0);
					cm.Parameters.AddWithValue("@DTS", DateTime.Now);
					cm.Parameters.AddWithValue("@UserID", ObvolorSettings.UserID);
					SqlParameter param_NewItemID = new SqlParameter("@NewItemID", SqlDbType.Int);
					param_NewItemID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_NewItemID);
					cm.ExecuteNonQuery();
					newItemID = (int)cm.Parameters["@NewItemID"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfo.PasteSibling", ex);
				throw new DbCslaException("ItemInfo.PasteSibling", ex);
			}
			if (before) Item.RefreshMoved(ItemID);
			else
			{
				RefreshNextItems();
				if (next != null) Item.RefreshMoved(next.ItemID);
			}
			ResetOrdinals();
			ItemInfo item = GetTyped(newItemID);
			item.UpdateTransitionText();
			item.UpdatePastedStepTransitionText();
			// raised as by an insert, so that those showing the siblings (the tree) list the copy
			if (before) OnNewSiblingBefore(new ItemInfoInsertEventArgs(item, EAddpingPart.Before));
			else OnNewSiblingAfter(new ItemInfoInsertEventArgs(item, EAddpingPart.After));
			((ItemInfo)ActiveParent).MyContent.RefreshContentParts();
			return item;
		}
		/// <summary>
		/// Reads this item's place again (a copy that the cache does not hold, as a procedure's
		/// items read with it, which no Refresh reaches) and has it count its place anew.
		/// </summary>
		public void RefreshPlace()
		{
			RefreshFields(Item.RefreshMoved(ItemID));
			_Ordinal = 0;
			_TagsSetup = false;
		}
		/// <summary>Has this item and its siblings count their places (and tabs) again after an insert or delete among them.</summary>
		public void ResetOrdinals()
		{
			ConvertListToDictionary();
			for (ItemInfo sibling = FirstSibling; sibling != null; sibling = sibling.NextItem)
			{
				sibling._Ordinal = 0;
				sibling._TagsSetup = false;
				if (_CacheByPrimaryKey.ContainsKey(sibling.ItemID.ToString()))
					foreach (ItemInfo tmp in _CacheByPrimaryKey[sibling.ItemID.ToString()]) { tmp._Ordinal = 0; tmp._TagsSetup = false; }
			}
		}
		private static object DbValue(object value)
		{
			return value ?? DBNull.Value;
		}
		private static ItemInfo GetTyped(int itemID)
		{
			ItemInfo tmp = ItemInfo.Get(itemID);
			if (tmp == null) return null;
			if (tmp.IsProcedure) return ProcedureInfo.Get(itemID);
			if (tmp.IsSection) return SectionInfo.Get(itemID);
			return StepInfo.Get(itemID);
		}
		/// <summary>
		/// Adds an item as a child of itemID (in the part fromType) or as its sibling, and returns it.
		/// </summary>
		protected static ItemInfo NewItemInfoFetch(int itemID, EAddpingPart addType, string number, string text, int? type, int? fromType, int? formatID, string config, DateTime dts, string userID)
		{
			int newItemID;
			// a sibling is of its neighbour's type unless one is given
			if (type == null && addType != EAddpingPart.Child) type = ItemInfo.Get(itemID).MyContent.Type;
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = addType == EAddpingPart.Child ? "AddItemChild" : addType == EAddpingPart.Before ? "AddItemSiblingBefore" : "AddItemSiblingAfter";
						cm.CommandTimeout = Database.DefaultTimeout;
						cm.Parameters.AddWithValue("@ItemID", itemID);
						cm.Parameters.AddWithValue("@Number", DbValue(number));
						cm.Parameters.AddWithValue("@Text", DbValue(text));
						cm.Parameters.AddWithValue("@Type", DbValue(type));
						if (addType == EAddpingPart.Child)
							cm.Parameters.AddWithValue("@FromType", DbValue(fromType));
						cm.Parameters.AddWithValue("@FormatID", DbValue(formatID));
						cm.Parameters.AddWithValue("@Config", DbValue(config));
						cm.Parameters.AddWithValue("@DTS", dts);
						cm.Parameters.AddWithValue("@UserID", userID);
						SqlParameter param_NewItemID = new SqlParameter("@newItemID", SqlDbType.Int);
						param_NewItemID.Direction = ParameterDirection.Output;
						cm.Parameters.Add(param_NewItemID);
						cm.ExecuteNonQuery();
						newItemID = (int)cm.Parameters["@newItemID"].Value;
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfo.NewItemInfoFetch", ex);
				throw new DbCslaException("ItemInfo.NewItemInfoFetch", ex);
			}
			return GetTyped(newItemID);
		}
		/// <summary>
		/// Moves this item to place index (0 first) among the children of pInfo.
		/// </summary>
		protected void MoveItem(IVEDrillDownReadOnly pInfo, int index)
		{
			ItemInfo oldNext = NextItem;
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "MoveItem";
						cm.CommandTimeout = Database.DefaultTimeout;
						cm.Parameters.AddWithValue("@ItemID", ItemID);
						cm.Parameters.AddWithValue("@Index", index);
						cm.Parameters.AddWithValue("@DTS", DateTime.Now);
						cm.Parameters.AddWithValue("@UserID", ObvolorSettings.UserID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfo.MoveItem", ex);
				throw new DbCslaException("ItemInfo.MoveItem", ex);
			}
			// the moved item, and the items that followed it before and after, get their new PreviousID
			using (Item item = Get()) Refresh(item);
			RefreshNextItems();
			if (oldNext != null) using (Item item = Item.Get(oldNext.ItemID)) Refresh(item);
			if (NextItem != null) using (Item item = Item.Get(NextItem.ItemID)) Refresh(item);
			ConvertListToDictionary();
			for (ItemInfo sibling = FirstSibling; sibling != null; sibling = sibling.NextItem)
				if (_CacheByPrimaryKey.ContainsKey(sibling.ItemID.ToString()))
					foreach (ItemInfo tmp in _CacheByPrimaryKey[sibling.ItemID.ToString()]) tmp._Ordinal = 0;
			if (pInfo is DocVersionInfo)
			{
				// the procedure set starts at its first procedure, which may have changed
				using (DocVersion dv = DocVersion.Get((pInfo as DocVersionInfo).VersionID)) DocVersionInfo.Refresh(dv);
				DocVersionInfo.ResetProcedures((pInfo as DocVersionInfo).VersionID);
			}
			else if (pInfo is ItemInfo) (pInfo as ItemInfo).MyContent.RefreshContentParts();
		}
		public ItemInfo RestoreItem(ItemAuditInfo iai, ROFstInfo rofst)
		{
			return Restore(iai, rofst);
		}
		public ItemInfo RestoreSibling(ItemAuditInfo iai, ROFstInfo rofst)
		{
			return Restore(iai, rofst);
		}
		/// <summary>
		/// Brings a deleted item back (Level 2: a step in its former place; otherwise beside this
		/// item) and refreshes the lists that show it.
		/// </summary>
		private ItemInfo Restore(ItemAuditInfo iai, ROFstInfo rofst)
		{
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "RestoreDeletedItem";
						cm.CommandTimeout = Database.DefaultTimeout;
						cm.Parameters.AddWithValue("@ItemID", iai.ItemID);
						cm.Parameters.AddWithValue("@DeleteID", iai.DeleteStatus);
						cm.Parameters.AddWithValue("@CurrentID", ItemID);
						cm.Parameters.AddWithValue("@Level", iai.Level);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfo.Restore", ex);
				throw new DbCslaException("ItemInfo.Restore", ex);
			}
			MyContent.RefreshContentParts();
			if (MyParent != null) MyParent.MyContent.RefreshContentParts();
			RefreshNextItems();
			ItemInfo restored = ItemInfo.Get(iai.ItemID);
			if (restored != null) DropEditableCopies(restored);
			RefreshPlace(); // this item may now follow the restored one
			if (restored != null) restored.ResetOrdinals();
			if (restored != null && rofst != null) restored.UpdateROText();
			OnInfoRestored(restored);
			return restored;
		}
		/// <summary>
		/// The editable copies of the restored items and their contents, still cached from before the delete,
		/// hold the row versions their rows had then (a restored row has a new one): they are dropped, to be read again when saved.
		/// </summary>
		private static void DropEditableCopies(ItemInfo item)
		{
			using (Item.Get(item.ItemID)) { }
			using (Content.Get(item.MyContent.ContentID)) { }
			if (item.MyContent.ContentPartCount > 0)
				foreach (PartInfo part in item.MyContent.ContentParts)
					foreach (ItemInfo child in part.MyItems) DropEditableCopies(child);
		}
		#endregion
	}
}

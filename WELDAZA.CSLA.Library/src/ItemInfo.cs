/*
 * Extends ItemInfo with step check-off lookup, prev/next search traversal over the item tree,
 * delete-error handling, change flags, item events and sibling insertion. GetCheckOffStep reads
 * the active format's check-off list and the section and step configs to pick a check-off.
 * SearchNext and SearchPrev walk the tree in document order: they descend through cautions, notes,
 * RNOs, tables, procedures, sections and substeps, and climb through ActiveParent when a branch is
 * used up. The event raisers fan out to every cached ItemInfo instance that shares this ItemID.
 * InsertSiblingBefore can grow a whole step tree from the format's smart templates before it
 * raises NewSiblingBefore.
 */
using System;
using System.Collections.Generic;
using Csla;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using JR.Utils.GUI.Forms;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
  public partial class ItemInfo : ReadOnlyBase<ItemInfo>, IVEDrillDownReadOnly, IDisposable
  {

    #region Business Methods

    #region TypeCasting (CautionPart/NotePart/RNOPart/TablePart/StepPart/ProcedurePart)

    /// <summary>
    /// Returns index 0 when the format's check-off list has a MaxIndex of exactly 2; otherwise
    /// returns the check-off list selection stored in the active section's config.
    /// </summary>
    private int SectionDefaultCheckOffIndex()
    {
      ProcData procData = ActiveFormat.PlantFormat.FormatData.ProcData;
      if(procData.CheckOffData != null && procData.CheckOffData.CheckOffList != null && procData.CheckOffData.CheckOffList.MaxIndex == 2) return 0; // this is the procPref way to set procedure checkoff if only 2
      SectionConfig config = ActiveSection.MyConfig as SectionConfig;
      return config.Section_CheckoffListSelection;
    }

    /// <summary>
    /// The checks run in a fixed order and the first match wins. A section-wide enabled check-off
    /// beats everything. Next, a step index above 1 selects that entry of the format list directly.
    /// Indexes 0 and 1 fall back to the section default. That default applies only to high-level
    /// steps when CheckOffOnHLSOnly is set; otherwise it applies only to lowest-level steps whose
    /// own config index is 0.
    /// </summary>
    public CheckOff GetCheckOffStep()
    {
      if (!IsStep) return null;  // not a step - no check offs
      if (SectionDefaultEnabled) return SectionDefaultEnabledCheckOff; // sect says all to have checkoff
      if (!SectionHasCheckOffs()) return null; // no checkoffs in this section
      int thisCheckOffListIndex = CheckOffIndex();
      if (thisCheckOffListIndex == -1) return null; // this step has no checkoff index
      if (thisCheckOffListIndex > 1) return ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData.CheckOffList[thisCheckOffListIndex]; // one of the user defined checkoffs
      int sectionDefault = SectionDefaultCheckOffIndex();
      if (sectionDefault == -1) return null; // sect default has no number
      if ((ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData.CheckOffOnHLSOnly && IsHigh) ||
           (!ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData.CheckOffOnHLSOnly && IsLowestLevelStep && stpCheckOff))
        return ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData.CheckOffList[sectionDefault]; // use sect default

      return null;
    }

    /// <summary>
    /// True only when the step has a StepConfig whose Step_CheckOffIndex is 0; an item with no
    /// StepConfig gives false.
    /// </summary>
    bool stpCheckOff
    {
      get
      {
        StepConfig config = MyConfig as StepConfig;
        return config != null && config.Step_CheckOffIndex == 0;
      }

    }

    /// <summary>
    /// The list index comes from SectionConfigCheckOffIndex. Only lowest-level steps get the
    /// check-off; any other item gets null.
    /// </summary>
    CheckOff SectionDefaultEnabledCheckOff
    {
      get
      {
        int index = SectionConfigCheckOffIndex; // is the index offisset by PrefFlag from the config file (0=sect, 1 = Proc);
        if (IsLowestLevelStep)
          return ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData.CheckOffList[index];
        return null;
      }
    }

    /// <summary>
    /// Holds only when the check-off list has MaxIndex 2 and its first entry's MenuItem text is
    /// exactly "Enabled". If either check-off object is null, it is false.
    /// </summary>
    bool SectionDefaultEnabled
    {
      get
      {
        ProcData procData = ActiveFormat.PlantFormat.FormatData.ProcData;
        if (procData.CheckOffData != null && procData.CheckOffData.CheckOffList != null && procData.CheckOffData.CheckOffList.MaxIndex == 2
          && procData.CheckOffData.CheckOffList[0].MenuItem == "Enabled")
          return true;
        return false;
      }
    }

    /// <summary>
    /// A step counts as lowest level when it has no substeps and is not a caution, note, table or
    /// figure. Its parent must also not be a caution or note. MyParent is dereferenced, so the item
    /// needs a parent.
    /// </summary>
    bool IsLowestLevelStep
    {
      get
      {
        return (!IsCaution && !IsNote && !IsTable && !IsFigure && Steps == null && !MyParent.IsCaution && !MyParent.IsNote);
      }
    }

    // currently used only for RNOPart HLS (unchecked because Next time they  go out of section will reload the process data and show check off)
    bool RNOsHighHasCheckOff()
    {
      if (IsRNOPart && MyParent.IsHigh && MyParent.CheckOffIndex() != -1) return true;
      return false;
    }

    /// <summary>
    /// The next item in search order after this one. Passing SkipPartType.This skips the cautions,
    /// notes and the item itself, so the walk starts at this item's RNOs.
    /// </summary>
    public ItemInfo SearchNext
    {
      get { return SearchNextSkip(SkipPartType.This); }
    }

    /// <summary>
    /// The tests run in the order Caution, Note, This, RNO, Table, Procedures, Sections, Steps. The
    /// first group that comes after the skip value and is non-empty wins. For example, skip=RNO
    /// moves on to Tables, then Procedures, and so on. When no child group is left, the next
    /// sibling is used, and after that the walk climbs to the parent.
    /// </summary>
    private ItemInfo SearchNextSkip(SkipPartType skip)
    {
      if ((int)skip < (int)SkipPartType.Caution && Cautions != null && Cautions.Count > 0) return Cautions[0].SearchTop;
      if ((int)skip < (int)SkipPartType.Note && Notes != null && Notes.Count > 0) return Notes[0].SearchTop;
      if ((int)skip < (int)SkipPartType.This) return this;
      if ((int)skip < (int)SkipPartType.RNO && RNOs != null && RNOs.Count > 0) return RNOs[0].SearchTop;
      if ((int)skip < (int)SkipPartType.Table && Tables != null && Tables.Count > 0) return Tables[0].SearchTop;
      if ((int)skip < (int)SkipPartType.Procedures && Procedures != null && Procedures.Count > 0) return Procedures[0].SearchTop;
      if ((int)skip < (int)SkipPartType.Sections && Sections != null && Sections.Count > 0) return Sections[0].SearchTop;
      if ((int)skip < (int)SkipPartType.Steps && Steps != null && Steps.Count > 0) return Steps[0].SearchTop;
      if (NextItem != null) return NextItem.SearchTop;
      return UpOneNext;
    }

    /// <summary>
    /// Cautions and notes come before their step in search order, so entering an item descends
    /// through its first caution, or else its first note. The descent repeats until an item with
    /// neither is reached.
    /// </summary>
    public ItemInfo SearchTop
    {
      get
      {
        if (Cautions != null) return Cautions[0].SearchTop;
        if (Notes != null) return Notes[0].SearchTop;
        return this;
      }
    }

    /// <summary>
    /// The part type this item sits in tells the parent where to resume. For example, leaving the
    /// last RNO resumes the parent after its RNO group, at its tables. An item in none of those
    /// parts goes to the parent's next sibling, or keeps climbing. Returns null once ActiveParent
    /// is not an ItemInfo.
    /// </summary>
    public ItemInfo UpOneNext
    {
      get
      {
        ItemInfo parent = ActiveParent as ItemInfo;
        if (parent == null) return null;
        if (IsCautionPart) return parent.SearchNextSkip(SkipPartType.Caution);
        if (IsNotePart) return parent.SearchNextSkip(SkipPartType.Note);
        if (IsRNOPart) return parent.SearchNextSkip(SkipPartType.RNO);
        if (IsTablePart) return parent.SearchNextSkip(SkipPartType.Table);
        if (IsProcedurePart) return parent.SearchNextSkip(SkipPartType.Procedures);
        if (IsSectionPart) return parent.SearchNextSkip(SkipPartType.Sections);
        if (IsStepPart) return parent.SearchNextSkip(SkipPartType.Steps);
        if (parent.NextItem != null) return parent.NextItem.SearchTop;
        return parent.UpOneNext;
      }
    }

    /// <summary>
    /// The item just before this one in search order, found by mirroring SearchNext.
    /// </summary>
    public ItemInfo SearchPrev
    {
      get { return SearchPrevSkip(SkipPartType.This); }
    }

    // header data node is for either the next/previous search not the shift or shift+tab search
    private ItemInfo SearchPrevSkip(SkipPartType skip)
    {
      // The groups are checked from the end of search order backward: Steps, Sections, Procedures,
      // Table, RNO, then this item, Note and Caution. A group is entered at the last sibling of
      // its first member, then descended with SearchBottom. These tests check only for null, not
      // Count, unlike SearchNextSkip.
      if ((int)skip > (int)SkipPartType.Steps && Steps != null) return Steps[0].LastSibling.SearchBottom;
      if ((int)skip > (int)SkipPartType.Sections && Sections != null) return Sections[0].LastSibling.SearchBottom;
      if ((int)skip > (int)SkipPartType.Procedures && Procedures != null) return Procedures[0].LastSibling.SearchBottom;
      if ((int)skip > (int)SkipPartType.Table && Tables != null) return Tables[0].LastSibling.SearchBottom;
      if ((int)skip > (int)SkipPartType.RNO && RNOs != null) return RNOs[0].LastSibling.SearchBottom;
      if ((int)skip > (int)SkipPartType.This) return this;
      if ((int)skip > (int)SkipPartType.Note && Notes != null) return Notes[0].LastSibling.SearchBottom;
      if ((int)skip > (int)SkipPartType.Caution && Cautions != null) return Cautions[0].LastSibling.SearchBottom;
      if (MyPrevious != null) return MyPrevious.SearchBottom;
      return UpOnePrev;
    }

    /// <summary>
    /// The deepest last descendant, found by repeatedly taking the last sibling of the
    /// highest-ranked child group. Cautions and notes are ignored here because they come before the
    /// item itself.
    /// </summary>
    public ItemInfo SearchBottom
    {
      get
      {
        if (Steps != null) return Steps[0].LastSibling.SearchBottom;
        if (Sections != null) return Sections[0].LastSibling.SearchBottom;
        if (Procedures != null) return Procedures[0].LastSibling.SearchBottom;
        if (Tables != null) return Tables[0].LastSibling.SearchBottom;
        if (RNOs != null) return RNOs[0].LastSibling.SearchBottom;
        return this;
      }
    }

    /// <summary>
    /// Mirrors UpOneNext: the parent resumes the backward scan just before the part group this item
    /// belongs to. Returns null when ActiveParent is not an ItemInfo.
    /// </summary>
    public ItemInfo UpOnePrev
    {
      get
      {
        ItemInfo parent = ActiveParent as ItemInfo;
        if (parent == null) return null;
        if (IsCautionPart) return parent.SearchPrevSkip(SkipPartType.Caution);
        if (IsNotePart) return parent.SearchPrevSkip(SkipPartType.Note);
        if (IsRNOPart) return parent.SearchPrevSkip(SkipPartType.RNO);
        if (IsTablePart) return parent.SearchPrevSkip(SkipPartType.Table);
        if (IsProcedurePart) return parent.SearchPrevSkip(SkipPartType.Procedures);
        if (IsSectionPart) return parent.SearchPrevSkip(SkipPartType.Sections);
        if (IsStepPart) return parent.SearchPrevSkip(SkipPartType.Steps);
        if (parent.MyPrevious != null) return parent.MyPrevious.SearchTop;
        return parent.UpOnePrev;
      }
    }
    #endregion

    /// <summary>
    /// The three cases are picked by matching text in the exception message. Each one lists the
    /// external transitions found under this item and asks whether to jump to a transition's
    /// content. Answering Yes returns the first item of the first transition's content, for the
    /// caller to navigate to. The using block disposes the transition list after the dialog.
    /// </summary>
    public ItemInfo HandleSqlExceptionOnDelete(Exception ex)
    {
      if (ex.Message.Contains("has External Transitions and has no next step"))
      {
        using (TransitionInfoList transitions = TransitionInfoList.GetExternalTransitionsToChildren(ItemID))
        {
          DialogResult dialogResult = FlexibleMessageBox.Show("Transitions exist to this step and cannot be adjusted automatically.\r\n\r\n" +
            "Do you want to be placed on the " + (transitions.Count > 1 ? "first " : "") + "substep with the problem Transition?\r\n\r\n" +
            "Substeps with Problem Transitions" + transitions.Summarize(),
            "Cannot Delete This Step", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (dialogResult == DialogResult.Yes)
          {
            return transitions[0].MyContent.ContentItems[0];
          }
        }
      }
      else if (ex.Message.Contains("has External Transitions to Procedure"))
      {

        using (TransitionInfoList transitions = TransitionInfoList.GetExternalTransitionsToChildren(ItemID))
        {
          DialogResult dialogResult = FlexibleMessageBox.Show("Transitions exist to this procedure and cannot be adjusted automatically.\r\n\r\n" +
            "Do you want to be placed on the " + (transitions.Count > 1 ? "first " : "") + "substep with the problem Transition?\r\n\r\n" +
            "Substeps with Problem Transitions" + transitions.Summarize(),
            "Cannot Delete This Procedure", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (dialogResult == DialogResult.Yes)
          {
            return transitions[0].MyContent.ContentItems[0];
          }
        }  
      }
      else if (ex.Message.Contains("has External Transitions to it's children"))
      {
        using (TransitionInfoList transitions = TransitionInfoList.GetExternalTransitionsToChildren(ItemID))
        {
          DialogResult dialogResult = FlexibleMessageBox.Show("Transitions exist to substeps of this step and cannot be adjusted automatically.\r\n\r\n" +
            "Do you want to be placed on the " + (transitions.Count > 1 ? "first " : "") + "substep with the problem Transition?\r\n\r\n" +
            "Substeps with Problem Transitions:" + transitions.Summarize(),
            "Cannot Delete This Step", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          // Only this branch returns the current item on No; the other two return null.
          if (dialogResult == DialogResult.No) return this;
          if (dialogResult == DialogResult.Yes)
          {
            return transitions[0].MyContent.ContentItems[0];
          }
        }
      }
      else
        System.Windows.Forms.MessageBox.Show(ex.Message, "SQL Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      // Null is returned both for unmatched messages, which got a plain warning box, and for a
      // declined dialog in the first two cases.
      return null;
    }

    /// <summary>
    /// True when the content's timestamp is newer than its procedure's. The result is stored in
    /// _IsItemChanged. Without a procedure, the last stored value is returned unchanged.
    /// </summary>
    public bool IsItemChanged
    {
      get
      {
        ProcedureInfo myproc = MyProcedure;
        if (myproc != null)
          _IsItemChanged = MyContent.DTS > myproc.DTS;
        return _IsItemChanged;
      }
    }

    /// <summary>
    /// Same pattern as IsItemChanged, but compares the item's own DTS, not its content's.
    /// </summary>
    public bool IsItemNew
    {
      get
      {
        ProcedureInfo myproc = MyProcedure;
        if (myproc != null)
          _IsItemNew = DTS > myproc.DTS;
        return _IsItemNew;
      }
    }

    #region EVENTS
    #region Deleted
    // use this pattern for all events
    public event ItemInfoEvent BeforeDelete
    {
      // Handlers are kept in a private delegate field through Delegate.Combine and
      // Delegate.Remove, so adding the same handler twice makes it fire twice.
      add { ai = (ItemInfoEvent)Delegate.Combine(ai, value); }
      remove { ai = (ItemInfoEvent)Delegate.Remove(ai, value); }
    }
    /// <summary>
    /// Raises BeforeDelete for this item first, then recurses depth-first through every item in
    /// each content part. Each descendant is notified before the delete goes ahead.
    /// </summary>
    public void OnBeforeDelete()
    {
      OnBeforeDelete(ItemID);
      if (MyContent.ContentPartCount > 0)
      {
        foreach (PartInfo part in MyContent.ContentParts)
        {
          foreach (ItemInfo item in part.MyItems)
          {
            item.OnBeforeDelete();
          }
        }
      }
    }

    /// <summary>
    /// Several ItemInfo instances can be cached under one ItemID. Each one with handlers fires its
    /// own handler and passes itself, not the caller.
    /// </summary>
    private void OnBeforeDelete(int ItemID)
    {
      if (_CacheByPrimaryKey.ContainsKey(ItemID.ToString()))
      {
        List<ItemInfo> listItemInfo = _CacheByPrimaryKey[ItemID.ToString()];
        foreach (ItemInfo ii in listItemInfo)
          if(ii.ai != null) { ii.ai(ii); }
      }
    }
    /// <summary>
    /// Static event: one handler list shared by all items, raised after each instance's Deleted
    /// handlers.
    /// </summary>
    public static event ItemInfoEvent ItemDeleted
    {
      add { aj = (ItemInfoEvent)Delegate.Combine(aj, value); }
      remove { aj = (ItemInfoEvent)Delegate.Remove(aj, value); }
    }
      // use this pattern for all events
    public event ItemInfoEvent Deleted
    {
      add { ak = (ItemInfoEvent)Delegate.Combine(ak, value); }
      remove { ak = (ItemInfoEvent)Delegate.Remove(ak, value); }
    }
    /// <summary>
    /// Raises the instance handlers, then the static ItemDeleted, both with the given sender. It
    /// then notifies the parent's ChildrenDeleted and refreshes the parent's content parts so the
    /// removed child no longer shows in them.
    /// </summary>
    internal void OnDeleted(object sender)
    {
      if (ak != null) ak(sender);
      if (aj != null) aj(sender);
      if (MyParent != null)
      {
        MyParent.OnChildrenDeleted(sender);
        MyParent.MyContent.RefreshContentParts();
      }
    }
    #endregion
    #region Childrend Deleted
    public event ItemInfoEvent ChildrenDeleted
    {
      add { al = (ItemInfoEvent)Delegate.Combine(al, value); }
      remove { al = (ItemInfoEvent)Delegate.Remove(al, value); }
    }
    /// <summary>
    /// Fans out to every cached instance with this ItemID, so each open copy of the parent gets the
    /// notice.
    /// </summary>
    internal void OnChildrenDeleted(object sender)
    {
      if (_CacheByPrimaryKey.ContainsKey(ItemID.ToString()))
      {
        List<ItemInfo> listItemInfo = _CacheByPrimaryKey[ItemID.ToString()];
        foreach (ItemInfo ii in listItemInfo)
          if (ii.al != null) { ii.al(ii); }
      }
    }
    #endregion

    #region Inserted
    public event ItemInfoInsertEvent NewSiblingAfter
    {
      add { am = (ItemInfoInsertEvent)Delegate.Combine(am, value); }
      remove { am = (ItemInfoInsertEvent)Delegate.Remove(am, value); }
    }
    /// <summary>
    /// Raises the handlers, then refreshes the parent's content parts so they pick up the new
    /// sibling.
    /// </summary>
    internal void OnNewSiblingAfter(object sender, ItemInfoInsertEventArgs args)
    {
      if (am != null) am(sender, args);
      if (MyParent != null)
        MyParent.MyContent.RefreshContentParts();
    }
    /// <summary>
    /// The cache list is copied with ToArray first. A handler that adds or removes cache entries
    /// during the loop then cannot break the enumeration of the List.
    /// </summary>
    internal void OnNewSiblingAfter(ItemInfoInsertEventArgs args)
    {
      string itemIDStr = ItemID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(itemIDStr))
      {
        ItemInfo[] listItemInfo = _CacheByPrimaryKey[itemIDStr].ToArray();
        foreach (ItemInfo ii in listItemInfo) ii.OnNewSiblingAfter(ii, args);
      }
    }

    public event ItemInfoInsertEvent NewSiblingBefore
    {
      add { an = (ItemInfoInsertEvent)Delegate.Combine(an, value); }
      remove { an = (ItemInfoInsertEvent)Delegate.Remove(an, value); }
    }
    /// <summary>
    /// Same as the After variant: the handlers fire first, then the parent's content parts are
    /// refreshed.
    /// </summary>
    internal void OnNewSiblingBefore(object sender, ItemInfoInsertEventArgs args)
    {
      if (an != null) an(sender, args);
      if (MyParent != null)
        MyParent.MyContent.RefreshContentParts();
    }
    internal void OnNewSiblingBefore(ItemInfoInsertEventArgs args)
    {
      string itemIDStr = ItemID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(itemIDStr))
      {
        ItemInfo[] listItemInfo = _CacheByPrimaryKey[itemIDStr].ToArray();
        foreach (ItemInfo ii in listItemInfo) ii.OnNewSiblingBefore(ii, args);
      }
    }

    public event ItemInfoInsertEvent NewChild
    {
      add { ao = (ItemInfoInsertEvent)Delegate.Combine(ao, value); }
      remove { ao = (ItemInfoInsertEvent)Delegate.Remove(ao, value); }
    }
    /// <summary>
    /// A new child changes this item's own content, so its own parts are refreshed, not the
    /// parent's.
    /// </summary>
    internal void OnNewChild(object sender, ItemInfoInsertEventArgs args)
    {
      if (ao != null) ao(sender, args);
      MyContent.RefreshContentParts();
    }
    internal void OnNewChild(ItemInfoInsertEventArgs args)
    {
      string itemIDStr = ItemID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(itemIDStr))
      {
        ItemInfo[] listItemInfo = _CacheByPrimaryKey[itemIDStr].ToArray();
        foreach (ItemInfo ii in listItemInfo) ii.OnNewChild(ii, args);
      }
    }
		#endregion

		#endregion
		#region Calling SP
		#region Before Content Refactoring Keep Until New Tested
		#region Conetent MyItems InsertWithAdd
		/// <summary>
		/// Convenience overloads: the number and the type default to null.
		/// </summary>
		public ItemInfo InsertSiblingBefore(string text)
		{
			return InsertSiblingBefore(text, null);
		}
		public ItemInfo InsertSiblingBefore(string text, string number)
		{
			return InsertSiblingBefore(text, number, null);
		}

		/// <summary>
		/// A non-section item whose format, or whose high-level step's format, uses a smart or old
		/// template is built from templates first. If template building returns null, a single
		/// plain item is fetched instead. After the insert, this item is refreshed from a fresh
		/// editable copy. Transition and RO text are then updated on the new item before
		/// NewSiblingBefore is raised.
		/// </summary>
		public ItemInfo InsertSiblingBefore(string text, string number, int? type)
		{
			ItemInfo item = null;
			if (!IsSection && (FormatStepData.UseSmartTemplate || (MyHLS != null && MyHLS.FormatStepData.UseSmartTemplate ||	FormatStepData.UseOldTemplate)))
        item = InsertSmartTemplateSteps(text, number, item, EAddpingPart.Before, (int)MyContent.Type);

			if (item == null)
				item = NewItemInfoFetch(ItemID, EAddpingPart.Before, number, text, type, null, null, null, DateTime.Now,ObvolorSettings.UserID);

			Item.RefreshMoved(ItemID);
			using (Item copy = Get())
				Refresh(copy);
			item.UpdateTransitionText();
			item.UpdateROText();
			OnNewSiblingBefore(new ItemInfoInsertEventArgs(item, EAddpingPart.Before));
			// The parent's cached list of children must be reloaded. Items refresh their content
			// parts, while a DocVersionInfo is refreshed and has its procedure list reset.
			if (ActiveParent is ItemInfo) ((ItemInfo)ActiveParent).MyContent.RefreshContentParts();
			else if (ActiveParent is DocVersionInfo)
			{
				// a procedure's parent is its working draft, whose first procedure may be the new one
				using (DocVersion dv = DocVersion.Get((ActiveParent as DocVersionInfo).VersionID)) DocVersionInfo.Refresh(dv);
				DocVersionInfo.ResetProcedures((ActiveParent as DocVersionInfo).VersionID);
			}
			return item;
		}
    /// <summary>
    /// Builds a step tree from consecutive template entries, starting at the entry for the given
    /// type. The walk stops when an entry has level 0 or less, or when the list ends. Compared with
    /// the previous entry, the same level gives After and a deeper level gives Child. A shallower
    /// level gives an RNO child of lastItem for template type 39, and otherwise After lastItem. For
    /// example, levels 1,2,2,0 create A, then B as a child of A, then C after B, then stop; A is
    /// returned.
    /// </summary>
    private ItemInfo InsertSmartTemplateSubStep(string text, string number, ItemInfo tmp, EAddpingPart adPart, int type, E_FromType fromTypeTop)
    {
      int nextParentID = 0;
      int index = GetSmartTemplateTopLevelIndxOfThisType(type);
      if (index == -1) return null; // should occur here
        int smartTemplateIndex = GetSmartTemplateIndex(index, type);
      if (smartTemplateIndex == -1) return tmp;  // error
      ItemInfo lastItem = null, tmp2 = null;
      int level = ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].level;
      // With NewTemplateFormat, the top item gets the caller's text; only the later entries use
      // template text.
      string templateText = ActiveFormat.PlantFormat.FormatData.NewTemplateFormat ? text : ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].text;
      int prevlevel = level;
      while (level > 0)
      {
        if(tmp2 == null)
        {
          tmp2 = NewItemInfoFetch(ItemID, adPart, number, templateText, type, (int)fromTypeTop, null, null, DateTime.Now, ObvolorSettings.UserID);
          lastItem = tmp2;
          nextParentID = tmp2.ItemID;
        }
        else
        {
          E_FromType fromTypeChild = E_FromType.Step;
          EAddpingPart adPartChild = EAddpingPart.Child;
          if (level == prevlevel) adPartChild = EAddpingPart.After;
          if (level < prevlevel)
          {
            if (ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].type == 39)
            {
              fromTypeChild = E_FromType.RNO;
              adPartChild = EAddpingPart.Child;
            }
            else
            {
              adPartChild = EAddpingPart.After;
            }
            nextParentID = lastItem.ItemID;
          }
          templateText = ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].text;
          // Child items are created with the template type plus 20001 as their item type.
          tmp = NewItemInfoFetch(nextParentID, adPartChild, null, templateText, ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].type + 20001, (int)fromTypeChild, null, null, DateTime.Now, ObvolorSettings.UserID);
          nextParentID = tmp.ItemID;
          if (level < prevlevel) lastItem = tmp;
        }
        smartTemplateIndex++;
        prevlevel = level;
        level = (smartTemplateIndex < ActiveFormat.PlantFormat.FormatData.Templates.Count) ? level = ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].level : -1;
      }

      return tmp2;
    }

    /// <summary>
    /// Same walk as InsertSmartTemplateSubStep, but it also tracks tmpLvl, the item that a return
    /// to a shallower level attaches after. For example, levels 1,2,1 create A, then B as a child
    /// of A, and after B tmpLvl is set to A. The third entry then goes After A, not after B.
    /// Returns the top item, or null when no top-level template exists so the caller falls back to
    /// a plain insert.
    /// </summary>
    private ItemInfo InsertSmartTemplateSteps(string text, string number, ItemInfo tmp, EAddpingPart adPart, int type)
    {
      int nextParentID = 0;
			int index = GetSmartTemplateTopLevelIndx();
			if (index == -1) return null; // should occur here
      int smartTemplateIndex = GetSmartTemplateIndex(index, (int)MyContent.Type);
      if (smartTemplateIndex == -1) return tmp;  // error
      ItemInfo lastItem = null, tmp2 = null, tmpLvl = null;
      int level = ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].level;
      string templateText = ActiveFormat.PlantFormat.FormatData.NewTemplateFormat ? text : ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].text;
      int prevlevel = level;
      while (level > 0)
      {
        if (tmp2 == null)
        {
          // The first item is created relative to this item, using the caller's part, number and
          // type, with no from-type.
          tmp2 = NewItemInfoFetch(ItemID, adPart, number, templateText, type, null, null, null, DateTime.Now, ObvolorSettings.UserID);
          lastItem = tmpLvl = tmp2;
          nextParentID = tmp2.ItemID;
        }
        else
        {
          E_FromType fromTypeChild = E_FromType.Step;
          EAddpingPart adPartChild = EAddpingPart.Child;
          if (level == prevlevel) adPartChild = EAddpingPart.After;
          if (level < prevlevel)
          {
            if (ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].type == 39)
            {
              fromTypeChild = E_FromType.RNO;
              adPartChild = EAddpingPart.Child;
              // An RNO, type 39, at a shallower level always hangs under the top item tmp2.
              nextParentID = tmp2.ItemID;
            }
            else
            {
              adPartChild = EAddpingPart.After;
              nextParentID = tmpLvl.ItemID;
            }
          }
          templateText = ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].text;
          tmp = NewItemInfoFetch(nextParentID, adPartChild, null, templateText, ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].type + 20001, (int)fromTypeChild, null, null, DateTime.Now, ObvolorSettings.UserID);
          nextParentID = tmp.ItemID; // for next iteration
          // Moving shallower resets lastItem to the level anchor. Moving deeper moves the anchor
          // to the previous lastItem. Staying at the same level makes the new item the reference.
          if (level < prevlevel) lastItem = tmpLvl;
          else if (level > prevlevel) tmpLvl = lastItem;
          if (level == prevlevel) lastItem = tmp;
        }
        smartTemplateIndex++;
        prevlevel = level;
        level = (smartTemplateIndex < ActiveFormat.PlantFormat.FormatData.Templates.Count) ? level = ActiveFormat.PlantFormat.FormatData.Templates[smartTemplateIndex].level : -1;
      }
      return tmp2;
    }
    #endregion
    #endregion
    #endregion
    #endregion
  }
}

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Procedure type business object (read only object).
    /// </summary>
    [Serializable()]
    public class ProcedureInfo : ItemInfo, IVEDrillDownReadOnly
    {
        /// <summary>
        /// Procedure PDF file name.
        /// </summary>
        public string PDFNumber
        {
            get
            {
                // SlashReplace falls back to "_" when it is unset. Example: DisplayNumber "E-1/2*"
                // with no SlashReplace gives "E-1_2Master".
                string slash = ActiveFormat.PlantFormat.FormatData.PrintData.SlashReplace;
                if (slash == null) slash = "_";
                return DisplayNumber.Replace("/", slash).Replace(@"\", slash).Replace("*", "Master");
            }
        }

        /// <summary>
        /// Date that change bars use
        /// </summary>
        public DateTime ChangeBarDate
        {
            get
            {
                // Computed once and then cached. RefreshFields clears the cache, so a reload picks
                // up a changed config date.
                if (!_ChangeBarDate.HasValue)
                {
                    // DTS is the default, and a non-empty Print_ChangeBarDate in the procedure
                    // config overrides it. DateTime.Parse throws FormatException if that text is
                    // not a date.
                    _ChangeBarDate = this.DTS;
                    string date = (this.MyConfig as ProcedureConfig).Print_ChangeBarDate;
                    if ((date??"") !="")
                        _ChangeBarDate = DateTime.Parse(date);
                    }
                return _ChangeBarDate.Value;
            }
            // A value set here overrides both sources until the next RefreshFields.
            set { _ChangeBarDate = value; }
        }
        public override void SetupTags()
        {
            base.SetupTags();
        }
        protected override void RefreshFields(Item tmp)
        {
            // The base refresh runs first. Both cached values are dropped afterwards, so they are
            // rebuilt from the refreshed data on the next access.
            base.RefreshFields(tmp);
            ExtensionRefreshFields(tmp);
            _ChangeBarDate = null;
            _ProcedureConfig = null;
        }
 
        /// <summary>
        /// Flag is to be set when the procedure has been loaded and other changes are to be made for full procedures.
        /// </summary>
        public bool CreateEnhanced = false;
        private DateTime? _ChangeBarDate = null;

        #region Business Methods
        /// <summary>
        /// Lookup of this procedures contents.
        /// </summary>
        public Dictionary<int, ItemInfo> MyLookup = null;

        #endregion
        #region Factory Methods

        /// <summary>
        /// Initialize it with the data reader data.
        /// </summary>
        /// <param name="dr">Data read from the database.</param>
        public ProcedureInfo(SafeDataReader dr)
            : base(dr, true)
        {
        }

        /// <summary>
        /// Do not allow the user to create a new procedure, they should be read from the database.
        /// </summary>
        private ProcedureInfo()
        { /* require use of factory method */ }

        /// <summary>
        /// Get the proc info from the database.
        /// </summary>
        /// <param name="itemID">ItemID of the procedure.</param>
        /// <returns>ProcedureInfo for the itemID.</returns>
        public static ProcedureInfo Get(int itemID)
        {
            try
            {
                // The client-side cache is checked before the data portal. A record reported as
                // "No Record Found" comes back as null.
                ProcedureInfo item = GetCachedByPrimaryKey(itemID);
                if (item == null)
                {
                    item =
                      DataPortal.Fetch<ProcedureInfo>(
                        new ItemInfo.PKCriteria(itemID));
                    AddToCache(item);
                }
                if (item.ErrorMessage == "No Record Found")
                    item = null;
                return item;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Item.Get", ex);
            }
        }

        /// <summary>
        /// Get proc info object from the client side cache
        /// </summary>
        /// <param name="itemID">ItemID of desired cached object.</param>
        /// <returns>PRocedure info from the cache.</returns>
        protected static ProcedureInfo GetCachedByPrimaryKey(int itemID)
        {
            // The cache keeps a list per ItemID string because one item can be cached as several
            // ItemInfo types. Only a ProcedureInfo is returned; otherwise the result is null.
            ConvertListToDictionary();
            string cacheKey = itemID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(cacheKey))
            {
                foreach (ItemInfo obj in _CacheByPrimaryKey[cacheKey])
                    if (obj is ProcedureInfo)
                        return obj as ProcedureInfo;
            }
            return null;
        }

        /// <summary>
        /// Move the procedure to a new parent.
        /// </summary>
        /// <param name="pInfo">The new parent.</param>
        /// <param name="index">Place in the ordinal list.</param>
        public void MoveProcedure(IVEDrillDownReadOnly pInfo, int index)
        {
            this.MoveItem(pInfo, index);
        }

        /// <summary>
        /// Get the procedure object from the info object.
        /// </summary>
        /// <returns>Procedure with itemID of the ProcedureInfo.</returns>
        public Procedure Get()
        {
            // The fetched Procedure is stored in _Editable as well as being returned. It is null
            // when Procedure.Get finds no record.
            this._Editable = Procedure.Get(ItemID);
            return (Procedure)this._Editable;
        }
        /// <summary>
        /// Independent transition refresh for the itemID's loaded.
        /// </summary>
        /// <param name="tmp">Procedure to start the loading from.</param>
        public static void RefreshTransitions(ProcedureInfo tmp)
        {

            // Seeds the lookup with this procedure's items. Items in other procedures are fetched
            // on demand through GetNewLookup.
            TransitionLookup tl = new TransitionLookup(0, tmp.ItemID, tmp.MyLookup);
            tl.ApplicabilityUnit = tmp.MyDocVersion.DocVersionConfig.SelectedSlave;
            tl.NewLookupNeeded +=new TransitionLookupEvent(GetNewLookup);
            // The refresh runs only when no unit is selected, that is, when SelectedSlave is 0 or
            // less.
            if (tmp.MyDocVersion.DocVersionConfig.SelectedSlave <= 0)
                MyRefreshTransitions(tmp, tmp.MyDocVersion, null, tmp, tmp.MyDocVersion, tl);
        }

        /// <summary>
        /// Independent reference object refresh for the itemID's loaded.
        /// </summary>
        /// <param name="tmp">Procedure to start the loading from.</param>
        public static void RefreshReferenceObjects(ProcedureInfo tmp)
        {
            // Same rule as RefreshTransitions: nothing is refreshed while a unit is selected.
            if (tmp.MyDocVersion.DocVersionConfig.SelectedSlave <= 0)
                MyRefreshReferenceObjects(tmp, tmp.MyDocVersion, null,tmp.MyDocVersion);
        }

        /// <summary>
        /// Independent transition refresh for the itemID's loaded.  IF there is a 
        /// pagination break option set only.
        /// </summary>
        /// <param name="tmp">Procedure to start the loading from.</param>
        public static void RefreshPageNumTransitions(ProcedureInfo tmp)
        {

                // Unlike RefreshTransitions, this runs whatever unit is selected, and the lookup
                // carries that unit.
                TransitionLookup tl = new TransitionLookup(0, tmp.ItemID, tmp.MyLookup);
                tl.ApplicabilityUnit = tmp.MyDocVersion.DocVersionConfig.SelectedSlave;
                tl.NewLookupNeeded += new TransitionLookupEvent(GetNewLookup);
                SetParentSectionAndDocVersionPageNum(tmp, tmp.MyDocVersion,
                    null, tmp, tmp.MyDocVersion, tl);

        }

        /// <summary>
        /// Clear all change bar overrides of the procedure.
        /// </summary>
        public void ClearChangeBarOverrides()
        {
            try
            {
                // For each content in the returned list, the configs of its items are refreshed,
                // then its ContentInfo is refreshed from a freshly loaded Content.
                using (ContentInfoList cil = ContentInfoList.GetClearedCBOverrides(this.ItemID))
                {
                    foreach (ContentInfo ci in cil)
                    {
                        // The editable Content is disposed in finally, so it is released even when
                        // a refresh throws.
                        Content c = ci.Get();
                        try
                        {
                            foreach (ItemInfo o in ci.ContentItems)
                                o.RefreshConfig();
                            ContentInfo.Refresh(c);
                        }
                        finally
                        {
                            if (c != null) c.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ProcedureInfo:ClearChangeBarOverrides", ex);
            }
        }
        /// <summary>
        /// Get the itemID and all its children for a unit.
        /// </summary>
        /// <param name="itemID">Get the itemInfo and its children</param>
        /// <param name="parentID">ParentID of the item.</param>
        /// <param name="unitID">Unit the procedure is resolved for.</param>
        /// <returns>ItemInfo graph.</returns>
        public static ProcedureInfo GetItemAndChildrenByUnit(int? itemID, int? parentID, int? unitID)
        {
            try
            {
                // Loads the procedure and all of its descendants resolved for unitID, then caches
                // the result before the not-found check.
                ProcedureInfo item = DataPortal.Fetch<ProcedureInfo>(
                    new ItemAndChildrenByUnitCriteria(itemID, parentID, unitID));
                AddToCache(item);
                if (item.ErrorMessage == "No Record Found")
                    item = null;

                // When a record is found, itemID and unitID must both have values. Otherwise
                // .Value throws InvalidOperationException, which is rethrown as DbCslaException.
                if (item != null)
                {
                    // Both the doc version config and the procedure config are given the selected
                    // unit.
                    item.MyDocVersion.DocVersionConfig.SelectedSlave = unitID.Value;
                    (item.MyConfig as ProcedureConfig).SelectedSlave = unitID.Value;
                    // The lookup carries the requested unit, and GetNewLookup is registered to
                    // supply items outside this procedure.
                    TransitionLookup tl = new TransitionLookup(unitID.Value, itemID.Value, item.MyLookup);
                    tl.NewLookupNeeded += new TransitionLookupEvent(GetNewLookup);
                    item.FromType = E_FromType.Procedure;
                    SetFromType(item);
                    SetParentSectionAndDocVersion(item, item.MyDocVersion, null, item.MyDocVersion, tl);
                }

                return item;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ItemInfoList.GetChildren", ex);
            }

        }
        /// <summary>
        /// Criteria for single level retrieval.
        /// </summary>
        [Serializable()]
        private class ItemAndChildrenByUnitCriteria
        {
            private int? _ItemID;
            private int? _ParentID;
            private int? _UnitID;

            /// <summary>
            /// Single level ctor.
            /// </summary>
            /// <param name="itemID">Get a single level.</param>
            /// <param name="parentID">ParentID of the item.</param>
            /// <param name="unitID">Unit the procedure is resolved for.</param>
            public ItemAndChildrenByUnitCriteria(int? itemID, int? parentID, int? unitID)
            {
                _ItemID = itemID;
                _ParentID = parentID;
                _UnitID = unitID;
            }

            /// <summary>
            /// ItemID to retrieve.
            /// </summary>
            public int? ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }

            /// <summary>
            /// ParentID (null if being being retrieved by item).
            /// </summary>
            public int? ParentID
            {
                get { return _ParentID; }
                set { _ParentID = value; }
            }
            /// <summary>
            /// Unit the procedure is resolved for.
            /// </summary>
            public int? UnitID
            {
                get { return _UnitID; }
                set { _UnitID = value; }
            }
        }

        /// <summary>
        /// Event handler to get a new lookup for a procID and unitID.
        /// </summary>
        /// <param name="sender">Object making the request.</param>
        /// <param name="args">Procedure and unit of the request.</param>
        /// <returns>ProcedureInfo loaded for the unit.</returns>
        public static ProcedureInfo GetNewLookup(object sender, TransitionLookupEventArgs args)
        {
            // Builds a fresh tree for the requested unit with ParentID 0. Unlike
            // GetItemAndChildrenByUnit, the result is not added to the cache.
            ProcedureInfo tmpNew = DataPortal.Fetch<ProcedureInfo>(new ProcedureInfo.ItemAndChildrenByUnitCriteria(args.ProcID, 0, args.UnitID));
            // Unit setup runs only when the procedure sits directly under a doc version; otherwise
            // the object is returned as loaded.
            if (tmpNew.MyDocVersion != null)
            {
                tmpNew.MyDocVersion.DocVersionConfig.SelectedSlave = args.UnitID;
                (tmpNew.MyConfig as ProcedureConfig).SelectedSlave = args.UnitID;
                tmpNew.FromType = E_FromType.Procedure;
                SetFromType(tmpNew);
                SetParentSectionAndDocVersion(tmpNew, tmpNew.MyDocVersion, null,
                    tmpNew, tmpNew.MyDocVersion);
            }
            return tmpNew;
        }

        /// <summary>
        /// Get the itemID and all its children.
        /// </summary>
        /// <param name="itemID">Get the itemInfo and its children</param>
        /// <returns>ItemInfo graph.</returns>
        public static ProcedureInfo GetItemAndChildren(int? itemID)
        {
            try
            {
                // Neither reads nor fills the cache, so each call reloads the whole tree.
                ProcedureInfo item = DataPortal.Fetch<ProcedureInfo>(
                    new ItemAndChildrenCriteria(itemID));
                if (item.ErrorMessage == "No Record Found")
                    item = null;

                if (item != null)
                {
                    // The parent and section walk is timed inside a ProfileTimer frame. Pop must
                    // receive the frame number that Push returned.
                    int nFrame = ProfileTimer.Push(">>>> SetParentSectionAndDocVersion");
                    item.FromType = E_FromType.Procedure;
                    SetFromType(item);
                    // No TransitionLookup is passed here, unlike the by-unit load.
                    SetParentSectionAndDocVersion(item, item.MyDocVersion, null,
                        item, item.MyDocVersion);
                    ProfileTimer.Pop(nFrame);
                }

                return item;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ItemInfoList.GetChildren", ex);
            }
        }

        /// <summary>
        /// Server side retrieval code for both unit and non-unit specific procedures.
        /// </summary>
        /// <param name="criteria">Needed for GetItemAndChildrenByUnit</param>
        private void DataPortal_Fetch(ItemAndChildrenByUnitCriteria criteria)
        {
            // Maps ItemID to every item built from the result set, so that each child row can find
            // its parent object.
            Dictionary<int, ItemInfo> ItemLookup = new Dictionary<int, ItemInfo>();
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "vesp_ListItemAndChildrenByUnit";
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.Parameters.AddWithValue("@ParentID", criteria.ParentID);
                        cm.Parameters.AddWithValue("@UnitID", criteria.UnitID);
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // Rows must arrive parent before child. A child whose ParentID is not
                            // yet in ItemLookup throws KeyNotFoundException.
                            while (dr.Read())
                            {
                                // The Level 0 row is this procedure, so it is read into this
                                // object rather than into a new one.
                                if (dr.GetInt32("Level") == 0)
                                {
                                    ReadData(dr);
                                    AddContent(dr);
                                    ItemLookup[this.ItemID] = this;
                                }
                                else
                                {
                                    ItemInfo newChild = null;
                                    // Type / 10000 selects the object kind. For example, 20003
                                    // gives 2 (step), 10000 gives 1 (section), and 0 to 9999 give
                                    // 0 (procedure).
                                    switch (dr.GetInt32("Type") / 10000)
                                    {
                                        case 0: // procedure
                                            newChild = new ProcedureInfo(dr);
                                            break;
                                        case 1: // section
                                            newChild = new SectionInfo(dr);
                                            break;
                                        case 2: // step
                                            newChild = new StepInfo(dr);
                                            break;
                                        default:
                                            break;
                                    }
                                    // The row's Ordinal is zero-based and the object keeps it
                                    // one-based, so row Ordinal 0 becomes 1.
                                    newChild._Ordinal = dr.GetInt32("Ordinal") + 1;
                                    newChild.AddContent(dr);
                                    ItemInfo par = ItemLookup[dr.GetInt32("ParentID")];
                                    newChild._ActiveParent = par;
                                    newChild._MyParent = par;
                                    // A section is its own active section. Any other item inherits
                                    // its parent's, so steps point to the section above them.
                                    if (newChild.IsSection)
                                        newChild._ActiveSection = newChild as SectionInfo;
                                    else
                                        newChild._ActiveSection = par._ActiveSection;
                                    par.AddPart(dr, newChild);
                                    // Add throws ArgumentException if the same ItemID appears
                                    // twice in the result set.
                                    ItemLookup.Add(newChild.ItemID, newChild);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown wrapped. MyLookup is not assigned when the
                // fetch fails.
                Database.LogException("ItemInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ItemInfoList.DataPortal_Fetch", ex);
            }
            // Assigned only after the reader has been fully consumed, so a successful fetch never
            // leaves a partial map.
            MyLookup = ItemLookup;
        }
        #endregion
        [NonSerialized]
        private ProcedureConfig _ProcedureConfig;
        /// <summary>
        /// This is the data object for ProcedureConfig, it is not saved in the database, but this 
        /// object makes it easy to set it.
        /// </summary>
        public ProcedureConfig ProcedureConfig
        {
            get
            {
                // Created once per object. Because the field is NonSerialized, a copy that came
                // through serialization builds it again on first access.
                if (_ProcedureConfig == null)
                {
                    _ProcedureConfig = new ProcedureConfig(this);
                    this.MyContent.Changed += new ContentInfoEvent(MyContent_Changed);
                }
                return _ProcedureConfig;
            }
        }

        private void MyContent_Changed(object sender)
        {
            _ProcedureConfig = null;
            MyContent.Changed -= new ContentInfoEvent(MyContent_Changed);
        }

        /// <summary>
        /// Just so that we do not have to do an adapter than inherits from PartConfig.
        /// </summary>
        public ConfigDynamicTypeDescriptor MyConfig
        {
            // Any assigned value is ignored. Setting only discards the cached config, so the next
            // get rebuilds it.
            get { return this.ProcedureConfig; }
            set
            {
                _ProcedureConfig =null;
            }
        }

        /// <summary>
        /// Easy access to doc version.
        /// </summary>
        public DocVersionInfo MyDocVersion
        {
            get
            {
                // Null when the active parent is not a DocVersionInfo.
                return ActiveParent as DocVersionInfo;
            }
        }

        /// <summary>
        /// Server side get of itemID and all of its descendents.
        /// </summary>
        /// <param name="criteria">Criteria for retrieval.</param>
        private void DataPortal_Fetch(ItemAndChildrenCriteria criteria)
        {
            // Same tree build as the by-unit fetch, but with no unit, ParentID fixed at 0 and the
            // default command timeout. It also does not set _Ordinal or _MyParent on children.
            Dictionary<int, ItemInfo> ItemLookup = new Dictionary<int, ItemInfo>();
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "vesp_ListItemAndChildren";
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.Parameters.AddWithValue("@ParentID", 0);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                            {
                                if (dr.GetInt32("Level") == 0)
                                {
                                    ReadData(dr);
                                    AddContent(dr);
                                    ItemLookup[this.ItemID] = this;
                                }
                                else
                                {
                                    ItemInfo newChild = null;
                                    switch (dr.GetInt32("Type") / 10000)
                                    {
                                        case 0: // procedure
                                            newChild = new ProcedureInfo(dr);
                                            break;
                                        case 1: // section
                                            newChild = new SectionInfo(dr);
                                            break;
                                        case 2: // step
                                            newChild = new StepInfo(dr);
                                            break;
                                        default:
                                            break;
                                    }
                                    newChild.AddContent(dr);
                                    ItemInfo par = ItemLookup[dr.GetInt32("ParentID")];
                                    newChild._ActiveParent = par;
                                    if (newChild.IsSection)
                                        newChild._ActiveSection = newChild as SectionInfo;
                                    else
                                        newChild._ActiveSection = par._ActiveSection;
                                    par.AddPart(dr, newChild);
                                    ItemLookup.Add(newChild.ItemID, newChild);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Database.LogException("ItemInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ItemInfoList.DataPortal_Fetch", ex);
            }
            MyLookup = ItemLookup;
        }

        /// <summary>
        /// Class to fetch the itemID and all of its descendents.
        /// </summary>
        [Serializable()]
        private class ItemAndChildrenCriteria
        {
            private int? _ItemID;

            /// <summary>
            /// Get all of the descendents of this itemID.
            /// </summary>
            /// <param name="itemID">ItemID of the proc.</param>
            public ItemAndChildrenCriteria(int? itemID)
            {
                _ItemID = itemID;
            }
            /// <summary>
            /// ItemID of the procedure.
            /// </summary>
            public int? ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }
    }
}

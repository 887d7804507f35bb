/*
 * Loads read-only lists of AnnotationAuditInfo records from SQL Server stored procedures, picked
 * by item, by annotation, or by a chronology query, and keeps one cached list of every record.
 * Each public factory wraps its arguments in a criteria object and calls CSLA's DataPortal.Fetch,
 * which builds the list through the private constructor and runs the DataPortal_Fetch overload
 * whose parameter type matches that criteria. Each overload reads rows into items while the list
 * is briefly writable, then locks it again. The list from Get is held in a static field until
 * Reset clears it, and only that path hooks each item's Changed event to tmp_Changed, which
 * re-raises it as an ItemChanged list notification; Dispose unhooks those handlers. Static
 * counters track created, disposed and finalized instances, and the ICustomTypeDescriptor members
 * expose one property descriptor per item index.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using System.ComponentModel;
using System.Reflection;
using Jaldalin.Base.Library;
using log4net;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// AnnotationAuditInfoList (read only list).<br/>
    /// This is a generated base class of <see cref="AnnotationAuditInfoList"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is an item of <see cref="Annotation"/> collection.
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(AnnotationAuditInfoListConverter))]
    public class AnnotationAuditInfoList : ReadOnlyListBase<AnnotationAuditInfoList, AnnotationAuditInfo>, ICustomTypeDescriptor, IDisposable
    {
        /// <summary>
        /// One logger is shared by all instances; every fetch writes a debug line tagged with the
        /// instance hash code, and logs the exception before rethrowing it wrapped.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Factory Methods
        /// <summary>
        /// Private, so instances come only from DataPortal.Fetch, which can still reach a private
        /// parameterless constructor.
        /// </summary>
        private AnnotationAuditInfoList()
        { /* require use of factory method */ }


        /// <summary>
        /// Factory method. Loads a <see cref="AnnotationAuditInfoList"/> collection.
        /// </summary>
        /// <param name="itemID">The ItemID parameter of the AnnotationAudit to fetch.</param>
        /// <returns>A reference to the requested AnnotationAuditInfoList.</returns>
        public static AnnotationAuditInfoList GetByItemID(int itemID)
        {
            try
            {
                // The ItemIDCriteria type decides which DataPortal_Fetch overload runs, so the
                // criteria class and the overload signature must stay paired.
                return DataPortal.Fetch<AnnotationAuditInfoList>(new ItemIDCriteria(itemID));
            }
            catch (Exception ex)
            {
                // Any failure, including the DbCslaException already thrown inside the fetch, is
                // wrapped once more, so callers see the factory name on the outer exception and
                // the real cause further down the inner-exception chain.
                throw new DbCslaException("Error on AnnotationAuditInfoList.GetByItemID", ex);
            }
        }

        /// <summary>
        /// Fetches the <see cref="AnnotationAuditInfoList"/> collection for an item.
        /// </summary>
        private void DataPortal_Fetch(ItemIDCriteria criteria)
        {
            // List-changed events are switched off while rows are added, so bound controls get no
            // notification per row; they are switched back on only after a successful load.
            RaiseListChangedEvents = false;
            // The IsDebugEnabled check skips building the formatted message when debug logging is
            // off.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                // The using blocks close the reader, command and connection in reverse order, even
                // when a read throws.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getAnnotationAuditsByItemID";
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        // SafeDataReader wraps the raw reader so database nulls come back as
                        // default values instead of throwing while each AnnotationAuditInfo reads
                        // its columns.
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // The list is read-only between fetches, and Add throws while
                            // IsReadOnly is true, so it is unlocked only around the read loop. If
                            // no rows come back the list stays empty but is still locked again.
                            IsReadOnly = false;
                            while (dr.Read())
                                Add(new AnnotationAuditInfo(dr));
                            // Locks the list again so callers cannot add or remove items after
                            // loading.
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the failure, then throws on the same line; because the throw skips the next
                // statement, a failed fetch leaves RaiseListChangedEvents false on this object.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAuditInfoList.DataPortal_Fetch", ex); throw new DbCslaException("AnnotationAuditInfoList.DataPortal_Fetch", ex);
            }
            // Reached only after every row was added without error.
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Factory method. Loads a <see cref="AnnotationAuditInfoList"/> collection.
        /// </summary>
        /// <param name="annotationID">The AnnotationID parameter of the AnnotationAudit to fetch.</param>
        /// <returns>A reference to the requested AnnotationAuditInfoList.</returns>
        public static AnnotationAuditInfoList GetByAnnotationID(int annotationID)
        {
            try
            {
                // Same pattern as GetByItemID, but AnnotationIDCriteria sends the call to the
                // overload that queries by annotation.
                return DataPortal.Fetch<AnnotationAuditInfoList>(new AnnotationIDCriteria(annotationID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on AnnotationAuditInfoList.GetByAnnotationID", ex);
            }
        }

        /// <summary>
        /// Fetches the <see cref="AnnotationAuditInfoList"/> collection for an annotation.
        /// </summary>
        private void DataPortal_Fetch(AnnotationIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getAnnotationAuditsByAnnotationID";
                        cm.Parameters.AddWithValue("@AnnotationID", criteria.AnnotationID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                                Add(new AnnotationAuditInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAuditInfoList.DataPortal_Fetch", ex); throw new DbCslaException("AnnotationAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }


        /// <summary>
        /// Factory method. Loads a <see cref="AnnotationAuditInfoList"/> collection.
        /// </summary>
        /// <param name="itemID">The ItemID parameter of the AnnotationAudit to fetch.</param>
        /// <returns>A reference to the requested AnnotationAuditInfoList.</returns>
        public static AnnotationAuditInfoList GetChronology(int procItemID, int itemID, DateTime dts)
        {
            try
            {
                // All three arguments travel in one ChronologyCriteria so the matching overload
                // can pass them on as separate stored procedure parameters.
                return DataPortal.Fetch<AnnotationAuditInfoList>(new ChronologyCriteria(procItemID, itemID, dts));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on AnnotationAuditInfoList.GetChronology", ex);
            }
        }

        /// <summary>
        /// Fetches the chronology <see cref="AnnotationAuditInfoList"/> collection.
        /// </summary>
        private void DataPortal_Fetch(ChronologyCriteria criteria)
        {
            // Works like the other fetches, but the rows returned here carry three extra columns
            // that are copied onto each item after construction.
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getAnnotationAuditsChronologyByItemID";
                        // The parameter names must match the stored procedure's declared names,
                        // since AddWithValue binds by name; the DateTime goes in as given, with no
                        // conversion.
                        cm.Parameters.AddWithValue("@ProcItemID", criteria.ProcItemID);
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.Parameters.AddWithValue("@DTS", criteria.DTS);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // The constructor reads the standard columns; ActionWhat,
                                // ActionWhen and IContentID are set afterwards because only the
                                // chronology procedures return them, and a missing column would
                                // make these reads throw.
                                AnnotationAuditInfo item = new AnnotationAuditInfo(dr);
                                // For a null ActionWhat, SafeDataReader hands back an empty string
                                // rather than null.
                                item.ActionWhat = dr.GetString("ActionWhat");
                                item.ActionWhen = dr.GetDateTime("ActionWhen");
                                item.IContentID = dr.GetInt32("IContentID");
                                Add(item);
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAuditInfoList.DataPortal_Fetch", ex); throw new DbCslaException("AnnotationAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }



        /// <summary>
        /// Factory method. Loads a <see cref="AnnotationAuditInfoList"/> collection.
        /// </summary>
        /// <param name="itemID">The ItemID parameter of the AnnotationAudit to fetch.</param>
        /// <returns>A reference to the requested AnnotationAuditInfoList.</returns>
        public static AnnotationAuditInfoList GetChronologyByUnit(int procItemID, int itemID, int unitID, DateTime dts)
        {
            try
            {
                // Adds a unit ID to the chronology query; apart from that argument it follows the
                // same path as GetChronology.
                return DataPortal.Fetch<AnnotationAuditInfoList>(new ChronologyCriteriaByUnit(procItemID, itemID, unitID, dts));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on AnnotationAuditInfoList.GetChronologyByUnit", ex);
            }
        }

        /// <summary>
        /// Fetches the chronology <see cref="AnnotationAuditInfoList"/> collection for a unit.
        /// </summary>
        private void DataPortal_Fetch(ChronologyCriteriaByUnit criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        // Uses a separate procedure that also filters by UnitID; unlike the other
                        // fetches, no CommandTimeout is set here, so the command keeps the ADO.NET
                        // default.
                        cm.CommandText = "getAnnotationAuditsChronologyByItemIDandUnitID";
                        cm.Parameters.AddWithValue("@ProcItemID", criteria.ProcItemID);
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.Parameters.AddWithValue("@UnitID", criteria.UnitID);
                        cm.Parameters.AddWithValue("@DTS", criteria.DTS);
                        // Rows are mapped exactly as in the ChronologyCriteria overload, including
                        // the three extra columns.
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                AnnotationAuditInfo item = new AnnotationAuditInfo(dr);
                                item.ActionWhat = dr.GetString("ActionWhat");
                                item.ActionWhen = dr.GetDateTime("ActionWhen");
                                item.IContentID = dr.GetInt32("IContentID");
                                Add(item);
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAuditInfoList.DataPortal_Fetch", ex); throw new DbCslaException("AnnotationAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }





        #endregion

        #region keep in sync with List<AnyInfoClassHere> for ItemChanged stuff
        /// <summary>
        /// Exposes the protected inner list from ReadOnlyListBase to this assembly, so the
        /// read-only check is not applied to that list; GetProperties also uses it for its count.
        /// </summary>
        internal IList<AnnotationAuditInfo> Items
        {
            get { return base.Items; }
        }
        /// <summary>
        /// Subscribes tmp_Changed to each item's Changed event. Only Get calls it here, so lists
        /// from the other factories raise no ItemChanged notifications unless a caller runs this
        /// too. Calling it twice subscribes twice, and each change is then reported twice.
        /// </summary>
        public void AddEvents()
        {
            foreach (AnnotationAuditInfo obj in this)
                obj.Changed += new AnnotationAuditInfoEvent(tmp_Changed);
        }

        /// <summary>
        /// Finds the sender's index by comparing references one by one, so the cost grows with list
        /// size. An item present at two indexes raises one ItemChanged for each; a sender not in
        /// the list raises nothing.
        /// </summary>
        private void tmp_Changed(object sender)
        {
            for (int i = 0; i < this.Count; i++)
                if (this[i] == sender) OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
        }
        #endregion

        #region Counting Instances Created / Disposed / Finalized
        /// <summary>
        /// Incrementing inside the getter lets a field initializer claim the next count at
        /// construction time.
        /// </summary>
        private static int IncrementCountCreated { get { return ++_CountCreated; } }
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Instances created but not yet disposed; Dispose counts each instance at most once, so
        /// this cannot go below the number of live undisposed instances.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private bool _Disposed = false;
        /// <summary>
        /// Runs during construction, so each new instance increments _CountCreated and stores its
        /// own sequence number: the third instance created gets 3.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        /// <summary>
        /// Finalization code. Counts finalized instances.
        /// </summary>
        /// <remarks>
        /// http://msdn.microsoft.com/en-us/library/ms244737(VS.80).aspx
        /// </remarks>
        ~AnnotationAuditInfoList()
        {
            // Static counters are updated from the finalizer thread without locking.
            _CountFinalized++;
        }

        /// <summary>
        /// Free up resources related to the Annotation AuditChanged Handler
        /// if not in use let the Garbage Collector collect them later.
        /// </summary>
        public void Dispose()
        {
            // The _Disposed flag makes repeated calls harmless, so _CountDisposed is bumped once
            // per instance.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
            // A new delegate on the same method and target equals the one AddEvents added, so -=
            // removes it; on a list that never had AddEvents called, it removes nothing.
            foreach (AnnotationAuditInfo obj in this)
                obj.Changed -= new AnnotationAuditInfoEvent(tmp_Changed);
        }

        #endregion

        #region All Records in table Global List

        /// <summary>
        /// Public static cache for the list of every record; it is shared by all callers and lasts
        /// until Reset sets it to null or something else overwrites it.
        /// </summary>
        static public AnnotationAuditInfoList _AnnotationAuditInfoList = null;

        /// <summary>
        /// Runs when DataPortal.Fetch is called with no criteria, as Get does, and loads every row
        /// through getAnnotationAudits.
        /// </summary>
        private void DataPortal_Fetch()
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getAnnotationAudits";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                                Add(new AnnotationAuditInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAuditInfoList.DataPortal_Fetch", ex); throw new DbCslaException("AnnotationAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }


        /// <summary>
        /// Factory method. Gets the AnnotationAuditInfoList Global Collection.
        /// </summary>
        /// <returns>A reference to the fetched business object.</returns>
        public static AnnotationAuditInfoList Get()
        {
            try
            {
                // Returns the cached list without hitting the database; no lock is taken, so two
                // threads calling Get at the same time can both fetch and the later assignment
                // wins.
                if (_AnnotationAuditInfoList != null) return _AnnotationAuditInfoList;
                // Calls the criteria-free DataPortal_Fetch overload.
                AnnotationAuditInfoList AnnotationAuditInfos = DataPortal.Fetch<AnnotationAuditInfoList>();
                // The loaded list is handed to AnnotationAuditInfo.AddList before it is cached.
                AnnotationAuditInfo.AddList(AnnotationAuditInfos);
                // Hooks item change events so the cached list can raise ItemChanged notifications.
                AnnotationAuditInfos.AddEvents();
                _AnnotationAuditInfoList = AnnotationAuditInfos;
                return AnnotationAuditInfos;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on AnnotationAuditInfoList.Get", ex);
            }
        }

        /// <summary>
        /// Resets the AnnotationAuditInfoList List by setting _AnnotationAuditInfoList to null
        /// This will force AnnotationAuditInfoList.Get() to do a DataPortal.Fetch
        /// </summary>
        public static void Reset()
        {
            // Drops only the reference; the old list keeps its event subscriptions and is not
            // disposed, so holders of that list can still use it.
            _AnnotationAuditInfoList = null;
        }
        #endregion

        #region Criteria

        /// <summary>
        /// Criteria for AnnotationAuditInfoList (used for Factory method GetAnnotationAuditItemID.
        /// </summary>
        [Serializable]
        protected class ItemIDCriteria
        {
            /// <summary>
            /// Serializable because the DataPortal may carry criteria across a remote boundary to
            /// the server-side fetch.
            /// </summary>
            private int _ItemID;
            public int ItemID { get { return _ItemID; } }
            public ItemIDCriteria(int itemID)
            { _ItemID = itemID; }
        }

          /// <summary>
        /// Criteria for AnnotationAuditInfoList (used for Factory method GetAnnotationAuditAnnotationID.
        /// </summary>
        [Serializable]
        protected class AnnotationIDCriteria
        {
            private int _AnnotationID;
            public int AnnotationID { get { return _AnnotationID; } }
            public AnnotationIDCriteria(int annotationID)
            { _AnnotationID = annotationID; }
        }


        /// <summary>
        /// Criteria for AnnotationAuditInfoList - used for Factory method GetAnnotationAuditChronology(procid, itemid, datetime)
        /// </summary>
        [Serializable]
        protected class ChronologyCriteria
        {
            /// <summary>
            /// Fields are set once in the constructor and exposed through getters only, so criteria
            /// do not change after creation.
            /// </summary>
            private int _procItemID;
            private int _itemID;
            private DateTime _DTS;
            public int ProcItemID { get { return _procItemID; } }
            public int ItemID { get { return _itemID; } }
            public DateTime DTS { get { return _DTS; } }
            public ChronologyCriteria(int procItemID, int itemID, DateTime dts)
            {
                _procItemID = procItemID;
                _itemID = itemID;
                _DTS = dts;
            }
        }

        /// <summary>
        /// Criteria for AnnotationAuditInfoList - used for Factory method GetAnnotationAuditChronologyByUnit(procid, itemid, unitid, datetime)
        /// </summary>
        [Serializable]
        protected class ChronologyCriteriaByUnit
        {
            private int _procItemID;
            private int _itemID;
            private int _UnitID;
            private DateTime _DTS;
            public int ProcItemID { get { return _procItemID; } }
            public int ItemID { get { return _itemID; } }
            public int UnitID { get { return _UnitID; } }
            public DateTime DTS { get { return _DTS; } }
            public ChronologyCriteriaByUnit(int procItemID, int itemID, int unitID, DateTime dts)
            {
                _procItemID = procItemID;
                _itemID = itemID;
                _UnitID = unitID;
                _DTS = dts;
            }
        }


        #endregion
        #region ICustomTypeDescriptor impl

        /// <summary>
        /// These members pass through to TypeDescriptor with noCustomTypeDesc set to true, which
        /// gives the default type information and avoids calling back into this class.
        /// </summary>
        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Each property descriptor reads from this list, so the list itself owns every property.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The attribute filter is ignored, so filtered and unfiltered requests return the same
        /// per-item descriptors.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds a fresh collection on each call with one descriptor per current index; an empty
        /// list yields an empty collection.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
            // Counts through Items, the inner list; one descriptor is made per index, so a list of
            // three items gives three descriptors, numbered 0, 1 and 2.
            for (int i = 0; i < Items.Count; i++)
            {
                AnnotationAuditInfoListPropertyDescriptor pd = new AnnotationAuditInfoListPropertyDescriptor(this, i);
                pds.Add(pd);
            }

            return pds;
        }
        #endregion
    }
}

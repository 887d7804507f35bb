/*
 * Loads read-only lists of DRO usage records through the CSLA data portal, one list per query.
 * Each public factory builds a criteria object, and DataPortal.Fetch matches its type to the
 * DataPortal_Fetch overload that runs the stored procedure and reads one DROUsageInfo per row.
 * After the fetch, each factory passes the list to DROUsageInfo.AddList and then calls AddEvents,
 * so a Changed event on an item raises an ItemChanged list notification. Get keeps its result in a
 * static cache until Reset clears it. Static counters track how many lists are created, disposed
 * and finalized.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using Csla;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Read-only bindable list of DROUsageInfo items that also describes itself as a custom type: a
    /// property grid sees one property per item instead of the list's own members.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DROUsageInfoListConverter))]
    public class DROUsageInfoList : Csla.ReadOnlyListBase<DROUsageInfoList, DROUsageInfo>, ICustomTypeDescriptor, IDisposable
    {
        #region DiagDev CSLA Testing code

        /// <summary>
        /// Gives internal code the base class's underlying item list, which GetProperties uses to
        /// count the entries.
        /// </summary>
        internal IList<DROUsageInfo> Items
        {
            get
            {
                return base.Items;
            }
        }
        #endregion

        #region DiagDev Code for automatic CSLA version

        /// <summary>
        /// Subscribes the list to every item's Changed event. Each factory calls this once after
        /// the fetch, so calling it again on the same list subscribes a second time and raises
        /// duplicate notifications.
        /// </summary>
        public void AddEvents()
        {
            foreach (DROUsageInfo di in this)
            {
                DROUsageInfoEvent tmp = new DROUsageInfoEvent(tmp_Changed);
                di.Changed += tmp;
            }
        }

        /// <summary>
        /// Turns an item's Changed event into a list notification. It looks for the sender by
        /// index, so the notification points at the row that changed.
        /// </summary>
        private void tmp_Changed(object sender)
        {
            for (int i = 0; i < Count; i++)
            {
                // Compares references, not values. If the same item is in the list twice, one
                // ItemChanged is raised for each position.
                if (this[i] == sender)
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
                                                           i));
            }
        }

        #endregion

        #region IDisposable Members

        private bool _Disposed = false;
        /// <summary>
        /// Set from the field initializer, so every construction, including the one made by the
        /// data portal, adds one to the static created count and stores this list's sequence
        /// number.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        // Count created
        static private int IncrementCountCreated { get { return ++_CountCreated; } }
        /// <summary>
        /// Total number of lists constructed so far in this process.
        /// </summary>
        static public int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Lists created but not yet disposed. For example, 5 created and 3 disposed gives 2.
        /// </summary>
        static public int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        /// <summary>
        /// Lists created but not yet finalized by the garbage collector. The finalizer only counts
        /// and releases nothing.
        /// </summary>
        static public int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        // Dispose Pattern

        ~DROUsageInfoList() { _CountFinalized++; }

        /// <summary>
        /// Unsubscribes the list from its items' Changed events so they stop raising notifications
        /// on it. The _Disposed flag makes a second call return early, so a list is counted as
        /// disposed at most once.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
            foreach (DROUsageInfo si in this)
            {
                // A new delegate with the same target and method counts as equal, so removing it
                // detaches the handler that AddEvents attached.
                DROUsageInfoEvent tmp = new DROUsageInfoEvent(tmp_Changed);
                si.Changed -= tmp;
            }

        }

        #endregion


        /// <summary>
        /// Logger named after this class. It is shared by all instances and used for debug and
        /// error traces in the fetch methods.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger
        (
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType
        );

        /// <summary>
        /// Static counters shared by all instances and read through the Count properties. Each is
        /// only ever incremented.
        /// </summary>
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;

        #region Factory Methods

        /// <summary>
        /// The user id sent to the procedure always comes from ObvolorSettings.UserID and never from a
        /// parameter.
        /// </summary>
        public static DROUsageInfoList GetAffected(int roDbID, string roid, string roDesc, string command, string versionList)
        {
            try
            {
                // DataPortal.Fetch creates the list with the private constructor and routes the
                // AffectedDROUsagesCriteria to the matching DataPortal_Fetch overload.
                DROUsageInfoList res =
                    DataPortal.Fetch<DROUsageInfoList>(new AffectedDROUsagesCriteria(roDbID, roid, roDesc,
                                                                                       command, ObvolorSettings.UserID, versionList));
                // AddList receives the fully loaded list before AddEvents hooks the item events.
                // Each factory in this class keeps this order.
                DROUsageInfo.AddList(res);
                res.AddEvents();
                return res;
            }
            catch (Exception ex)
            {
                // Any failure, including one already wrapped by DataPortal_Fetch, is wrapped
                // again, so callers may see nested DbCslaException instances.
                throw new DbCslaException("Error on DROUsageInfoList.GetAffected", ex);
            }
        }

        /// <summary>
        /// Loads a DROUsageInfoList collection with the usages affected by a change.
        /// </summary>
        private void DataPortal_Fetch(AffectedDROUsagesCriteria criteria)
        {
            // Turns off change notifications while rows are added, so bound controls do not get
            // one event per row. They are turned back on at the end of the method.
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfoList.DataPortal_FetchAffected", GetHashCode());
            try
            {
                // The using blocks dispose the connection and command when the reader finishes or
                // an exception is thrown.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        // The stored procedure receives all six criteria values as named
                        // parameters.
                        cm.CommandText = "getAffectedDRoUsages";
                        cm.Parameters.AddWithValue("@RODbID", criteria.RODbID);
                        cm.Parameters.AddWithValue("@ROID", criteria.ROID);
                        cm.Parameters.AddWithValue("@RODesc", criteria.RODesc);
                        cm.Parameters.AddWithValue("@Command", criteria.Command);
                        cm.Parameters.AddWithValue("@UserID", criteria.UserID);
                        // With AddWithValue, a null string is not sent as DBNull but as a
                        // parameter with no value. Pass non-null strings for ROID, RODesc,
                        // Command, UserID and VersionList.
                        cm.Parameters.AddWithValue("@VersionList", criteria.VersionList);                        
                        cm.CommandTimeout = Database.DefaultTimeout;
                        // SafeDataReader returns default values instead of throwing when a column
                        // is DBNull. DROUsageInfo reads each row's fields from it.
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            // ReadOnlyListBase refuses Add while IsReadOnly is true, so the flag
                            // is cleared only while rows are read and set again right after. If no
                            // rows come back, the list stays empty.
                            IsReadOnly = false;
                            while (dr.Read()) Add(new DROUsageInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfoList.DataPortal_FetchAffected", ex);
                throw new DbCslaException("DROUsageInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Gets the usages of the given ROIDs.
        /// </summary>
        /// <returns>A populated DROUsageInfoList instance.</returns>
        public static DROUsageInfoList GetDROUsagesByROIDs(string roids)
        {
            try
            {
                // The roids string is passed through unchanged as the @ROIDs parameter. Its
                // criteria class describes it as a comma-delimited set of ROIDs.
                DROUsageInfoList res =
                    DataPortal.Fetch<DROUsageInfoList>(new GetDROUsagesByROIDsCriteria(roids));
                DROUsageInfo.AddList(res);
                res.AddEvents();
                return res;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DROUsageInfoList.GetAffected", ex);
            }
        }

        /// <summary>
        /// Loads a DROUsageInfoList collection with the usages of the given ROIDs.
        /// </summary>
        private void DataPortal_Fetch(GetDROUsagesByROIDsCriteria criteria)
        {
            // Loads with the same steps as the other fetch overloads and differs only in the
            // stored procedure and its single @ROIDs parameter.
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfoList.DataPortal_FetchByROIDs", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getDRoUsagesByROIDs";
                        cm.Parameters.AddWithValue("@ROIDs", criteria.ROIDs);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new DROUsageInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfoList.DataPortal_FetchByROIDs", ex);
                throw new DbCslaException("DROUsageInfoList.DataPortal_FetchByROIDs", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Gets the usages of the given ROIDs in the given versions.
        /// </summary>
        /// <returns>A populated DROUsageInfoList instance.</returns>
        public static DROUsageInfoList GetDROUsagesByROIDsAndVersions(string roids, string versions)
        {
            try
            {
                DROUsageInfoList res =
                    DataPortal.Fetch<DROUsageInfoList>(new GetDROUsagesByROIDsAndVersionsCriteria(roids, versions));
                DROUsageInfo.AddList(res);
                res.AddEvents();
                return res;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DROUsageInfoList.GetDROUsagesByROIDsAndVersions", ex);
            }
        }

        /// <summary>
        /// Loads a DROUsageInfoList collection with the usages of the given ROIDs in the given versions.
        /// </summary>
        private void DataPortal_Fetch(GetDROUsagesByROIDsAndVersionsCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfoList.DataPortal_FetchByROIDsAndVersions", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getDRoUsagesByROIDsAndVersions";
                        cm.Parameters.AddWithValue("@ROIDs", criteria.ROIDs);
                        cm.Parameters.AddWithValue("@Versions", criteria.Versions);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new DROUsageInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfoList.DataPortal_FetchByROIDsAndVersions", ex);
                throw new DbCslaException("DROUsageInfoList.DataPortal_FetchByROIDsAndVersions", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Gets every usage in one procedure, identified by the procedure's ItemID.
        /// </summary>
        public static DROUsageInfoList GetAllForProcedure(ProcedureInfo proc)
        {
            try
            {
                // proc is read inside the try block, so a null procedure surfaces as a
                // DbCslaException wrapping a NullReferenceException.
                DROUsageInfoList res =
                    DataPortal.Fetch<DROUsageInfoList>(new AllForProcedureCriteria(proc.ItemID));
                DROUsageInfo.AddList(res);
                res.AddEvents();
                return res;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DROUsageInfoList.GetAllForProcedure", ex);
            }
        }

        /// <summary>
        /// Loads a DROUsageInfoList collection with all usages in a procedure.
        /// </summary>
        private void DataPortal_Fetch(AllForProcedureCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfoList.DataPortal_FetchAllForProc", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getDROUsagesForProc";
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new DROUsageInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfoList.DataPortal_FetchAllForProc", ex);
                throw new DbCslaException("DROUsageInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so lists are only built by the static factories through the data portal.
        /// </summary>
        private DROUsageInfoList() { }

        #endregion

        #region Data Access

        /// <summary>
        /// Loads a DROUsageInfoList collection with all children.
        /// </summary>
        private void DataPortal_Fetch()
        {
            // Runs for the parameterless DataPortal.Fetch in Get and loads every usage row the
            // stored procedure returns.
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getDROUsages";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new DROUsageInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("DROUsageInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Loads a DROUsageInfoList collection with the usages on a document.
        /// </summary>
        private void DataPortal_Fetch(DocIDCriteria criteria)
        {
            // Loads the usages for one document through @DocID, following the same steps as the
            // other fetch overloads.
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfoList.DataPortal_FetchDocID", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getDROUsagesByDocID";
                        cm.Parameters.AddWithValue("@DocID", criteria.DocID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new DROUsageInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfoList.DataPortal_FetchDocID", ex);
                throw new DbCslaException("DROUsageInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Loads a DROUsageInfoList collection with the usages from an RO database.
        /// </summary>
        private void DataPortal_Fetch(RODbIDCriteria criteria)
        {
            // Loads the usages for one RO database through @RODbID, following the same steps as
            // the other fetch overloads.
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfoList.DataPortal_FetchRODbID", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getDROUsagesByRODbID";
                        cm.Parameters.AddWithValue("@RODbID", criteria.RODbID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new DROUsageInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfoList.DataPortal_FetchRODbID", ex);
                throw new DbCslaException("DROUsageInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        #endregion

        /// <summary>
        /// Static cache filled only by Get and cleared only by Reset. The other factories never
        /// read or write it, so their results are always freshly fetched.
        /// </summary>
        public static DROUsageInfoList _DROUsageInfoList = null;     // Cache of all DRO Usage Info
        #region Criteria

        /// <summary>
        /// Criteria for fetching Affected DRO Usages.
        /// </summary>
        [Serializable]
        private class AffectedDROUsagesCriteria
        {
            /// <summary>
            /// Holds the six values that the affected-usages query sends to its stored procedure.
            /// The class is serializable so the data portal can send it to wherever
            /// DataPortal_Fetch runs.
            /// </summary>
            private string _VersionList;
            private int _RODbID;
            private string _ROID;
            private string _RODesc;
            private string _Command;
            private string _UserID;

            /// <summary>
            /// Create a criteria parameter item.
            /// </summary>
            /// <param name="roDbID">RO database.</param>
            /// <param name="roid">RO identifier.</param>
            /// <param name="roDesc">RO description.</param>
            /// <param name="command">Type of change.</param>
            /// <param name="userID">Current user.</param>
            /// <param name="versionList">Versions to search.</param>
            public AffectedDROUsagesCriteria(int roDbID, string roid, string roDesc, string command, string userID, string versionList)
            {
                _RODbID = roDbID;
                _ROID = roid;
                _RODesc = roDesc;
                _Command = command;
                // UserID arrives through this constructor. GetAffected always supplies it from the
                // settings, not from its own arguments.
                _UserID = userID;
                _VersionList = versionList;
            }

            public string VersionList
            {
                get { return _VersionList; }
                set { _VersionList = value; }
            }

            /// <summary>
            /// RO database.
            /// </summary>
            public int RODbID
            {
                get { return _RODbID; }
                set { _RODbID = value; }
            }

            /// <summary>
            /// RO identifier.
            /// </summary>
            public string ROID
            {
                get { return _ROID; }
                set { _ROID = value; }
            }

            /// <summary>
            /// RO description.
            /// </summary>
            public string RODesc
            {
                get { return _RODesc; }
                set { _RODesc = value; }
            }

            /// <summary>
            /// Type of change.
            /// </summary>
            public string Command
            {
                get { return _Command; }
                set { _Command = value; }
            }

            /// <summary>
            /// User running the program.
            /// </summary>
            public string UserID
            {
                get { return _UserID; }
                set { _UserID = value; }
            }
        }

        /// <summary>
        /// Criteria for fetching DRO Usages by ROIDs.
        /// </summary>
        [Serializable]
        private class GetDROUsagesByROIDsCriteria
        {
            /// <summary>
            /// Holds the ROIDs string unchanged. It is not split or checked here, so an empty or
            /// null value goes straight to the stored procedure.
            /// </summary>
            private string _ROIDs;

            /// <summary>
            /// Create a criteria parameter item.
            /// </summary>
            /// <param name="roids">A comma-delimited set of the desired ROIDs.</param>
            public GetDROUsagesByROIDsCriteria(string roids)
            {
                _ROIDs = roids;
            }

            /// <summary>
            /// A comma-delimited set of the desired ROIDs.
            /// </summary>
            public string ROIDs
            {
                get { return _ROIDs; }
                set { _ROIDs = value; }
            }
        }


        /// <summary>
        /// Criteria for fetching DRO Usages by ROIDs and particular versions.
        /// </summary>
        [Serializable]
        private class GetDROUsagesByROIDsAndVersionsCriteria
        {
            /// <summary>
            /// Holds the ROIDs and the version list as two independent strings. Nothing here checks
            /// that they have matching counts.
            /// </summary>
            private string _ROIDs;
            private string _Versions;

            /// <summary>
            /// Create a criteria parameter item.
            /// </summary>
            /// <param name="roids">A comma-delimited set of the desired ROIDs.</param>
            public GetDROUsagesByROIDsAndVersionsCriteria(string roids, string versions)
            {
                _ROIDs = roids;
                _Versions = versions;
            }

            /// <summary>
            /// A comma-delimited set of the desired ROIDs.
            /// </summary>
            public string ROIDs
            {
                get { return _ROIDs; }
                set { _ROIDs = value; }
            }

            /// <summary>
            /// A comma-delimited versions of the desired ROIDs.
            /// </summary>
            public string Versions
            {
                get { return _Versions; }
                set { _Versions = value; }
            }
        }

        /// <summary>
        /// Criteria for fetching all DRO Usages on the Procedure.
        /// </summary>
        [Serializable]
        private class AllForProcedureCriteria
        {
            /// <summary>
            /// Holds the procedure's ItemID. This type routes the fetch to getDROUsagesForProc.
            /// </summary>
            private int _ItemID;

            /// <summary>
            /// Create a criteria parameter item.
            /// </summary>
            /// <param name="itemID">The procedure.</param>
            public AllForProcedureCriteria(int itemID)
            {
                _ItemID = itemID;
            }

            /// <summary>
            /// The procedure.
            /// </summary>
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }


        /// <summary>
        /// Criteria for fetching DRO Usages by DocID.
        /// </summary>
        [Serializable]
        private class DocIDCriteria
        {
            /// <summary>
            /// Holds the document id. This type routes the fetch to getDROUsagesByDocID.
            /// </summary>
            private int _DocID;

            /// <summary>
            /// Create a criteria parameter item.
            /// </summary>
            /// <param name="docID">Retrieve all ROs on this document.</param>
            public DocIDCriteria(int docID)
            {
                _DocID = docID;
            }

            /// <summary>
            /// Retrieve all ROs on this document.
            /// </summary>
            public int DocID
            {
                get { return _DocID; }
                set { _DocID = value; }
            }
        }

        /// <summary>
        /// Criteria for fetching DRO Usages by RODbID.
        /// </summary>
        [Serializable]
        private class RODbIDCriteria
        {
            /// <summary>
            /// Holds the RO database id. This type routes the fetch to getDROUsagesByRODbID.
            /// </summary>
            private int _RODbID;

            /// <summary>
            /// Create a criteria parameter item.
            /// </summary>
            /// <param name="rODbID">The RO that's used.</param>
            public RODbIDCriteria(int rODbID)
            {
                _RODbID = rODbID;
            }

            /// <summary>
            /// The RO that's used.
            /// </summary>
            public int RODbID
            {
                get { return _RODbID; }
                set { _RODbID = value; }
            }
        }

        #endregion

        #region ICustomTypeDescriptor Members


        /// <summary>
        /// These ICustomTypeDescriptor members pass the call to TypeDescriptor with
        /// noCustomTypeDesc set to true. That returns the class's standard metadata and avoids
        /// calling back into this descriptor.
        /// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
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
        /// Every property descriptor belongs to the list itself, so the list is the object passed
        /// to each descriptor's value reads.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Ignores the attribute filter and always returns the full per-item set.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds a new collection on every call, with one DROUsageInfoListPropertyDescriptor for
        /// each item, indexed from 0. For example, a list of 3 usages shows 3 properties with
        /// indexes 0, 1 and 2, and an empty list shows none.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Items.Count; i++)
            {
                DROUsageInfoListPropertyDescriptor pd = new DROUsageInfoListPropertyDescriptor(this, i);
                pdc.Add(pd);
            }

            return pdc;
        }
        
        public static DROUsageInfoList Get()
        {
            try
            {
                // Returns the cached list if there is one, so later calls skip the database until
                // Reset runs.
                if (_DROUsageInfoList != null) return _DROUsageInfoList;
                DROUsageInfoList res = DataPortal.Fetch<DROUsageInfoList>();
                DROUsageInfo.AddList(res);
                res.AddEvents();
                // The list is cached only after AddList and AddEvents succeed. A failed fetch
                // leaves the cache empty, and the next call tries again.
                _DROUsageInfoList = res;
                return res;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DROUsageInfoList.Get", ex);
            }
        }

        /// <summary>
        /// Clears the cache so the next Get reloads from the database. The dropped list is not
        /// disposed here.
        /// </summary>
        public static void Reset()
        {
            _DROUsageInfoList = null;
        }

        public static DROUsageInfoList GetByDocID(int docID)
        {
            try
            {
                // Not cached. Each call runs getDROUsagesByDocID again and returns a new list with
                // its own event subscriptions.
                DROUsageInfoList res = DataPortal.Fetch<DROUsageInfoList>(new DocIDCriteria(docID));
                DROUsageInfo.AddList(res);
                res.AddEvents();
                return res;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DROUsageInfoList.GetByDocID", ex);
            }
        }

        public static DROUsageInfoList GetByRODbID(int rODbID)
        {
            try
            {
                // Not cached. Each call runs getDROUsagesByRODbID again and returns a new list.
                DROUsageInfoList res = DataPortal.Fetch<DROUsageInfoList>(new RODbIDCriteria(rODbID));
                DROUsageInfo.AddList(res);
                res.AddEvents();
                return res;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DROUsageInfoList.GetByRODbID", ex);
            }
        }

        #endregion



    }
}

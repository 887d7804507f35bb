/*
 * Loads read-only lists of content audit records from SQL Server stored procedures, with one list
 * shape for each kind of query. Each public static factory packs its arguments into a serializable
 * criteria object and hands it to the CSLA DataPortal. The portal picks the private
 * DataPortal_Fetch overload whose parameter type matches that criteria, and that overload runs one
 * stored procedure and adds one ContentAuditInfo per result row. The parameterless Get keeps its
 * full list in a public static field until Reset clears it, and it is the only factory that
 * subscribes to each item's Changed event so item changes surface as ListChanged. Static counters
 * record how many lists were created, disposed and finalized, and the ICustomTypeDescriptor
 * members present each item as a property for designers and property grids.
 */
using System;
using System.Collections.Generic;
using System.Text; 
using System.Collections;
using WELDAZA.CSLA.Library;
using Csla;
using Csla.Data;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.ComponentModel;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// ContentAuditInfoList (read only list).<br/>
    /// This is a generated <see cref="ContentAuditInfoList"/> business object.
    /// This class is a root collection.
    /// </summary>
	[TypeConverter(typeof(ContentAuditInfoListConverter))]
	[Serializable]
    public class ContentAuditInfoList : ReadOnlyListBase<ContentAuditInfoList, ContentAuditInfo>, ICustomTypeDescriptor, IDisposable
    {
        #region Factory Methods
        /// <summary>
        /// Get ContentAuditInfoList by contentID
        /// </summary>
        public static ContentAuditInfoList Get(int contentID)
        {
            // Any failure from the portal is wrapped in a DbCslaException, so callers see one
            // exception type and the database error sits on its InnerException chain. The list
            // returned here is not cached and gets no Changed handlers.
            try
            {
                // DataPortal.Fetch builds the list through the private constructor and dispatches
                // on the criteria's runtime type, so a ContentIDCriteria ends up in
                // DataPortal_Fetch(ContentIDCriteria).
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>(new ContentIDCriteria(contentID));
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.Get", ex);
            }
        }
        /// <summary>
        /// Datasource for ContentAuditInfoList by contentID
        /// </summary>
        [Serializable()]
        protected class ContentIDCriteria
        {
            /// <summary>
            /// Set once in the constructor and read only through the getter. The criteria classes
            /// carry factory arguments through the data portal, which is why each one is marked
            /// Serializable.
            /// </summary>
            private int _ContentID;
            public int ContentID
            {
                get { return _ContentID; }
            }
            public ContentIDCriteria(int contentID)
            {
                _ContentID = contentID;
            }
        } 
        /// <summary>
        /// Runs getContentAuditsByContentID for one content ID and appends one item per row. An ID
        /// with no audit rows gives an empty list, not an error.
        /// </summary>
        private void DataPortal_Fetch(ContentIDCriteria criteria)
	    {
            // Turns off ListChanged notifications so that bulk loading does not raise one event
            // per added row. They are turned back on after the load completes.
            RaiseListChangedEvents = false;
            // The hash code tags the debug line with this instance, so log lines from fetches that
            // run at the same time can be told apart.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                // The nested using blocks dispose the reader, command and connection in reverse
                // order, even when reading throws partway through.
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    // The procedure name must match one in the database. AddWithValue on the
	                    // next line infers the SQL parameter type from the .NET int.
	                    cm.CommandText = "getContentAuditsByContentID";
	                    cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
	                    
	                    // Database.DefaultTimeout limits how long the command may run before
	                    // execution throws and the fetch fails.
	                    cm.CommandTimeout = Database.DefaultTimeout;
                        // CSLA's SafeDataReader wraps the raw reader so that database nulls come
                        // back as type defaults instead of throwing.
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            // ReadOnlyListBase rejects Add while IsReadOnly is true. The list is
         		            // opened only for the read loop and locked again after the last row.
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            // The data-reader constructor fills the common fields, and ActionWhat
                            // is then read by column name. This procedure's result set must
                            // contain an ActionWhat column, or the read throws and the whole fetch
                            // fails.
                            ContentAuditInfo tmpContentAuditInfo = new ContentAuditInfo(dr);
                            tmpContentAuditInfo.ActionWhat = dr.GetString("ActionWhat");
                            Add(tmpContentAuditInfo);
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the original exception at error level before wrapping it, so the database
                // error is recorded here whatever the caller does with the rethrown one.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            // Reached only when the try block finishes without throwing.
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Get ContentAuditInfoList by contentID and DTS
        /// </summary>
        public static ContentAuditInfoList Get(int contentID, DateTime dts)
        {
            // Follows the same path as Get(int), but the DTS value is carried alongside the
            // content ID to a separate procedure.
            try
            {
                // A ContentIDandDTSCriteria routes this call to
                // DataPortal_Fetch(ContentIDandDTSCriteria).
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>(new ContentIDandDTSCriteria(contentID, dts));
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.Get", ex);
            }
        }
        /// <summary>
        /// Datasource for ContentAuditInfoList by contentID and DTS
        /// </summary>
        [Serializable()]
        protected class ContentIDandDTSCriteria
        {
            /// <summary>
            /// Both values are fixed at construction and passed through the portal unchanged.
            /// </summary>
            private int _ContentID;
            private DateTime _DTS;
            public int ContentID
            {
                get { return _ContentID; }
            }
            public DateTime DTS
            {
                get { return _DTS; }
            }
            public ContentIDandDTSCriteria(int contentID, DateTime dts)
            {
                _ContentID = contentID;
                _DTS = dts;
            }
        } 
        private void DataPortal_Fetch(ContentIDandDTSCriteria criteria)
	    {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    cm.CommandText = "getContentAuditsByContentIDandDTS";
	                    cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
	                    // AddWithValue maps a DateTime to a SQL datetime parameter. A default
	                    // DateTime in year 1 lies outside the range of SQL datetime, so execution
	                    // would throw for it.
	                    cm.Parameters.AddWithValue("@DTS", criteria.DTS);
	                    
	                    cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            ContentAuditInfo tmpContentAuditInfo = new ContentAuditInfo(dr);
                            // As in the content-ID fetch, ActionWhat is read by name after
                            // construction, so the result set must include that column.
                            tmpContentAuditInfo.ActionWhat = dr.GetString("ActionWhat");
                            Add(tmpContentAuditInfo);
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Get ContentAuditInfoList by deleteStatus
        /// </summary>
        public static ContentAuditInfoList GetByDeleteStatus(int deleteStatus)
        {
            // Uses the same wrapping as the other factories, with the method name in the message
            // to show which factory failed.
            try
            {
                // A DeleteStatusCriteria selects DataPortal_Fetch(DeleteStatusCriteria).
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>(new DeleteStatusCriteria(deleteStatus));
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.GetByDeleteStatus", ex);
            }
        }
        /// <summary>
        /// Datasource for ContentAuditInfoList by deleteStatus
        /// </summary>
        [Serializable()]
        protected class DeleteStatusCriteria
        {
            /// <summary>
            /// Holds the integer status exactly as the caller passed it. No range is checked before
            /// it reaches the procedure.
            /// </summary>
            private int _DeleteStatus;
            public int DeleteStatus
            {
                get { return _DeleteStatus; }
            }
            public DeleteStatusCriteria(int deleteStatus)
            {
                _DeleteStatus = deleteStatus;
            }
        } 
        /// <summary>
        /// Loads the audits that match an integer delete status through
        /// getContentAuditsByDeleteStatus.
        /// </summary>
        private void DataPortal_Fetch(DeleteStatusCriteria criteria)
	    {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    cm.CommandText = "getContentAuditsByDeleteStatus";
	                    cm.Parameters.AddWithValue("@DeleteStatus", criteria.DeleteStatus);
	                    
	                    cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            // No extra column is read here, so each item holds only what its
                            // data-reader constructor fills.
                            Add(new ContentAuditInfo(dr));
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Get ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren and DTS
        /// </summary>
        public static ContentAuditInfoList GetChronology(int procedureItemID, int currentItemID, bool includeDeletedChildren, DateTime dts)
        {
            // Fetches an audit chronology for a procedure item and a selected item, as of the
            // given DTS.
            try
            {
                // A ChronologyCriteria selects DataPortal_Fetch(ChronologyCriteria). That criteria
                // shares its field layout with SummaryCriteria, but its distinct type sends the
                // call to a different procedure.
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>(new ChronologyCriteria(procedureItemID, currentItemID, includeDeletedChildren, dts));
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.GetChronology", ex);
            }
        }
        /// <summary>
        /// Datasource for ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren and DTS
        /// </summary>
        [Serializable()]
        protected class ChronologyCriteria
        {
            /// <summary>
            /// The four values correspond one to one to the stored procedure's four parameters in
            /// the fetch below.
            /// </summary>
            private int _ProcedureItemID;
            private int _CurrentItemID;
            private bool _IncludeDeletedChildren;
            private DateTime _DTS;
            public int ProcedureItemID
            {
                get { return _ProcedureItemID; }
            }
            public int CurrentItemID
            {
                get { return _CurrentItemID; }
            }
            public bool IncludeDeletedChildren
            {
                get { return _IncludeDeletedChildren; }
            }
            public DateTime DTS
            {
                get { return _DTS; }
            }
            public ChronologyCriteria(int procedureItemID, int currentItemID, bool includeDeletedChildren, DateTime dts)
            {
                _ProcedureItemID = procedureItemID;
                _CurrentItemID = currentItemID;
                _IncludeDeletedChildren = includeDeletedChildren;
                _DTS = dts;
            }
        } 
        /// <summary>
        /// Calls getContentAuditsChronologyByItemID and fills the extra chronology fields on each
        /// row before adding it.
        /// </summary>
        private void DataPortal_Fetch(ChronologyCriteria criteria)
	    {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    cm.CommandText = "getContentAuditsChronologyByItemID";
	                    cm.Parameters.AddWithValue("@ProcedureItemID", criteria.ProcedureItemID);
	                    // CurrentItemID is sent under the parameter name @SelectedItemID. The
	                    // criteria property and the procedure parameter use different names for
	                    // the same value.
	                    cm.Parameters.AddWithValue("@SelectedItemID", criteria.CurrentItemID);
	                    // The flag is sent as the integer 1 or 0 rather than as a bool. For
	                    // example, true becomes @IncludeDeletedChildren = 1.
	                    cm.Parameters.AddWithValue("@IncludeDeletedChildren", criteria.IncludeDeletedChildren ? 1 : 0);
	                    cm.Parameters.AddWithValue("@DTS", criteria.DTS);
	                    
	                    cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            // Chronology rows carry ActionWhat, ActionWhen, Path, ItemID and
                            // TypeName in addition to the constructor's columns. Each is read by
                            // name and set after construction, so all five must be present in the
                            // result set.
                            ContentAuditInfo tmpContentAuditInfo = new ContentAuditInfo(dr);
                            tmpContentAuditInfo.ActionWhat = dr.GetString("ActionWhat");
                            tmpContentAuditInfo.ActionWhen = dr.GetDateTime("ActionWhen");
                            tmpContentAuditInfo.Path = dr.GetString("Path");
                            tmpContentAuditInfo.ItemID = dr.GetInt32("ItemID");
                            tmpContentAuditInfo.TypeName = dr.GetString("TypeName");
                            Add(tmpContentAuditInfo);
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Get ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren, unitID and DTS
        /// </summary>
        public static ContentAuditInfoList GetChronologyByUnit(int procedureItemID, int currentItemID, bool includeDeletedChildren, int unitID, DateTime dts)
        {
            // Same as GetChronology, with a unit ID that is passed through to a unit-specific
            // procedure.
            try
            {
                // The ChronologyCriteriaByUnit type selects
                // DataPortal_Fetch(ChronologyCriteriaByUnit).
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>(new ChronologyCriteriaByUnit(procedureItemID, currentItemID, includeDeletedChildren, unitID, dts));
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.GetChronologyByUnit", ex);
            }
        }
        /// <summary>
        /// Datasource for ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren, unitID and DTS
        /// </summary>
        [Serializable()]
        protected class ChronologyCriteriaByUnit
        {
            /// <summary>
            /// Same values as ChronologyCriteria plus _UnitID. The type is separate so the portal
            /// can tell the two queries apart.
            /// </summary>
            private int _ProcedureItemID;
            private int _CurrentItemID;
            private bool _IncludeDeletedChildren;
            private int _UnitID;
            private DateTime _DTS;
            public int ProcedureItemID
            {
                get { return _ProcedureItemID; }
            }
            public int CurrentItemID
            {
                get { return _CurrentItemID; }
            }
            public bool IncludeDeletedChildren
            {
                get { return _IncludeDeletedChildren; }
            }
            public int UnitID
            {
                get { return _UnitID; }
            }
            public DateTime DTS
            {
                get { return _DTS; }
            }
            public ChronologyCriteriaByUnit(int procedureItemID, int currentItemID, bool includeDeletedChildren, int unitID, DateTime dts)
            {
                _ProcedureItemID = procedureItemID;
                _CurrentItemID = currentItemID;
                _IncludeDeletedChildren = includeDeletedChildren;
                _UnitID = unitID;
                _DTS = dts;
            }
        } 
        private void DataPortal_Fetch(ChronologyCriteriaByUnit criteria)
	    {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    cm.CommandText = "getContentAuditsChronologyByItemIDandUnitID";
	                    cm.Parameters.AddWithValue("@ProcedureItemID", criteria.ProcedureItemID);
	                    cm.Parameters.AddWithValue("@SelectedItemID", criteria.CurrentItemID);
	                    cm.Parameters.AddWithValue("@IncludeDeletedChildren", criteria.IncludeDeletedChildren ? 1 : 0);
	                    // @UnitID is added among the other parameters. Stored procedure parameters
	                    // are matched by name, so their order here does not affect binding.
	                    cm.Parameters.AddWithValue("@UnitID", criteria.UnitID);
	                    cm.Parameters.AddWithValue("@DTS", criteria.DTS);
	                    
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            // The five columns are read by name in the same way as in the
                            // chronology fetch, so this procedure must return the same columns.
                            ContentAuditInfo tmpContentAuditInfo = new ContentAuditInfo(dr);
                            tmpContentAuditInfo.ActionWhat = dr.GetString("ActionWhat");
                            tmpContentAuditInfo.ActionWhen = dr.GetDateTime("ActionWhen");
                            tmpContentAuditInfo.Path = dr.GetString("Path");
                            tmpContentAuditInfo.ItemID = dr.GetInt32("ItemID");
                            tmpContentAuditInfo.TypeName = dr.GetString("TypeName");
                            Add(tmpContentAuditInfo);
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Get ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren and DTS
        /// </summary>
        public static ContentAuditInfoList GetSummary(int procedureItemID, int currentItemID, bool includeDeletedChildren, DateTime dts)
        {
            // Fetches a summary for a procedure item and a selected item. It takes the same
            // arguments as GetChronology but runs the summary procedure.
            try
            {
                // A SummaryCriteria selects DataPortal_Fetch(SummaryCriteria). Only the criteria
                // type distinguishes this call from GetChronology.
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>(new SummaryCriteria(procedureItemID, currentItemID, includeDeletedChildren, dts));
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.GetSummary", ex);
            }
        }
        /// <summary>
        /// Datasource for ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren and DTS
        /// </summary>
        [Serializable()]
        protected class SummaryCriteria
        {
            /// <summary>
            /// Same layout as ChronologyCriteria. The portal dispatches on the type, not the
            /// contents.
            /// </summary>
            private int _ProcedureItemID;
            private int _CurrentItemID;
            private bool _IncludeDeletedChildren;
            private DateTime _DTS;
            public int ProcedureItemID
            {
                get { return _ProcedureItemID; }
            }
            public int CurrentItemID
            {
                get { return _CurrentItemID; }
            }
            public bool IncludeDeletedChildren
            {
                get { return _IncludeDeletedChildren; }
            }
            public DateTime DTS
            {
                get { return _DTS; }
            }
            public SummaryCriteria(int procedureItemID, int currentItemID, bool includeDeletedChildren, DateTime dts)
            {
                _ProcedureItemID = procedureItemID;
                _CurrentItemID = currentItemID;
                _IncludeDeletedChildren = includeDeletedChildren;
                _DTS = dts;
            }
        } 
        /// <summary>
        /// Calls getContentAuditsSummaryByItemID and builds each item exactly as the chronology
        /// fetch does.
        /// </summary>
        private void DataPortal_Fetch(SummaryCriteria criteria)
	    {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    cm.CommandText = "getContentAuditsSummaryByItemID";
	                    cm.Parameters.AddWithValue("@ProcedureItemID", criteria.ProcedureItemID);
	                    cm.Parameters.AddWithValue("@SelectedItemID", criteria.CurrentItemID);
	                    // Sends the same 1 or 0 encoding of the flag as the chronology fetches.
	                    cm.Parameters.AddWithValue("@IncludeDeletedChildren", criteria.IncludeDeletedChildren ? 1 : 0);
	                    cm.Parameters.AddWithValue("@DTS", criteria.DTS);
	                    
	                    cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            // Summary rows must also supply ActionWhat, ActionWhen, Path, ItemID
                            // and TypeName, which are read by name after construction.
                            ContentAuditInfo tmpContentAuditInfo = new ContentAuditInfo(dr);
                            tmpContentAuditInfo.ActionWhat = dr.GetString("ActionWhat");
                            tmpContentAuditInfo.ActionWhen = dr.GetDateTime("ActionWhen");
                            tmpContentAuditInfo.Path = dr.GetString("Path");
                            tmpContentAuditInfo.ItemID = dr.GetInt32("ItemID");
                            tmpContentAuditInfo.TypeName = dr.GetString("TypeName");
                            Add(tmpContentAuditInfo);
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Get ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren, unitID and DTS
        /// </summary>
        public static ContentAuditInfoList GetSummaryByUnit(int procedureItemID, int currentItemID, bool includeDeletedChildren, int unitID, DateTime dts)
        {
            // Summary query restricted by unit ID. It is the summary counterpart of
            // GetChronologyByUnit.
            try
            {
                // SummaryCriteriaByUnit selects DataPortal_Fetch(SummaryCriteriaByUnit).
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>(new SummaryCriteriaByUnit(procedureItemID, currentItemID, includeDeletedChildren, unitID, dts));
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.GetSummaryByUnit", ex);
            }
        }
        /// <summary>
        /// Datasource for ContentAuditInfoList by procedureItemID, currentItemID, includeDeletedChildren, unitID and DTS
        /// </summary>
        [Serializable()]
        protected class SummaryCriteriaByUnit
        {
            /// <summary>
            /// Same values as ChronologyCriteriaByUnit, kept as a separate type so dispatch reaches
            /// the summary procedure.
            /// </summary>
            private int _ProcedureItemID;
            private int _CurrentItemID;
            private bool _IncludeDeletedChildren;
            private int _UnitID;
            private DateTime _DTS;
            public int ProcedureItemID
            {
                get { return _ProcedureItemID; }
            }
            public int CurrentItemID
            {
                get { return _CurrentItemID; }
            }
            public bool IncludeDeletedChildren
            {
                get { return _IncludeDeletedChildren; }
            }
            public int UnitID
            {
                get { return _UnitID; }
            }
            public DateTime DTS
            {
                get { return _DTS; }
            }
            public SummaryCriteriaByUnit(int procedureItemID, int currentItemID, bool includeDeletedChildren, int unitID, DateTime dts)
            {
                _ProcedureItemID = procedureItemID;
                _CurrentItemID = currentItemID;
                _IncludeDeletedChildren = includeDeletedChildren;
                _UnitID = unitID;
                _DTS = dts;
            }
        } 
        /// <summary>
        /// Calls getContentAuditsSummaryByItemIDandUnitID with the procedure item, the selected
        /// item, the flag, the unit and DTS.
        /// </summary>
        private void DataPortal_Fetch(SummaryCriteriaByUnit criteria)
	    {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    cm.CommandText = "getContentAuditsSummaryByItemIDandUnitID";
	                    cm.Parameters.AddWithValue("@ProcedureItemID", criteria.ProcedureItemID);
	                    cm.Parameters.AddWithValue("@SelectedItemID", criteria.CurrentItemID);
	                    cm.Parameters.AddWithValue("@IncludeDeletedChildren", criteria.IncludeDeletedChildren ? 1 : 0);
	                    cm.Parameters.AddWithValue("@UnitID", criteria.UnitID);
	                    cm.Parameters.AddWithValue("@DTS", criteria.DTS);
	                    
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            // Builds each item as the other summary and chronology fetches do,
                            // with the same five named columns required.
                            ContentAuditInfo tmpContentAuditInfo = new ContentAuditInfo(dr);
                            tmpContentAuditInfo.ActionWhat = dr.GetString("ActionWhat");
                            tmpContentAuditInfo.ActionWhen = dr.GetDateTime("ActionWhen");
                            tmpContentAuditInfo.Path = dr.GetString("Path");
                            tmpContentAuditInfo.ItemID = dr.GetInt32("ItemID");
                            tmpContentAuditInfo.TypeName = dr.GetString("TypeName");
                            Add(tmpContentAuditInfo);
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }
        #endregion
        #region Items

        /// <summary>
        /// This property exposes the internal collection.
        /// </summary>
        internal new IList<ContentAuditInfo> Items
        {
            // Hides the base Items with an internal property that returns the underlying list,
            // giving code in this assembly, such as GetProperties, direct access to it.
            get { return base.Items; }
        }

        #endregion
        #region Event Handler

        /// <summary>
        /// Adds events.
        /// </summary>
        public void AddEvents()
        {
            // Subscribes tmp_Changed to each item in the list at the time of the call. Items added
            // later are not covered. Calling this twice attaches the handler twice, so each change
            // then raises two ListChanged events.
            foreach (ContentAuditInfo tmp in this)
            {
                // Only Get() calls this. Lists from the criteria factories do not forward item
                // changes.
                tmp.Changed += new ContentAuditInfoEvent(tmp_Changed);
            }
        }

        /// <summary>
        /// Called when a (any) child object has been marked as dirty.
        /// </summary>
        private void tmp_Changed(object sender)
        {
            // Finds the sender by reference and raises ItemChanged with its index. For example, a
            // change on the item at position 4 raises ItemChanged with NewIndex 4. If the same
            // object sits at several positions, one event is raised for each position.
            for (int i = 0; i < Count; i++)
            {
                if (this[i] == sender) OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
            }
        }
        #endregion
        #region Aggregate Properties

        private static int IncrementCountCreated
        {
            // Pre-increments the shared counter and returns the new value, so the first list
            // created gets 1 and the second gets 2.
            get { return ++_CountCreated;}
        }
        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        public static int CountNotDisposed
        {
            // Created minus disposed. For example, 5 created and 2 disposed gives 3 not yet
            // disposed.
            get { return _CountCreated - _CountDisposed; }
        }
        public static int CountNotFinalized
        {
            // Created minus finalized. This counts lists the garbage collector has not yet
            // finalized, whether or not they were disposed.
            get { return _CountCreated - _CountFinalized; }
        }
        #endregion
        #region Disposal of this class

        ~ContentAuditInfoList()
        {
            // Runs when the garbage collector finalizes an instance, whether or not Dispose was
            // called. It only updates the counter.
            _CountFinalized++;
        }
        private bool _Disposed = false;
        /// <summary>
        /// Field initializers run on every construction, including construction through the
        /// DataPortal, so each instance bumps the created count and keeps its own sequence number
        /// here.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        /// <summary>
        /// Releases objects referenced by this ContentAuditInfoList.
        /// </summary>
        public new void Dispose()
        {
            // The _Disposed flag makes repeated Dispose calls count only once toward
            // _CountDisposed.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
            foreach (ContentAuditInfo tmp in this)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method. This detaches the handler that AddEvents attached, and it does
                // nothing for items that never had one.
                tmp.Changed -= new ContentAuditInfoEvent(tmp_Changed);
            }
        }
        #endregion
        #region Root Data Access

        /// <summary>
        /// Returns all the ContentAuditInfo
        /// </summary>
        public static ContentAuditInfoList Get()
        {
            try
            {
                // Returns the cached list when one exists, so every caller shares one instance
                // until Reset.
                if (_ContentAuditInfoList != null) return _ContentAuditInfoList;
                // Calling Fetch with no criteria selects the parameterless DataPortal_Fetch, which
                // loads every audit.
                ContentAuditInfoList r = DataPortal.Fetch<ContentAuditInfoList>();
                // The new list is passed to ContentAuditInfo.AddList before events are hooked up
                // and before it is cached.
                ContentAuditInfo.AddList(r);
                r.AddEvents();
                // The list is cached only after loading and setup succeed, so a failed fetch
                // leaves the field null and the next call tries again.
                _ContentAuditInfoList = r;
                return r;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentAuditInfoList.Get", ex);
            }
        }

        /// <summary>
        /// Destroys global backing store
        /// </summary>
        public static void Reset()
        {
            // Only drops the reference. The old list is not disposed and stays usable by anyone
            // still holding it, and the next Get reloads from the database.
            _ContentAuditInfoList = null;
        }
        #region Standard stuff
        /// <summary>
        /// One logger shared by all instances, named after the declaring type found through
        /// reflection.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static counters shared by every instance in the process. They feed CountCreated,
        /// CountNotDisposed and CountNotFinalized.
        /// </summary>
        private static int _CountCreated=0;
        private static int _CountDisposed=0;
        private static int _CountFinalized=0;
        /// <summary>
        /// Public and static, so any code can read or replace the cached list that Get returns.
        /// </summary>
        public static ContentAuditInfoList _ContentAuditInfoList = null;
        /// <summary>
        /// Private, so instances come only from the factories through the DataPortal.
        /// </summary>
        private ContentAuditInfoList()
        { /* require use of factory method */ 
        }
        /// <summary>
        /// Parameterless overload that the portal selects when Fetch has no criteria. It loads
        /// every audit from getContentAudits using only the data-reader constructor.
        /// </summary>
        private void DataPortal_Fetch()
	    {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
	                    cm.CommandType = CommandType.StoredProcedure;

	                    cm.CommandText = "getContentAudits";
	                    
	                    cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
         		            IsReadOnly = false;
                            while (dr.Read())
			            {
                            Add(new ContentAuditInfo(dr));
                            }
	            		            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentAuditInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }


        /// <summary>
        /// Gets a user-friendly name for this collection.
        /// </summary>
        public string GetClassName()
        {
            // Passing true as noCustomTypeDesc makes TypeDescriptor skip this object's own
            // ICustomTypeDescriptor, which would otherwise call straight back into these methods.
            // The other pass-through members here pass the same flag.
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Gets a collection of custom attributes for this instance of a component.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Gets the name for this instance of a component.
        /// </summary>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Gets the type converter for this instance of a component.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Gets the default event for this instance of a component.
        /// </summary>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Gets the default property for this instance of a component.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Gets an editor of the specified type for this instance of a component.
        /// </summary>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Gets the events for this instance of a component using the specified attribute array as a filter.
        /// </summary>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Gets the events for this instance of a component.
        /// </summary>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Returns an object that contains the property described by the specified property descriptor.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor from GetProperties belongs to this list, so the list is returned as
            // owner for any pd.
            return this;
        }

        /// <summary>
        /// Gets the properties for this instance of a component using the attribute array as a filter.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, and the same per-item descriptors come back for any
            // attributes.
            return GetProperties();
        }

        /// <summary>
        /// Gets the properties for this instance of a component.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // Builds one descriptor per item index. For example, a list of three audits yields
            // descriptors for indexes 0, 1 and 2, so a property grid shows each audit as a
            // property of the list, and an empty list yields an empty collection.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Items.Count; i++)
            {
                ContentAuditInfoListPropertyDescriptor pd = new ContentAuditInfoListPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }
        #endregion
        #endregion
    }

}

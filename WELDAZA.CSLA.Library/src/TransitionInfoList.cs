using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.ComponentModel;
using System.Reflection;

using Csla;
using Csla.Data;
using log4net;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Collection of transitions
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(TransitionInfoListConverter))]
    public class TransitionInfoList : ReadOnlyListBase<TransitionInfoList, TransitionInfo>, ICustomTypeDescriptor, IDisposable
    {
        // Get transitions
        /// <summary>
        /// Get collection of transitions based on the given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid</param>
        /// <returns>Complete collection of transitions for the given itemid.</returns>
        public static TransitionInfoList GetAllForProcedure(ProcedureInfo proc, bool from)
        {
            try
            {
                // proc must not be null. A null proc throws inside the try and surfaces as a
                // DbCslaException, not a NullReferenceException. The criteria type is what selects
                // the DataPortal_Fetch(AllForProcedureCriteria) overload.
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new AllForProcedureCriteria(proc.ItemID, from));
                TransitionInfo.AddList(lst);
                // Hooks every fetched item's Changed event to this list. Each call adds one more
                // subscription, so it runs once per fetched list.
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                // The data portal failure is kept as the inner exception. Callers see a
                // DbCslaException whatever went wrong, including a null proc.
                throw new DbCslaException("Error on TransitionInfoList.GetAllForProcedure", ex);
            }
        }

        /// <summary>
        /// Loads a TransitionInfo object from given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        private void DataPortal_Fetch(AllForProcedureCriteria criteria)
        {
            // Change notifications stay off while rows are added, so a bound view sees no event
            // per row during the load. They are switched back on only at the end of the success
            // path. On failure the exception leaves the method, and the half-filled list never
            // reaches a caller.
            RaiseListChangedEvents = false;
            // The hash code tags the message so that loads into different list instances can be
            // told apart. The IsDebugEnabled check skips the formatting work when debug logging is
            // off.
            if(_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchAllForProc", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                // No Open call appears here, and ExecuteReader needs an open connection, so
                // Database.WELDAZA_SqlConnection must hand back one that is already open. The
                // using block closes it even when the reader throws.
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The From flag alone picks the stored procedure: true reads
                        // getTransitionsFromProc and false reads getTransitionsToProc. Both take
                        // the same single @ItemID.
                        if(criteria.From) 
                            cmd.CommandText = "getTransitionsFromProc";
                        else
                            cmd.CommandText = "getTransitionsToProc";
                        cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            // ReadOnlyListBase refuses Add while IsReadOnly is true. The lock is
                            // lifted only for the loading loop and put back straight after it; if
                            // it were left false, callers could change the list.
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                TransitionInfo ti = new TransitionInfo(dr);
                                // ContentText is read only for this query; the other fetches leave
                                // it unset. SafeDataReader gives an empty string rather than null
                                // when the column holds a database null.
                                ti.ContentText = dr.GetString("ContentText");
                                Add(ti);
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                // The error is logged here with its original stack and then wrapped. The factory
                // method wraps it once more, so the database exception lies several InnerException
                // levels down.
                if(_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchAllForProc", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Get a List of transitions from/to for a given procedure. It is aimed specifically
        /// at the Transition Report and uses an extended stored procedure which handles
        /// the Inline Procedure functionality.
        /// </summary>
        /// <param name="versionID">The specific version to be targeted.</param>
        /// <param name="procedureID">The procedure or group to be targeted (actually the target procedure or group's ItemID.
        /// It should be a ficticious item.</param>
        /// <returns>A complete List of TransitionReportData.</returns>
        public static TransitionInfoList GetTransitionReportData(int versionID, int procedureID)
        {
            try
            {
                // This factory neither passes the list to TransitionInfo.AddList nor calls
                // AddEvents. Changes to its items therefore raise no ItemChanged on this list.
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(
                    new TransitionReportDataCriteria(versionID, procedureID));
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetTransitionReportData", ex);
            }
        }

        /// <summary>
        /// This is the sql logic needed to retrieve the Transition Report Data.
        /// </summary>
        /// <param name="criteria">The actual object containing the needed parameters.</param>
        private void DataPortal_Fetch(TransitionReportDataCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_Fetch", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "vesp_GetTransitionReportData";
                        cmd.Parameters.AddWithValue("@VersionID", criteria.VersionID);
                        cmd.Parameters.AddWithValue("@ProcedureID", criteria.ProcedureID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                TransitionInfo ti = new TransitionInfo(dr);
                                // Only the report query supplies a level column. SafeDataReader
                                // turns a database null there into 0.
                                ti.Level = dr.GetInt32("level");
                                Add(ti);
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_Fetch", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }



        /// <summary>
        /// Get collection of transitions based on the given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid</param>
        /// <returns>Complete collection of transitions for the given itemid.</returns>
        public static TransitionInfoList GetAffected(int itemID)
        {
            try
            {
                // An item with no affected transitions yields an empty list, not null, because the
                // fetch always returns a list object.
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new AffectedTransitonsCriteria(itemID));
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetAffected", ex);
            }
        }

        /// <summary>
        /// Loads a TransitionInfo object from given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        private void DataPortal_Fetch(AffectedTransitonsCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchAffected", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getAffectedTransitions";
                        cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchAffected", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Builds one line per transition from PathFrom. Each entry is preceded by CR LF, so a
        /// non-empty result starts with a line break, and an empty list gives an empty string. For
        /// example, two transitions with paths A and B give "\r\nA\r\nB".
        /// </summary>
        public string Summarize()
        {
            StringBuilder sb = new StringBuilder("");
            foreach (TransitionInfo node in this)
            {
                sb.Append("\r\n" + node.PathFrom);
            }
            return sb.ToString();
        }

        public static TransitionInfoList GetExternalTransitionsToChildren(int itemID)
        {
            try
            {
                // The children query runs first. When it finds nothing, the method falls back to
                // GetExternalTransitions for the same id, so a caller gets one list or the other
                // and cannot tell which query filled it. The fallback list is fetched, registered
                // and hooked on its own, and the empty first list is dropped.
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new ExternalTransitionsToChildrenCriteria(itemID));
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                // otherwise calll original
                if (lst.Count == 0)
                    return GetExternalTransitions(itemID);
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetExternalTransitionsToChildren", ex);
            }
        }
        /// <summary>
        /// Loads a TransitionInfo object from ExternalTransitionsToChildrenCriteria given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        private void DataPortal_Fetch(ExternalTransitionsToChildrenCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchExternalTransitionsToChildren", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getExternalTransitionsToChildren";
                        cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchExternalTransitionsToChildren", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }



        /// <summary>
        /// Get collection of external transitions based on the given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        /// <returns>A list of transitions containing one or more references to the
        /// source itemID that does not have the same parent as the source itemID.</returns>
        public static TransitionInfoList GetExternalTransitions(int itemID)
        {
            try
            {
                // This runs both when called directly and as the fallback of
                // GetExternalTransitionsToChildren, so any change to its result reaches both
                // callers.
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new ExternalTransitionsCriteria(itemID));
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetExternalTransitions", ex);
            }
        }

        /// <summary>
        /// Loads a TransitionInfo object from ExternalTransitionsCriteria given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        private void DataPortal_Fetch(ExternalTransitionsCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchExternalTransitions", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getExternalTransitions";
                        cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchExternalTransitions", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }
        #region PasteAffected
        /// <summary>
        /// Get collection of transitions based on pasted IMIs and the given itemid that is not actually
        /// an IMI itself.
        /// </summary>
        /// <param name="itemID">Source1 orsource2 or destination itemid</param>
        /// <returns>Complete collection of transitions for the given itemid.</returns>
        internal static TransitionInfoList GetPastedAffected(int itemID)
        {
            try
            {
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new PastedAffectedTransitonsCriteria(itemID));
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetPastedAffected", ex);
            }
        }

        /// <summary>
        /// Loads a TransitionInfo object from given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        private void DataPortal_Fetch(PastedAffectedTransitonsCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchPastedAffected", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getPastedAffectedTransitions";
                        cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchPastedAffected", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }
        #endregion PasteAffected

        /// <summary>
        /// Get collection of from/to transitions based on the given itemid.
        /// </summary>
        /// <param name="DocVersionList">DocVersionList is a comma separated string of doc version number and item id.</param>
        /// <returns>Complete collection of transitions for the given itemid.</returns>
        public static TransitionInfoList GetTransitionsToDisconnected(string docVersionList)
        {
            try
            {
                TransitionInfoList lst1 = DataPortal.Fetch<TransitionInfoList>(new TransitionsToDisconnectedCriteria(docVersionList));
                TransitionInfo.AddList(lst1);
                lst1.AddEvents();
                return lst1;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetTransitionsToDisconnected", ex);
            }
        }

        /// <summary>
        /// Loads a TransitionInfo object from given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        private void DataPortal_Fetch(TransitionsToDisconnectedCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchTransitionsToDisconnected", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getTransitionsToDisconnected";
                        // AddWithValue sends the string as nvarchar sized to its length. The
                        // comma-separated content is not split or checked on the client, and any
                        // parsing happens in the stored procedure. A null docVersionList leaves
                        // the parameter without a value, which SQL Server reports as a missing
                        // parameter.
                        cmd.Parameters.AddWithValue("@DocVersionList", criteria.DocVersionList);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchTransitionsToDisconnected", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }


        /// <summary>
        /// Get collection of to transitions based on the given itemid.
        /// </summary>
        /// <param name="DocVersionList">DocVersionList is a comma separated string of doc version number and item id.</param>
        /// <returns>Complete collection of transitions for the given itemid.</returns>
        public static TransitionInfoList GetTransitionsToNonEditable(string docVersionList)
        {
            try
            {
                // Takes the same parameter form as GetTransitionsToDisconnected; only the stored
                // procedure differs.
                TransitionInfoList lst1 = DataPortal.Fetch<TransitionInfoList>(new TransitionsToNonEditableCriteria(docVersionList));
                TransitionInfo.AddList(lst1);
                lst1.AddEvents();
                return lst1;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetTransitionsToNonEditable", ex);
            }
        }

        /// <summary>
        /// Loads a TransitionInfo object from given itemid.
        /// </summary>
        /// <param name="itemID">Source or destination itemid.</param>
        private void DataPortal_Fetch(TransitionsToNonEditableCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchTransitionsToNonEditable", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getTransitionsToNonEditable";
                        cmd.Parameters.AddWithValue("@DocVersionList", criteria.DocVersionList);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchTransitionsToNonEditable", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }




        /// <summary>
        /// Exposes the inner list to this assembly, and GetProperties reads its Count. Writing
        /// through this list goes around InsertItem, so it skips the IsReadOnly check and raises no
        /// ListChanged.
        /// </summary>
        internal IList<TransitionInfo> Items
        {
            get { return base.Items; }
        }
        /// <summary>
        /// Subscribes tmp_Changed on every item present at the time of the call. Items added later
        /// are not hooked. A second call subscribes each item again, and each change would then
        /// raise two ItemChanged events.
        /// </summary>
        public void AddEvents()
        {
            foreach (TransitionInfo ti in this)
            {
                ti.Changed += new TransitionInfoEvent(tmp_Changed);
            }
        }

        /// <summary>
        /// Bubble child's changed event to list's one. This allows data bindings to get updated when
        /// a child object changes.
        /// </summary>
        /// <param name="sender"></param>
        private void tmp_Changed(object sender)
        {
            // Finds the sender by reference across the whole list and raises ItemChanged for each
            // position that holds it. An object not in this list raises nothing. The scan covers
            // the full list on every change.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == sender) OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
            }
        }
        #region Disposing code
        private bool _Disposed = false;
        /// <summary>
        /// This field initializer runs for every instance, including those the data portal creates.
        /// It therefore holds the creation sequence number, for example 1 for the first list.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        /// <summary>
        /// Track number of objects created. 
        /// <para>Used to prevent garbage collection until object is disposed</para>
        /// </summary>
        private static int _CountCreated = 0;

        /// <summary>
        /// Returns count of objects created.
        /// </summary>
        private static int IncrementCountCreated { get { return _CountCreated += 1; } }

        /// <summary>
        /// Track number of objects disposed.
        /// </summary>
        private static int _CountDisposed = 0;

        /// <summary>
        /// Track number of objects finalized.
        /// </summary>
        private static int _CountFinalized = 0;

        /// <summary>
        /// Return count of objects created.
        /// </summary>
        public static int CountCreated { get { return _CountCreated; } }

        /// <summary>
        /// Return count of objects not yet disposed.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }

        /// <summary>
        /// Return count of objects not yet finalized (garbage collected).
        /// </summary>
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~TransitionInfoList()
        {
            // Finalization only counts. CountNotFinalized is created minus finalized; for example,
            // 10 created and 7 finalized gives 3.
            _CountFinalized++;
        }

        /// <summary>
        /// Implement IDisposable. Do not make this method virtual.
        /// <para>Also unregister included objects from changed events.</para>
        /// A derived class should not be able to override this method.
        /// </summary>
        public void Dispose()
        {
            // Repeat calls return here. That way _CountDisposed counts each list at most once, and
            // handlers are not removed a second time.
            if (_Disposed) { return; }

            _CountDisposed++;
            _Disposed = true;

            // Also unregister from events.
            foreach (TransitionInfo ti in this)
            {
                // A new delegate for the same method on the same instance compares equal to the
                // one added in AddEvents, so -= removes it. An item that was hooked more than once
                // keeps its remaining subscriptions.
                ti.Changed -= new TransitionInfoEvent(tmp_Changed);
            }
     }
        #endregion

        #region Static Methods

        /// <summary>
        /// A public static cache filled by Get. Any code can replace or clear it, and Reset sets it
        /// to null.
        /// </summary>
        public static TransitionInfoList _TransitionInfoList = null;
        /// <summary>
        /// Gets the complete collection of transitions.
        /// </summary>
        /// <returns>Complete collection of transitions.</returns>
        public static TransitionInfoList Get()
        {
            // After the first successful call, every later call returns the same instance without
            // reading the database, until Reset. A failed fetch leaves the cache null, so the next
            // call tries again.
            if (_TransitionInfoList != null) return _TransitionInfoList;
            try
            {
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>();
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                _TransitionInfoList = lst;
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.Get", ex);
            }
        }
        public static void Reset()
        {
            // This only drops the cached reference. The old list is not disposed and keeps its
            // item subscriptions, and callers still holding it keep that copy.
            _TransitionInfoList = null;
        }

        /// <summary>
        /// Get collection of transitions based on the FromID
        /// </summary>
        /// <param name="fromID"></param>
        /// <returns></returns>
        public static TransitionInfoList GetByFromID(int fromID)
        {
            try
            {
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new FromIDCriteria(fromID));
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetByFromID", ex);
            }
        }
        /// <summary>
        /// Get collection of transitions based on given range ID
        /// </summary>
        /// <param name="rangeID">Range containing transition</param>
        /// <returns></returns>
        public static  TransitionInfoList GetByRangeID(int rangeID)
        {
            try
            {
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new RangeIDCriteria(rangeID));
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetByRangeID", ex);
            }
        }

        public static TransitionInfoList GetByToID(int toID)
        {
            try
            {
                TransitionInfoList lst = DataPortal.Fetch<TransitionInfoList>(new ToIDCriteria(toID));
                TransitionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on TransitionInfoList.GetByToID", ex);
            }
        }
        #endregion Static Methods

        #region Private Constructor
        /// <summary>
        /// Private constructor to prevent anyone constructing outside this class.
        /// </summary>
        private TransitionInfoList() { }
        #endregion Private Constructor

        // From database
        /// <summary>
        /// Loads a TransitionInfoList.
        /// </summary>
        private void DataPortal_Fetch()
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_Fetch", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // No parameters are passed, and Get keeps this result for as long as the
                        // cache is set.
                        cmd.CommandText = "getTransitions";

                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_Fetch", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Loads a TransitionInfoList from FromIDCriteria.
        /// </summary>
        /// <param name="criteria">Contains fromID</param>
        private void DataPortal_Fetch(FromIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchFromID", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getTransitionsByFromID";
                        cmd.Parameters.AddWithValue("@FromID", criteria.FromID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                // Track that we got a row
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
               }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchFromID", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Loads a TransitionInfoList from RangeIDCriteria.
        /// </summary>
        /// <param name="criteria">Contains rangeID</param>
        private void DataPortal_Fetch(RangeIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchRangeID", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getTransitionsByRangeID";
                        cmd.Parameters.AddWithValue("@RangeID", criteria.RangeID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchRangeID", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Loads a TransitionInfoList from ToIDCriteria.
        /// </summary>
        /// <param name="criteria">Contains toID</param>
        private void DataPortal_Fetch(ToIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfoList.DataPortal_FetchToID", this.GetHashCode());
            // use the using statement to get & dispose a SqlConnection
            try
            {
                using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getTransitionsByToID";
                        cmd.Parameters.AddWithValue("@ToID", criteria.ToID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        // Use SafeDataReader to wrap normal DataReader
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                Add(new TransitionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchToID", e);
                throw new DbCslaException("TransitionInfoList.DataPortal_Fetch", e);
            }

            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// The data portal calls the DataPortal_Fetch overload whose parameter type matches the
        /// criteria object. Each query therefore needs its own class, even when the classes hold
        /// the same single item id.
        /// </summary>
        [Serializable]
        private class AllForProcedureCriteria
        {
            private int _ItemID;
            private bool _From;
            public AllForProcedureCriteria(int itemID, bool from)
            {
                _ItemID = itemID;
                _From = from;
            }
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
            public bool From
            {
                get { return _From; }
                set { _From = value; }
            }
        }

        /// <summary>
        /// Unlike the other criteria classes, VersionID and ProcedureID cannot be changed once the
        /// object is built.
        /// </summary>
        [Serializable]
        protected class TransitionReportDataCriteria
        {
            private int _VersionID;

            public int VersionID
            {
                get { return _VersionID; }
            }
            private int _ProcedureID;

            public int ProcedureID
            {
                get { return _ProcedureID; }
            }

            public TransitionReportDataCriteria(int versionID, int procedureID)
            {
                _VersionID = versionID;
                _ProcedureID = procedureID;
            }
        }

        #region Nested Classes
        /// <summary>
        /// Criteria object required to get AffectedTransitonsCriteria
        /// </summary>
        [Serializable]
        private class AffectedTransitonsCriteria
        {
            private int _ItemID;
            /// <summary>
            /// AffectedTransitonsCriteria Criteria
            /// </summary>
            public AffectedTransitonsCriteria(int itemID)
            {
                _ItemID = itemID;
            }
            /// <summary>
            /// Source or destination itemid.
            /// </summary>
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }
        /// <summary>
        /// Criteria object required to get ExternalTransitions
        /// </summary>
        private class ExternalTransitionsToChildrenCriteria
        {
            private int _ItemID;
            /// <summary>
            /// Source or destination itemid
            /// </summary>
            public ExternalTransitionsToChildrenCriteria(int itemID)
            {
                _ItemID = itemID;
            }
            /// <summary>
            /// Source or destination itemid.
            /// </summary>
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }

        /// <summary>
        /// Criteria object required to get ExternalTransitions
        /// </summary>
        private class ExternalTransitionsCriteria
        {
            private int _ItemID;
            /// <summary>
            /// Source or destination itemid
            /// </summary>
            public ExternalTransitionsCriteria(int itemID)
            {
                _ItemID = itemID;
            }
            /// <summary>
            /// Source or destination itemid.
            /// </summary>
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }

        /// <summary>
        /// Criteria object required to get PastedAffectedTransitonsCriteria
        /// </summary>
        private class PastedAffectedTransitonsCriteria
        {
            private int _ItemID;
            /// <summary>
            /// PastedAffectedTransitonsCriteria Criteria
            /// </summary>
            public PastedAffectedTransitonsCriteria(int itemID)
            {
                _ItemID = itemID;
            }
            /// <summary>
            /// Source or destination itemid.
            /// </summary>
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }

        private class TransitionsToDisconnectedCriteria
        {
             private string _DocVersionList;
           /// <summary>
            /// TransitionsToDisconnectedCriteria Criteria
            /// </summary>
            public TransitionsToDisconnectedCriteria(string docVersionList)
            {
                _DocVersionList = docVersionList;
            }
            /// <summary>
            /// DocVersionList, a comma separated string.
            /// </summary>
            public string DocVersionList
            {
                get { return _DocVersionList; }
                set { _DocVersionList = value; }
            }
       }
        
        private  class TransitionsToNonEditableCriteria
        {
             private string _DocVersionList;
           /// <summary>
            /// TransitionsToNonEditableCriteria Criteria
            /// </summary>
            public TransitionsToNonEditableCriteria(string docVersionList)
            {
                _DocVersionList = docVersionList;
            }
            /// <summary>
            /// DocVersionList, a comma separated string.
            /// </summary>
            public string DocVersionList
            {
                get { return _DocVersionList; }
                set { _DocVersionList = value; }
            }
       }

        /// <summary>
        /// Criteria object required to get TransitionsFromID
        /// </summary>
        [Serializable]
        private class FromIDCriteria
        {
            private int _FromID;
            /// <summary>
            /// FromIDCriteria Criteria
            /// </summary>
            public FromIDCriteria(int fromID)
            {
                _FromID = fromID;
            }
            /// <summary>
            /// From Id
            /// </summary>
            public int FromID
            {
                get { return _FromID; }
                set { _FromID = value; }
            }
        }
        
        /// <summary>
        /// Criteria object required to get TransitionsRangeID
        /// </summary>
        [Serializable]
        private class RangeIDCriteria
        {
            private int _RangeID;
            /// <summary>
            /// RangeIDCriteria Criteria
            /// </summary>
            public RangeIDCriteria(int rangeID)
            {
                _RangeID = rangeID;
            }
            /// <summary>
            /// Range Id
            /// </summary>
            public int RangeID
            {
                get { return _RangeID; }
                set { _RangeID = value; }
            }
        }


        /// <summary>
        /// Criteria object required to get ToIDCriteria
        /// </summary>
        [Serializable]
        private class ToIDCriteria
        {
            private int _ToID;
            /// <summary>
            /// ToIDCriteria Criteria
            /// </summary>
            public ToIDCriteria(int toID)
            {
                _ToID = toID;
            }
            /// <summary>
            /// To Id
            /// </summary>
            public int ToID
            {
                get { return _ToID; }
                set { _ToID = value; }
            }
        }


        #endregion Nested Classes
        #region log4net
        /// <summary>
        /// Static readonly instance of log4net Logger to use for logging in this class.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
     #endregion
        #region ICustomTypeDescriptor Members

        #region Standard TypeDescriptor Implementation
        /// <summary>
        /// These TypeDescriptor calls pass noCustomTypeDesc as true, which makes them skip this
        /// object's own ICustomTypeDescriptor. Passing false would call back into these methods and
        /// recurse without end.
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
        /// Every descriptor from GetProperties reads its value from this list, so the list itself
        /// is reported as the owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion

        /// <summary>
        /// The attribute filter is ignored; callers get every item whatever attributes they ask
        /// for.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // just call default version (fall through)
            return GetProperties();
        }

       public PropertyDescriptorCollection GetProperties()
        {
            // Each item appears as a property, with one descriptor per index, built fresh on every
            // call. For example, a list of 3 transitions gives descriptors for indexes 0, 1 and 2.
            // A descriptor keeps only its index, so it reads whatever item sits at that position
            // when it is read.
            PropertyDescriptorCollection pdc = new
                PropertyDescriptorCollection(null);

            for (int i = 0; i < Items.Count; i++)
            {

                // create a new property descriptor for the property item and add
                // to the property descriptor collection
                TransitionInfoListPropertyDescriptor pd = new
                    TransitionInfoListPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }
#endregion
    }
}

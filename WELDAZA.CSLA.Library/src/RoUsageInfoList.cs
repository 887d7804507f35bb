/*
 * Loads read-only lists of RoUsageInfo rows from SQL Server stored procedures, selected by
 * procedure item, document version, content, RO database, ROIDs, ROIDs with versions, an
 * affected-usage query, or no filter at all. Each public static factory wraps its inputs in a
 * private serializable criteria object and calls CSLA's DataPortal.Fetch. DataPortal.Fetch picks
 * the private DataPortal_Fetch overload whose parameter type matches that criteria object. That
 * overload runs the stored procedure and adds one RoUsageInfo per row while change events are
 * suppressed and the list is briefly writable. The factory then hands the list to
 * RoUsageInfo.AddList and calls AddEvents, so a change to any item is raised as ItemChanged at
 * that item's position. A public static _RoUsageInfoList caches the list returned by Get,
 * GetByDocVersion and GetByProcedure until Reset clears it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using System.ComponentModel;
using System.Reflection;
using Jaldalin.Base.Library;
using System.Data;

namespace WELDAZA.CSLA.Library
{
   /// <summary>
   /// Serializable lets the data portal return the list, and TypeDescriptor.GetConverter below
   /// reports the RoUsageInfoListConverter named in this attribute.
   /// </summary>
   [Serializable()]
    [TypeConverter(typeof(WELDAZA.CSLA.Library.RoUsageInfoListConverter))]
    public class RoUsageInfoList : ReadOnlyListBase<RoUsageInfoList, RoUsageInfo>, ICustomTypeDescriptor, IDisposable
   {
       // structure you plan to use to return a child all of the RU info in a Procedure.
       [Serializable()]
       private class AllForProcedureCriteria
       {
           private int _ItemID;

           public AllForProcedureCriteria(int itemID)
           {
               _ItemID = itemID;
           }

           public int ItemID
           {
               get { return _ItemID; }
               set { _ItemID = value; }
           }
       }
       //method that returns an RoUsageInfoList child for a Procedure
       public static RoUsageInfoList GetAllForProcedure(ProcedureInfo proc)
       {
           // proc must not be null, because its ItemID is read before anything is fetched.
           try
           {
               // DataPortal.Fetch creates the list through the private constructor and runs
               // DataPortal_Fetch(AllForProcedureCriteria) on it before returning it here.
               RoUsageInfoList rUSageInfoList = DataPortal.Fetch<RoUsageInfoList>(new AllForProcedureCriteria(proc.ItemID));
               // Every factory in this class passes the filled list to RoUsageInfo.AddList first
               // and only then subscribes to item events.
               RoUsageInfo.AddList(rUSageInfoList);
               rUSageInfoList.AddEvents();
               return rUSageInfoList;
           }
           catch (Exception ex)
           {
               // Failures already wrapped by DataPortal_Fetch are wrapped a second time here, so
               // every factory surfaces a DbCslaException carrying its own method name.
               throw new DbCslaException("Error on ROUsageInfoList.GetAllForProcedure", ex);
           }
       }
       // row level data portal for getting all RU info for a specific Procedure
       private void DataPortal_Fetch(AllForProcedureCriteria criteria)
       {
           // Turns off ListChanged notifications so that loading many rows does not raise one
           // event per Add.
           this.RaiseListChangedEvents = false;
           // The hash code in the debug text tells apart log lines written by different list
           // instances.
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROUsageInfoList.DataPortal_FetchAllForProc", this.GetHashCode());
           try
           {
               // The using blocks dispose the connection, the command and the reader whether the
               // load finishes or throws.
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getRoUsagesForProc";
                       // getRoUsagesForProc with @ItemID is also what
                       // DataPortal_Fetch(ItemIDCriteria) runs, so GetAllForProcedure and
                       // GetByProcedure load the same rows; only GetByProcedure stores its result
                       // in the shared cache.
                       cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                       // The command uses the shared Database.DefaultTimeout instead of
                       // SqlCommand's built-in default.
                       cm.CommandTimeout = Database.DefaultTimeout;
                       // CSLA's SafeDataReader returns empty or zero values in place of database
                       // nulls, which RoUsageInfo's constructor then reads from the current row.
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           // ReadOnlyListBase blocks Add while IsReadOnly is true, so the list is
                           // unlocked only for the loop; if the procedure returns no rows, the
                           // list stays empty.
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               // Each row becomes exactly one RoUsageInfo, in the order the
                               // procedure returns the rows.
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       // Relocks the list, so callers cannot add or remove items through the
                       // public list interface.
                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               // The original exception is logged here and rethrown wrapped; the calling factory
               // wraps it again.
               if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfoList.DataPortal_FetchAllForProc", ex);
               throw new DbCslaException("ROUsageInfoList.DataPortal_Fetch", ex);
           }
           // Reached only after a successful load, because an exception leaves through the throw
           // above.
           this.RaiseListChangedEvents = true;
       }

       // structure you plan to use to return a child of affected RU Usages
       [Serializable()]
       private class AffectedROUsagesCriteria
       {
           //These are possible VersionIDs of RUs that are causing an Affects Report
           //separated by commas VersionID1,VersionID2,etc.
           private string _VersionList;

           //This is the Database ID for the database to which the RO is being compared
           private int _RODbID;
           //This is the non-database ID of the RO
           private string _ROID;
           //A portion of an RO Description that might match a description in the document
           private string _RODesc;
           //This is an exact value of an SQL comparator (=, >=, etc.)
           private string _Command;
           //User ID of the user running the program
           private string _UserID;


           /// <summary>
           /// The constructor takes userID fifth and versionList last, an order that differs from
           /// the one in which DataPortal_Fetch sends the @ parameters.
           /// </summary>
           public AffectedROUsagesCriteria(int roDbID, string roid, string roDesc, string command, 
                                           string userID, string versionList)
           {
               _RODbID = roDbID;
               _ROID = roid;
               _RODesc = roDesc;
               _Command = command;
               _UserID = userID;
               _VersionList = versionList;
           }

           public string VersionList
           {
               get { return _VersionList; }
               set { _VersionList = value; }
           }
           public int RODbID
           {
               get { return _RODbID; }
               set { _RODbID = value; }
           }
           public string ROID
           {
               get { return _ROID; }
               set { _ROID = value; }
           }
           public string RODesc
           {
               get { return _RODesc; }
               set { _RODesc = value; }
           }
           public string Command
           {
               get { return _Command; }
               set { _Command = value; }
           }
           public string UserID
           {
               get { return _UserID; }
               set { _UserID = value; }
           }               
       }

       /// <summary>
       /// Returns the usages that getAffectedRoUsages selects for one RO in the RO database roDbID;
       /// roDesc, command and versionList are handed to the procedure unchanged.
       /// </summary>
       public static RoUsageInfoList GetAffected(int roDbID, string roid, string roDesc, string command, 
                                                 string versionList)
       {
           try
           {
               // UserID is always taken from ObvolorSettings.UserID, never from the caller.
               RoUsageInfoList rUSageInfoList = DataPortal.Fetch<RoUsageInfoList>(new AffectedROUsagesCriteria(roDbID,
                                                roid, roDesc, command, ObvolorSettings.UserID, versionList));
               // Same order as the other factories: AddList first, then the item event
               // subscription.
               RoUsageInfo.AddList(rUSageInfoList);
               rUSageInfoList.AddEvents();
               return rUSageInfoList;
           }
           catch (Exception ex)
           {
               // Every exception is rethrown as a DbCslaException named for GetAffected.
               throw new DbCslaException("Error on ROUsageInfoList.GetAffected", ex);
           }
       }
       // row level data portal for getting all affected RU info
       private void DataPortal_Fetch(AffectedROUsagesCriteria criteria)
       {
           // Follows the same steps as the procedure fetch, but with six named parameters instead
           // of one.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROUsageInfoList.DataPortal_FetchAffected", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getAffectedRoUsages";
                       
                       // AddWithValue infers each SQL type from the .NET value; a null string
                       // leaves its parameter unsupplied, because ADO.NET sends a database null
                       // only for DBNull.Value.
                       cm.Parameters.AddWithValue("@RODbID", criteria.RODbID);
                       cm.Parameters.AddWithValue("@ROID", criteria.ROID);
                       cm.Parameters.AddWithValue("@RODesc", criteria.RODesc);
                       // Command reaches getAffectedRoUsages as an ordinary string parameter
                       // value, not as part of the command text.
                       cm.Parameters.AddWithValue("@Command", criteria.Command);
                       cm.Parameters.AddWithValue("@UserID", criteria.UserID);
                       cm.Parameters.AddWithValue("@VersionList", criteria.VersionList);
                       
                       cm.CommandTimeout = Database.DefaultTimeout;
                       // The rows are read and added exactly as in the other fetch overloads.
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       // Relocked only after every row has been added.
                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfoList.DataPortal_FetchAffected", ex);
               throw new DbCslaException("ROUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }

       // structure you plan to use to return a child of all matching RU Usages
       [Serializable()]
       private class GetROUsagesByROIDsCriteria
       {
           //This is list of the non-DbIDs that correspond to the ROs sought
           private string _ROIDS;

           public GetROUsagesByROIDsCriteria(string roids)
           {
               _ROIDS = roids;
           }

           public string ROIDS
           {
               get { return _ROIDS; }
               set { _ROIDS = value; }
           }
       }
       // method that returns an RoUsageInfoList child for all RUs with matching ROIDs
       public static RoUsageInfoList GetROUSagesByROIDs(string roids)
       {
           // The result is not stored in the shared cache, so Get does not return it.
           try
           {
               RoUsageInfoList rUSageInfoList = DataPortal.Fetch<RoUsageInfoList>(new GetROUsagesByROIDsCriteria(roids));
               RoUsageInfo.AddList(rUSageInfoList);
               rUSageInfoList.AddEvents();
               return rUSageInfoList;
           }
           catch (Exception ex)
           {
               throw new DbCslaException("Error on ROUsageInfoList.FindROUSagesByROIDs", ex);
           }
       }
       // row level data portal for getting all RU info for specific ROIDs
       private void DataPortal_Fetch(GetROUsagesByROIDsCriteria criteria)
       {
           // Same load steps as the other overloads, with the single @ROIDS parameter.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROUsageInfoList.DataPortal_FetchFindByRoids", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getRoUsagesByRoids";
                       // The whole ROID string is sent as a single parameter value.
                       cm.Parameters.AddWithValue("@ROIDS", criteria.ROIDS);
                       cm.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("ROUsageInfoList.DataPortal_FetchFindByRoids", ex);
               throw new DbCslaException("ROUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }

       // structure you plan to use to return a child of all matching RU Usages
       [Serializable()]
       private class GetROUsagesByROIDsAndVersionsCriteria
       {
           //This is list of the non-DbIDs that correspond to the ROs sought
           private string _ROIDS;
           //Versions to filter by
           private string _Versions;

           public GetROUsagesByROIDsAndVersionsCriteria(string roids, string versions)
           {
               _ROIDS = roids;
               _Versions = versions;
           }

           public string ROIDS
           {
               get { return _ROIDS; }
               set { _ROIDS = value; }
           }

           public string Versions
           {
               get { return _Versions; }
               set { _Versions = value; }
           }
       }
       // method that returns an RoUsageInfoList child for all RUs with matching ROIDs and Versions
       public static RoUsageInfoList GetROUSagesByROIDsAndVersions(string roids, string versions)
       {
           // Like GetROUSagesByROIDs, this returns a fresh list that is never cached.
           try
           {
               RoUsageInfoList rUSageInfoList = DataPortal.Fetch<RoUsageInfoList>(
                              new GetROUsagesByROIDsAndVersionsCriteria(roids, versions));
               RoUsageInfo.AddList(rUSageInfoList);
               rUSageInfoList.AddEvents();
               return rUSageInfoList;
           }
           catch (Exception ex)
           {
               // This reuses the FindROUSagesByROIDs name in the message, so the text alone does
               // not tell the two factories apart.
               throw new DbCslaException("Error on ROUsageInfoList.FindROUSagesByROIDs", ex);
           }
       }
       // row level data portal for getting all RU info for specific ROIDs and Versions
       private void DataPortal_Fetch(GetROUsagesByROIDsAndVersionsCriteria criteria)
       {
           // Same load steps, with getRoUsagesByRoidsAndVersions taking both strings.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROUsageInfoList.DataPortal_FetchFindByRoids", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getRoUsagesByRoidsAndVersions";
                       cm.Parameters.AddWithValue("@ROIDS", criteria.ROIDS);
                       cm.Parameters.AddWithValue("@Versions", criteria.Versions);
                       cm.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("ROUsageInfoList.DataPortal_FetchFindByRoidsAndVersions", ex);
               throw new DbCslaException("ROUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }

       /// <summary>
       /// Hands the base class's inner item list to the assembly; GetProperties below takes its
       /// Count, and writes through it skip the IsReadOnly check that guards Add.
       /// </summary>
       internal IList<RoUsageInfo> Items
       {
           get { return base.Items; }
       }

       // Call this method after fetching to add events to newly created
       // object so that they update when any changes are made to
       // RUs in the RUinfolist
       public void AddEvents()
       {
           // Every item gets a handler bound to this list, so calling this twice on one list
           // subscribes twice and each change then raises two ItemChanged events.
           foreach (RoUsageInfo ruToTmp in this)
           {
               // The handler is bound to this instance, so each item keeps a reference to the list
               // until Dispose removes it.
               ruToTmp.Changed += new RoUsageInfoEvent(tmp_Changed);
           }
       }

       // This is the event handler associated with any RUinfos
       // that are affected by changes in another RUinfo
       void tmp_Changed(object sender)
       {
           // Scans the whole list rather than stopping at the first match; if the sender sits at
           // indexes 2 and 5, ItemChanged is raised for 2 and then for 5.
           for(int i = 0; i < this.Count; i++)
           {
               // sender is typed as object, so == compares references and ignores any equality the
               // item type defines.
               if(this[i] == sender)
                   this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
           }
       }
             
       //Instance count metrics
       #region Instance Tracking
       private bool _Disposed = false;
       /// <summary>
       /// This field initializer runs once per construction and bumps the static counter; for
       /// example, the third list built in a process stores 3.
       /// </summary>
       private int _CountWhenCreated = IncrementCountCreated;
       /// <summary>
       /// Each read of this property increments _CountCreated, so it is read only from the
       /// initializer above.
       /// </summary>
       private static int IncrementCountCreated { get { return _CountCreated = _CountCreated + 1; } }
       private static int _CountCreated = 0;
       /// <summary>
       /// Counts lists built since the process started, including ones already disposed or
       /// collected.
       /// </summary>
       public static int CountCreated { get { return _CountCreated; } }
       private static int _CountDisposed = 0;
       /// <summary>
       /// The number of instances that have not been disposed
       /// </summary>
       /// <remarks> This will be zero if no instances are disposed (ie, no problem), it will not match CountNotFinalized if the Dispose method calls GC.SuppressFinalize</remarks>
       public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
       /// <summary>
       /// Incremented only by the finalizer, never by Dispose.
       /// </summary>
       private static int _CountFinalized = 0;
       /// <summary>
       /// The number of instances that have not had their finalizer called
       /// </summary>
       /// <remarks>This will be zero if no instances are finalized (ie, no problem), it will not match CountNotDisposed if the Dispose method calls GC.SuppressFinalize</remarks>
       public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

       /// <summary>
       /// Dispose does not suppress finalization, so each list is counted here once collected,
       /// whether or not it was disposed.
       /// </summary>
       ~RoUsageInfoList() { _CountFinalized++; }
       public void Dispose()
       {
           // The _Disposed flag makes a second Dispose call do nothing, so _CountDisposed counts
           // each list at most once.
           if (_Disposed) return;
           _CountDisposed++;
           // The handlers are removed with new delegate instances; delegate removal matches on
           // target object and method, so the handlers AddEvents attached are the ones taken off.
           _Disposed = true;
           // eliminate the extra (and expensive) Changed event handler
           foreach (RoUsageInfo ro in this)
               ro.Changed -= new RoUsageInfoEvent(tmp_Changed);
       }
       #endregion
       /// <summary>
       /// Private so that lists come only from the static factories; DataPortal.Fetch still uses it
       /// to create the instance it fills.
       /// </summary>
       private RoUsageInfoList() { /* Require use of factory method */ }
       // structure you plan to use to return a child RoUsageInfoList by DocVersion
       [Serializable()]
       private class VersionIDCriteria
       {
           private int _VersionID;

           public VersionIDCriteria(int versionID)
           {
               _VersionID = versionID;
           }

           public int VersionID
           {
               get { return _VersionID; }
               set { _VersionID = value; }
           }
       }
       //Structure you plan to use to return a child RoUsageInfoList by Procedure
       [Serializable()]
       private class ItemIDCriteria
       {
           private int _ItemID;

           public ItemIDCriteria(int itemID)
           {
               _ItemID = itemID;
           }

           public int ItemID
           {
               get { return _ItemID; }
               set { _ItemID = value; }
           }
       }

       //Structure you plan to use to return a child RoUsageInfoList by ContentID
       [Serializable()]
       private class ContentIDCriteria
       {
           private int _ContentID;

           public ContentIDCriteria(int contentID)
           {
               _ContentID = contentID;
           }

           public int ContentID
           {
               get { return _ContentID; }
               set { _ContentID = value; }
           }
       }
       // structure you plan to use to return a child RoUsageInfoList by RO DbID
       [Serializable()]
       private class RODbIDCriteria
       {
           private int _RODbID;

           public RODbIDCriteria(int rODbID)
           {
               _RODbID = rODbID;
           }

           public int RODbID
           {
               get { return _RODbID; }
               set { _RODbID = value; }
           }
       }
       //method that returns the singleton RoUsageInfoList child
       public static RoUsageInfoList Get()
       {
           // Get, GetByDocVersion and GetByProcedure all write the cache that Get reads, and Reset
           // clears it.
           try
           {
               // Once the cache is set, no database call is made; after GetByDocVersion(dv), Get
               // returns that document version's usages rather than all usages.
               if (_RoUsageInfoList != null)
                   return _RoUsageInfoList;
               // Uses the parameterless overload, which runs getRoUsages with no filter.
               RoUsageInfoList childTableUploadInfoList = DataPortal.Fetch<RoUsageInfoList>();
               RoUsageInfo.AddList(childTableUploadInfoList);
               childTableUploadInfoList.AddEvents();
               // Only a fully loaded and subscribed list is cached; if an exception is thrown, the
               // cache keeps its previous value.
               _RoUsageInfoList = childTableUploadInfoList;
               return childTableUploadInfoList;
           }
           catch (Exception ex)
           {
               throw new DbCslaException("Error on RoUsageInfoList.Get", ex);
           }
       }
       public static RoUsageInfoList GetByDocVersion(DocVersionInfo dvi)
       {
           try
           {
               // dvi must not be null, since its VersionID is read first.
               RoUsageInfoList childTableUploadInfoList = DataPortal.Fetch<RoUsageInfoList>(new VersionIDCriteria(dvi.VersionID));
               RoUsageInfo.AddList(childTableUploadInfoList);
               childTableUploadInfoList.AddEvents();
               // Replaces whatever list was cached, so a later Get returns this document version's
               // list.
               _RoUsageInfoList = childTableUploadInfoList;
               return childTableUploadInfoList;
           }
           catch (Exception ex)
           {
               throw new DbCslaException("Error on RoUsageInfoList.Get", ex);
           }
       }
       public static RoUsageInfoList GetByProcedure(ProcedureInfo pi)
       {
           try
           {
               // pi must not be null, since its ItemID is read first.
               RoUsageInfoList childTableUploadInfoList = DataPortal.Fetch<RoUsageInfoList>(new ItemIDCriteria(pi.ItemID));
               RoUsageInfo.AddList(childTableUploadInfoList);
               childTableUploadInfoList.AddEvents();
               // Like GetByDocVersion, this overwrites the shared cache with a per-procedure list.
               _RoUsageInfoList = childTableUploadInfoList;
               return childTableUploadInfoList;
           }
           catch (Exception ex)
           {
               throw new DbCslaException("Error on RoUsageInfoList.Get", ex);
           }
       }
       public static void Reset()
       {
           // The next Get after this call loads all usages from the database again.
           _RoUsageInfoList = null;
       }

       //method that returns a child RoUsageInfoList by ContentID
       public static RoUsageInfoList GetByContentID(int contentID)
       {
           try
           {
               RoUsageInfoList childTableUploadInfoList = DataPortal.Fetch<RoUsageInfoList>(new ContentIDCriteria(contentID));
               RoUsageInfo.AddList(childTableUploadInfoList);
               childTableUploadInfoList.AddEvents();
               // Unlike GetByDocVersion and GetByProcedure, this list does not touch the shared
               // cache.
               return childTableUploadInfoList;
           }
           catch (Exception ex)
           {
               throw new DbCslaException("Error on RoUsageInfoList.GetByContentID", ex);
           }
       }
       //method that returns a child RoUsageInfoList by RODbID
       public static RoUsageInfoList GetByRODbID(int rODbID)
       {
           try
           {
               // Each call runs a fresh query; results are never cached.
               RoUsageInfoList childTableUploadInfoList = DataPortal.Fetch<RoUsageInfoList>(new RODbIDCriteria(rODbID));
               RoUsageInfo.AddList(childTableUploadInfoList);
               childTableUploadInfoList.AddEvents();
               return childTableUploadInfoList;
           }
           catch (Exception ex)
           {
               throw new DbCslaException("Error on RoUsageInfoList.GetByRODbID", ex);
           }
       }

       /// <summary>
       /// One log4net logger for the whole class, named after the declaring type that reflection
       /// finds when the static fields initialize.
       /// </summary>
       private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

       /// <summary>
       /// Public and static, so every caller shares one list per process and any code can replace
       /// or clear it; nothing here locks around it.
       /// </summary>
       public static RoUsageInfoList _RoUsageInfoList = null;

       // row level data portal for getting all RU info for a DocVersion
       private void DataPortal_Fetch(VersionIDCriteria criteria)
       {
           // Loads usages for one document version with the same steps as the other overloads:
           // suppress events, unlock, add each row, relock.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfoList.DataPortal_Fetch", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getRoUsagesForDocVersion";
                       cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
                       cm.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfoList.DataPortal_Fetch", ex);
               throw new DbCslaException("RoUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }
       // row level data portal for getting all RU info for a specific Procedure
       private void DataPortal_Fetch(ItemIDCriteria criteria)
       {
           // Runs the same procedure with the same parameter as the AllForProcedureCriteria
           // overload, so both return identical rows.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfoList.DataPortal_Fetch", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getRoUsagesForProc";
                       cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                       cm.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfoList.DataPortal_Fetch", ex);
               throw new DbCslaException("RoUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }
       // row level data portal for getting all RU info
       private void DataPortal_Fetch()
       {
           // With no criteria every row getRoUsages returns is added; Get is the only caller
           // shown.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfoList.DataPortal_Fetch", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       // No parameters are added, because the procedure is called unfiltered.
                       cm.CommandText = "getRoUsages";                        
                       cm.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfoList.DataPortal_Fetch", ex);
               throw new DbCslaException("RoUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }
       // row level data portal for getting all RU info for a specific ContentID
       private void DataPortal_Fetch(ContentIDCriteria criteria)
       {
           // Loads usages for one content record through getRoUsagesByContentID.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfoList.DataPortal_FetchContentID", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getRoUsagesByContentID";
                       cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
                       cm.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfoList.DataPortal_FetchContentID", ex);
               throw new DbCslaException("RoUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }
       // row level data portal for getting all RU info for a specific RODbID
       private void DataPortal_Fetch(RODbIDCriteria criteria)
       {
           // Loads usages for one RO database through getRoUsagesByRODbID.
           this.RaiseListChangedEvents = false;
           if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfoList.DataPortal_FetchRODbID", this.GetHashCode());
           try
           {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   using (SqlCommand cm = cn.CreateCommand())
                   {
                       cm.CommandType = System.Data.CommandType.StoredProcedure;
                       cm.CommandText = "getRoUsagesByRODbID";
                       cm.Parameters.AddWithValue("@RODbID", criteria.RODbID);
                       cm.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                       {
                           IsReadOnly = false;
                           while (dr.Read())
                           {
                               this.Add(new RoUsageInfo(dr));
                           }
                       }

                       IsReadOnly = true;
                   }
               }
           }
           catch (Exception ex)
           {
               if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfoList.DataPortal_FetchRODbID", ex);
               throw new DbCslaException("RoUsageInfoList.DataPortal_Fetch", ex);
           }
           this.RaiseListChangedEvents = true;
       }
       #region ICustomTypeDescriptor impl

       /// <summary>
       /// Passing true for noCustomTypeDesc makes TypeDescriptor read the class metadata directly
       /// instead of calling back into these methods, which would otherwise recurse.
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
           // Because of the TypeConverter attribute on the class, this returns a
           // RoUsageInfoListConverter.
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
           // Events are reported from the class metadata; the item-based descriptors apply only to
           // properties.
           return TypeDescriptor.GetEvents(this, attributes, true);
       }

       public EventDescriptorCollection GetEvents()
       {
           return TypeDescriptor.GetEvents(this, true);
       }

       /// <summary>
       /// Every descriptor built by GetProperties belongs to this list, so the list itself is
       /// returned as the owner.
       /// </summary>
       public object GetPropertyOwner(PropertyDescriptor pd)
       {
           return this;
       }

       /// <summary>
       /// The attribute filter is ignored, and the same collection of per-item descriptors is
       /// returned.
       /// </summary>
       public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
       {
           return GetProperties();
       }

       /// <summary>
       /// Properties are built from the list's items rather than from the class's members, one per
       /// item.
       /// </summary>
       public PropertyDescriptorCollection GetProperties()
       {
           // Create a collection object to hold property descriptors
           PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

           // Each descriptor carries the list and the item's index; three items give descriptors
           // for indexes 0, 1 and 2, and an empty list gives an empty collection.
           for (int i = 0; i < this.Items.Count; i++)
           {
               // Create a property descriptor for the item and add to the property descriptor collection  
               RoUsageInfoListPropertyDescriptor pd = new RoUsageInfoListPropertyDescriptor(this, i);
               // Descriptors are added in list order, so their order follows the order of the
               // fetched rows.
               pds.Add(pd);
           }

           // A new collection is built on every call, so it reflects the items at that moment.
           return pds;
       }
       #endregion
   }
}

/*
 * Creates, loads, saves and deletes DocVersion records through the CSLA data portal and SQL Server
 * stored procedures, and keeps instances in a static cache shared with the class's other part.
 * Public factories check permissions and call DataPortal, which runs the DataPortal_* methods.
 * Those methods put their connection in ApplicationContext.LocalContext["cn"], so SQLInsert,
 * SQLUpdate and the child Update path can reuse it within one transaction. Save collects dirty
 * objects before saving, swaps the cached instance for the saved copy, then refreshes the matching
 * Info objects. Static Add, Update and Remove run the same procedures on a connection the caller
 * supplies.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security;
using Csla;
using Csla.Data;
using Csla.Validation;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// A factor to DocVersion.
  /// </summary>
  public partial class DocVersion
  {
    /// <summary>
    /// Creates a new instance of the DocVersion object.
    /// </summary>
    /// <returns>A reference to the created DocVersion object.</returns>
    public static DocVersion New()
    {
      // The permission check runs before any data portal call; CanAddObject, as written in the
      // other part, always returns true, and this SecurityException is thrown outside the try, so
      // it reaches callers unwrapped.
      if (!CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a DocVersion");
      try
      {
        // DataPortal.Create runs the RunLocal DataPortal_Create below, which gives the object a
        // temporary negative ID and default values.
        DocVersion returnObject = DataPortal.Create<DocVersion>();
        return returnObject;
      }
      catch (Exception ex)
      {
        // Any failure during creation is wrapped, so callers get a DbCslaException with the
        // original error as the inner exception.
        throw new DbCslaException("Error on DocVersion.New", ex);
      }
    }

    /// <summary>
    /// Creates a new instance of the DocVersion object and associates it with the given Folder
    /// </summary>
    /// <returns>A reference to the created DocVersion object.</returns>
    public static DocVersion New(Folder myFolder, string name)
    {
      // The property setters call PropertyHasChanged, so the object's broken rules reflect the
      // folder and name once these assignments finish.
      DocVersion newObj = DocVersion.New();
      newObj.MyFolder = myFolder;
      newObj.Name = name;
      return newObj;
    }

    /// <summary>
    /// Creates a DocVersion object
    /// </summary> 
    /// <returns>A reference to the created DocVersion object. (includes failure message)</returns>
    public static DocVersion MakeDocVersion(Folder myFolder, int versionType, string name, string title, Item myItem, Format myFormat, string config, DateTime dts, string userID)
    {

      // Builds and fills a new object and saves it only when CSLA reports it savable; otherwise
      // the unsaved object comes back with ErrorMessage listing its broken rules.
      DocVersion DocVersion = DocVersion.New(myFolder, versionType, name, title, myItem, myFormat, config, dts, userID);
      // Save returns a different instance than the one it is called on, so the variable is
      // reassigned to keep the saved copy.
      if (DocVersion.IsSavable) DocVersion = DocVersion.Save();
      else
      {
        // Example: with an empty Name and an empty UserID, the message is "Failed Validation:"
        // followed by two lines, each starting with a tab, "Failure: " and the rule's name.
        BrokenRulesCollection BRC = DocVersion.ValidationRules.GetBrokenRules();
        DocVersion._ErrorMessage = "Failed Validation:";
        foreach (Csla.Validation.BrokenRule rule in BRC)
        {
          DocVersion._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
        }
      }
      return DocVersion;
    }

    /// <summary>
    /// Creates a new instance of the DocVersion object and associates it with the given Folder, and Type, Name, Title, Item, Format, Config, DTS, and UserID
    /// </summary>
    /// <returns>A reference to the created DocVersion object.</returns>
    public static DocVersion New(Folder myFolder, int versionType, string name, string title, Item myItem, Format myFormat, string config, DateTime dts, string userID)
    {
      // Assigning through the properties rather than the fields marks the object dirty and reruns
      // the rules for each one; a null item or format leaves that ID empty.
      DocVersion Obj = New();
      Obj.MyFolder = myFolder;
      Obj.VersionType = versionType;
      Obj.Name = name;
      Obj.Title = title;
      Obj.MyItem = myItem;
      Obj.MyFormat = myFormat;
      Obj.Config = config;
      // A dts outside the years 1753 to 9999 is kept on the object but is not passed as a
      // parameter on insert or update.
      Obj.DTS = dts;
      Obj.UserID = userID;
      return Obj;
    }

    /// <summary>
    /// Create a new DocVersion and return it
    /// </summary>
    /// <returns>A reference to the created DocVersion object.</returns>
    public static DocVersion MakeDocVersion(Folder myFolder, string name, string title, Item myItem, Format myFormat, string config)
    {

      // Same save-or-collect-errors pattern as the longer overload; VersionType, DTS and UserID
      // keep the defaults set by DataPortal_Create.
      DocVersion DocVersion = DocVersion.New(myFolder, name, title, myItem, myFormat, config);
      if (DocVersion.IsSavable) DocVersion = DocVersion.Save();
      else
      {
        BrokenRulesCollection BRC = DocVersion.ValidationRules.GetBrokenRules();
        DocVersion._ErrorMessage = "Failed Validation:";
        foreach (Csla.Validation.BrokenRule rule in BRC)
        {
          DocVersion._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
        }
      }
      return DocVersion;
    }


    /// <summary>
    /// Creates a new instance of the DocVersion object and associates it with the given Folder, and Name, Title, Item, Format, Config
    /// </summary>
    /// <returns>A reference to the created DocVersion object.</returns>
    public static DocVersion New(Folder myFolder, string name, string title, Item myItem, Format myFormat, string config)
    {
      DocVersion Obj = New();
      Obj.MyFolder = myFolder;
      Obj.Name = name;
      Obj.Title = title;
      Obj.MyItem = myItem;
      Obj.MyFormat = myFormat;
      Obj.Config = config;
      return Obj;
    }

    /// <summary>
    /// Returns a DocVersion object based upon the provided ID.
    /// </summary>
    public static DocVersion Get(int versionID)
    {
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a DocVersion");
      try
      {
        // The cache is checked first, so repeated calls for one ID return the same in-memory
        // instance, including one that holds unsaved edits.
        DocVersion obj = GetCachedByPrimaryKey(versionID);
        if (obj == null)
        {
          // The fetched object is built through the protected constructor, which has already
          // cached it, so AddToCache ignores the second add.
          obj = DataPortal.Fetch<DocVersion>(new PKCriteria(versionID));
          AddToCache(obj);
        }
        // DataPortal_Fetch sets exactly this text when the procedure returns no row; the empty
        // object is then removed from the caches by Dispose, and null is returned instead of an
        // exception.
        if (obj.ErrorMessage == "No Record Found")
        {
          obj.Dispose();
          obj = null;
        }

        return obj;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on DocVersion.Get", ex);
      }
    }

    /// <summary>
    /// Factory method. Loads an existing DocVersion object.
    /// </summary>
    /// <returns>A reference to the fetched DocVersion object.</returns>
    public static DocVersion Get(SafeDataReader dr)
    {
      // Reads one row only, and returns null when the reader has no more rows; this constructor
      // does not chain to the protected one, so the result is not added to the cache.
      if (dr.Read())
        return new DocVersion(dr);
      return null;
    }

    /// <summary>
    /// Each object built here goes into the pending cache list while its VersionID is still 0; its
    /// key is taken later, when ConvertListToDictionary runs.
    /// </summary>
    protected DocVersion()
    {
      AddToCache(this);
    }

    /// <summary>
    /// Loads an existing DocVersion object from the given data reader.
    /// </summary>
    internal DocVersion(SafeDataReader dr)
    {
      // Only the field initializers run before ReadData, and ReadData leaves the object marked
      // old.
      ReadData(dr);
    }

    /// <summary>
    /// Deletes the specified DocVersion object based upon the given Primary Key.
    /// </summary>
    /// <param name="versionID">The id of the DocVersion to delete.</param>
    public static void Delete(int versionID)
    {
      if (!CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a DocVersion");
      try
      {
        // DataPortal.Delete dispatches to the private DataPortal_Delete, which opens its own
        // connection.
        DataPortal.Delete(new PKCriteria(versionID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on DocVersion.Delete", ex);
      }
    }

    /// <summary>
    /// Saves a new DocVersion object to the database.
    /// </summary>
    public override DocVersion Save()
    {
      // The edit check applies to every save, including inserts and deletes, after the delete and
      // add checks.
      if (IsDeleted && !CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a DocVersion");
      if (IsNew && !CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a DocVersion");
      if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to update a DocVersion");
      try
      {
        // The refresh list is built before saving because the save marks objects old and clean,
        // after which the dirty ones could no longer be picked out.
        BuildRefreshList();
        // CSLA's Save returns the saved object as a new instance, so the cache entries must move
        // from this instance to returnType.
        DocVersion returnType = base.Save();

        // Any new items are put in the right dictionaries.
        RemoveFromDictionaries();
        // The returned instance goes into the pending list and is keyed by its new database ID on
        // the next cached lookup.
        AddToCache(returnType);
        // Refreshes the Info objects for everything collected before the save, then empties both
        // lists.
        ProcessRefreshList();
        return returnType;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on CSLA Save", ex);
      }
    }

    [RunLocal]
    private void DataPortal_Create()
    {
      // Temporary IDs count down, -1, -2 and so on, so unsaved objects never share an ID with a
      // saved row; SQLInsert or Update later replaces it with the database ID.
      _VersionID = DocVersion.NextVersionID;
      _VersionType = _DocVersionExtension.DefaultVersionType;
      _DTS = _DocVersionExtension.DefaultDTS;
      _UserID = _DocVersionExtension.DefaultUserID;
      // The rules are checked at once, so a fresh object already reports broken rules such as the
      // empty Name.
      ValidationRules.CheckRules();
    }

    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.ReadData", this.GetHashCode());
      try
      {
        // Value properties
        _VersionID = dr.GetInt32("VersionID");
        _FolderID = dr.GetInt32("FolderID");
        _VersionType = dr.GetInt32("VersionType");
        _Name = dr.GetString("Name");
        _Title = dr.GetString("Title");
        // ItemID and FormatID are nullable, so they are read with GetValue and cast to int?
        // instead of read with GetInt32.
        _ItemID = (int?)dr.GetValue("ItemID");
        _FormatID = (int?)dr.GetValue("FormatID");
        _Config = dr.GetString("Config");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        // Copies the 8-byte row version into the existing buffer; SQLUpdate sends it back as
        // @LastChanged.
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
        // The association count lets the DocVersionAssociations property decide whether the
        // children need loading.
        _DocVersionAssociationCount = dr.GetInt32("AssociationCount");

        // MarkOld flags the object as existing and clean, so loading it does not count as an edit.
        MarkOld();
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.ReadData", ex);
        // The message is stored on the object before the rethrow, for callers that read
        // ErrorMessage.
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocVersion.ReadData", ex);
      }
    }

    /// <summary>
    /// Loads a DocVersion object from the database, based on given criteria.
    /// </summary>
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // The connection is published under the "cn" key so that code reached during this call
          // can use the same connection.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getDocVersion";
            cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
            cm.CommandTimeout = Database.DefaultTimeout;
            // getDocVersion returns two result sets: the version row first, then its association
            // rows.
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // A missing row is not treated as an error here; the object stays empty, and Get
              // turns it into null by checking this message.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
              // Moves to the second result set before handing the reader to the association
              // collection.
              dr.NextResult();
              _DocVersionAssociations = DocVersionAssociations.Get(dr);
            }
          }
          // The key is removed only when the code runs on the client; in any other execution
          // location it is left in place.
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocVersion.DataPortal_Fetch", ex);
      }
    }


    /// <summary>
    /// Called by the server-side DataPortal to create a new DocVersion object.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Insert()
    {
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;

          // SQLInsert reads the connection from LocalContext, so the assignment above must come
          // first.
          SQLInsert();

          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.DataPortal_Insert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocVersion.DataPortal_Insert", ex);
      }
      finally
      {
        // Runs in finally, so the debug line is written whether the insert succeeds or fails.
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.DataPortal_Insert", this.GetHashCode());
      }
    }


    /// <summary>
    /// Also used as the insert step when a parent saves this object; a clean object is skipped, and
    /// the overridden IsDirty also counts a dirty folder, format, item or association.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLInsert()
    {
      if (!IsDirty)
        return;
      try
      {
        // The related Folder, Format and Item are saved first, so that FolderID, ItemID and
        // FormatID below read database IDs from those objects.
        if (_MyFolder != null) _MyFolder.Update();
        if (_MyFormat != null) _MyFormat.Update();
        if (_MyItem != null) _MyItem.Update();
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addDocVersion";
          // FolderID, ItemID and FormatID are read through their properties, which copy the ID
          // from the loaded related object when there is one.
          cm.Parameters.AddWithValue("@FolderID", FolderID);
          cm.Parameters.AddWithValue("@VersionType", _VersionType);
          cm.Parameters.AddWithValue("@Name", _Name);
          cm.Parameters.AddWithValue("@Title", _Title);
          cm.Parameters.AddWithValue("@ItemID", ItemID);
          cm.Parameters.AddWithValue("@FormatID", FormatID);
          cm.Parameters.AddWithValue("@Config", _Config);
          // SQL Server datetime covers only the years 1753 to 9999; for any other value, such as
          // an unset DateTime in year 1, @DTS is left off the call.
          if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
            cm.Parameters.AddWithValue("@DTS", _DTS);
          cm.Parameters.AddWithValue("@UserID", _UserID);
          // The procedure hands back the new identity and row version through these two output
          // parameters.
          SqlParameter paramVersionID = new SqlParameter("@newVersionID", SqlDbType.Int);
          paramVersionID.Direction = ParameterDirection.Output;
          cm.Parameters.Add(paramVersionID);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          paramLastChanged.Direction = ParameterDirection.Output;
          cm.Parameters.Add(paramLastChanged);
          cm.ExecuteNonQuery();
          // Replaces the temporary negative ID; for example, -3 becomes the identity value the
          // procedure produced.
          _VersionID = (int)cm.Parameters["@newVersionID"].Value;
          _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
        }
        // The object is marked old before its children are saved, so the associations are updated
        // while this object already holds its real VersionID.
        MarkOld();
        if (_DocVersionAssociations != null)
          _DocVersionAssociations.Update(this);
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.SQLInsert", this.GetHashCode());
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.SQLInsert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocVersion.SQLInsert", ex);
      }
    }

    /// <summary>
    /// Inserts a row from explicit values on a connection the caller supplies, writes the new ID
    /// back through versionID and returns the new row version; myFolder must not be null, and a
    /// null item or format leaves that parameter out.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Add(SqlConnection cn, ref int versionID, Folder myFolder, int versionType, string name, string title, Item myItem, Format myFormat, string config, DateTime dts, string userID)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.Add", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addDocVersion";
          cm.Parameters.AddWithValue("@FolderID", myFolder.FolderID);
          cm.Parameters.AddWithValue("@VersionType", versionType);
          cm.Parameters.AddWithValue("@Name", name);
          cm.Parameters.AddWithValue("@Title", title);
          if (myItem != null) cm.Parameters.AddWithValue("@ItemID", myItem.ItemID);
          if (myFormat != null) cm.Parameters.AddWithValue("@FormatID", myFormat.FormatID);
          cm.Parameters.AddWithValue("@Config", config);
          if (dts.Year >= 1753 && dts.Year <= 9999)
            cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
          SqlParameter paramVersionID = new SqlParameter("@newVersionID", SqlDbType.Int);
          paramVersionID.Direction = ParameterDirection.Output;
          cm.Parameters.Add(paramVersionID);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          paramLastChanged.Direction = ParameterDirection.Output;
          cm.Parameters.Add(paramLastChanged);
          cm.ExecuteNonQuery();
          versionID = (int)cm.Parameters["@newVersionID"].Value;
          return (byte[])cm.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.Add", ex);
        throw new DbCslaException("DocVersion.Add", ex);
      }
    }

    /// <summary>
    /// Called by the server-side DataPortal to update a DocVersion object.
    /// </summary>


    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Update()
    {
      if (!IsDirty) return;  // not worth updating
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.DataPortal_Update", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          // SQLUpdate does the work, using the connection placed in LocalContext just before it.
          SQLUpdate();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.DataPortal_Update", ex);
        _ErrorMessage = ex.Message;
        // An error whose message ends with this text stays in ErrorMessage and is not rethrown, so
        // the save returns normally; every other error is rethrown.
        if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
      }
    }

    /// <summary>
    /// Saves its own fields only when base.IsDirty; when only related objects or associations
    /// changed, it skips the procedure and saves just those.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLUpdate()
    {
      if (!IsDirty) return;   // SQLInsert didn't do anything
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.SQLUpdate", this.GetHashCode());
      try
      {
        // The related objects are saved first, as in SQLInsert, so the ID properties below read
        // current values.
        if (_MyFolder != null) _MyFolder.Update();
        if (_MyFormat != null) _MyFormat.Update();
        if (_MyItem != null) _MyItem.Update();

        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        // base.IsDirty covers only this object's own fields, unlike the overridden IsDirty checked
        // at the top.
        if (base.IsDirty)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "updateDocVersion";
            cm.Parameters.AddWithValue("@VersionID", _VersionID);
            cm.Parameters.AddWithValue("@FolderID", FolderID);
            cm.Parameters.AddWithValue("@VersionType", _VersionType);
            cm.Parameters.AddWithValue("@Name", _Name);
            cm.Parameters.AddWithValue("@Title", _Title);
            cm.Parameters.AddWithValue("@ItemID", ItemID);
            cm.Parameters.AddWithValue("@FormatID", FormatID);
            cm.Parameters.AddWithValue("@Config", _Config);
            if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
              cm.Parameters.AddWithValue("@DTS", _DTS);
            cm.Parameters.AddWithValue("@UserID", _UserID);
            // The stored row version goes in as @LastChanged, and the new version the procedure
            // returns replaces it for the next update.
            cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
            SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            paramLastChanged.Direction = ParameterDirection.Output;
            cm.Parameters.Add(paramLastChanged);
            cm.ExecuteNonQuery();
            _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
          }
        }
        MarkOld();
        if (_DocVersionAssociations != null)
          _DocVersionAssociations.Update(this);

      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.SQLUpdate", ex);
        _ErrorMessage = ex.Message;
        // The same message filter as DataPortal_Update: an error ending with this text is kept in
        // ErrorMessage instead of being rethrown.
        if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
      }
    }


    /// <summary>
    /// Child-save path, used when another object saves this one on the connection already in
    /// LocalContext; the associations are saved even when only they changed.
    /// </summary>
    internal void Update()
    {
      if (!IsDirty) return;   // Don't update or the children if no changes made
      if (base.IsDirty)
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        // A new object goes through Add, which replaces the temporary ID through the ref argument;
        // an existing one goes through the static Update, and either way the returned row version
        // is kept.
        if (IsNew)
          _LastChanged = Add(cn, ref _VersionID, _MyFolder, _VersionType, _Name, _Title, _MyItem, _MyFormat, _Config, _DTS, _UserID);
        else
          _LastChanged = Update(cn, ref _VersionID, _FolderID, _VersionType, _Name, _Title, _ItemID, _FormatID, _Config, _DTS, _UserID, ref _LastChanged);
          
        MarkOld();
      }
      if (_DocVersionAssociations != null)
        _DocVersionAssociations.Update(this);
    }

    /// <summary>
    /// Updates a row from explicit values on the caller's connection and returns the new row
    /// version; versionID and lastChanged are passed by ref but are not assigned here.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Update(SqlConnection cn, ref int versionID, int folderID, int versionType, string name, string title, int? itemID, int? formatID, string config, DateTime dts, string userID, ref byte[] lastChanged)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.Update", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "updateDocVersion";
          cm.Parameters.AddWithValue("@VersionID", versionID);
          cm.Parameters.AddWithValue("@FolderID", folderID);
          cm.Parameters.AddWithValue("@VersionType", versionType);
          cm.Parameters.AddWithValue("@Name", name);
          cm.Parameters.AddWithValue("@Title", title);
          cm.Parameters.AddWithValue("@ItemID", itemID);
          cm.Parameters.AddWithValue("@FormatID", formatID);
          cm.Parameters.AddWithValue("@Config", config);
          if (dts.Year >= 1753 && dts.Year <= 9999)
            cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
          cm.Parameters.AddWithValue("@LastChanged", lastChanged);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          paramLastChanged.Direction = ParameterDirection.Output;
          cm.Parameters.Add(paramLastChanged);
          cm.ExecuteNonQuery();
          return (byte[])cm.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.Update", ex);
        throw new DbCslaException("DocVersion.Update", ex);
      }
    }

    /// <summary>
    /// Self deletion.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_DeleteSelf()
    {
      // Deletes using this object's current VersionID, which is still a negative temporary value
      // for an object that was never saved.
      DataPortal_Delete(new PKCriteria(_VersionID));
    }

    /// <summary>
    /// Called by the server-side DataPortal to delete a specific DocVersion object.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    private void DataPortal_Delete(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.DataPortal_Delete", this.GetHashCode());
      try
      {
        // Opens its own connection and does not use LocalContext["cn"].
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "deleteDocVersion";
            cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
            cm.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.DataPortal_Delete", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocVersion.DataPortal_Delete", ex);
      }
    }


    /// <summary>
    /// Deletes by ID on a connection the caller supplies; errors are wrapped without setting
    /// ErrorMessage, since this static method has no instance.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Remove(SqlConnection cn, int versionID)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.Remove", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "deleteDocVersion";
          cm.Parameters.AddWithValue("@VersionID", versionID);
          cm.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.Remove", ex);
        throw new DbCslaException("DocVersion.Remove", ex);
      }
    }


    #region PKCriteria/Exists
    /// <summary>
    /// One logger shared by every instance, named after the DocVersion type.
    /// </summary>
    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Each instance takes the next value of a static counter when it is constructed, whichever
    /// constructor runs; GetIdValue uses it as the CSLA identity.
    /// </summary>
    private int _MyDocVersionUnique = DocVersionUnique;

    private static int _DocVersionUnique = 0;

    /// <summary>
    /// Pre-increments, so the first value handed out is 1.
    /// </summary>
    protected static int DocVersionUnique { get { return ++_DocVersionUnique; } }

    public int MyDocVersionUnique { get { return _MyDocVersionUnique; } }

    /// <summary>
    /// Serializable so it can travel through the data portal to the DataPortal_Fetch and
    /// DataPortal_Delete overloads that take it.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      private int _VersionID;

      public int VersionID
      {
        get { return _VersionID; }
      }
      public PKCriteria(int versionID)
      {
        _VersionID = versionID;
      }
    }


    /// <summary>
    /// Called by the server-side DataPortal to see if a specific record exists
    /// </summary>
    [Serializable()]
    private class ExistsCommand : CommandBase
    {
      private int _VersionID;
      private bool _exists = false;
      public bool Exists
      {
        get { return _exists; }
      }
      public ExistsCommand(int versionID)
      {
        _VersionID = versionID;
      }

      /// <summary>
      /// Runs through the data portal: existsDocVersion returns a count, and any count above zero
      /// means the row exists.
      /// </summary>
      protected override void DataPortal_Execute()
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersion.DataPortal_Execute", this.GetHashCode());
        try
        {
          using (SqlConnection cn = Database.WELDAZA_SqlConnection)
          {
            using (SqlCommand cm = cn.CreateCommand())
            {
              cm.CommandType = CommandType.StoredProcedure;
              cm.CommandText = "existsDocVersion";
              cm.Parameters.AddWithValue("@VersionID", _VersionID);
              int count = (int)cm.ExecuteScalar();
              _exists = (count > 0);
            }
          }
        }
        catch (Exception ex)
        {
          if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersion.DataPortal_Execute", ex);
          throw new DbCslaException("DocVersion.DataPortal_Execute", ex);
        }
      }
    }

    public static bool Exists(int versionID)
    {
      try
      {
        // Execute returns the command after it has run, so Exists is read from the returned
        // instance and not from the one passed in.
        ExistsCommand cmd = DataPortal.Execute<ExistsCommand>(new ExistsCommand(versionID));
        return cmd.Exists;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on DocVersion.Exists", ex);
      }
    }
    #endregion

    #region Extension handling (prototype)

    /// <summary>
    /// Runs for every construction and bumps the static created count; the per-instance value
    /// records the creation order.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static int _CountCreated = 0;
    private static int IncrementCountCreated
    {
      get { return ++_CountCreated; }
    }
    public static int CountCreated
    {
      get { return _CountCreated; }
    }

    private static int _CountDisposed = 0;
    public static int CountNotDisposed
    {
      // Example: 10 created and 7 disposed gives 3.
      get { return _CountCreated - _CountDisposed; }
    }

    private static int _CountFinalized = 0;
    public static int CountNotFinalized
    {
      get { return _CountCreated - _CountFinalized; }
    }

    /// <summary>
    /// The finalizer only counts; it does not remove the object from the caches.
    /// </summary>
    ~DocVersion()
    {
      _CountFinalized++;
    }
    private bool _Disposed = false;

    public void Dispose()
    {
      // The guard stops a second Dispose from counting the object twice.
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
      RemoveFromDictionaries();
    }

    /// <summary>
    /// Takes every occurrence of this instance out of both the pending list and its per-ID list,
    /// and drops the ID key once that list is empty.
    /// </summary>
    private void RemoveFromDictionaries()
    {

      RemoveFromCache(this);

      // The key used is the current VersionID as text.
      if (_CacheByPrimaryKey.ContainsKey(this.VersionID.ToString()))
      {
        List<DocVersion> ParList = _CacheByPrimaryKey[this.VersionID.ToString()];
        while (ParList.Contains(this)) ParList.Remove(this);
        if (ParList.Count == 0)
          _CacheByPrimaryKey.Remove(this.VersionID.ToString());
      }
    }

    /// <summary>
    /// Holds the default values and the rule hooks; the hooks add nothing, and the defaults are
    /// version type 0, the current local time and the UserID from ObvolorSettings.
    /// </summary>
    [Serializable()]
    private class extensionBase
    {
      public virtual int DefaultVersionType
      {
        get { return 0; }
      }

      public virtual DateTime DefaultDTS
      {
        get { return DateTime.Now; }
      }

      public virtual string DefaultUserID
      {
        get { return ObvolorSettings.UserID; }
      }

      public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }


      public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }

      public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
      {
      }


      public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
      {
      }


    }

    /// <summary>
    /// Adds nothing of its own, so every default and hook comes from extensionBase.
    /// </summary>
    [Serializable()]
    private class DocVersionExtension : extensionBase
    {
    }
    #endregion

    /// <summary>
    /// Each instance holds its own extension object, which DataPortal_Create uses for defaults and
    /// the rule-registration methods use for hooks.
    /// </summary>
    private DocVersion.DocVersionExtension _DocVersionExtension = new DocVersion.DocVersionExtension();

  }
}

/*
 * Implements a CSLA business object for a role, holding a name, title, timestamp and user id, and
 * lazily loading two child collections, assignments and permissions. Static factories such as New,
 * MakeRole, Get, GetByName, Delete and Exists call the DataPortal, which runs the private
 * DataPortal_* methods. Those methods call stored procedures over a SqlConnection that is shared
 * with child loaders through ApplicationContext.LocalContext["cn"]. Live instances are tracked in
 * a static cache: the constructor queues each one, lookups move queued instances into dictionaries
 * keyed by RID and by Name, and Dispose and Save take them out again. Save records dirty objects
 * before saving and afterwards passes them to the RoleInfo, AssignmentInfo and PermissionInfo
 * Refresh methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections.Generic;
using Jaldalin.Base.Library;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
	///	<summary>
	///<para>Implements a business object that may have Role Assignments.</para>
	///	</summary>
	[Serializable()]
	[System.ComponentModel.TypeConverter(typeof(RoleConverter))]
	public class Role : BusinessBase<Role>, IDisposable, IVEHasBrokenRules
	{
		#region Internals
		// for Refresh
		private List<Role> _RefreshRoles = new List<Role>();
		/// <summary>
		/// Together with _RefreshRoles, these hold the objects captured by BuildRefreshList before
		/// a save. They must be captured then because the insert and update paths call MarkOld,
		/// which clears the dirty flags this capture relies on.
		/// </summary>
		private List<RoleAssignment> _RefreshRoleAssignments = new List<RoleAssignment>();
		private List<RolePermission> _RefreshRolePermissions = new List<RolePermission>();
		/// <summary>
		/// Adds this role if it is dirty, and every dirty child of each loaded collection. It reads
		/// the backing fields rather than the properties, so a collection that was never loaded
		/// stays null and does not trigger a database fetch.
		/// </summary>
		private void AddToRefreshList(
			List<Role> refreshRoles,
			List<RoleAssignment> refreshRoleAssignments,
			List<RolePermission> refreshRolePermissions)
		{
			// IsDirty is the override below, so a role whose own fields are unchanged is still
			// added when any loaded child is dirty.
			if (IsDirty) refreshRoles.Add(this);
			if (_RoleAssignments != null && _RoleAssignments.IsDirty)
			{
				foreach (RoleAssignment child in _RoleAssignments)
					if (child.IsDirty) refreshRoleAssignments.Add(child);
			}
			if (_RolePermissions != null && _RolePermissions.IsDirty)
			{
				foreach (RolePermission child in _RolePermissions)
					if (child.IsDirty) refreshRolePermissions.Add(child);
			}
		}
		/// <summary>
		/// Replaces the lists rather than clearing them, so no list handed out earlier is changed
		/// afterwards.
		/// </summary>
		private void ClearRefreshList()
		{
			_RefreshRoles = new List<Role>();
			_RefreshRoleAssignments = new List<RoleAssignment>();
			_RefreshRolePermissions = new List<RolePermission>();
		}
		/// <summary>
		/// Clearing first keeps entries from an earlier save from being refreshed twice.
		/// </summary>
		private void BuildRefreshList()
		{
			ClearRefreshList();
			AddToRefreshList(_RefreshRoles, _RefreshRoleAssignments, _RefreshRolePermissions);
		}
		/// <summary>
		/// Runs after the save has finished and hands each captured object to the Refresh method of
		/// the matching Info type. It then empties the lists so they no longer hold references to
		/// saved objects.
		/// </summary>
		private void ProcessRefreshList()
		{
			foreach (Role child in _RefreshRoles)
			{
				RoleInfo.Refresh(child);
			}
			foreach (RoleAssignment child in _RefreshRoleAssignments)
			{
				AssignmentInfo.Refresh(child);
			}
			foreach (RolePermission child in _RefreshRolePermissions)
			{
				PermissionInfo.Refresh(child);
			}
			ClearRefreshList();
		}
		/// <summary>
		/// The logger is static, so every Role and the nested ExistsCommand share it.
		/// </summary>
		[NonSerialized()]
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(
				System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		// while waiting for CSLA 2.0 to override object.Equals(Object) and object.GetHashCode()
		// to allow Dictionary<string,Role>
		// we will work-around by converting to a List<Role>
		static List<Role> _CacheList = new List<Role>();
		/// <summary>
		/// Each key maps to a list because several live instances can carry the same RID or Name,
		/// for example a fetched role and the object returned by saving it. Lookups always take the
		/// first entry.
		/// </summary>
		static Dictionary<string, List<Role>> _CacheByPrimaryKey = new Dictionary<string, List<Role>>();
		static Dictionary<string, List<Role>> _CacheByName = new Dictionary<string, List<Role>>();
		/// <summary>
		/// Only queues the instance in the pending list. The dictionaries are filled later by
		/// ConvertListToDictionary. The Contains check keeps the pending list from holding the same
		/// instance twice.
		/// </summary>
		protected static void AddToCache(Role role)
		{
			//  one less chance for null exceptions
			if (!_CacheList.Contains(role))
				_CacheList.Add(role);
		}
		/// <summary>
		/// Removes every occurrence from the pending list only. RemoveFromDictionaries also handles
		/// the keyed dictionaries.
		/// </summary>
		protected static void RemoveFromCache(Role role)
		{
			while (_CacheList.Contains(role))
				_CacheList.Remove(role);
		}
		/// <summary>
		/// Drains the pending list into both dictionaries, keyed by RID.ToString() and Name. For
		/// example, a new role with RID -1 and Name "Admin" is appended to _CacheByPrimaryKey["-1"]
		/// and to _CacheByName["Admin"], and then removed from the pending list.
		/// </summary>
		private static void ConvertListToDictionary()
		{
			while (_CacheList.Count > 0)
			{
				Role role = _CacheList[0];
				string key = role.RID.ToString();
				// The first instance seen for a RID creates the lists. Later instances with the
				// same RID are appended to the existing ones.
				if (!_CacheByPrimaryKey.ContainsKey(key))
				{
					_CacheByPrimaryKey[key] = new List<Role>();
					_CacheByName[role.Name.ToString()] = new List<Role>();
				}
				_CacheByPrimaryKey[key].Add(role);
				_CacheByName[role.Name.ToString()].Add(role);
				// The loop ends once every queued instance has been moved and the pending list is
				// empty.
				_CacheList.RemoveAt(0); // to control memory a bit
			}
		}
		/// <summary>
		/// Flushes the pending queue first so that instances built since the last lookup can be
		/// found. It returns the first cached instance for the RID, or null.
		/// </summary>
		protected static Role GetCachedByPrimaryKey(int rid)
		{
			ConvertListToDictionary();
			string key = rid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
				return _CacheByPrimaryKey[key][0];
			else
				return null;
		}
		/// <summary>
		/// Keys are compared as exact, case-sensitive strings. A null name throws at
		/// name.ToString(), and GetByName wraps that in a DbCslaException.
		/// </summary>
		protected static Role GetCachedByName(string name)
		{
			ConvertListToDictionary();
			string key = name.ToString();
			if (_CacheByName.ContainsKey(key))
				return _CacheByName[key][0];
			else
				return null;
		}
		/// <summary>
		/// Set to an exception message when a data operation fails, to "No Record Found" when a
		/// fetch finds no row, or to a validation summary by MakeRole.
		/// </summary>
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage { get { return _ErrorMessage; } }
		static int _nextRID = -1;
		public static int NextRID { get { return _nextRID--; } }
		#endregion // Internals
		#region Attributes
		private int _RID = 0;
		/// <summary>
		/// Marks RID as the key and identity column for data binding. It has no setter; only
		/// DataPortal_Create, ReadData and the insert paths assign _RID.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int RID
		{
			get
			{
				// Passing true makes a denied read throw instead of returning false.
				CanReadProperty("RID", true);
				return _RID;
			}
		}
		private string _Name = string.Empty;
		public string Name
		{
			get
			{
				CanReadProperty("Name", true);
				return _Name;
			}
			set
			{
				CanWriteProperty("Name", true);
				// A null value is stored as "", so _Name is never null and the StringRequired rule
				// sees an empty string.
				if (value == null) value = string.Empty;
				if (_Name != value)
				{
					_Name = value;
					// Marks the object dirty and re-runs the rules registered for Name.
					PropertyHasChanged();
				}
			}
		}
		private string _Title = string.Empty;
		public string Title
		{
			get
			{
				CanReadProperty("Title", true);
				return _Title;
			}
			set
			{
				CanWriteProperty("Title", true);
				if (value == null) value = string.Empty;
				if (_Title != value)
				{
					_Title = value;
					PropertyHasChanged();
				}
			}
		}
		// SmartDate only used for strings.
		private DateTime _DTS = new DateTime();
		/// <summary>
		/// DateTime cannot be null, so there is no normalizing step. The default value has year 1,
		/// which the SQL calls leave out because it is outside the 1753–9999 range they check.
		/// </summary>
		public DateTime DTS
		{
			get
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
			set
			{
				CanWriteProperty("DTS", true);
				if (_DTS != value)
				{
					_DTS = value;
					PropertyHasChanged();
				}
			}
		}
		private string _UsrID = string.Empty;
		public string UsrID
		{
			get
			{
				CanReadProperty("UsrID", true);
				return _UsrID;
			}
			set
			{
				CanWriteProperty("UsrID", true);
				if (value == null) value = string.Empty;
				if (_UsrID != value)
				{
					_UsrID = value;
					PropertyHasChanged();
				}
			}
		}
		// May need to create a new type in the database to standardize LastChanged for all types if we
		// need this to be editable.
		private byte[] _LastChanged = new byte[8];
		#endregion // Attributes
		#region Extended Properties
		/// <summary>
		/// Filled from the AssignmentCount column by ReadData and left at 0 for new roles.
		/// Reset_RoleAssignments sets it to -1, which tells the getter to reload.
		/// </summary>
		private int _RoleAssignmentCount = 0;
		private RoleAssignments _RoleAssignments = null;
		public int RoleAssignmentCount
		{
			get
			{
				CanReadProperty("RoleAssignmentCount", true);
				return _RoleAssignmentCount;
			}
		}
		[System.ComponentModel.TypeConverter(typeof(RoleAssignmentsConverter))]
		public RoleAssignments RoleAssignments
		{
			get
			{
				// A count of -1 forces a fetch. A count above 0 fetches only if nothing is loaded
				// yet. A count of 0 skips the database entirely.
				CanReadProperty("RoleAssignments", true);
				// If Child objects not loaded, then Get. If count==0 then new
				if (_RoleAssignmentCount < 0 || (_RoleAssignmentCount > 0 && _RoleAssignments == null))
					_RoleAssignments = WELDAZA.CSLA.Library.RoleAssignments.GetByRID(RID);
				// After a reset the count is rebuilt from what was reloaded. For example, -1
				// becomes 3 if GetByRID returned three items, or 0 if it returned null.
				if (_RoleAssignmentCount < 0) _RoleAssignmentCount = _RoleAssignments == null ? 0 : _RoleAssignments.Count;
				// If nothing was loaded, the getter creates an empty collection, so it never
				// returns null.
				if (_RoleAssignments == null) _RoleAssignments = WELDAZA.CSLA.Library.RoleAssignments.New();
				return _RoleAssignments;
			}
		}
		/// <summary>
		/// The next read of RoleAssignments will fetch again even if a collection is already
		/// loaded.
		/// </summary>
		public void Reset_RoleAssignments() { _RoleAssignmentCount = -1; }
		private int _RolePermissionCount = 0;
		private RolePermissions _RolePermissions = null;
		public int RolePermissionCount
		{
			get
			{
				CanReadProperty("RolePermissionCount", true);
				return _RolePermissionCount;
			}
		}
		/// <summary>
		/// Follows the same lazy-load rules as RoleAssignments, using the PermissionCount column
		/// and RolePermissions.GetByRID.
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(RolePermissionsConverter))]
		public RolePermissions RolePermissions
		{
			get
			{
				CanReadProperty("RolePermissions", true);
				// If Child objects not loaded, then Get. If count==0 then new
				if (_RolePermissionCount < 0 || (_RolePermissionCount > 0 && _RolePermissions == null))
					_RolePermissions = WELDAZA.CSLA.Library.RolePermissions.GetByRID(RID); ;
				if (_RolePermissionCount < 0) _RolePermissionCount = _RolePermissions == null ? 0 : _RolePermissions.Count;
				if (_RolePermissions == null) _RolePermissions = WELDAZA.CSLA.Library.RolePermissions.New();
				return _RolePermissions;
			}
		}
		/// <summary>
		/// The next read of RolePermissions will fetch again.
		/// </summary>
		public void Reset_RolePermissions() { _RolePermissionCount = -1; }
		#endregion // Extended Properties
		#region IsDirty, IsValid
		/// <summary>
		/// Checks the role's own fields first and returns early if they are dirty. Otherwise it
		/// walks the loaded children, starting with an empty visited list.
		/// </summary>
		public override bool IsDirty
		{
			get
			{
				if (base.IsDirty) return true;
				return IsDirtyList(new List<object>());
			}
		}
		/// <summary>
		/// The visited list stops endless recursion if a child collection leads back to this role.
		/// A role already in the list reports only its own flag, and child collections that were
		/// never loaded count as clean.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this)) return base.IsDirty;
			list.Add(this);
			return base.IsDirty
				|| (_RoleAssignments != null && _RoleAssignments.IsDirtyList(list))
				|| (_RolePermissions != null && _RolePermissions.IsDirtyList(list));
		}
		/// <summary>
		/// Walks this role and its loaded children with a fresh visited list, in the same way
		/// IsDirty does.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				return IsValidList(new List<object>());
			}
		}
		public bool IsValidList(List<object> list)
		{
			// The expression (IsNew && !IsDirty) lets a new, unchanged object pass even when its
			// own rules are broken.
			if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !IsDirty) || base.IsValid)
				&& (_RoleAssignments == null || _RoleAssignments.IsValidList(list))
				&& (_RolePermissions == null || _RolePermissions.IsValidList(list));
		}
		/// <summary>
		/// CSLA uses this per-instance counter as the object's identity, not RID. It differs for
		/// every Role built in the process and stays the same when an insert replaces RID.
		/// </summary>
		protected override object GetIdValue()
		{
			return MyRoleUnique;
		}
		#endregion
		#region IVEHasBrokenRules
		/// <summary>
		/// Returns this role when its own rules are broken and it is dirty or already saved.
		/// Otherwise it returns the first child collection that reports broken rules, or null.
		/// While the check runs, _CheckingBrokenRules makes any re-entrant call return null, and
		/// the finally block resets the flag even if a child throws.
		/// </summary>
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				// For a new role nobody has touched, its own broken rules are skipped here and
				// only the children are checked.
				if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules broken = null;
					if (_RoleAssignments != null && (broken = _RoleAssignments.HasBrokenRules) != null)
						return broken;
					if (_RolePermissions != null && (broken = _RolePermissions.HasBrokenRules) != null)
						return broken;
					// Reaching this line means neither collection reported anything, so broken is
					// still null.
					return broken;
				}
				finally
				{
					_CheckingBrokenRules = false;
				}
			}
		}
		/// <summary>
		/// This is a transient re-entrancy guard, so it is not serialized.
		/// </summary>
		[NonSerialized()]
		private bool _CheckingBrokenRules = false;
		/// <summary>
		/// Returns this role's own collection when it is the offender, the offending child's
		/// collection otherwise, or null when nothing is broken.
		/// </summary>
		public Csla.Validation.BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules broken = HasBrokenRules;
				if (this.Equals(broken)) return this.BrokenRulesCollection;
				return broken != null ? broken.BrokenRules : null;
			}
		}
		#endregion // IVEHasBrokenRules
		#region Validation Rules
		/// <summary>
		/// Name, Title and UsrID are required, with maximum lengths of 50, 250 and 100 characters.
		/// These match the limits of the parameters passed to addRole and updateRole.
		/// </summary>
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule(CommonRules.StringRequired, "Name");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Name", 50));
			ValidationRules.AddRule(CommonRules.StringRequired, "Title");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Title", 250));
			ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));

            // RoleExtension adds nothing to extensionBase, so this hook currently registers no
            // further rules.
            _RoleExtension.AddValidationRules(base.ValidationRules);
            

		}
		/// <summary>
		/// Per-instance hook. It is empty by default.
		/// </summary>
		protected override void AddInstanceBusinessRules()
		{
			_RoleExtension.AddInstanceValidationRules(base.ValidationRules);
		}
		#endregion // Validation Rules
		#region Authorization Rules
		/// <summary>
		/// The authorization hooks are empty too, so property checks pass with the defaults set in
		/// the CSLA base class.
		/// </summary>
		protected override void AddAuthorizationRules()
		{
			_RoleExtension.AddAuthorizationRules(base.AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_RoleExtension.AddInstanceAuthorizationRules(base.AuthorizationRules);
		}
		/// <summary>
		/// These all return true, so the SecurityException branches in New, Get, Delete and Save
		/// are not reached.
		/// </summary>
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		/// <summary>
		/// Uses the stored counts, not the loaded collections. For example, 2 assignments and 0
		/// permissions sum to 2, so the role cannot be deleted.
		/// </summary>
		public bool CanDelete
		{
			get
			{
				int count = 0;
				count += _RoleAssignmentCount;
				count += _RolePermissionCount;
				return count == 0;
			}
		}
		public static bool CanEditObject() { return true; }
		#endregion // Authorization Rules
		/// <summary>
		/// Exposes CSLA's undo edit level to callers outside the class.
		/// </summary>
		public int CurrentEditLevel { get { return EditLevel; } }
		/// <summary>
		/// Pre-increment, so the first Role created gets 1.
		/// </summary>
		protected static int RoleUnique { get { return ++_RoleUnique; } }
		public int MyRoleUnique { get { return _MyRoleUnique; } }
		private static int _RoleUnique = 0;
		/// <summary>
		/// This field initializer runs for every constructor, so each instance gets the next
		/// number.
		/// </summary>
		int _MyRoleUnique = RoleUnique;
		#region Standard Constructor/Instantiation
		//	This is used to make tracking of memory allocation and deallocation easier to
		//	help find memory problems.
		private bool _Disposed = false;
		/// <summary>
		/// Records the creation order of this instance, for use with the counters below when
		/// tracking memory.
		/// </summary>
		private int _CountWhenCreated = IncrementCountCreated;
		private static int _CountCreated = 0;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private static int _CountDisposed = 0;
		public static int CountCreated { get { return _CountCreated; } }
		/// <summary>
		/// Instances created but not yet disposed. Dispose counts only once per instance.
		/// </summary>
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		private static int _CountFinalized = 0;
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		/// <summary>
		/// The finalizer only counts. It does not remove the instance from the caches.
		/// </summary>
		~Role() { ++_CountFinalized; }    // Destructor
		/// <summary>
		/// Used by DataPortal.Create and DataPortal.Fetch and queues every such instance in the
		/// cache. Instances built from a reader by the internal constructor do not pass through
		/// here and are not cached.
		/// </summary>
		protected Role()
		{
			AddToCache(this);
		}
		/// <summary>
		/// Calling it again does nothing. It only updates the counter and removes this instance
		/// from every cache.
		/// </summary>
		public void Dispose()
		{
			if (_Disposed) return;
			++_CountDisposed;
			_Disposed = true;
			RemoveFromDictionaries();
		}
		/// <summary>
		/// Removes this instance from the pending list, then from the RID list, dropping the key
		/// when the list empties, then from the name list.
		/// </summary>
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			if (_CacheByPrimaryKey.ContainsKey(RID.ToString()))
			{
				List<Role> list = _CacheByPrimaryKey[RID.ToString()];
				while (list.Contains(this)) list.Remove(this);
				if (list.Count == 0)
					_CacheByPrimaryKey.Remove(RID.ToString());
			}
			string name = null;
			// Searches every name list because Name may have changed since the instance was
			// cached, so the current Name may not be its key.
			foreach (string nextName in _CacheByName.Keys)
				if (_CacheByName[nextName].Contains(this)) name = nextName;
			if (name != null)
			{
				List<Role> list = _CacheByName[name];
				list.Remove(this);
				if (list.Count == 0)
					_CacheByName.Remove(name);
			}
		}
		/// <summary>
		/// DataPortal.Create runs DataPortal_Create, which is marked RunLocal, so the new object
		/// gets its temporary RID and defaults in the calling process. Any failure is wrapped.
		/// </summary>
		public static Role New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Role");
			try
			{
				return DataPortal.Create<Role>();
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Role.New", e);
			}
		}
		public static Role New(
			string name,
			string title)
		{
			// DTS and UsrID keep the defaults assigned by DataPortal_Create.
			Role obj = Role.New();
			obj.Name = name;
			obj.Title = title;
			return obj;
		}
		/// <summary>
		/// Saves only when IsSavable is true, meaning the object is valid and dirty. Otherwise the
		/// unsaved object comes back with ErrorMessage set to "Failed Validation:" and one
		/// tab-indented "Failure:" line per broken rule name.
		/// </summary>
		public static Role MakeRole(
			string name,
			string title)
		{
			Role obj = Role.New(name, title);
			if (obj.IsSavable) obj = obj.Save(); // if the Save fails, can't assign returned value, so check first
			else
			{
				BrokenRulesCollection bad = obj.ValidationRules.GetBrokenRules();
				obj._ErrorMessage = "Failed Validation:";
				foreach (BrokenRule rule in bad)
				{
					obj._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
				}
			}
			return obj;
		}
		/// <summary>
		/// Overwrites the DTS and UsrID defaults that DataPortal_Create set.
		/// </summary>
		public static Role New(
			string name,
			string title,
			DateTime dts,
			string usrID)
		{
			Role obj = Role.New();
			obj.Name = name;
			obj.Title = title;
			obj.DTS = dts;
			obj.UsrID = usrID;
			return obj;
		}
		public static Role MakeRole(
			string name,
			string title,
			DateTime dts,
			string usrID)
		{
			// Follows the same save-or-report flow as the two-argument MakeRole.
			Role obj = Role.New(name, title, dts, usrID);
			if (obj.IsSavable) obj = obj.Save(); // if the Save fails, can't assign returned value, so check first
			else
			{
				BrokenRulesCollection bad = obj.ValidationRules.GetBrokenRules();
				obj._ErrorMessage = "Failed Validation:";
				foreach (BrokenRule rule in bad)
				{
					obj._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
				}
			}
			return obj;
		}
		/// <summary>
		/// Returns the shared cached instance for the RID when there is one. Otherwise it fetches
		/// and caches. A fetch that finds no row still returns an object with ErrorMessage "No
		/// Record Found", and that object is disposed so the caller gets null.
		/// </summary>
		public static Role Get(
			int rid)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Role");
			try
			{
				Role cached = GetCachedByPrimaryKey(rid);
				if (cached == null)
				{
					cached = DataPortal.Fetch<Role>(new PKCriteria(rid));
					AddToCache(cached);
				}

				// This also applies to cache hits, so a cached failed fetch is disposed and
				// removed from the cache as well.
				if (cached.ErrorMessage == "No Record Found")
				{
					cached.Dispose();
					cached = null;
				}
				return cached;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Role.Get", e);
			}
		}
		/// <summary>
		/// Works like Get, but the cache lookup and the fetch use the Name instead of RID.
		/// </summary>
		public static Role GetByName(
			string name)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Role");
			try
			{
				Role cached = GetCachedByName(name);
				if (cached == null)
				{
					cached = DataPortal.Fetch<Role>(new NameCriteria(name));
					AddToCache(cached);
				}

				if (cached.ErrorMessage == "No Record Found")
				{
					cached.Dispose();
					cached = null;
				}
				return cached;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Role.GetByName", e);
			}
		}
		/// <summary>
		/// Advances the reader by one row. It returns null when no row is left and otherwise builds
		/// an uncached role from that row.
		/// </summary>
		public static Role Get(
			SafeDataReader dr)
		{
			if (dr.Read()) return new Role(dr);
			return null;
		}
		internal Role(SafeDataReader dr)
		{
			ReadData(dr);
		}
		/// <summary>
		/// DataPortal.Delete runs DataPortal_Delete(PKCriteria). Cached instances for this RID are
		/// not touched.
		/// </summary>
		public static void Delete(
			int rid)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Role");
			try
			{
				DataPortal.Delete(new PKCriteria(rid));
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Role.Delete", e);
			}
		}
		/// <summary>
		/// The refresh list must be built before base.Save because saving marks objects old.
		/// Afterwards this instance leaves the caches, the returned object is queued in its place,
		/// and the captured objects are refreshed.
		/// </summary>
		public override Role Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Role");
			if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Role");
			if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Role");
			try
			{
				BuildRefreshList();
				Role obj = base.Save();
				// The caller should keep using obj, because the returned object, not this one, is
				// the instance that gets cached.
				RemoveFromDictionaries();
				AddToCache(obj);
				ProcessRefreshList();
				return obj;
			}
			catch (Exception e)
			{
				// Every failure is wrapped, including exceptions that DataPortal_Update rethrows
				// unwrapped.
				throw new DbCslaException("Error on CSLA Save", e);
			}
		}
		#endregion // Standard Constructor/Instantiation
		#region Extensions
		/// <summary>
		/// Provides the defaults for new roles: DTS is the current time and UsrID comes from
		/// ObvolorSettings.UserID. Its rule hooks are empty.
		/// </summary>
		[Serializable()]
		private class extensionBase
		{
			public virtual DateTime DefaultDTS { get { return System.DateTime.Now; } }
			public virtual string DefaultUsrID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }

			public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { ; }
			public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { ; }
			public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { ; }
			public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { ; }
		}
		[Serializable()]
		private class RoleExtension : extensionBase { }
		/// <summary>
		/// AddBusinessRules and the authorization overrides use this per-instance extension object.
		/// </summary>
		private RoleExtension _RoleExtension = new RoleExtension();
		#endregion // Extensions
		#region Data Access
		[RunLocal()]
		private void DataPortal_Create()
		{
			// Gives the new object the next negative temporary id. SQLInsert replaces it after the
			// insert.
			_RID = NextRID;
			_DTS = _RoleExtension.DefaultDTS;
			_UsrID = _RoleExtension.DefaultUsrID;
			// Runs every rule at once, so a new role with an empty Name and Title starts out with
			// those rules broken.
			ValidationRules.CheckRules();
		}
		/// <summary>
		/// Copies one row into the fields and calls MarkOld so the loaded role is neither new nor
		/// dirty. On failure it stores the message and rethrows it wrapped.
		/// </summary>
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.ReadData", GetHashCode());
			try
			{
				_RID = dr.GetInt32("RID");
				_Name = dr.GetString("Name");
				_Title = dr.GetString("Title");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				// dr.GetBytes() doesn't over-write array elements if the field value is shorter.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				// These counts drive the lazy loading in the child collection getters and the
				// CanDelete check.
				_RoleAssignmentCount = dr.GetInt32("AssignmentCount");
				_RolePermissionCount = dr.GetInt32("PermissionCount");
				MarkOld();
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.ReadData", e);
				_ErrorMessage = e.Message;
				throw new DbCslaException("Role.ReadData", e);
			}
		}
		//	Do the 1-parameter version of this
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			// getRole returns three result sets in order: the role row, its assignments and its
			// permissions. The connection is placed in LocalContext so the child Get calls can
			// reuse it.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.DataPortal_Fetch", GetHashCode());
			try
			{
				// I put the SqlConnection in ApplicationContext for all Fetch and Save operations for the children (including grandchildren)
				using (SqlConnection cn = WELDAZA.CSLA.Library.Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getRole";
						cm.Parameters.AddWithValue("@RID", criteria.RID);
						cm.CommandTimeout = WELDAZA.CSLA.Library.Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							// When no row is found, the method sets ErrorMessage and returns,
							// leaving the default field values. Get and GetByName check for this
							// message.
							if (!dr.Read())
							{
								_ErrorMessage = "No Record Found";
                                return;
							}

							// Load Scalar Properties
							ReadData(dr);

							// Get the next result set
							// 	Load List-Child Objects
							dr.NextResult();
							// The children are loaded here from the same reader, so the property
							// getters later find them already loaded and do not call GetByRID.
							_RoleAssignments = RoleAssignments.Get(dr);

							// Get the next result set
							// 	Load List-Child Objects
							dr.NextResult();
							_RolePermissions = RolePermissions.Get(dr);

						}  // dr.Close() occurs at the end of this using block
					} // cm is disposed at the end of this using block
					// The context entry is removed only when the data portal runs in the client
					// process.
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				} // cn is disposed at the end of this using block
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.DataPortal_Fetch", e);
				_ErrorMessage = e.Message;
				throw new DbCslaException("Role.DataPortal_Fetch", e);
			}
		}
		//	Do a 1-parameter version of this
		private void DataPortal_Fetch(NameCriteria criteria)
		{
			// getRoleByName is read for the role row only. The children stay null and are loaded
			// later from the counts by the lazy getters.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.DataPortal_Fetch", GetHashCode());
			try
			{
				// I put the SqlConnection in ApplicationContext for all Fetch and Save operations for the children (including grandchildren)
				using (SqlConnection cn = WELDAZA.CSLA.Library.Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getRoleByName";
						cm.Parameters.AddWithValue("@Name", criteria.Name);
						cm.CommandTimeout = WELDAZA.CSLA.Library.Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							if (!dr.Read())
							{
								_ErrorMessage = "No Record Found";
								return;
							}

							// Load Scalar Properties
							ReadData(dr);

						}  // dr.Close() occurs at the end of this using block
					} // cm is disposed at the end of this using block
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				} // cn is disposed at the end of this using block
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.DataPortal_Fetch", e);
				_ErrorMessage = e.Message;
				throw new DbCslaException("Role.DataPortal_Fetch", e);
			}
		}
		/// <summary>
		/// Runs inside a TransactionScope and shares the connection through LocalContext so that
		/// SQLInsert and the children's Update calls use it.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			try
			{
				// I put the SqlConnection in ApplicationContext for all Fetch and Save operations for the children (including grandchildren)
				using (SqlConnection cn = WELDAZA.CSLA.Library.Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLInsert();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				} // cn is disposed at the end of this using block
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.DataPortal_Insert", e);
				_ErrorMessage = e.Message;
				throw new DbCslaException("Role.DataPortal_Insert", e);
			}
			finally
			{
				// The debug log in the finally block is written on both success and failure.
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			// Does nothing for a clean object, including one whose loaded children are all clean.
			if (!this.IsDirty) return;
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// Probably should clean up when Delete is not implemented for a type.
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addRole";
					cm.Parameters.AddWithValue("@Name", _Name);
					cm.Parameters.AddWithValue("@Title", _Title);
					// The date is sent only when it fits SQL Server's datetime range. For example,
					// an unset DTS with year 1 is left out of the call.
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UsrID", _UsrID);
					SqlParameter newRID = new SqlParameter("@newRID", SqlDbType.Int); newRID.Direction = ParameterDirection.Output; cm.Parameters.Add(newRID);
					SqlParameter newLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp); newLastChanged.Direction = ParameterDirection.Output; cm.Parameters.Add(newLastChanged);
					cm.ExecuteNonQuery();
					// The identity assigned by the database replaces the negative temporary RID.
					_RID = (int)cm.Parameters["@newRID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				// Marking the role old before updating the children lets them see it as saved,
				// with its real RID, when it is passed to them.
				MarkOld();
				if (_RoleAssignments != null) _RoleAssignments.Update(this);
				if (_RolePermissions != null) _RolePermissions.Update(this);
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.SQLInsert", GetHashCode());
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.SQLInsert", e);
				_ErrorMessage = e.Message;
				throw new DbCslaException("Role.SQLInsert", e);
			}
		}
		/// <summary>
		/// Runs the same addRole call for a caller that supplies its own connection and no Role
		/// object. The new id comes back through rid and the timestamp as the return value.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int rid, string name, string title, DateTime dts, string usrID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.Add", 0);
			try
			{
				// Probably should clean up when Delete is not implemented for a type.
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addRole";
					cm.Parameters.AddWithValue("@Name", name);
					cm.Parameters.AddWithValue("@Title", title);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
					SqlParameter newRID = new SqlParameter("@newRID", SqlDbType.Int); newRID.Direction = ParameterDirection.Output; cm.Parameters.Add(newRID);
					SqlParameter newLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp); newLastChanged.Direction = ParameterDirection.Output; cm.Parameters.Add(newLastChanged);
					cm.ExecuteNonQuery();
					rid = (int)cm.Parameters["@newRID"].Value;
					byte[] lastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
					return lastChanged;
				}
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.Add", e);
				throw new DbCslaException("Role.Add", e);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			// A role is dirty if any of its loaded children is, so a change only to a child still
			// reaches SQLUpdate.
			if (!this.IsDirty) return;
			//	if any child is dirty, the parent is dirty
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.DataPortal_Update", GetHashCode());
			try
			{
				// I put the SqlConnection in ApplicationContext for all Fetch and Save operations for the children (including grandchildren)
				using (SqlConnection cn = WELDAZA.CSLA.Library.Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLUpdate();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				} // cn is disposed at the end of this using block
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.DataPortal_Update", e);
				// Neither branch below wraps the exception, so the caught exception itself reaches
				// Save, which then wraps it.
				_ErrorMessage = e.Message;
				// rethrow "edited by another user" without wrapping it
				if (!e.Message.EndsWith("has been edited by another user.")) throw e;
				throw;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			// Does nothing when neither the role nor any loaded child is dirty.
			if (!this.IsDirty) return;
			//	if any child is dirty, the parent is dirty
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.SQLUpdate", GetHashCode());
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// updateRole runs only when the role's own fields changed. If only a child
				// changed, the code goes straight to the child updates.
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateRole";
						cm.Parameters.AddWithValue("@RID", _RID);
						cm.Parameters.AddWithValue("@Name", _Name);
						cm.Parameters.AddWithValue("@Title", _Title);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
							cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UsrID", _UsrID);
						// The stored timestamp goes back to updateRole with the row, and the new
						// timestamp returned at @newLastChanged replaces it.
						cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
						SqlParameter newLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp); newLastChanged.Direction = ParameterDirection.Output; cm.Parameters.Add(newLastChanged);
						cm.ExecuteNonQuery();
						_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
					}
				}
				MarkOld();
				if (_RoleAssignments != null) _RoleAssignments.Update(this);
				if (_RolePermissions != null) _RolePermissions.Update(this);
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.SQLUpdate", e);
				_ErrorMessage = e.Message;
				// rethrow "edited by another user" without wrapping it
				if (!e.Message.EndsWith("has been edited by another user.")) throw e;
				throw;
			}
		}
		/// <summary>
		/// Saves the role using a connection that a caller already placed in LocalContext["cn"].
		/// New roles are inserted through the static Add and existing ones are updated through the
		/// static Update, and then the children are saved.
		/// </summary>
		internal void Update()
		{
			if (!this.IsDirty) return;
			if (base.IsDirty)
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// Passing _RID by ref lets Add write the database identity straight into the
				// field.
				if (base.IsNew)
					_LastChanged = Add(cn, ref _RID, _Name, _Title, _DTS, _UsrID);
				else
					_LastChanged = Update(cn, ref _RID, _Name, _Title, _DTS, _UsrID, ref _LastChanged);
				MarkOld();
			}
			if (_RoleAssignments != null) _RoleAssignments.Update(this);
			if (_RolePermissions != null) _RolePermissions.Update(this);
		}
		/// <summary>
		/// Runs updateRole on the caller's connection and returns the new timestamp. The
		/// lastChanged argument is sent but not written back.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int rid, string name, string title, DateTime dts, string usrID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateRole";
					cm.Parameters.AddWithValue("@RID", rid);
					cm.Parameters.AddWithValue("@Name", name);
					cm.Parameters.AddWithValue("@Title", title);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
					cm.Parameters.AddWithValue("@LastChanged", lastChanged);
					SqlParameter newLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp); newLastChanged.Direction = ParameterDirection.Output; cm.Parameters.Add(newLastChanged);
					cm.ExecuteNonQuery();
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.Update", e);
				throw new DbCslaException("Role.Update", e);
			}
		}
		/// <summary>
		/// Deletes by the role's current RID through the criteria-based delete.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_RID));
		}
		//	Do the 1-parameter Delete
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			// Opens its own connection and does not use LocalContext. No timestamp is sent, and no
			// cached instance is removed.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = WELDAZA.CSLA.Library.Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteRole";
						cm.Parameters.AddWithValue("@RID", criteria.RID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.DataPortal_Delete", e);
				_ErrorMessage = e.Message;
				throw new DbCslaException("Role.DataPortal_Delete", e);
			}
		}
		/// <summary>
		/// Runs deleteRole on the caller's connection without touching any cache.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int rid)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteRole";
					cm.Parameters.AddWithValue("@RID", rid);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				// Server-Side logging
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.Remove", e);
				throw new DbCslaException("Role.Remove", e);
			}
		}
		/// <summary>
		/// Returns true if exists is > 0.
		/// </summary>
		/// <param name="rid"></param>
		public static bool Exists(int rid)
		{
			try
			{
				// Runs the check through the DataPortal and does not consult the cache, so a role
				// that exists only in memory with a negative RID is not reported.
				ExistsCommand cmd = DataPortal.Execute<ExistsCommand>(new ExistsCommand(rid));
				return cmd.Exists;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Role.Exists", e);
			}
		}
		// An ExistsCommand is a CommandBase because that is what Execute() expects
		[Serializable()]
		private class ExistsCommand : CommandBase
		{
			int _RID;
			bool _exists;
			public bool Exists { get { return _exists; } }
			public ExistsCommand(int rid) { _RID = rid; }
			/// <summary>
			/// Counts matching rows with existsRole, and any count above 0 means the role exists.
			/// </summary>
			protected override void DataPortal_Execute()
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Role.DataPortal_Execute", GetHashCode());
				try
				{
					using (SqlConnection cn = Database.WELDAZA_SqlConnection)
					{
						using (SqlCommand cm = cn.CreateCommand())
						{
							cm.CommandType = CommandType.StoredProcedure;
							cm.CommandText = "existsRole";
							cm.Parameters.AddWithValue("@RID", _RID);
							// The scalar result must be an int. A null or non-int result fails the
							// cast and is rethrown wrapped.
							int count = (int)(cm.ExecuteScalar());
							_exists = count > 0;
						}
					}
				}
				catch (Exception e)
				{
					// Server-Side logging
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Role.DataPortal_Execute", e);
					throw new DbCslaException("Role.DataPortal_Execute", e);
				}
			}
		}
		#region criteria
		//	Do the 1-parameter Criteria
		[Serializable()]
		protected class PKCriteria
		{
			/// <summary>
			/// Carries the RID to the DataPortal_Fetch and DataPortal_Delete overloads. It is
			/// serializable so it can travel to a remote data portal.
			/// </summary>
			private int _RID;
			public int RID { get { return _RID; } }
			public PKCriteria(int rid) { _RID = rid; }
		}
		[Serializable()]
		private class NameCriteria
		{
			/// <summary>
			/// Carries the name to the DataPortal_Fetch overload that calls getRoleByName.
			/// </summary>
			private string _Name;
			public string Name { get { return _Name; } }
			public NameCriteria(string name) { _Name = name; }
		}
		#endregion // Criteria
		#endregion // Data Access
	}
}

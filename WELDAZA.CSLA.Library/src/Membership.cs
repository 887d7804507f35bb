/*
 * Holds one membership row that links a User to a Group, with start and end dates, a config
 * string, a timestamp and a user id, as a CSLA editable business object. Factory methods go
 * through the CSLA DataPortal, which calls the private DataPortal_ methods. Those get a
 * SqlConnection, park it in ApplicationContext.LocalContext under "cn", and run stored procedures;
 * SQLInsert, SQLUpdate and Update reuse that parked connection and first save any loaded group and
 * user. A static cache, filled by the constructor and drained into a dictionary keyed by UGID,
 * lets Get return an already loaded object before going to the database. Dirty, valid and
 * broken-rule checks also walk into the loaded user and group, with a visited list or a flag to
 * stop cycles, and after Save the info views of the membership, its group and its user are
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using Csla;
using Csla.Data;
using Csla.Validation;
using log4net;
using Csla.Security;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using WELDAZA.CSLA.Library;

namespace WELDAZA.CSLA.Library
{
	[TypeConverter(typeof(MembershipConverter))]
	[Serializable()]
	public class Membership : BusinessBase<Membership>, IDisposable, IVEHasBrokenRules
	{
		/// <summary>
		/// Holds the last exception message from a data method, "No Record Found" after a fetch
		/// that matched no row, or the validation summary built by the MakeMembership factories.
		/// </summary>
		public string ErrorMessage { get { return _ErrorMessage; } }
		
		#region Collection Clean Up Code
		
		/// <summary>
		/// Memberships whose info views must be refreshed after Save; only this object is ever
		/// added, and only when it is dirty.
		/// </summary>
		List<Membership> _RefreshMemberships = new List<Membership>();

		/// <summary>
		/// Uses the overridden IsDirty, so a membership with unchanged fields but a dirty loaded
		/// group or user is still listed.
		/// </summary>
		private void AddToRefreshList(List<Membership> refreshMemberships)
		{
			if (IsDirty)
				refreshMemberships.Add(this);
		}

		private void ClearRefreshList()
		{
			_RefreshMemberships = new List<Membership>();
		}

		/// <summary>
		/// Called before base.Save, because the save marks the object old and clean, after which it
		/// would no longer qualify for the list.
		/// </summary>
		private void BuildRefreshList()
		{
			ClearRefreshList();
			AddToRefreshList(_RefreshMemberships);
		}

		/// <summary>
		/// Only refreshes the group and user views when those objects are already loaded, so no
		/// database load is triggered here; the list is emptied afterwards so the next save starts
		/// fresh.
		/// </summary>
		private void ProcessRefreshList()
		{
			foreach (Membership item in _RefreshMemberships)
			{
				MembershipInfo.Refresh(item);
				
				if (item._MyGroup != null)
					GroupInfo.Refresh(item._MyGroup);
				
				if (item._MyUser != null)
					UserInfo.Refresh(item._MyUser);
			}
				
			ClearRefreshList();
		}

		#endregion

		#region Cache Code

		/// <summary>
		/// Static list shared by all instances; each constructed object waits here until
		/// ConvertListToDictionary files it under its UGID.
		/// </summary>
		static List<Membership> _CacheList = new List<Membership>();
		/// <summary>
		/// Skips an instance the list already contains, so each instance is held at most once.
		/// </summary>
		protected static void AddToCache(Membership membership)
		{
			if (!_CacheList.Contains(membership))
			{
				_CacheList.Add(membership);
			}
		}
		/// <summary>
		/// Loops until Contains is false, so every copy of the entry is removed.
		/// </summary>
		protected static void RemoveFromCache(Membership membership)
		{
			while (_CacheList.Contains(membership))
			{
				_CacheList.Remove(membership);
			}
		}

		/// <summary>
		/// Maps UGID text to the instances holding that UGID; a key may hold several instances, and
		/// the first one is what lookups return.
		/// </summary>
		static Dictionary<string, List<Membership>> _CacheByPrimaryKey = new Dictionary<string, List<Membership>>();
		/// <summary>
		/// Drains the pending list front to back, filing each item under the UGID it holds at drain
		/// time. Example: the constructor adds an object with UGID 0; DataPortal_Fetch then sets
		/// UGID to 42, and the next lookup files it under "42".
		/// </summary>
		private static void ConvertListToDictionary()
		{
			while (_CacheList.Count > 0)
			{
				Membership item = _CacheList[0];
				string key = item.UGID.ToString();
				if (!_CacheByPrimaryKey.ContainsKey(key))
				{
					_CacheByPrimaryKey[key] = new List<Membership>();
				}
				_CacheByPrimaryKey[key].Add(item);
				_CacheList.RemoveAt(0);
			}
		}

		/// <summary>
		/// Drains pending objects first so those created or saved since the last lookup are found;
		/// returns null when no instance holds ugid.
		/// </summary>
		protected static Membership GetCachedByPrimaryKey(int ugid)
		{
			ConvertListToDictionary();
			string key = ugid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				return _CacheByPrimaryKey[key][0];
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Temporary ids for new objects: each read returns the current value and then decrements
		/// it, giving -1, -2, -3 and so on.
		/// </summary>
		static int _nextUGID = -1;
		public static int NextUGID { get { return _nextUGID--; } }
		
		/// <summary>
		/// Set to a temporary negative id by DataPortal_Create and replaced by the id that
		/// addMembership returns on insert.
		/// </summary>
		int _UGID;
		/// <summary>
		/// Marks UGID as the primary key and an identity column for data-binding tools; there is no
		/// setter.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int UGID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UGID", true);
				return _UGID;
			}
		}

		int _UID;
		/// <summary>
		/// Takes the id from the loaded User whenever there is one, so it follows a user whose id
		/// changed when it was saved; otherwise returns the id read from the row.
		/// </summary>
		public int UID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UID", true);
				if (_MyUser != null)
					_UID = _MyUser.UID;
				return _UID;
			}
		}

		User _MyUser;
		/// <summary>
		/// Loads the User by _UID on first read; it stays null while _UID is 0, as for a new
		/// membership before a user is set.
		/// </summary>
		public User MyUser 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyUser", true); 
				if (_MyUser == null && _UID != 0)
					_MyUser = User.Get(_UID);
				return _MyUser;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyUser", true);
				if (_MyUser != value)
				{
				_MyUser = value;
					_UID = value.UID;
						PropertyHasChanged();
				}
			}
		}
		int _GID;
		/// <summary>
		/// Prefers the loaded Group's id over the stored one, for the same reason as UID.
		/// </summary>
		public int GID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GID", true);
				if (_MyGroup != null)
					_GID = _MyGroup.GID;
				return _GID;
			}
		}

		Group _MyGroup;
		/// <summary>
		/// Lazy load by _GID, mirroring MyUser.
		/// </summary>
		public Group MyGroup 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyGroup", true); 
				if (_MyGroup == null && _GID != 0)
					_MyGroup = Group.Get(_GID);
				return _MyGroup;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyGroup", true);
				if (_MyGroup != value)
				{
				_MyGroup = value;
					_GID = value.GID;
						PropertyHasChanged();
				}
			}
		}
		string _StartDate = string.Empty;
		public string StartDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("StartDate", true);
				return _StartDate;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("StartDate", true);
				if (value == null) value = string.Empty;
				_StartDate = value;
				try
				{
					SmartDate sd = new SmartDate(value);
					if (_StartDate != sd.ToString())
					{
						_StartDate = sd.ToString();
					}
				}
				catch { }
				
				PropertyHasChanged();
			}
		}
		string _EndDate = string.Empty;
		public string EndDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("EndDate", true);
				return _EndDate;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("EndDate", true);
				if (value == null) value = string.Empty;
				_EndDate = value;
				try
				{
					SmartDate sd = new SmartDate(value);
					if (_EndDate != sd.ToString())
					{
						_EndDate = sd.ToString();
					}
				}
				catch { }
				
				PropertyHasChanged();
			}
		}
		string _Config = string.Empty;
		public string Config
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Config", true);
				return _Config;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Config", true);
				if (value == null) value = string.Empty;
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
			}
		}
		DateTime _DTS = new DateTime();
		public DateTime DTS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
		string _UsrID = string.Empty;
		public string UsrID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UsrID", true);
				return _UsrID;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
		byte[] _LastChanged = new byte[8];

		/// <summary>
		/// Set while HasBrokenRules queries the user and group, so a chain that leads back here
		/// returns null instead of recursing; it is not serialized across the data portal.
		/// </summary>
		[NonSerialized]
		private bool _CheckingBrokenRules;
		
		/// <summary>
		/// True if this object's own fields changed or, through IsDirtyList, if a loaded group or
		/// user is dirty.
		/// </summary>
		public override bool IsDirty
		{
			get
			{
				if (base.IsDirty) return base.IsDirty;
				return IsDirtyList(new List<object>());
			}
		}

		/// <summary>
		/// The list records objects already visited, so a graph that links back here ends; a
		/// visited object reports only its own fields. Only loaded references are checked, so no
		/// lazy load happens.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this)) return base.IsDirty;
			list.Add(this);
			return ((_MyGroup != null && _MyGroup.IsDirtyList(list))
				|| (_MyUser != null && _MyUser.IsDirtyList(list)));
		}

		/// <summary>
		/// Starts a fresh visited list for each call.
		/// </summary>
		public override bool IsValid { get { return IsValidList(new List<object>()); } }

		/// <summary>
		/// A new object that was never edited counts as valid, so a blank membership does not
		/// report errors; otherwise base.IsValid decides, and the loaded group and user must also
		/// pass.
		/// </summary>
		public bool IsValidList(List<object> list)
		{
			if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return (((IsNew && !IsDirty) || base.IsValid)
				&& (_MyGroup == null || _MyGroup.IsValidList(list))
				&& (_MyUser == null || _MyUser.IsValidList(list)));
		}

		/// <summary>
		/// Returns the per-instance sequence number, not UGID, as the id CSLA asks for, so two
		/// instances loaded for the same row give different values.
		/// </summary>
		protected override object GetIdValue()
		{
			return MyMembershipUnique;
		}
		/// <summary>
		/// Returns the first object that has broken rules, checked in this order: this object (only
		/// if it is dirty or already saved), then the user, then the group. The flag is cleared in
		/// finally even when a child throws.
		/// </summary>
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules brokenRules=null;
					if (_MyUser != null && (brokenRules = _MyUser.HasBrokenRules) != null) return brokenRules;
					if (_MyGroup != null && (brokenRules = _MyGroup.HasBrokenRules) != null) return brokenRules;
					return brokenRules;
				}
				finally
				{
					_CheckingBrokenRules = false;
				}
			}
		}
		/// <summary>
		/// Gives this object's own collection when it is the culprit, the culprit's rules when a
		/// child is, and null when nothing is broken.
		/// </summary>
		public BrokenRulesCollection BrokenRules
		{
			get 
			{ 
				IVEHasBrokenRules bad = HasBrokenRules;
				return this.Equals(bad) ? this.BrokenRulesCollection : (bad!=null ? bad.BrokenRules : null);
			}
		}

		/// <summary>
		/// Config may hold at most 1073741823 characters, and UsrID is required with at most 100
		/// characters. The extension then adds any further rules of its own.
		/// </summary>
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule<Membership>(MyUserRequired, "MyUser");
			ValidationRules.AddRule<Membership>(MyGroupRequired, "MyGroup");
			ValidationRules.AddRule(CommonRules.StringRequired, "StartDate");
			ValidationRules.AddRule<Membership>(StartDateValid, "StartDate");
			ValidationRules.AddRule<Membership>(EndDateValid, "EndDate");
			ValidationRules.AddRule(CommonRules.StringMaxLength,
					new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(CommonRules.StringMaxLength,
					new CommonRules.MaxLengthRuleArgs("UsrID", 100));
			_MembershipExtension.AddValidationRules(ValidationRules);

		}
	
		protected override void AddInstanceBusinessRules()
		{
			_MembershipExtension.AddInstanceValidationRules(ValidationRules);
		}

		/// <summary>
		/// Only checks that SmartDate.StringToDate accepts the stored text; the parsed date is
		/// discarded.
		/// </summary>
		static bool StartDateValid(Membership target, RuleArgs e)
		{
			try
			{
				DateTime newDate = SmartDate.StringToDate(target._StartDate);
			}
			catch
			{
				e.Description = "Invalid Date";
				return false;
			}
			return true;
		}
		
		static bool EndDateValid(Membership target, RuleArgs e)
		{
			try
			{
				DateTime newDate = SmartDate.StringToDate(target._EndDate);
			}
			catch
			{
				e.Description = "Invalid Date";
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Passes when either a stored id or a loaded User exists; it reads the fields, not the
		/// lazy getter, so validation never loads from the database.
		/// </summary>
		static bool MyUserRequired(Membership target, RuleArgs e)
		{
			if (target._UID == 0 && target._MyUser == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		
		static bool MyGroupRequired(Membership target, RuleArgs e)
		{
			if (target._GID == 0 && target._MyGroup == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Authorization rules come only from the extension, whose base hooks add none.
		/// </summary>
		protected override void AddAuthorizationRules()
		{
			_MembershipExtension.AddAuthorizationRules(AuthorizationRules);
		}
		
		protected override void AddInstanceAuthorizationRules()
		{
			_MembershipExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}

		/// <summary>
		/// The four permission checks all return true, so the SecurityException branches in the
		/// factories and in Save are not taken.
		/// </summary>
		public static bool CanAddObject()
		{
			return true;
		}

		public static bool CanGetObject()
		{
			return true;
		}

		public static bool CanDeleteObject()
		{
			return true;
		}

		public static bool CanEditObject()
		{
			return true;
		}

		/// <summary>
		/// The field initializer draws the next number as each instance is built: the first gets 1,
		/// the second 2, and so on.
		/// </summary>
		private int _MyMembershipUnique = MembershipUnique;
		public int CurrentEditLevel
		{
			get { return EditLevel; }
		}

		static int _MembershipUnique=0;
		protected static int MembershipUnique
		{
			get
			{
				return _MembershipUnique = _MembershipUnique + 1;
			}
		}

		public int MyMembershipUnique
		{
			get
			{
				return _MyMembershipUnique;
			}
		}

		#region Constructor
		/// <summary>
		/// Runs before DataPortal_Create or DataPortal_Fetch sets any field, so the instance enters
		/// the cache with UGID 0 and is filed under its real UGID later.
		/// </summary>
		protected Membership()
		/*----------------------------------------------------------------------*/
		{ 
			AddToCache(this);
		}
		#endregion

		#region Exists

		/// <summary>
		/// Determines if a Membership exists.
		/// </summary>
		/// <returns>true if the Membership exists, otherwise false.</returns>
		public static bool Exists(int ugid)
		/*-------------------------------------------------------------------*/
		{
			try
			{
				ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(ugid));
				return result.Exists;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Membership.Exists", ex);
			}
		}

		#endregion

		#region Dispose

		private bool _Disposed;
		/// <summary>
		/// Reading IncrementCountCreated raises the static total, so the total counts every
		/// instance built by any constructor.
		/// </summary>
		private int _CountWhenCreated = IncrementCountCreated;
		/// <summary>
		/// Only the first call counts and unregisters; later calls return at once. Nothing else is
		/// released.
		/// </summary>
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			RemoveFromDictionaries();
		}
		#region ensure removal from dictionaries

		/// <summary>
		/// Removes this instance from the pending list and from its UGID bucket, and deletes the
		/// bucket once it is empty; the bucket is looked up by the current UGID.
		/// </summary>
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);

			if (_CacheByPrimaryKey.ContainsKey(UGID.ToString()))
			{
				List<Membership> list = _CacheByPrimaryKey[UGID.ToString()];
				while (list.Contains(this))
				{
					list.Remove(this);
				}
				if (list.Count == 0)
					_CacheByPrimaryKey.Remove(UGID.ToString());
			}
			
			
		}
		#endregion
		#region object count
		static int _CountCreated = 0;
		/// <summary>
		/// This is the total count of how many objects were created since process started
		/// </summary>
		public static int CountCreated { get { return _CountCreated; } }
        private static int IncrementCountCreated
        {
            get
            {
                return _CountCreated = _CountCreated + 1;
            }
        }

		static int _CountDisposed = 0;
		/// <summary>
		/// This is the count of how many objects were not disposed since process started
		/// </summary>
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }

		static int _CountFinalized = 0;
		/// <summary>
		/// This is the count of how many objects were not finalized since process started
		/// </summary>
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		/// <summary>
		/// Counts finalizations so CountNotFinalized can report instances still alive.
		/// </summary>
		~Membership()
		{
			_CountFinalized++;
		}
		#endregion

		#endregion

		#region Factory Methods

		/// <summary>
		/// Factory method. Creates a new <see cref="Membership"/> object, protected to require use of factory methods.
		/// </summary>
		/// <returns>A Membership object, protected to require use of factory methods.</returns>
		public static Membership New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Membership");
			try
			{
				return Csla.DataPortal.Create<Membership>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Membership.New", ex);
			}
		}

		public static Membership New(User myUser, Group myGroup)
		{
			Membership item = Membership.New();
			item.MyUser = myUser;
			item.MyGroup = myGroup;
			return item;
		}
		
		public static Membership New(User myUser, Group myGroup, string startDate, string endDate, string config, DateTime dts, string usrID)
		{
			Membership item = Membership.New();
			item.MyUser = myUser;
			item.MyGroup = myGroup;
			item.StartDate = startDate;
			item.EndDate = endDate;
			item.Config = config;
			item.DTS = dts;
			item.UsrID = usrID;
			return item;
		}
		
		/// <summary>
		/// Saves at once when IsSavable. Otherwise it returns the unsaved object without throwing,
		/// with ErrorMessage set to "Failed Validation:" followed by one tab-indented "Failure:
		/// name" line per broken rule, so callers must check IsNew or ErrorMessage.
		/// </summary>
		public static Membership MakeMembership(User myUser, Group myGroup, string startDate, string endDate, string config, DateTime dts, string usrID)
		{
			Membership item = Membership.New(myUser, myGroup, startDate, endDate, config, dts, usrID);
			if (item.IsSavable)
				item = item.Save();
			else
			{
				BrokenRulesCollection rules = item.ValidationRules.GetBrokenRules();
				item._ErrorMessage = "Failed Validation:";
				foreach (Csla.Validation.BrokenRule rule in rules)
				{
					item._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
				}
			}
			return item;
		}
		
		
		/// <summary>
		/// StartDate, DTS and UsrID keep the defaults set by DataPortal_Create.
		/// </summary>
		public static Membership New(User myUser, Group myGroup, string endDate, string config)
		{
			Membership item = Membership.New();
			item.MyUser = myUser;
			item.MyGroup = myGroup;
			item.EndDate = endDate;
			item.Config = config;
			return item;
		}
		
		/// <summary>
		/// Same save-or-report flow as the longer MakeMembership.
		/// </summary>
		public static Membership MakeMembership(User myUser, Group myGroup, string endDate, string config)
		{
			Membership item = Membership.New(myUser, myGroup, endDate, config);
			if (item.IsSavable)
				item = item.Save();
			else
			{
				BrokenRulesCollection rules = item.ValidationRules.GetBrokenRules();
				item._ErrorMessage = "Failed Validation:";
				foreach (Csla.Validation.BrokenRule rule in rules)
				{
					item._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
				}
			}
			return item;
		}
		
		/// <summary>
		/// Factory method. Loads a <see cref="Membership"/> object, based on given parameters.
		/// </summary>
		/// <param name="ugid">The UGID parameter of the Membership to fetch.</param>
		/// <returns>A reference to the fetched <see cref="Membership"/> object.</returns>
		public static Membership Get(int ugid)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Membership");
			try
			{
				Membership member = GetCachedByPrimaryKey(ugid);
				if (member == null)
				{
					member = DataPortal.Fetch<Membership>(new PKCriteria(ugid));
					AddToCache(member);
				}
				if (member.ErrorMessage == "No Record Found")
				{
					member.Dispose();
					member = null;
				}

				return member;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Membership.Get", ex);
			}
		}
		
		/// <summary>
		/// Factory method. Loads an instance of the <see cref="Membership"/> class from a SafeDataReader.
		/// </summary>
		/// <param name="dr"><see cref="SafeDataReader"/> containing data to load.</param>
		/// <returns><see cref="Membership"/> object with property values from the <paramref name="dr">SafeDataReader</paramref>.</returns>
		public static Membership Get(SafeDataReader dr)
		{
			if (dr.Read())
				return new Membership(dr);
			else
				return null;
		}

		/// <summary>
		/// Does not chain to the protected constructor, so objects built here are not added to the
		/// cache.
		/// </summary>
		internal Membership(SafeDataReader dr)
		{
			ReadData(dr);
		}

		/// <summary>
		/// Factory method. Deletes a <see cref="Membership"/> object, based on given parameters.
		/// </summary>
		/// <param name="ugid">The UGID of the Membership to delete.</param>
		public static void Delete(int ugid)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Membership");
			try
			{
				DataPortal.Delete(new PKCriteria(ugid));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Membership.Delete", ex);
			}
		}

		/// <summary>
		/// Factory method. Saves an instance of the <see cref="Membership"/> class to the database.
		/// </summary>
		public override Membership Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Membership");
			if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Membership");
			if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Membership");
			try
			{
				BuildRefreshList();
			
				Membership result = base.Save();
				RemoveFromDictionaries();
				AddToCache(result);
				
				ProcessRefreshList();

				return result;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on CSLA Save", ex);
			}
		}
		#endregion

		#region DataAccess

		[RunLocal()]
		private void DataPortal_Create()
		{
			// EndDate and Config stay empty. CheckRules runs at the end, so a new object starts
			// with MyUser and MyGroup broken as Required.
			_UGID = NextUGID;
			_StartDate = _MembershipExtension.DefaultStartDate;
			_DTS = _MembershipExtension.DefaultDTS;
			_UsrID = _MembershipExtension.DefaultUsrID;
			ValidationRules.CheckRules();
		}

		private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private string _ErrorMessage = string.Empty;
		/// <summary>
		/// Column names must match the result of getMembership. LastChanged is copied as 8 bytes
		/// into the existing buffer. MarkOld flags the object as saved and clean.
		/// </summary>
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.ReadData", this.GetHashCode());
			try
			{
				_UGID = dr.GetInt32("UGID");
				_UID = dr.GetInt32("UID");
				_GID = dr.GetInt32("GID");
				_StartDate = dr.GetSmartDate("StartDate").Text;
				_EndDate = dr.GetSmartDate("EndDate").Text;
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Membership.ReadData", ex);
			}
		}

		/// <summary>
		/// The connection is parked under "cn" for nested calls and removed afterwards only when
		/// running on the client. When no row matches, ErrorMessage is set and the method returns
		/// normally, so Get can turn the result into null.
		/// </summary>
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.DataPortal_Fetch", this.GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"]=cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
				                  cm.CommandText = "getMembership";
						cm.Parameters.AddWithValue("@UGID", criteria.UGID);

                        cm.CommandTimeout = Database.DefaultTimeout;

						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							if (!dr.Read())
							{
								_ErrorMessage = "No Record Found";
								return;
							}
							ReadData(dr);
						}
					}
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn"); 
                        
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Membership.DataPortal_Fetch", ex);
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"]=cn;
					SQLInsert();                   
					if (Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
						Csla.ApplicationContext.LocalContext.Remove("cn"); 
                        
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Membership.DataPortal_Insert", ex);
			
			}
			finally
			{
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Membership.DataPortal_Insert", this.GetHashCode());
			}
		}

		/// <summary>
		/// Saves the loaded group and user first, so UID and GID send their possibly new ids. It
		/// then runs addMembership and takes the new UGID and row version from the output
		/// parameters.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{			
			if (!IsDirty)
				return;

			try
			{
				if (_MyGroup != null) _MyGroup.Update();
				if (_MyUser != null) _MyUser.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
			            cm.CommandText = "addMembership";
					cm.Parameters.AddWithValue("@UID", UID);
					cm.Parameters.AddWithValue("@GID", GID);
					cm.Parameters.AddWithValue("@StartDate", new SmartDate(_StartDate).DBValue);
					cm.Parameters.AddWithValue("@EndDate", new SmartDate(_EndDate).DBValue);
					cm.Parameters.AddWithValue("@Config", _Config);
					// @DTS is sent only when its year falls in SQL Server's datetime range, which
					// starts at 1753; otherwise the parameter is left out of the call.
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UsrID", _UsrID);
					SqlParameter paramUGID = new SqlParameter("@newUGID", SqlDbType.Int);
					paramUGID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(paramUGID);
					SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					paramLastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(paramLastChanged);
					cm.ExecuteNonQuery();
					_UGID = (int) cm.Parameters["@newUGID"].Value;
					_LastChanged = (byte[]) cm.Parameters["@newLastChanged"].Value;
				}	
				MarkOld();

				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Membership.SQLInsert", this.GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Membership.SQLInsert", ex);		
			}
		}
		
		/// <summary>
		/// Inserts on a connection the caller supplies, writes the new id into ugid and returns the
		/// new row version; myUser and myGroup must not be null, since their ids are read.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int ugid, User myUser, Group myGroup, SmartDate startDate, SmartDate endDate, string config, DateTime dts, string usrID)
		{		
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
			            cm.CommandText = "addMembership";
					cm.Parameters.AddWithValue("@UID", myUser.UID);
					cm.Parameters.AddWithValue("@GID", myGroup.GID);
					cm.Parameters.AddWithValue("@StartDate", startDate.DBValue);
					cm.Parameters.AddWithValue("@EndDate", endDate.DBValue);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
					SqlParameter paramUGID = new SqlParameter("@newUGID", SqlDbType.Int);
					paramUGID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(paramUGID);
					SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					paramLastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(paramLastChanged);
					cm.ExecuteNonQuery();
					ugid = (int) cm.Parameters["@newUGID"].Value;
					return (byte[]) cm.Parameters["@newLastChanged"].Value;
				}	
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.Add", ex);
				throw new DbCslaException("Membership.Add", ex);		
			}
		}

		/// <summary>
		/// A failure whose message ends with "has been edited by another user." is logged and kept
		/// in ErrorMessage without being rethrown; any other failure is rethrown.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{			
			if (!IsDirty)
				return;
			
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.DataPortal_Update", this.GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"]=cn;
					SQLUpdate();       
					if (Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
						Csla.ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user."))
                    throw ex;
			}
		}
		
		/// <summary>
		/// updateMembership runs only when this object's own fields changed. When only the group or
		/// user was dirty, they are saved and the row is left alone. MarkOld runs in both cases,
		/// and the same concurrency message is swallowed as in DataPortal_Update.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{			
			if (!IsDirty)
				return;

			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.SQLUpdate", this.GetHashCode());
			try
			{
				if (_MyGroup != null) _MyGroup.Update();
				if (_MyUser != null) _MyUser.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
			            cm.CommandText = "updateMembership";
					cm.Parameters.AddWithValue("@UGID", _UGID);
					cm.Parameters.AddWithValue("@UID", UID);
					cm.Parameters.AddWithValue("@GID", GID);
					cm.Parameters.AddWithValue("@StartDate", new SmartDate(_StartDate).DBValue);
					cm.Parameters.AddWithValue("@EndDate", new SmartDate(_EndDate).DBValue);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UsrID", _UsrID);
					cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
					SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					paramLastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(paramLastChanged);
					cm.ExecuteNonQuery();
					_LastChanged = (byte[]) cm.Parameters["@newLastChanged"].Value;
				}	
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.SQLUpdate", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user."))
                    	throw ex;
			}
		}

		/// <summary>
		/// For callers that have already parked a connection under "cn". Unlike SQLInsert, it does
		/// not save the group or user first. Inserts read the ids from the loaded objects, while
		/// updates pass the stored _UID and _GID.
		/// </summary>
		internal void Update()
		{
			if (!IsDirty)
				return;

			if (base.IsDirty)
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (IsNew)
					_LastChanged = Add(cn, ref _UGID, _MyUser, _MyGroup, new SmartDate(_StartDate), new SmartDate(_EndDate), _Config, _DTS, _UsrID);
				else
					_LastChanged = Update(cn, ref _UGID, _UID, _GID, new SmartDate(_StartDate), new SmartDate(_EndDate), _Config, _DTS, _UsrID, ref _LastChanged);
				MarkOld();
			}
		}
		
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int ugid, int uid, int gid, SmartDate startDate, SmartDate endDate, string config, DateTime dts, string usrID, ref byte[] lastChanged)
		{	
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
			            cm.CommandText = "updateMembership";
					cm.Parameters.AddWithValue("@UGID", ugid);
					cm.Parameters.AddWithValue("@UID", uid);
					cm.Parameters.AddWithValue("@GID", gid);
					cm.Parameters.AddWithValue("@StartDate", startDate.DBValue);
					cm.Parameters.AddWithValue("@EndDate", endDate.DBValue);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
					cm.Parameters.AddWithValue("@LastChanged", lastChanged);
					SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					paramLastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(paramLastChanged);
					cm.ExecuteNonQuery();
					return (byte[]) cm.Parameters["@newLastChanged"].Value;
				}	
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.Update", ex);
				throw new DbCslaException("Membership.Update", ex);
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_UGID));
		}
		
		/// <summary>
		/// Unlike fetch and insert, it uses its connection directly and does not park it in
		/// LocalContext.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.DataPortal_Delete", this.GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
				            	cm.CommandText = "deleteMembership";
						cm.Parameters.AddWithValue("@UGID", criteria.UGID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Membership.DataPortal_Delete", ex);
			}
		}
		
		/// <summary>
		/// Deletes on a connection the caller supplies; the cache is not touched.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int ugid)
		{		
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Membership.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
			            cm.CommandText = "deleteMembership";
					cm.Parameters.AddWithValue("@UGID", ugid);
					cm.ExecuteNonQuery();
				}	
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Membership.Remove", ex);
				throw new DbCslaException("Membership.Remove", ex);
			}
		}
		#endregion

		#region Exists Command

		/// <summary>
		/// Carries the UGID through the data portal to DataPortal_Fetch and DataPortal_Delete.
		/// </summary>
		[Serializable()]
		protected class PKCriteria
		{
			private int _UGID;
			public int UGID
			{
				get { return _UGID; }
			}
			public PKCriteria(int ugid)
			{
				_UGID = ugid;
			}
		}

		/// <summary>
		/// This class is used by Exists, it is private and could conceivably be split out from this object when more "Command" classes are created in the DAL.
		/// </summary>
		[Serializable()]
		private class ExistsCommand : CommandBase
		{
			int _UGID;
			bool _exists;
			public bool Exists
			{
				get { return _exists; }
			}

			public ExistsCommand(int ugid)
			{
				_UGID = ugid;
			}

			/// <summary>
			/// existsMembership must return an int as its scalar; any count above 0 means the row
			/// exists.
			/// </summary>
			protected override void DataPortal_Execute()
			{
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Membership.DataPortal_Execute", this.GetHashCode());
				try
				{
					using (SqlConnection cn = Database.WELDAZA_SqlConnection)
					{
						using (SqlCommand cm = cn.CreateCommand())
						{
							cm.CommandType = CommandType.StoredProcedure;
				                  	cm.CommandText = "existsMembership";
							cm.Parameters.AddWithValue("@UGID", _UGID);
							int count = (int)cm.ExecuteScalar();
							_exists = (count > 0);
						}
					}
				}
				catch (Exception ex)
				{
					if (_MyLog.IsErrorEnabled)
						_MyLog.Error("Membership.DataPortal_Execute", ex);
					throw new DbCslaException("Membership.DataPortal_Execute", ex);
				}
			}
		}
		#endregion

		/// <summary>
		/// Hook object; MembershipExtension adds nothing, so the defaults and empty rule hooks come
		/// from extensionBase.
		/// </summary>
		private MembershipExtension _MembershipExtension = new MembershipExtension();

		[Serializable()]
		private class extensionBase
		{
			/// <summary>
			/// Today's date as a short date string in the current culture.
			/// </summary>
			public virtual string DefaultStartDate { get { return DateTime.Now.ToShortDateString(); } }
			public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
			/// <summary>
			/// The default UsrID comes from a shared settings class rather than from this object.
			/// </summary>
			public virtual string DefaultUsrID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }
			public virtual void AddValidationRules(ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(ValidationRules rules) { }
		}

		[Serializable()]
		private class MembershipExtension : extensionBase
		{
		}
	}
}

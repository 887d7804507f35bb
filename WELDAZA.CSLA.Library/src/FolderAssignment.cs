using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// FolderAssignment Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(FolderAssignmentConverter))]
	public partial class FolderAssignment : BusinessBase<FolderAssignment>, IVEHasBrokenRules, IDisposable
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _AID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int AID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AID", true);
				if (_MyAssignment != null) _AID = _MyAssignment.AID;
				return _AID;
			}
		}
		private Assignment _MyAssignment;
		[System.ComponentModel.DataObjectField(true, true)]
		public Assignment MyAssignment
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyAssignment", true);
				if (_MyAssignment == null && _AID != 0) _MyAssignment = Assignment.Get(_AID);
				return _MyAssignment;
			}
		}
		private int _GID;
		private Group _MyGroup;
		public int GID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GID", true);
				if (_MyGroup != null) _GID = _MyGroup.GID;
				return _GID;
			}
		}
		public Group MyGroup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyGroup", true);
				if (_MyGroup == null && _GID != 0) _MyGroup = Group.Get(_GID);
				return _MyGroup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyGroup", true);
				if (_MyGroup == value) return;
				_MyGroup = value;
				_GID = value.GID;
				PropertyHasChanged();
			}
		}
		private int _RID;
		private Role _MyRole;
		public int RID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RID", true);
				if (_MyRole != null) _RID = _MyRole.RID;
				return _RID;
			}
		}
		public Role MyRole
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRole", true);
				if (_MyRole == null && _RID != 0) _MyRole = Role.Get(_RID);
				return _MyRole;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRole", true);
				if (_MyRole == value) return;
				_MyRole = value;
				_RID = value.RID;
				PropertyHasChanged();
			}
		}
		private string _StartDate = string.Empty;
		public string StartDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("StartDate", true);
				return _StartDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("StartDate", true);
				if (value == null) value = string.Empty;
				if (_StartDate != value)
				{
					_StartDate = value;
					PropertyHasChanged();
				}
			}
		}
		private string _EndDate = string.Empty;
		public string EndDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("EndDate", true);
				return _EndDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("EndDate", true);
				if (value == null) value = string.Empty;
				if (_EndDate != value)
				{
					_EndDate = value;
					PropertyHasChanged();
				}
			}
		}
		private DateTime _DTS = new DateTime();
		public DateTime DTS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UsrID", true);
				return _UsrID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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
		private byte[] _LastChanged = new byte[8];
		public override bool IsDirty
		{
			get { return base.IsDirty || IsDirtyList(new List<object>()); }
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);
			return base.IsDirty || (_MyGroup == null ? false : _MyGroup.IsDirtyList(list)) || (_MyRole == null ? false : _MyRole.IsDirtyList(list));
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			if (list.Contains(this))
				return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyGroup == null ? true : _MyGroup.IsValidList(list)) && (_MyRole == null ? true : _MyRole.IsValidList(list));
		}
		private static int _FolderAssignmentUnique = 0;
		private static int FolderAssignmentUnique { get { return ++_FolderAssignmentUnique; } }
		private int _MyFolderAssignmentUnique = FolderAssignmentUnique;
		public int MyFolderAssignmentUnique { get { return _MyFolderAssignmentUnique; } }
		protected override object GetIdValue()
		{
			return MyFolderAssignmentUnique;
		}
		#endregion
		#region ValidationRules
		[NonSerialized]
		private bool _CheckingBrokenRules = false;
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				if (BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules hasBrokenRules = null;
					if (_MyGroup != null && (hasBrokenRules = _MyGroup.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyRole != null && (hasBrokenRules = _MyRole.HasBrokenRules) != null) return hasBrokenRules;
					return hasBrokenRules;
				}
				finally
				{
					_CheckingBrokenRules = false;
				}
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules hasBrokenRules = HasBrokenRules;
				if (this.Equals(hasBrokenRules)) return BrokenRulesCollection;
				return (hasBrokenRules != null ? hasBrokenRules.BrokenRules : null);
			}
		}
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));
		}
		#endregion
		#region Factory Methods
		#region Code to track count of number not disposed
		private bool _Disposed = false;
		private int _CountWhenCreated = IncrementCountCreated;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		~FolderAssignment() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static FolderAssignment New(Group myGroup, Role myRole)
		{
			return new FolderAssignment(myGroup, myRole);
		}
		internal static FolderAssignment Get(SafeDataReader dr)
		{
			return new FolderAssignment(dr);
		}
		public FolderAssignment()
		{
			MarkAsChild();
			_AID = Assignment.NextAID;
			_StartDate = DateTime.Now.ToShortDateString();
			_DTS = DateTime.Now;
			_UsrID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private FolderAssignment(Group myGroup, Role myRole) : this()
		{
			_MyGroup = myGroup;
			_GID = myGroup.GID;
			_MyRole = myRole;
			_RID = myRole.RID;
			ValidationRules.CheckRules();
		}
		internal FolderAssignment(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderAssignment.FetchDR", GetHashCode());
			try
			{
				_AID = dr.GetInt32("AID");
				_GID = dr.GetInt32("GID");
				_RID = dr.GetInt32("RID");
				_StartDate = dr.GetSmartDate("StartDate").Text;
				_EndDate = dr.GetSmartDate("EndDate").Text;
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderAssignment.FetchDR", ex);
				throw new DbCslaException("FolderAssignment.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(Folder myFolder)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Assignment.Add(cn, ref _AID, _MyGroup, _MyRole, myFolder, new SmartDate(_StartDate), new SmartDate(_EndDate), _DTS, _UsrID);
			MarkOld();
		}
		internal void Update(Folder myFolder)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Assignment.Update(cn, ref _AID, _GID, _RID, myFolder.FolderID, new SmartDate(_StartDate), new SmartDate(_EndDate), _DTS, _UsrID, ref _LastChanged);
			MarkOld();
		}
		internal void DeleteSelf(Folder myFolder)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Assignment.Remove(cn, _AID);
			MarkNew();
		}
		#endregion
	}
	// FolderAssignmentConverter
	[Serializable()]
	internal class FolderAssignmentConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FolderAssignment)
			{
				// Return the ToString value
				return ((FolderAssignment)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

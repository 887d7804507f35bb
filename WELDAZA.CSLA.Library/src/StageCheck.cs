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
	/// StageCheck Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(StageCheckConverter))]
	public partial class StageCheck : BusinessBase<StageCheck>, IVEHasBrokenRules, IDisposable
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
		private int _CheckID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int CheckID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("CheckID", true);
				if (_MyCheck != null) _CheckID = _MyCheck.CheckID;
				return _CheckID;
			}
		}
		private Check _MyCheck;
		[System.ComponentModel.DataObjectField(true, true)]
		public Check MyCheck
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyCheck", true);
				if (_MyCheck == null && _CheckID != 0) _MyCheck = Check.Get(_CheckID);
				return _MyCheck;
			}
		}
		private int _RevisionID;
		private Revision _MyRevision;
		public int RevisionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionID", true);
				if (_MyRevision != null) _RevisionID = _MyRevision.RevisionID;
				return _RevisionID;
			}
		}
		public Revision MyRevision
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRevision", true);
				if (_MyRevision == null && _RevisionID != 0) _MyRevision = Revision.Get(_RevisionID);
				return _MyRevision;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRevision", true);
				if (_MyRevision == value) return;
				_MyRevision = value;
				_RevisionID = value.RevisionID;
				PropertyHasChanged();
			}
		}
		private string _ConsistencyChecks = string.Empty;
		public string ConsistencyChecks
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ConsistencyChecks", true);
				return _ConsistencyChecks;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ConsistencyChecks", true);
				if (value == null) value = string.Empty;
				if (_ConsistencyChecks != value)
				{
					_ConsistencyChecks = value;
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
		private string _UserID = string.Empty;
		public string UserID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserID", true);
				return _UserID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("UserID", true);
				if (value == null) value = string.Empty;
				if (_UserID != value)
				{
					_UserID = value;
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
			return base.IsDirty || (_MyRevision == null ? false : _MyRevision.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyRevision == null ? true : _MyRevision.IsValidList(list));
		}
		private static int _StageCheckUnique = 0;
		private static int StageCheckUnique { get { return ++_StageCheckUnique; } }
		private int _MyStageCheckUnique = StageCheckUnique;
		public int MyStageCheckUnique { get { return _MyStageCheckUnique; } }
		protected override object GetIdValue()
		{
			return MyStageCheckUnique;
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
					if (_MyRevision != null && (hasBrokenRules = _MyRevision.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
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
		~StageCheck() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static StageCheck New(Revision myRevision)
		{
			return new StageCheck(myRevision);
		}
		internal static StageCheck Get(SafeDataReader dr)
		{
			return new StageCheck(dr);
		}
		public StageCheck()
		{
			MarkAsChild();
			_CheckID = Check.NextCheckID;
			_DTS = DateTime.Now;
			_UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private StageCheck(Revision myRevision) : this()
		{
			_MyRevision = myRevision;
			_RevisionID = myRevision.RevisionID;
			ValidationRules.CheckRules();
		}
		internal StageCheck(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] StageCheck.FetchDR", GetHashCode());
			try
			{
				_CheckID = dr.GetInt32("CheckID");
				_RevisionID = dr.GetInt32("RevisionID");
				_ConsistencyChecks = dr.GetString("ConsistencyChecks");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("StageCheck.FetchDR", ex);
				throw new DbCslaException("StageCheck.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(Stage myStage)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Check.Add(cn, ref _CheckID, _MyRevision, myStage, _ConsistencyChecks, _DTS, _UserID);
			MarkOld();
		}
		internal void Update(Stage myStage)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Check.Update(cn, ref _CheckID, _RevisionID, myStage.StageID, _ConsistencyChecks, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}
		internal void DeleteSelf(Stage myStage)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Check.Remove(cn, _CheckID);
			MarkNew();
		}
		#endregion
	}
	// StageCheckConverter
	[Serializable()]
	internal class StageCheckConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is StageCheck)
			{
				// Return the ToString value
				return ((StageCheck)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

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
	/// DocumentDROUsage Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DocumentDROUsageConverter))]
	public partial class DocumentDROUsage : BusinessBase<DocumentDROUsage>, IVEHasBrokenRules, IDisposable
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
		private int _DROUsageID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int DROUsageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DROUsageID", true);
				if (_MyDROUsage != null) _DROUsageID = _MyDROUsage.DROUsageID;
				return _DROUsageID;
			}
		}
		private DROUsage _MyDROUsage;
		[System.ComponentModel.DataObjectField(true, true)]
		public DROUsage MyDROUsage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyDROUsage", true);
				if (_MyDROUsage == null && _DROUsageID != 0) _MyDROUsage = DROUsage.Get(_DROUsageID);
				return _MyDROUsage;
			}
		}
		private string _ROID = string.Empty;
		public string ROID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROID", true);
				return _ROID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ROID", true);
				if (value == null) value = string.Empty;
				if (_ROID != value)
				{
					_ROID = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Config = string.Empty;
		public string Config
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Config", true);
				return _Config;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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
		private int _RODbID;
		private RODb _MyRODb;
		public int RODbID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbID", true);
				if (_MyRODb != null) _RODbID = _MyRODb.RODbID;
				return _RODbID;
			}
		}
		public RODb MyRODb
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRODb", true);
				if (_MyRODb == null && _RODbID != 0) _MyRODb = RODb.Get(_RODbID);
				return _MyRODb;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRODb", true);
				if (_MyRODb == value) return;
				_MyRODb = value;
				_RODbID = value.RODbID;
				PropertyHasChanged();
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
			return base.IsDirty || (_MyRODb == null ? false : _MyRODb.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyRODb == null ? true : _MyRODb.IsValidList(list));
		}
		private static int _DocumentDROUsageUnique = 0;
		private static int DocumentDROUsageUnique { get { return ++_DocumentDROUsageUnique; } }
		private int _MyDocumentDROUsageUnique = DocumentDROUsageUnique;
		public int MyDocumentDROUsageUnique { get { return _MyDocumentDROUsageUnique; } }
		protected override object GetIdValue()
		{
			return MyDocumentDROUsageUnique;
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
					if (_MyRODb != null && (hasBrokenRules = _MyRODb.HasBrokenRules) != null) return hasBrokenRules;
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
		~DocumentDROUsage() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static DocumentDROUsage New(string roid, RODb myRODb)
		{
			return new DocumentDROUsage(roid, myRODb);
		}
		internal static DocumentDROUsage Get(SafeDataReader dr)
		{
			return new DocumentDROUsage(dr);
		}
		public DocumentDROUsage()
		{
			MarkAsChild();
			_DROUsageID = DROUsage.NextDROUsageID;
			_DTS = DateTime.Now;
			_UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private DocumentDROUsage(string roid, RODb myRODb) : this()
		{
			_ROID = roid;
			_MyRODb = myRODb;
			_RODbID = myRODb.RODbID;
			ValidationRules.CheckRules();
		}
		internal DocumentDROUsage(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentDROUsage.FetchDR", GetHashCode());
			try
			{
				_DROUsageID = dr.GetInt32("DROUsageID");
				_ROID = dr.GetString("ROID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_RODbID = dr.GetInt32("RODbID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentDROUsage.FetchDR", ex);
				throw new DbCslaException("DocumentDROUsage.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(Document myDocument)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = DROUsage.Add(cn, ref _DROUsageID, myDocument, _ROID, _Config, _DTS, _UserID, _MyRODb);
			MarkOld();
		}
		internal void Update(Document myDocument)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = DROUsage.Update(cn, ref _DROUsageID, myDocument.DocID, _ROID, _Config, _DTS, _UserID, ref _LastChanged, _RODbID);
			MarkOld();
		}
		internal void DeleteSelf(Document myDocument)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			DROUsage.Remove(cn, _DROUsageID);
			MarkNew();
		}
		#endregion
	}
	// DocumentDROUsageConverter
	[Serializable()]
	internal class DocumentDROUsageConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocumentDROUsage)
			{
				// Return the ToString value
				return ((DocumentDROUsage)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

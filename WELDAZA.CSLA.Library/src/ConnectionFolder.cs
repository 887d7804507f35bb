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
	/// ConnectionFolder Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ConnectionFolderConverter))]
	public partial class ConnectionFolder : BusinessBase<ConnectionFolder>, IVEHasBrokenRules, IDisposable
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
		private int _FolderID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int FolderID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FolderID", true);
				if (_MyFolder != null) _FolderID = _MyFolder.FolderID;
				return _FolderID;
			}
		}
		private Folder _MyFolder;
		[System.ComponentModel.DataObjectField(true, true)]
		public Folder MyFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyFolder", true);
				if (_MyFolder == null && _FolderID != 0) _MyFolder = Folder.Get(_FolderID);
				return _MyFolder;
			}
		}
		private int _ParentID;
		private Folder _MyParent;
		public int ParentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ParentID", true);
				if (_MyParent != null) _ParentID = _MyParent.FolderID;
				return _ParentID;
			}
		}
		public Folder MyParent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyParent", true);
				if (_MyParent == null && _ParentID != 0) _MyParent = Folder.Get(_ParentID);
				return _MyParent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyParent", true);
				if (_MyParent == value) return;
				_MyParent = value;
				_ParentID = value.FolderID;
				PropertyHasChanged();
			}
		}
		private string _Name = string.Empty;
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Name", true);
				return _Name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Name", true);
				if (value == null) value = string.Empty;
				if (_Name != value)
				{
					_Name = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Title = string.Empty;
		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Title", true);
				return _Title;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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
		private string _ShortName = string.Empty;
		public string ShortName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ShortName", true);
				return _ShortName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ShortName", true);
				if (value == null) value = string.Empty;
				if (_ShortName != value)
				{
					_ShortName = value;
					PropertyHasChanged();
				}
			}
		}
		private int? _FormatID;
		private Format _MyFormat;
		public int? FormatID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatID", true);
				if (_MyFormat != null) _FormatID = _MyFormat.FormatID;
				return _FormatID;
			}
		}
		public Format MyFormat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyFormat", true);
				if (_MyFormat == null && _FormatID != null) _MyFormat = Format.Get((int)_FormatID);
				return _MyFormat;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyFormat", true);
				if ((_MyFormat == null ? _FormatID : (int?)_MyFormat.FormatID) == (value == null ? null : (int?)value.FormatID)) return;
				_MyFormat = value;
				_FormatID = (value == null ? null : (int?)value.FormatID);
				PropertyHasChanged();
			}
		}
		private double? _ManualOrder;
		public double? ManualOrder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ManualOrder", true);
				return _ManualOrder;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ManualOrder", true);
				if (_ManualOrder != value)
				{
					_ManualOrder = value;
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
			return base.IsDirty || (_MyParent == null ? false : _MyParent.IsDirtyList(list)) || (_MyFormat == null ? false : _MyFormat.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyParent == null ? true : _MyParent.IsValidList(list)) && (_MyFormat == null ? true : _MyFormat.IsValidList(list));
		}
		private static int _ConnectionFolderUnique = 0;
		private static int ConnectionFolderUnique { get { return ++_ConnectionFolderUnique; } }
		private int _MyConnectionFolderUnique = ConnectionFolderUnique;
		public int MyConnectionFolderUnique { get { return _MyConnectionFolderUnique; } }
		protected override object GetIdValue()
		{
			return MyConnectionFolderUnique;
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
					if (_MyParent != null && (hasBrokenRules = _MyParent.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyFormat != null && (hasBrokenRules = _MyFormat.HasBrokenRules) != null) return hasBrokenRules;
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
		~ConnectionFolder() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static ConnectionFolder New(Folder myParent, string name, string shortName)
		{
			return new ConnectionFolder(myParent, name, shortName);
		}
		internal static ConnectionFolder Get(SafeDataReader dr)
		{
			return new ConnectionFolder(dr);
		}
		public ConnectionFolder()
		{
			MarkAsChild();
			_FolderID = Folder.NextFolderID;
			_DTS = DateTime.Now;
			_UsrID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private ConnectionFolder(Folder myParent, string name, string shortName) : this()
		{
			_MyParent = myParent;
			_ParentID = myParent.FolderID;
			_Name = name;
			_ShortName = shortName;
			ValidationRules.CheckRules();
		}
		internal ConnectionFolder(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ConnectionFolder.FetchDR", GetHashCode());
			try
			{
				_FolderID = dr.GetInt32("FolderID");
				_ParentID = dr.GetInt32("ParentID");
				_Name = dr.GetString("Name");
				_Title = dr.GetString("Title");
				_ShortName = dr.GetString("ShortName");
				_FormatID = (int?)dr.GetValue("FormatID");
				_ManualOrder = (double?)dr.GetValue("ManualOrder");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ConnectionFolder.FetchDR", ex);
				throw new DbCslaException("ConnectionFolder.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(Connection myConnection)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Folder.Add(cn, ref _FolderID, _MyParent, myConnection, _Name, _Title, _ShortName, _MyFormat, _ManualOrder, _Config, _DTS, _UsrID);
			MarkOld();
		}
		internal void Update(Connection myConnection)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Folder.Update(cn, ref _FolderID, _ParentID, myConnection.DBID, _Name, _Title, _ShortName, _FormatID, _ManualOrder, _Config, _DTS, _UsrID, ref _LastChanged);
			MarkOld();
		}
		internal void DeleteSelf(Connection myConnection)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Folder.Remove(cn, _FolderID);
			MarkNew();
		}
		#endregion
	}
	// ConnectionFolderConverter
	[Serializable()]
	internal class ConnectionFolderConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ConnectionFolder)
			{
				// Return the ToString value
				return ((ConnectionFolder)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

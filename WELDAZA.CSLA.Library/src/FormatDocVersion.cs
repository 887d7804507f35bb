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
	/// FormatDocVersion Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(FormatDocVersionConverter))]
	public partial class FormatDocVersion : BusinessBase<FormatDocVersion>, IVEHasBrokenRules, IDisposable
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
		private int _VersionID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int VersionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("VersionID", true);
				if (_MyDocVersion != null) _VersionID = _MyDocVersion.VersionID;
				return _VersionID;
			}
		}
		private DocVersion _MyDocVersion;
		[System.ComponentModel.DataObjectField(true, true)]
		public DocVersion MyDocVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyDocVersion", true);
				if (_MyDocVersion == null && _VersionID != 0) _MyDocVersion = DocVersion.Get(_VersionID);
				return _MyDocVersion;
			}
		}
		private int _FolderID;
		private Folder _MyFolder;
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
		public Folder MyFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyFolder", true);
				if (_MyFolder == null && _FolderID != 0) _MyFolder = Folder.Get(_FolderID);
				return _MyFolder;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyFolder", true);
				if (_MyFolder == value) return;
				_MyFolder = value;
				_FolderID = value.FolderID;
				PropertyHasChanged();
			}
		}
		private int _VersionType;
		public int VersionType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("VersionType", true);
				return _VersionType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("VersionType", true);
				if (_VersionType != value)
				{
					_VersionType = value;
					PropertyHasChanged();
				}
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
		private int? _ItemID;
		private Item _MyItem;
		public int? ItemID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				if (_MyItem != null) _ItemID = _MyItem.ItemID;
				return _ItemID;
			}
		}
		public Item MyItem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItem", true);
				if (_MyItem == null && _ItemID != null) _MyItem = Item.Get((int)_ItemID);
				return _MyItem;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyItem", true);
				if ((_MyItem == null ? _ItemID : (int?)_MyItem.ItemID) == (value == null ? null : (int?)value.ItemID)) return;
				_MyItem = value;
				_ItemID = (value == null ? null : (int?)value.ItemID);
				PropertyHasChanged();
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
			return base.IsDirty || (_MyFolder == null ? false : _MyFolder.IsDirtyList(list)) || (_MyItem == null ? false : _MyItem.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyFolder == null ? true : _MyFolder.IsValidList(list)) && (_MyItem == null ? true : _MyItem.IsValidList(list));
		}
		private static int _FormatDocVersionUnique = 0;
		private static int FormatDocVersionUnique { get { return ++_FormatDocVersionUnique; } }
		private int _MyFormatDocVersionUnique = FormatDocVersionUnique;
		public int MyFormatDocVersionUnique { get { return _MyFormatDocVersionUnique; } }
		protected override object GetIdValue()
		{
			return MyFormatDocVersionUnique;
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
					if (_MyFolder != null && (hasBrokenRules = _MyFolder.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyItem != null && (hasBrokenRules = _MyItem.HasBrokenRules) != null) return hasBrokenRules;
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
		~FormatDocVersion() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static FormatDocVersion New(Folder myFolder, string name)
		{
			return new FormatDocVersion(myFolder, name);
		}
		internal static FormatDocVersion Get(SafeDataReader dr)
		{
			return new FormatDocVersion(dr);
		}
		public FormatDocVersion()
		{
			MarkAsChild();
			_VersionID = DocVersion.NextVersionID;
			_DTS = DateTime.Now;
			_UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private FormatDocVersion(Folder myFolder, string name) : this()
		{
			_MyFolder = myFolder;
			_FolderID = myFolder.FolderID;
			_Name = name;
			ValidationRules.CheckRules();
		}
		internal FormatDocVersion(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FormatDocVersion.FetchDR", GetHashCode());
			try
			{
				_VersionID = dr.GetInt32("VersionID");
				_FolderID = dr.GetInt32("FolderID");
				_VersionType = dr.GetInt32("VersionType");
				_Name = dr.GetString("Name");
				_Title = dr.GetString("Title");
				_ItemID = (int?)dr.GetValue("ItemID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FormatDocVersion.FetchDR", ex);
				throw new DbCslaException("FormatDocVersion.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(Format myFormat)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = DocVersion.Add(cn, ref _VersionID, _MyFolder, _VersionType, _Name, _Title, _MyItem, myFormat, _Config, _DTS, _UserID);
			MarkOld();
		}
		internal void Update(Format myFormat)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = DocVersion.Update(cn, ref _VersionID, _FolderID, _VersionType, _Name, _Title, _ItemID, myFormat.FormatID, _Config, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}
		internal void DeleteSelf(Format myFormat)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			DocVersion.Remove(cn, _VersionID);
			MarkNew();
		}
		#endregion
	}
	// FormatDocVersionConverter
	[Serializable()]
	internal class FormatDocVersionConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FormatDocVersion)
			{
				// Return the ToString value
				return ((FormatDocVersion)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

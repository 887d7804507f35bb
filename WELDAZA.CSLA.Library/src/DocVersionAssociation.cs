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
	/// DocVersionAssociation Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DocVersionAssociationConverter))]
	public partial class DocVersionAssociation : BusinessBase<DocVersionAssociation>, IVEHasBrokenRules, IDisposable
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
		private int _AssociationID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int AssociationID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AssociationID", true);
				if (_MyAssociation != null) _AssociationID = _MyAssociation.AssociationID;
				return _AssociationID;
			}
		}
		private Association _MyAssociation;
		[System.ComponentModel.DataObjectField(true, true)]
		public Association MyAssociation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyAssociation", true);
				if (_MyAssociation == null && _AssociationID != 0) _MyAssociation = Association.Get(_AssociationID);
				return _MyAssociation;
			}
		}
		private int _ROFstID;
		private ROFst _MyROFst;
		public int ROFstID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROFstID", true);
				if (_MyROFst != null) _ROFstID = _MyROFst.ROFstID;
				return _ROFstID;
			}
		}
		public ROFst MyROFst
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyROFst", true);
				if (_MyROFst == null && _ROFstID != 0) _MyROFst = ROFst.Get(_ROFstID);
				return _MyROFst;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyROFst", true);
				if (_MyROFst == value) return;
				_MyROFst = value;
				_ROFstID = value.ROFstID;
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
			return base.IsDirty || (_MyROFst == null ? false : _MyROFst.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyROFst == null ? true : _MyROFst.IsValidList(list));
		}
		private static int _DocVersionAssociationUnique = 0;
		private static int DocVersionAssociationUnique { get { return ++_DocVersionAssociationUnique; } }
		private int _MyDocVersionAssociationUnique = DocVersionAssociationUnique;
		public int MyDocVersionAssociationUnique { get { return _MyDocVersionAssociationUnique; } }
		protected override object GetIdValue()
		{
			return MyDocVersionAssociationUnique;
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
					if (_MyROFst != null && (hasBrokenRules = _MyROFst.HasBrokenRules) != null) return hasBrokenRules;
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
		~DocVersionAssociation() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static DocVersionAssociation New(ROFst myROFst)
		{
			return new DocVersionAssociation(myROFst);
		}
		internal static DocVersionAssociation Get(SafeDataReader dr)
		{
			return new DocVersionAssociation(dr);
		}
		public DocVersionAssociation()
		{
			MarkAsChild();
			_AssociationID = Association.NextAssociationID;
			_DTS = DateTime.Now;
			_UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private DocVersionAssociation(ROFst myROFst) : this()
		{
			_MyROFst = myROFst;
			_ROFstID = myROFst.ROFstID;
			ValidationRules.CheckRules();
		}
		internal DocVersionAssociation(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersionAssociation.FetchDR", GetHashCode());
			try
			{
				_AssociationID = dr.GetInt32("AssociationID");
				_ROFstID = dr.GetInt32("ROFstID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersionAssociation.FetchDR", ex);
				throw new DbCslaException("DocVersionAssociation.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(DocVersion myDocVersion)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Association.Add(cn, ref _AssociationID, myDocVersion, _MyROFst, _Config, _DTS, _UserID);
			MarkOld();
		}
		internal void Update(DocVersion myDocVersion)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Association.Update(cn, ref _AssociationID, myDocVersion.VersionID, _ROFstID, _Config, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}
		internal void DeleteSelf(DocVersion myDocVersion)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Association.Remove(cn, _AssociationID);
			MarkNew();
		}
		#endregion
		public int ROFst_RODbID
		{
			get { return MyROFst.RODbID; }
		}
	}
	// DocVersionAssociationConverter
	[Serializable()]
	internal class DocVersionAssociationConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocVersionAssociation)
			{
				// Return the ToString value
				return ((DocVersionAssociation)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

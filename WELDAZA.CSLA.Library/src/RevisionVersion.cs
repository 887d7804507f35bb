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
	/// RevisionVersion Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(RevisionVersionConverter))]
	public partial class RevisionVersion : BusinessBase<RevisionVersion>, IVEHasBrokenRules, IDisposable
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
				if (_MyVersion != null) _VersionID = _MyVersion.VersionID;
				return _VersionID;
			}
		}
		private Version _MyVersion;
		[System.ComponentModel.DataObjectField(true, true)]
		public Version MyVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyVersion", true);
				if (_MyVersion == null && _VersionID != 0) _MyVersion = Version.Get(_VersionID);
				return _MyVersion;
			}
		}
		private int _StageID;
		private Stage _MyStage;
		public int StageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("StageID", true);
				if (_MyStage != null) _StageID = _MyStage.StageID;
				return _StageID;
			}
		}
		public Stage MyStage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyStage", true);
				if (_MyStage == null && _StageID != 0) _MyStage = Stage.Get(_StageID);
				return _MyStage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyStage", true);
				if (_MyStage == value) return;
				_MyStage = value;
				_StageID = value.StageID;
				PropertyHasChanged();
			}
		}
		private byte[] _PDF;
		public byte[] PDF
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PDF", true);
				return _PDF;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("PDF", true);
				if (_PDF != value)
				{
					_PDF = value;
					PropertyHasChanged();
				}
			}
		}
		private byte[] _SummaryPDF;
		public byte[] SummaryPDF
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("SummaryPDF", true);
				return _SummaryPDF;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("SummaryPDF", true);
				if (_SummaryPDF != value)
				{
					_SummaryPDF = value;
					PropertyHasChanged();
				}
			}
		}
		private string _ApprovedXML = string.Empty;
		public string ApprovedXML
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ApprovedXML", true);
				return _ApprovedXML;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ApprovedXML", true);
				if (value == null) value = string.Empty;
				if (_ApprovedXML != value)
				{
					_ApprovedXML = value;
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
			return base.IsDirty || (_MyStage == null ? false : _MyStage.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyStage == null ? true : _MyStage.IsValidList(list));
		}
		private static int _RevisionVersionUnique = 0;
		private static int RevisionVersionUnique { get { return ++_RevisionVersionUnique; } }
		private int _MyRevisionVersionUnique = RevisionVersionUnique;
		public int MyRevisionVersionUnique { get { return _MyRevisionVersionUnique; } }
		protected override object GetIdValue()
		{
			return MyRevisionVersionUnique;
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
					if (_MyStage != null && (hasBrokenRules = _MyStage.HasBrokenRules) != null) return hasBrokenRules;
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
		~RevisionVersion() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static RevisionVersion New(Stage myStage)
		{
			return new RevisionVersion(myStage);
		}
		internal static RevisionVersion Get(SafeDataReader dr)
		{
			return new RevisionVersion(dr);
		}
		public RevisionVersion()
		{
			MarkAsChild();
			_VersionID = Version.NextVersionID;
			_DTS = DateTime.Now;
			_UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private RevisionVersion(Stage myStage) : this()
		{
			_MyStage = myStage;
			_StageID = myStage.StageID;
			ValidationRules.CheckRules();
		}
		internal RevisionVersion(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionVersion.FetchDR", GetHashCode());
			try
			{
				_VersionID = dr.GetInt32("VersionID");
				_StageID = dr.GetInt32("StageID");
				_PDF = (byte[])dr.GetValue("PDF");
				_SummaryPDF = (byte[])dr.GetValue("SummaryPDF");
				_ApprovedXML = dr.GetString("ApprovedXML");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionVersion.FetchDR", ex);
				throw new DbCslaException("RevisionVersion.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(Revision myRevision)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Version.Add(cn, ref _VersionID, myRevision, _MyStage, _PDF, _SummaryPDF, _ApprovedXML, _DTS, _UserID);
			MarkOld();
		}
		internal void Update(Revision myRevision)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Version.Update(cn, ref _VersionID, myRevision.RevisionID, _StageID, _PDF, _SummaryPDF, _ApprovedXML, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}
		internal void DeleteSelf(Revision myRevision)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Version.Remove(cn, _VersionID);
			MarkNew();
		}
		#endregion
	}
	// RevisionVersionConverter
	[Serializable()]
	internal class RevisionVersionConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RevisionVersion)
			{
				// Return the ToString value
				return ((RevisionVersion)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

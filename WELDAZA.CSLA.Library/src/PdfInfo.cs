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
	/// PdfInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(PdfInfoConverter))]
	public partial class PdfInfo : ReadOnlyBase<PdfInfo>, IDisposable
	{
		public event PdfInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<PdfInfo> _CacheList = new List<PdfInfo>();
		protected static void AddToCache(PdfInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(PdfInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<PdfInfo>> _CacheByPrimaryKey = new Dictionary<string, List<PdfInfo>>();
		private static void ConvertListToDictionary()
		{
			List<PdfInfo> remove = new List<PdfInfo>();
			foreach (PdfInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.DocID.ToString() + "_" + tmp.DebugStatus.ToString() + "_" + tmp.TopRow.ToString() + "_" + tmp.PageLength.ToString() + "_" + tmp.LeftMargin.ToString() + "_" + tmp.PageWidth.ToString()))
					_CacheByPrimaryKey[tmp.DocID.ToString() + "_" + tmp.DebugStatus.ToString() + "_" + tmp.TopRow.ToString() + "_" + tmp.PageLength.ToString() + "_" + tmp.LeftMargin.ToString() + "_" + tmp.PageWidth.ToString()] = new List<PdfInfo>();
				_CacheByPrimaryKey[tmp.DocID.ToString() + "_" + tmp.DebugStatus.ToString() + "_" + tmp.TopRow.ToString() + "_" + tmp.PageLength.ToString() + "_" + tmp.LeftMargin.ToString() + "_" + tmp.PageWidth.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (PdfInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static PdfInfo GetCachedByPrimaryKey(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
		{
			ConvertListToDictionary();
			string key = docID.ToString() + "_" + debugStatus.ToString() + "_" + topRow.ToString() + "_" + pageLength.ToString() + "_" + leftMargin.ToString() + "_" + pageWidth.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.DocID.ToString() + "_" + this.DebugStatus.ToString() + "_" + this.TopRow.ToString() + "_" + this.PageLength.ToString() + "_" + this.LeftMargin.ToString() + "_" + this.PageWidth.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<PdfInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(PdfInfoList lst)
		{
			foreach (PdfInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _DocID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int DocID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocID", true);
				return _DocID;
			}
		}
		private int _DebugStatus;
		public int DebugStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DebugStatus", true);
				return _DebugStatus;
			}
		}
		private int _TopRow;
		public int TopRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TopRow", true);
				return _TopRow;
			}
		}
		private int _PageLength;
		public int PageLength
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PageLength", true);
				return _PageLength;
			}
		}
		private int _LeftMargin;
		public int LeftMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("LeftMargin", true);
				return _LeftMargin;
			}
		}
		private int _PageWidth;
		public int PageWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PageWidth", true);
				return _PageWidth;
			}
		}
		private double _PageCount;
		public double PageCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PageCount", true);
				return _PageCount;
			}
		}
		private byte[] _DocPdf;
		public byte[] DocPdf
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocPdf", true);
				return _DocPdf;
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
		}
		protected override object GetIdValue()
		{
			return MyPdfInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _PdfInfoUnique = 0;
		private static int PdfInfoUnique { get { return ++_PdfInfoUnique; } }
		private int _MyPdfInfoUnique = PdfInfoUnique;
		public int MyPdfInfoUnique { get { return _MyPdfInfoUnique; } }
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
		~PdfInfo() { ++_CountFinalized; }
		#endregion
		protected PdfInfo()
		{
			/* require use of factory methods */
			AddToCache(this);
		}
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			RemoveFromDictionaries();
		}
		private Pdf _Editable;
		private IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules hasBrokenRules = null;
				if (_Editable != null)
					hasBrokenRules = _Editable.HasBrokenRules;
				return hasBrokenRules;
			}
		}
		public Pdf Get()
		{
			return _Editable = Pdf.Get(_DocID, _DebugStatus, _TopRow, _PageLength, _LeftMargin, _PageWidth);
		}
		public static void Refresh(Pdf tmp)
		{
			string key = tmp.DocID.ToString() + "_" + tmp.DebugStatus.ToString() + "_" + tmp.TopRow.ToString() + "_" + tmp.PageLength.ToString() + "_" + tmp.LeftMargin.ToString() + "_" + tmp.PageWidth.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (PdfInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Pdf tmp)
		{
			_DebugStatus = tmp.DebugStatus;
			_TopRow = tmp.TopRow;
			_PageLength = tmp.PageLength;
			_LeftMargin = tmp.LeftMargin;
			_PageWidth = tmp.PageWidth;
			_PageCount = tmp.PageCount;
			_DocPdf = tmp.DocPdf;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_PdfInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static void Refresh(Document myDocument, DocumentPdf tmp)
		{
			string key = myDocument.DocID.ToString() + "_" + tmp.DebugStatus.ToString() + "_" + tmp.TopRow.ToString() + "_" + tmp.PageLength.ToString() + "_" + tmp.LeftMargin.ToString() + "_" + tmp.PageWidth.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (PdfInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(myDocument, tmp);
		}
		protected virtual void RefreshFields(Document myDocument, DocumentPdf tmp)
		{
			_DebugStatus = tmp.DebugStatus;
			_TopRow = tmp.TopRow;
			_PageLength = tmp.PageLength;
			_LeftMargin = tmp.LeftMargin;
			_PageWidth = tmp.PageWidth;
			_PageCount = tmp.PageCount;
			_DocPdf = tmp.DocPdf;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_PdfInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static PdfInfo Get(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
		{
			try
			{
				PdfInfo tmp = GetCachedByPrimaryKey(docID, debugStatus, topRow, pageLength, leftMargin, pageWidth);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<PdfInfo>(new PKCriteria(docID, debugStatus, topRow, pageLength, leftMargin, pageWidth));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up PdfInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on PdfInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal PdfInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PdfInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PdfInfo.Constructor", ex);
				throw new DbCslaException("PdfInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _DocID;
			public int DocID
			{ get { return _DocID; } }
			private int _DebugStatus;
			public int DebugStatus
			{ get { return _DebugStatus; } }
			private int _TopRow;
			public int TopRow
			{ get { return _TopRow; } }
			private int _PageLength;
			public int PageLength
			{ get { return _PageLength; } }
			private int _LeftMargin;
			public int LeftMargin
			{ get { return _LeftMargin; } }
			private int _PageWidth;
			public int PageWidth
			{ get { return _PageWidth; } }
			public PKCriteria(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
			{
				_DocID = docID;
				_DebugStatus = debugStatus;
				_TopRow = topRow;
				_PageLength = pageLength;
				_LeftMargin = leftMargin;
				_PageWidth = pageWidth;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PdfInfo.ReadData", GetHashCode());
			try
			{
				_DocID = dr.GetInt32("DocID");
				_DebugStatus = dr.GetInt32("DebugStatus");
				_TopRow = dr.GetInt32("TopRow");
				_PageLength = dr.GetInt32("PageLength");
				_LeftMargin = dr.GetInt32("LeftMargin");
				_PageWidth = dr.GetInt32("PageWidth");
				_PageCount = dr.GetDouble("PageCount");
				_DocPdf = (byte[])dr.GetValue("DocPdf");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PdfInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("PdfInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PdfInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getPdf";
						cm.Parameters.AddWithValue("@DocID", criteria.DocID);
						cm.Parameters.AddWithValue("@DebugStatus", criteria.DebugStatus);
						cm.Parameters.AddWithValue("@TopRow", criteria.TopRow);
						cm.Parameters.AddWithValue("@PageLength", criteria.PageLength);
						cm.Parameters.AddWithValue("@LeftMargin", criteria.LeftMargin);
						cm.Parameters.AddWithValue("@PageWidth", criteria.PageWidth);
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
					// removing of item only needed for local data portal
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PdfInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("PdfInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(PdfInfo tmp) { }
		}
		[Serializable()]
		private class PdfInfoExtension : extensionBase
		{
		}
		private PdfInfoExtension _PdfInfoExtension = new PdfInfoExtension();
		#endregion
	}
	public class PdfInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is PdfInfo)
			{
				// Return the ToString value
				return ((PdfInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

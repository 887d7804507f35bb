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
using System.Text;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ItemInfoList Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ItemInfoListConverter))]
	public partial class ItemInfoList : ReadOnlyListBase<ItemInfoList, ItemInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region Business Methods
		internal new IList<ItemInfo> Items
		{ get { return base.Items; } }
		public void AddEvents()
		{
			foreach (ItemInfo tmp in this)
				tmp.Changed += new ItemInfoEvent(tmp_Changed);
		}
		void tmp_Changed(object sender)
		{
			for (int i = 0; i < Count; i++)
			{
				if (base[i] == sender)
					this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
			}
		}
		private bool _RefreshingList = false;
		public bool RefreshingList
		{
			get { return _RefreshingList; }
		}
		public void AddItemInfo(ItemInfo itemInfo)
		{
			_RefreshingList = true;
			IsReadOnly = false;
			this.Add(itemInfo);
			IsReadOnly = true;
			_RefreshingList = false;
		}
		public static event ItemInfoListCCEvent ConsistencyCheckUpdated;
		private static void OnConsistencyCheckUpdated(object sender, ItemInfoListCCEventArgs args)
		{
			if (ConsistencyCheckUpdated != null) ConsistencyCheckUpdated(sender, args);
		}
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
		~ItemInfoList() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			foreach (ItemInfo tmp in this)
				tmp.Changed -= new ItemInfoEvent(tmp_Changed);
		}
		#endregion
		#region Factory Methods
		public static ItemInfoList GetList(int? itemID, int fromType)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new ItemIDCriteria(itemID, fromType));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetList", ex);
			}
		}
		public static ItemInfoList GetByContentID(int contentID)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new ContentIDCriteria(contentID));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetByContentID", ex);
			}
		}
		public static ItemInfoList GetAllInconsistencies(int versionID)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new InconsistenciesCriteria(versionID));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetAllInconsistencies", ex);
			}
		}
		public static ItemInfoList GetListFromTextSearch(string docVersionList, string stepTypeList, string searchString, int caseSensitive, ItemSearchIncludeLinks includeLinks, bool stepsOnly, bool includeSpecialCharacters, string unitPrefix)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new TextSearchCriteria(docVersionList, stepTypeList, searchString, caseSensitive, includeLinks, stepsOnly, includeSpecialCharacters, unitPrefix));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetListFromTextSearch", ex);
			}
		}
		public static ItemInfoList GetListFromAnnotationSearch(string docVersionList, string stepTypeList, string annotationTypeList, string searchString, bool caseSensitive, string unitPrefix)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new AnnotationSearchCriteria(docVersionList, stepTypeList, annotationTypeList, searchString, caseSensitive, unitPrefix));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetListFromAnnotationSearch", ex);
			}
		}
		public static ItemInfoList GetListFromROSearch(string docVersionList, string stepTypeList, string roSearchString, string unitPrefix)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new ROSearchCriteria(docVersionList, stepTypeList, roSearchString, unitPrefix));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetListFromROSearch", ex);
			}
		}
		public static ItemInfoList GetListFromTransitionSearch(string docVersionList, int tranType, string tranCategory, string stepTypeList)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new TransitionSearchCriteria(docVersionList, tranType, tranCategory, stepTypeList));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetListFromTransitionSearch", ex);
			}
		}
		/// <summary>
		/// The procedures that an approval of the given procedures brings along: the given ones and
		/// those that their transitions reach. Each one read is reported through ConsistencyCheckUpdated.
		/// </summary>
		public static ItemInfoList GetMoreProcedures(List<ProcedureInfo> myProcs)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				foreach (ProcedureInfo pi in myProcs)
					sb.Append((sb.Length > 0 ? "," : "") + pi.ItemID.ToString());
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new MoreProceduresCriteria(sb.ToString()));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				int count = 0;
				foreach (ProcedureInfo pi in tmp)
					OnConsistencyCheckUpdated(tmp, new ItemInfoListCCEventArgs(pi, ++count));
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetMoreProcedures", ex);
			}
		}
		private ItemInfoList()
		{ /* require use of factory methods */ }
		#endregion
		#region Data Access Portal
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		[Serializable()]
		private class ItemIDCriteria
		{
			public ItemIDCriteria(int? itemID, int fromType)
			{
				_ItemID = itemID;
				_FromType = fromType;
			}
			private int? _ItemID;
			public int? ItemID
			{
				get { return _ItemID; }
				set { _ItemID = value; }
			}
			private int _FromType;
			public int FromType
			{
				get { return _FromType; }
				set { _FromType = value; }
			}
		}
		private void DataPortal_Fetch(ItemIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchList", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_ListItems";
						cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						cm.Parameters.AddWithValue("@FromType", criteria.FromType);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								ItemInfo itemInfo = null;
								switch ((E_FromType)dr.GetInt32("FromType"))
								{
									case E_FromType.Procedure:
										itemInfo = new ProcedureInfo(dr);
										break;
									case E_FromType.Section:
										itemInfo = new SectionInfo(dr);
										break;
									default:
										itemInfo = new StepInfo(dr);
										break;
								}
								this.Add(itemInfo);
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchList", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchList", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class ContentIDCriteria
		{
			public ContentIDCriteria(int contentID)
			{
				_ContentID = contentID;
			}
			private int _ContentID;
			public int ContentID
			{
				get { return _ContentID; }
				set { _ContentID = value; }
			}
		}
		private void DataPortal_Fetch(ContentIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchByContentID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getItemsByContentID";
						cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								this.Add(new ItemInfo(dr));
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchByContentID", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchByContentID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class InconsistenciesCriteria
		{
			public InconsistenciesCriteria(int versionID)
			{
				_VersionID = versionID;
			}
			private int _VersionID;
			public int VersionID
			{
				get { return _VersionID; }
				set { _VersionID = value; }
			}
		}
		private void DataPortal_Fetch(InconsistenciesCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchAllInconsistencies", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_GetAllInconsistencies";
						cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								this.Add(new ProcedureInfo(dr));
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchAllInconsistencies", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchAllInconsistencies", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class TextSearchCriteria
		{
			public TextSearchCriteria(string docVersionList, string stepTypeList, string searchString, int caseSensitive, ItemSearchIncludeLinks includeLinks, bool stepsOnly, bool includeSpecialCharacters, string unitPrefix)
			{
				_DocVersionList = docVersionList;
				_StepTypeList = stepTypeList;
				_SearchString = searchString;
				_CaseSensitive = caseSensitive;
				_IncludeLinks = includeLinks;
				_StepsOnly = stepsOnly;
				_IncludeSpecialCharacters = includeSpecialCharacters;
				_UnitPrefix = unitPrefix;
			}
			private string _DocVersionList;
			public string DocVersionList
			{
				get { return _DocVersionList; }
				set { _DocVersionList = value; }
			}
			private string _StepTypeList;
			public string StepTypeList
			{
				get { return _StepTypeList; }
				set { _StepTypeList = value; }
			}
			private string _SearchString;
			public string SearchString
			{
				get { return _SearchString; }
				set { _SearchString = value; }
			}
			private int _CaseSensitive;
			public int CaseSensitive
			{
				get { return _CaseSensitive; }
				set { _CaseSensitive = value; }
			}
			private ItemSearchIncludeLinks _IncludeLinks;
			public ItemSearchIncludeLinks IncludeLinks
			{
				get { return _IncludeLinks; }
				set { _IncludeLinks = value; }
			}
			private bool _StepsOnly;
			public bool StepsOnly
			{
				get { return _StepsOnly; }
				set { _StepsOnly = value; }
			}
			private bool _IncludeSpecialCharacters;
			public bool IncludeSpecialCharacters
			{
				get { return _IncludeSpecialCharacters; }
				set { _IncludeSpecialCharacters = value; }
			}
			private string _UnitPrefix;
			public string UnitPrefix
			{
				get { return _UnitPrefix; }
				set { _UnitPrefix = value; }
			}
		}
		private void DataPortal_Fetch(TextSearchCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchListFromTextSearch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_SearchItemAndChildren";
						cm.Parameters.AddWithValue("@DocVersionList", criteria.DocVersionList);
						cm.Parameters.AddWithValue("@StepTypeList", criteria.StepTypeList);
						cm.Parameters.AddWithValue("@SearchString", criteria.SearchString);
						cm.Parameters.AddWithValue("@CaseSensitive", criteria.CaseSensitive);
						cm.Parameters.AddWithValue("@IncludeLinks", (int)criteria.IncludeLinks);
						cm.Parameters.AddWithValue("@StepsOnly", criteria.StepsOnly);
						cm.Parameters.AddWithValue("@IncludeSpecialCharacters", criteria.IncludeSpecialCharacters);
						cm.Parameters.AddWithValue("@UnitPrefix", criteria.UnitPrefix);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								ItemInfo itemInfo = null;
								switch ((E_FromType)dr.GetInt32("FromType"))
								{
									case E_FromType.Procedure:
										itemInfo = new ProcedureInfo(dr);
										break;
									case E_FromType.Section:
										itemInfo = new SectionInfo(dr);
										break;
									default:
										itemInfo = new StepInfo(dr);
										break;
								}
								this.Add(itemInfo);
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchListFromTextSearch", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchListFromTextSearch", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class AnnotationSearchCriteria
		{
			public AnnotationSearchCriteria(string docVersionList, string stepTypeList, string annotationTypeList, string searchString, bool caseSensitive, string unitPrefix)
			{
				_DocVersionList = docVersionList;
				_StepTypeList = stepTypeList;
				_AnnotationTypeList = annotationTypeList;
				_SearchString = searchString;
				_CaseSensitive = caseSensitive;
				_UnitPrefix = unitPrefix;
			}
			private string _DocVersionList;
			public string DocVersionList
			{
				get { return _DocVersionList; }
				set { _DocVersionList = value; }
			}
			private string _StepTypeList;
			public string StepTypeList
			{
				get { return _StepTypeList; }
				set { _StepTypeList = value; }
			}
			private string _AnnotationTypeList;
			public string AnnotationTypeList
			{
				get { return _AnnotationTypeList; }
				set { _AnnotationTypeList = value; }
			}
			private string _SearchString;
			public string SearchString
			{
				get { return _SearchString; }
				set { _SearchString = value; }
			}
			private bool _CaseSensitive;
			public bool CaseSensitive
			{
				get { return _CaseSensitive; }
				set { _CaseSensitive = value; }
			}
			private string _UnitPrefix;
			public string UnitPrefix
			{
				get { return _UnitPrefix; }
				set { _UnitPrefix = value; }
			}
		}
		private void DataPortal_Fetch(AnnotationSearchCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchListFromAnnotationSearch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_SearchAnnotationItemAndChildren";
						cm.Parameters.AddWithValue("@DocVersionList", criteria.DocVersionList);
						cm.Parameters.AddWithValue("@StepTypeList", criteria.StepTypeList);
						cm.Parameters.AddWithValue("@AnnotationTypeList", criteria.AnnotationTypeList);
						cm.Parameters.AddWithValue("@SearchString", criteria.SearchString);
						cm.Parameters.AddWithValue("@CaseSensitive", criteria.CaseSensitive);
						cm.Parameters.AddWithValue("@UnitPrefix", criteria.UnitPrefix);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								ItemInfo itemInfo = null;
								switch ((E_FromType)dr.GetInt32("FromType"))
								{
									case E_FromType.Procedure:
										itemInfo = new ProcedureInfo(dr);
										break;
									case E_FromType.Section:
										itemInfo = new SectionInfo(dr);
										break;
									default:
										itemInfo = new StepInfo(dr);
										break;
								}
								this.Add(itemInfo);
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchListFromAnnotationSearch", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchListFromAnnotationSearch", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class ROSearchCriteria
		{
			public ROSearchCriteria(string docVersionList, string stepTypeList, string roSearchString, string unitPrefix)
			{
				_DocVersionList = docVersionList;
				_StepTypeList = stepTypeList;
				_ROSearchString = roSearchString;
				_UnitPrefix = unitPrefix;
			}
			private string _DocVersionList;
			public string DocVersionList
			{
				get { return _DocVersionList; }
				set { _DocVersionList = value; }
			}
			private string _StepTypeList;
			public string StepTypeList
			{
				get { return _StepTypeList; }
				set { _StepTypeList = value; }
			}
			private string _ROSearchString;
			public string ROSearchString
			{
				get { return _ROSearchString; }
				set { _ROSearchString = value; }
			}
			private string _UnitPrefix;
			public string UnitPrefix
			{
				get { return _UnitPrefix; }
				set { _UnitPrefix = value; }
			}
		}
		private void DataPortal_Fetch(ROSearchCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchListFromROSearch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_SearchROItemAndChildren";
						cm.Parameters.AddWithValue("@DocVersionList", criteria.DocVersionList);
						cm.Parameters.AddWithValue("@StepTypeList", criteria.StepTypeList);
						cm.Parameters.AddWithValue("@ROSearchString", criteria.ROSearchString);
						cm.Parameters.AddWithValue("@UnitPrefix", criteria.UnitPrefix);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								ItemInfo itemInfo = null;
								switch ((E_FromType)dr.GetInt32("FromType"))
								{
									case E_FromType.Procedure:
										itemInfo = new ProcedureInfo(dr);
										break;
									case E_FromType.Section:
										itemInfo = new SectionInfo(dr);
										break;
									default:
										itemInfo = new StepInfo(dr);
										break;
								}
								this.Add(itemInfo);
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchListFromROSearch", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchListFromROSearch", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class TransitionSearchCriteria
		{
			public TransitionSearchCriteria(string docVersionList, int tranType, string tranCategory, string stepTypeList)
			{
				_DocVersionList = docVersionList;
				_TranType = tranType;
				_TranCategory = tranCategory;
				_StepTypeList = stepTypeList;
			}
			private string _DocVersionList;
			public string DocVersionList
			{
				get { return _DocVersionList; }
				set { _DocVersionList = value; }
			}
			private int _TranType;
			public int TranType
			{
				get { return _TranType; }
				set { _TranType = value; }
			}
			private string _TranCategory;
			public string TranCategory
			{
				get { return _TranCategory; }
				set { _TranCategory = value; }
			}
			private string _StepTypeList;
			public string StepTypeList
			{
				get { return _StepTypeList; }
				set { _StepTypeList = value; }
			}
		}
		private void DataPortal_Fetch(TransitionSearchCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchListFromTransitionSearch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_SearchTransitions";
						cm.Parameters.AddWithValue("@DocVersionList", criteria.DocVersionList);
						cm.Parameters.AddWithValue("@TranType", criteria.TranType);
						cm.Parameters.AddWithValue("@TranCategory", criteria.TranCategory);
						cm.Parameters.AddWithValue("@StepTypeList", criteria.StepTypeList);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								ItemInfo itemInfo = null;
								switch ((E_FromType)dr.GetInt32("FromType"))
								{
									case E_FromType.Procedure:
										itemInfo = new ProcedureInfo(dr);
										break;
									case E_FromType.Section:
										itemInfo = new SectionInfo(dr);
										break;
									default:
										itemInfo = new StepInfo(dr);
										break;
								}
								this.Add(itemInfo);
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchListFromTransitionSearch", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchListFromTransitionSearch", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class MoreProceduresCriteria
		{
			public MoreProceduresCriteria(string procedureList)
			{
				_ProcedureList = procedureList;
			}
			private string _ProcedureList;
			public string ProcedureList
			{
				get { return _ProcedureList; }
				set { _ProcedureList = value; }
			}
		}
		private void DataPortal_Fetch(MoreProceduresCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchMoreProcedures", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_GetMoreProcedures";
						cm.Parameters.AddWithValue("@ProcedureList", criteria.ProcedureList);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
							{
								this.Add(new ProcedureInfo(dr));
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchMoreProcedures", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchMoreProcedures", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		#endregion
		#region ICustomTypeDescriptor impl
		public String GetClassName()
		{ return TypeDescriptor.GetClassName(this, true); }
		public AttributeCollection GetAttributes()
		{ return TypeDescriptor.GetAttributes(this, true); }
		public String GetComponentName()
		{ return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter()
		{ return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent()
		{ return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty()
		{ return TypeDescriptor.GetDefaultProperty(this, true); }
		public object GetEditor(Type editorBaseType)
		{ return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{ return TypeDescriptor.GetEvents(this, attributes, true); }
		public EventDescriptorCollection GetEvents()
		{ return TypeDescriptor.GetEvents(this, true); }
		public object GetPropertyOwner(PropertyDescriptor pd)
		{ return this; }
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{ return GetProperties(); }
		public PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
			for (int i = 0; i < this.Items.Count; i++)
			{
				ItemInfoListPropertyDescriptor pd = new ItemInfoListPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			return pds;
		}
		#endregion
	} // Class
	#region Property Descriptor
	public partial class ItemInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ItemInfo Item { get { return (ItemInfo)_Item; } }
		public ItemInfoListPropertyDescriptor(ItemInfoList collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class ItemInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemInfoList)
			{
				return ((ItemInfoList)value).Items.Count.ToString() + " Items";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace

using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
	public partial class ItemInfoList
	{
		/// <summary>
		/// The items whose PreviousID is previousID (ItemInfo.NextItems).
		/// </summary>
		public static ItemInfoList GetNext(int previousID)
		{
			try
			{
				ItemInfoList tmp = DataPortal.Fetch<ItemInfoList>(new NextCriteria(previousID));
				ItemInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfoList.GetNext", ex);
			}
		}
		[Serializable()]
		private class NextCriteria
		{
			public NextCriteria(int previousID)
			{
				_PreviousID = previousID;
			}
			private int _PreviousID;
			public int PreviousID
			{
				get { return _PreviousID; }
				set { _PreviousID = value; }
			}
		}
		private void DataPortal_Fetch(NextCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfoList.DataPortal_FetchNext", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getNextItems";
						cm.Parameters.AddWithValue("@PreviousID", criteria.PreviousID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfoList.DataPortal_FetchNext", ex);
				throw new DbCslaException("ItemInfoList.DataPortal_FetchNext", ex);
			}
			this.RaiseListChangedEvents = true;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// The Items changed since a row version: each ItemID with its row version as a number.
    /// </summary>
    [Serializable()]
    public class SessionChangedItems : CommandBase
    {
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Business Methods

        #region Properties

        private long _LastChanged;
        public long LastChanged
        {
            get { return this._LastChanged; }
            set { _LastChanged = value; }
        }

        private Dictionary<int, long> _ChangedItems = new Dictionary<int, long>();
        public Dictionary<int, long> ChangedItems
        {
            get { return this._ChangedItems; }
        }

        #endregion Properties

        #region DataPortal Execute
        public static Dictionary<int, long> Execute(long lastChanged)
        {
            SessionChangedItems transAction = new SessionChangedItems() { LastChanged = lastChanged };
            transAction = DataPortal.Execute<SessionChangedItems>(transAction);
            return transAction.ChangedItems;
        }
        #endregion DataPortal Execute

        #region DataPortal Override

        #region DataPortal_Execute

        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_SessionChangedItems", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.Parameters.AddWithValue("@LastChanged", this.LastChanged);
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                                _ChangedItems[dr.GetInt32("ItemID")] = dr.GetInt64("LastChanged");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Session Changed Items Error", ex);
                throw new ApplicationException("Failure on Session Changed Items", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods
    }
}

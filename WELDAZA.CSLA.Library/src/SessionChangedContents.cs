using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// The Contents changed since a row version: each ContentID with its row version as a number.
    /// </summary>
    [Serializable()]
    public class SessionChangedContents : CommandBase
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

        private Dictionary<int, long> _ChangedContents = new Dictionary<int, long>();
        public Dictionary<int, long> ChangedContents
        {
            get { return this._ChangedContents; }
        }

        #endregion Properties

        #region DataPortal Execute
        public static Dictionary<int, long> Execute(long lastChanged)
        {
            SessionChangedContents transAction = new SessionChangedContents() { LastChanged = lastChanged };
            transAction = DataPortal.Execute<SessionChangedContents>(transAction);
            return transAction.ChangedContents;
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
                    using (SqlCommand cm = new SqlCommand("vesp_SessionChangedContents", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.Parameters.AddWithValue("@LastChanged", this.LastChanged);
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                                _ChangedContents[dr.GetInt32("ContentID")] = dr.GetInt64("LastChanged");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Session Changed Contents Error", ex);
                throw new ApplicationException("Failure on Session Changed Contents", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods
    }
}

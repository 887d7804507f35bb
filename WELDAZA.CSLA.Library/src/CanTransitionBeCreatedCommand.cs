using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    public class CanTransitionBeCreatedCommand : CommandBase
    {
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Business Methods

        #region Properties

        private int _FromID;
        public int FromID
        {
            get { return _FromID; }
            set { _FromID = value; }
        }
        private int _ToID;
        public int ToID
        {
            get { return _ToID; }
            set { _ToID = value; }
        }
        private ProposedTransition _MyProposedTransition = new ProposedTransition();
        public ProposedTransition MyProposedTransition
        {
            get { return _MyProposedTransition; }
        }

        #endregion Properties

        #region DataPortal Execute
        public static ProposedTransition Execute(int fromID, int toID)
        {
            CanTransitionBeCreatedCommand cmd = new CanTransitionBeCreatedCommand() { FromID = fromID, ToID = toID };
            cmd = DataPortal.Execute<CanTransitionBeCreatedCommand>(cmd);
            return cmd.MyProposedTransition;
        }
        #endregion DataPortal Execute

        #region DataPortal_Execute
        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_CanTransitionBeCreated", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = Database.DefaultTimeout;
                        cm.Parameters.AddWithValue("@FromID", FromID);
                        cm.Parameters.AddWithValue("@ToID", ToID);
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (dr.Read())
                            {
                                _MyProposedTransition.Status = dr.GetInt32("Status");
                                _MyProposedTransition.FromStep = dr.GetString("FromStep");
                                _MyProposedTransition.FromAppl = dr.GetString("FromAppl");
                                _MyProposedTransition.ToStep = dr.GetString("ToStep");
                                _MyProposedTransition.ToAppl = dr.GetString("ToAppl");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("CanTransitionBeCreatedCommand Error", ex);
                throw new DbCslaException("CanTransitionBeCreatedCommand.DataPortal_Execute", ex);
            }
        }
        #endregion DataPortal_Execute
        #endregion Business Methods
    }
}

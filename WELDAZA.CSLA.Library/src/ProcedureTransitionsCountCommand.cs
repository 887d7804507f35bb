using Csla;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Count the number of transitions in a procedure.
    /// </summary>
    [Serializable()]
    public class ProcedureTransitionsCountCommand : CommandBase
    {
        /// <summary>
        /// Filled on the server by DataPortal_Execute and read on the client from the command
        /// object that comes back.
        /// </summary>
        private int _ProcedureTransitionsCount;
        private int _ItemID;

        /// <summary>
        /// The count of transition in a procedure.
        /// </summary>
        public int ProcedureTransitionsCount
        {
            get { return _ProcedureTransitionsCount; }
        }

        /// <summary>
        /// ItemID of procedure.
        /// </summary>
        public int ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }

        /// <summary>
        /// Count the transitions in a procedures.
        /// </summary>
        /// <param name="itemID">ItemID of the proc.</param>
        /// <returns>Number of transitions in the procedure.</returns>
        public static int Execute(int itemID)
        {
            ProcedureTransitionsCountCommand cmd = new ProcedureTransitionsCountCommand();
            cmd.ItemID = itemID;
            // DataPortal.Execute returns the executed command, which can be a different instance,
            // so the count must be read from the returned object.
            cmd = DataPortal.Execute<ProcedureTransitionsCountCommand>(cmd);
            return cmd.ProcedureTransitionsCount;
        }

        /// <summary>
        /// Do not allow new.
        /// </summary>
        private ProcedureTransitionsCountCommand() { }

        /// <summary>
        /// Server side execution for ProcedureTransitionsCounts.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_ProcedureTransitionsCount", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.Parameters.AddWithValue("ItemID", this._ItemID);
                        // ExecuteScalar returns the first column of the first row. The int cast
                        // throws if the procedure returns no row, DBNull or a non-int value.
                        _ProcedureTransitionsCount = (int)cm.ExecuteScalar();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging happens only when error logging is enabled, but the exception is always
                // rethrown wrapped in ApplicationException.
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ProcedureTransitionsCountCommand Error", ex);
                throw new ApplicationException("Failure on ProcedureTransitionsCountCommand", ex);
            }
        }

        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
}

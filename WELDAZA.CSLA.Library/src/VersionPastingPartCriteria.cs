/*
 * Carries a version id, a start item id, a timestamp and a user id as one serializable criteria
 * object, so the values can travel together through the CSLA data portal.
 */
using System;
using System.Security.Principal;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Csla;


namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A plain holder of four values with no validation. Any value, including a null user id, is
    /// accepted and returned unchanged.
    /// </summary>
    [Serializable()]
    public class VersionPastingPartCriteria
    {
        #region Fields

        private int _VersionID;

        private int _StartItemID;

        private DateTime _DTS;

        private string _UserID;

        #endregion


        #region Constructors

        /// <summary>
        /// Stores the four arguments as given, so DTS keeps whatever DateTime kind the caller
        /// passes.
        /// </summary>
        public VersionPastingPartCriteria(int versionID, int startItemID, DateTime dts, string userID)
        {
            _VersionID = versionID;

            _StartItemID = startItemID;

            _DTS = dts;

            _UserID = userID;
        }

        #endregion

        #region Properties

        public int VersionID
        {
            get
            {
                return _VersionID;
            }
            set
            {
                _VersionID = value;
            }
        }

        public int StartItemID
        {
            get
            {
                return _StartItemID;
            }
            set
            {
                _StartItemID = value;
            }
        }

        public DateTime DTS
        {
            get
            {
                return _DTS;
            }
            set
            {
                _DTS = value;
            }
        }


        public string UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;
            }
        }

        #endregion
    }
}

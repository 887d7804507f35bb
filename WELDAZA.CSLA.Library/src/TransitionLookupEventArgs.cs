namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Class file for remote lookup.
    /// </summary>
    public class TransitionLookupEventArgs
    {
        /// <summary>
        /// ProcID and UnitID together choose which procedure is fetched and which applicability
        /// unit it is resolved for.
        /// </summary>
        private int _ProcID;
        private int _UnitID;
        private DocVersionInfo _MyDocVersion;
        private TransitionLookup _MyTranLookup;

        /// <summary>
        /// Procedure id for lookup.
        /// </summary>
        public int ProcID
        {
            get { return _ProcID; }
            set { _ProcID = value; }
        }

        /// <summary>
        /// New unit for lookup.
        /// </summary>
        public int UnitID
        {
            get { return _UnitID; }
            set { _UnitID = value; }
        }

        /// <summary>
        /// Doc version of the procedure.
        /// </summary>
        public DocVersionInfo MyDocVersion
        {
            get { return _MyDocVersion; }
            set { _MyDocVersion = value; }
        }

        /// <summary>
        /// Transition lookup once it is retrieved.
        /// </summary>
        public TransitionLookup MyTranLookup
        {
            get { return _MyTranLookup; }
            set { _MyTranLookup = value; }
        }
        /// <summary>
        /// Construct helper class.
        /// </summary>
        /// <param name="procID">Procedure id for lookup.</param>
        /// <param name="unitID">Unit unit for lookup.</param>
        /// <param name="dvi">DocVersionInfo it cam from</param>
        /// <param name="tl">Transition lookup needed (basically null).</param>

        public TransitionLookupEventArgs(int procID, int unitID, DocVersionInfo dvi, TransitionLookup tl)
        {
            _ProcID = procID;
            _UnitID = unitID;
            _MyDocVersion = dvi;
            _MyTranLookup = tl;
        }
    }
}

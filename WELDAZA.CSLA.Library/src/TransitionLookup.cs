using System;
using System.Collections.Generic;
namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Event handler for the lookup retrieval.
    /// </summary>
    /// <param name="sender">Object making the request.</param>
    /// <param name="args">Parameters for the request.</param>
    /// <returns>ProcedureInfo of the new lookup</returns>
    public delegate ProcedureInfo TransitionLookupEvent(object sender, TransitionLookupEventArgs args);

    /// <summary>
    /// Class to handle transition lookup requests for specific applicability units.
    /// </summary>
    public class TransitionLookup
    {
        /// <summary>
        /// Keyed first by procedure ItemID and then by item ItemID, so one object can resolve items
        /// from several loaded procedures.
        /// </summary>
        private TransitionLookupEvent _NewLookupNeeded;
        private Dictionary<int, Dictionary<int, ItemInfo>> _MyLookups;
        private int _ApplicabilityUnit;

        /// <summary>
        /// Event to be used to ask for lookups from other procs.
        /// </summary>
        public event TransitionLookupEvent NewLookupNeeded
        {
            add { this._NewLookupNeeded += value; }
            remove { this._NewLookupNeeded -= value; }
        }

        /// <summary>
        /// Lookup for resolving items to itemID.
        /// </summary>
        public Dictionary<int, Dictionary<int, ItemInfo>> MyLookups
        {
            get { return _MyLookups; }
            set { _MyLookups = value; }
        }

        /// <summary>
        /// Applicabiltiy unit this transition lookup is to be resolved for.
        /// </summary>
        public int ApplicabilityUnit
        {
            get { return _ApplicabilityUnit; }
            set { _ApplicabilityUnit = value; }
        }

        /// <summary>
        /// Construct the lookup.
        /// </summary>
        /// <param name="applicabilityUnit">Applicabilty this lookup is valid for.</param>
        /// <param name="procID">Procedure id of loaded procedure.</param>
        /// <param name="mylookup">Lookup of other procedures loaded.</param>
        public TransitionLookup(int applicabilityUnit, int procID, Dictionary<int, ItemInfo> mylookup)
        {
            // The starting procedure's lookup is registered first. A null lookup is accepted and
            // is skipped by the searches below.
            _MyLookups = new Dictionary<int, Dictionary<int, ItemInfo>>();
            _MyLookups.Add(procID, mylookup);
            _ApplicabilityUnit = applicabilityUnit;
        }

        /// <summary>
        /// Add lookup of other procedures to lookup.
        /// </summary>
        /// <param name="procID">Procedure id needed.</param>
        /// <param name="mylookup">Lookup to add.</param>
        public void AddProcLookup(int procID, Dictionary<int, ItemInfo> mylookup)
        {
            // The first lookup registered for a procedure wins. A later one for the same procID is
            // ignored; it neither replaces the first nor throws.
            if (!this._MyLookups.ContainsKey(procID))
                this._MyLookups.Add(procID, mylookup);
        }

        /// <summary>
        /// Key to retrieve item info.
        /// </summary>
        /// <param name="itemID">ItemID needed.</param>
        /// <returns>ItemInfo associated with itemID.</returns>
        public ItemInfo this[int itemID]
        {
            get
            {
                // Searches every procedure's lookup and returns the first hit, in dictionary
                // enumeration order. Returns null when the ItemID is in none of them.
                foreach (Dictionary<int, ItemInfo> ii in MyLookups.Values)
                {
                    if (ii != null && ii.ContainsKey(itemID))
                        return ii[itemID];
                }
                return null;
            }
        }

        /// <summary>
        /// Does the lookup have this itemID in any of the lookups that we have.
        /// </summary>
        /// <param name="itemID">ItemID needed.</param>
        /// <returns>True/False if found.</returns>
        public bool ContainsKey(int itemID)
        {
            // Same search as the indexer, so a true result means this[itemID] finds a stored
            // entry.
            foreach (Dictionary<int, ItemInfo> ii in MyLookups.Values)
            {
                if (ii != null && ii.ContainsKey(itemID))
                    return true;
            }
            return false;
        }
    }
}

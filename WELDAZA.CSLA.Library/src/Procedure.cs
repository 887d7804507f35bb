using System;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Item type business object (editable root object).
    /// </summary>
    [Serializable()]
    public class Procedure : Item
    {
        /// <summary>
        /// Get the read only procedure version of the this object
        /// </summary>
        public ProcedureInfo MyProcedureInfo
        {
            // Goes through ProcedureInfo.Get, so the result may be a cached object, or null when
            // no record is found.
            get { return ProcedureInfo.Get(ItemID); }
        }

        #region Factory Methods

        /// <summary>
        /// Get the procedure onject from the database.
        /// </summary>
        /// <param name="itemID">ItemID to retrieve.</param>
        /// <returns>Procedure object based of the itemID.</returns>
        public static Procedure Get(int itemID)
        {
            // Authorization is checked before the cache, so an unauthorized caller gets no object
            // at all, cached or not.
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Item");

            try
            {
                Item item = GetCachedByPrimaryKey(itemID);
                // The cache hands back an Item. If the cached object for this ID is not a
                // Procedure, it is fetched again and the new Procedure is cached.
                Procedure proc = item as Procedure;
                if (proc == null)
                {
                    proc =
                      DataPortal.Fetch<Procedure>(
                        new Item.PKCriteria(itemID));
                    Item.AddToCache(proc);
                }
                // A fetch that found nothing returns null rather than an empty object.
                if (proc.ErrorMessage == "No Record Found")
                    proc = null;
                return proc;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Item.Get", ex);
            }
        }
        #endregion

        #region Configuration Data

        /// <summary>
        /// Not serialized. After crossing the data portal, the config and its change handler are
        /// rebuilt on first access.
        /// </summary>
        [NonSerialized]
        private ProcedureConfig _ProcedureConfig;
        /// <summary>
        /// This is the data object for ProcedureConfig, it is not saved in the database, but this 
        /// object makes it easy to set it.
        /// </summary>
        public ProcedureConfig ProcedureConfig
        {
            get
            {
                if (this._ProcedureConfig == null)
                {
                    this._ProcedureConfig = new ProcedureConfig(this);
                    this._ProcedureConfig.PropertyChanged += new PropertyChangedEventHandler(_ProcedureConfig_PropertyChanged);
                }
                return _ProcedureConfig;
            }
        }

        /// <summary>
        /// Every property change rewrites MyContent.Config with the whole serialized config, so
        /// config edits are carried by the content when it is saved.
        /// </summary>
        void _ProcedureConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MyContent.Config = _ProcedureConfig.ToString();
        }
        #endregion
        /// <summary>
        /// Save the procedure and its children to the database.
        /// </summary>
        /// <returns>The saved Procedure.</returns>
        public new Procedure Save()
        {
            // Save returns the saved object, and callers should continue with that returned object
            // in place of this one.
            return (Procedure)base.Save();
        }

        /// <summary>
        /// Make a new procedure after previousInfo under parentInfo.
        /// </summary>
        /// <param name="parentInfo">The new parent.</param>
        /// <param name="previousInfo">Item the new procedure follows.</param>
        /// <param name="procNumber">Number of the new procedure.</param>
        /// <param name="procTitle">Title of the new procedure.</param>
        /// <param name="procType">Type of the new procedure.</param>
        /// <returns>The new Procedure.</returns>
        public static Procedure MakeProcedure(IVEDrillDownReadOnly parentInfo,
            ItemInfo previousInfo, string procNumber, string procTitle, int procType)
        {
            // The item is created in the database first and then loaded by its new ID. Get returns
            // null if that load finds no record.
            int newID = Item.MakeNewItem(parentInfo, previousInfo, procNumber, procTitle, procType, E_FromType.Procedure);
            return Procedure.Get(newID);
        }
    }
}

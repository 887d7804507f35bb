using System;
using System.Data.SqlClient;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Item type business object (editable root object).
    /// </summary>
    [Serializable()]
    public class Section : Item
    {
        /// <summary>
        /// GetSectionInfo.
        /// </summary>
        public SectionInfo MySectionInfo
        {
            // Goes through SectionInfo.Get, so the result may be a cached object, or null when no
            // record exists.
            get { return SectionInfo.Get(ItemID); }
        }
        #region Factory Methods
        /// <summary>
        /// Get request for a section.
        /// </summary>
        /// <param name="itemID">ItemID of the section.</param>
        /// <returns>Section for the itemID.</returns>
        public static Section Get(int itemID)
        {
            // Authorization is checked before the cache lookup, so an unauthorized caller gets no
            // cached object either.
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Item");

            try
            {
                // A cached item of another type for this ID gives null after the cast, which
                // triggers a fresh fetch that is then cached.
                Section item = GetCachedByPrimaryKey(itemID) as Section;
                if (item == null)
                {
                    item =
                      DataPortal.Fetch<Section>(
                        new Item.PKCriteria(itemID));
                    AddToCache(item);
                }
                if (item.ErrorMessage == "No Record Found")
                    item = null;
                return item;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Item.Get", ex);
            }
        }
        #endregion
        /// <summary>
        /// Save the section and its children to the database.
        /// </summary>
        /// <returns>The saved Section.</returns>
        public new Section Save()
        {
            // Save returns the saved object, and callers should continue with that returned object
            // in place of this one.
            return (Section)base.Save();
        }

        /// <summary>
        /// Make a new section after previousInfo under parentInfo.
        /// </summary>
        /// <param name="parentInfo">The new parent.</param>
        /// <param name="previousInfo">Item the new section follows.</param>
        /// <param name="sectNumber">Number of the new section.</param>
        /// <param name="sectTitle">Title of the new section.</param>
        /// <param name="sectType">Type of the new section.</param>
        /// <returns>The new Section.</returns>
        public static Section MakeSection(IVEDrillDownReadOnly parentInfo,
            ItemInfo previousInfo, string sectNumber, string sectTitle, int sectType)
        {
            // Created with E_FromType.Section, then reloaded by its new ID through Get, which
            // returns null if no record is found.
            int newID = Item.MakeNewItem(parentInfo, previousInfo, sectNumber, sectTitle, sectType, E_FromType.Section);
            return Section.Get(newID);
        }
        /// <summary>
        /// Not serialized. After crossing the data portal, the config and its change handler are
        /// rebuilt on first access.
        /// </summary>
        [NonSerialized]
        private SectionConfig _SectionConfig;
        /// <summary>
        /// This is the data object for SectionConfig, it is not saved in the database, but this 
        /// object makes it easy to set it.
        /// </summary>
        public SectionConfig SectionConfig
        {
            get
            {
                if (this._SectionConfig == null)
                {
                    this._SectionConfig = new SectionConfig(this);
                    this._SectionConfig.PropertyChanged += new PropertyChangedEventHandler(_SectionConfig_PropertyChanged);
                }
                return _SectionConfig;
            }
        }

        /// <summary>
        /// Every config change rewrites MyContent.Config with the whole serialized config, so
        /// saving the section also saves its config.
        /// </summary>
        private void _SectionConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MyContent.Config = _SectionConfig.ToString();
        }
    }
}

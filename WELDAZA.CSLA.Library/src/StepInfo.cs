using System;
using Csla;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Step type business object (read only root object).
    /// </summary>
    [Serializable()]
    public class StepInfo : ItemInfo, IVEDrillDownReadOnly
    {
        [NonSerialized]
        private StepConfig _StepConfig;
        public StepConfig StepConfig
        {
            get
            {
                if (_StepConfig == null)
                {
                    _StepConfig = new StepConfig(this);
                    _StepConfig.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_StepConfig_PropertyChanged);
                }
                return _StepConfig;
            }
        }
        /// <summary>
        /// What is set on the step (the Tags panel's page break, summary and placekeeper choices) is kept in its content.
        /// </summary>
        private void _StepConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            using (Item item = Get())
            {
                item.MyContent.Config = _StepConfig.ToString();
                item.Save();
            }
        }
        public ConfigDynamicTypeDescriptor MyConfig
        {
            get { return this.StepConfig; }
            set { _StepConfig = null; }
        }
        public StepInfo(SafeDataReader dr) : base(dr, true) { }
        private StepInfo() { /* require use of factory methods */ }
        public static StepInfo Get(int itemID)
        {
            try
            {
                StepInfo item = GetCachedByPrimaryKey(itemID);
                if (item == null)
                {
                    item = DataPortal.Fetch<StepInfo>(new ItemInfo.PKCriteria(itemID));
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
        protected static StepInfo GetCachedByPrimaryKey(int itemID)
        {
            ConvertListToDictionary();
            string cacheKey = itemID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(cacheKey))
            {
                foreach (ItemInfo obj in _CacheByPrimaryKey[cacheKey])
                    if (obj is StepInfo)
                        return obj as StepInfo;
            }
            return null;
        }
    }
}

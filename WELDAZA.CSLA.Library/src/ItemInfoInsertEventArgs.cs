using System;

namespace WELDAZA.CSLA.Library
{
    public class ItemInfoInsertEventArgs : EventArgs
    {
        private ItemInfo _ItemInserted;
        public ItemInfo ItemInserted
        {
            get { return _ItemInserted; }
            set { _ItemInserted = value; }
        }
        private EAddpingPart _AddType;
        public EAddpingPart AddType
        {
            get { return _AddType; }
            set { _AddType = value; }
        }
        public ItemInfoInsertEventArgs(ItemInfo itemInserted, EAddpingPart addType)
        {
            _ItemInserted = itemInserted;
            _AddType = addType;
        }
    }
}

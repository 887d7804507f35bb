// Stand-in for the Csla business-object framework (Csla.BusinessListBase<T,C>): an editable list of
// child objects. A child removed from the list is marked deleted and kept in DeletedList, so that
// the parent's update deletes its row.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    [Serializable]
    public abstract class BusinessListBase<T, C> : BindingList<C>
        where T : BusinessListBase<T, C>
        where C : Core.BusinessBase
    {
        private readonly List<C> _deletedList = new List<C>();

        protected List<C> DeletedList { get { return _deletedList; } }

        /// <summary>The list is saved by its parent, through its own Update method.</summary>
        protected void MarkAsChild()
        {
        }

        /// <summary>Dirty when an item was removed or an item is dirty.</summary>
        public virtual bool IsDirty
        {
            get
            {
                if (_deletedList.Count > 0) return true;
                foreach (C item in this)
                    if (item.IsDirty) return true;
                return false;
            }
        }

        public virtual bool IsValid
        {
            get
            {
                foreach (C item in this)
                    if (!item.IsValid) return false;
                return true;
            }
        }

        protected override void RemoveItem(int index)
        {
            C item = this[index];
            item.Delete();
            _deletedList.Add(item);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
            base.ClearItems();
        }
    }
}

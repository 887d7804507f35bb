// Stand-in for the Csla business-object framework (Csla.ReadOnlyListBase<T,C>): a list that refuses
// additions, removals and replacements while IsReadOnly is set (it is set from the start; loaders
// clear it around their adds).
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : BindingList<C>, ICloneable
        where T : ReadOnlyListBase<T, C>
    {
        private bool _isReadOnly = true;

        protected ReadOnlyListBase()
        {
            AllowNew = false;
            AllowEdit = false;
            AllowRemove = false;
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            protected set { _isReadOnly = value; }
        }

        private void Refuse()
        {
            if (_isReadOnly)
                throw new NotSupportedException("The list is read-only");
        }

        protected override void InsertItem(int index, C item)
        {
            Refuse();
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Refuse();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, C item)
        {
            Refuse();
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            Refuse();
            base.ClearItems();
        }

        /// <summary>A new list of the same type holding the same items, read-only again.</summary>
        public T Clone()
        {
            T copy = (T)Activator.CreateInstance(typeof(T), true);
            ReadOnlyListBase<T, C> list = copy;
            foreach (C item in this)
                list.Items.Add(item);
            list._isReadOnly = _isReadOnly;
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}

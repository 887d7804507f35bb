// Stand-in for the Csla business-object framework (Csla.SortedBindingList<T>): a view of a list in
// the order of one property of its items, ascending or descending (equal values keep the list's
// order). It reads through to the list; it is sorted again when the list's count changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    public class SortedBindingList<T> : IList<T>, IList
    {
        private readonly IList<T> _list;
        private List<int> _order;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _direction;

        public SortedBindingList(IList<T> list)
        {
            _list = list;
        }

        public void ApplySort(string propertyName, ListSortDirection direction)
        {
            _sortProperty = TypeDescriptor.GetProperties(typeof(T)).Find(propertyName, false);
            if (_sortProperty == null)
                throw new ArgumentException("No property " + propertyName + " on " + typeof(T).Name);
            _direction = direction;
            Sort();
        }

        private void Sort()
        {
            List<KeyValuePair<int, object>> keys = new List<KeyValuePair<int, object>>();
            for (int i = 0; i < _list.Count; i++)
                keys.Add(new KeyValuePair<int, object>(i, _sortProperty.GetValue(_list[i])));
            // List.Sort is not stable, so ties fall back to the position in the list.
            keys.Sort((a, b) =>
            {
                int c = Compare(a.Value, b.Value);
                if (_direction == ListSortDirection.Descending) c = -c;
                return c != 0 ? c : a.Key.CompareTo(b.Key);
            });
            _order = keys.ConvertAll(k => k.Key);
        }

        private static int Compare(object x, object y)
        {
            if (x == null) return y == null ? 0 : -1;
            if (y == null) return 1;
            IComparable cx = x as IComparable;
            if (cx != null && x.GetType() == y.GetType())
                return cx.CompareTo(y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        private int Source(int index)
        {
            if (_order == null) return index;
            if (_order.Count != _list.Count) Sort();
            return _order[index];
        }

        public T this[int index]
        {
            get { return _list[Source(index)]; }
            set { throw new NotSupportedException("The sorted view is read-only"); }
        }

        public int Count { get { return _list.Count; } }

        public bool IsReadOnly { get { return true; } }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(T item)
        {
            for (int i = 0; i < Count; i++)
                if (Equals(this[i], item)) return i;
            return -1;
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }

        public void Add(T item) { throw new NotSupportedException("The sorted view is read-only"); }
        public void Insert(int index, T item) { throw new NotSupportedException("The sorted view is read-only"); }
        public bool Remove(T item) { throw new NotSupportedException("The sorted view is read-only"); }
        public void RemoveAt(int index) { throw new NotSupportedException("The sorted view is read-only"); }
        public void Clear() { throw new NotSupportedException("The sorted view is read-only"); }

        // The untyped list, for data binding (a list box's DataSource).
        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException("The sorted view is read-only"); }
        }
        bool IList.IsFixedSize { get { return true; } }
        int IList.Add(object value) { throw new NotSupportedException("The sorted view is read-only"); }
        bool IList.Contains(object value) { return value is T && Contains((T)value); }
        int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
        void IList.Insert(int index, object value) { throw new NotSupportedException("The sorted view is read-only"); }
        void IList.Remove(object value) { throw new NotSupportedException("The sorted view is read-only"); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index)
        {
            for (int i = 0; i < Count; i++)
                array.SetValue(this[i], index + i);
        }
    }
}

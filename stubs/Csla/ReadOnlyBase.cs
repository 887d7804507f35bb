// Stand-in for the Csla business-object framework (Csla.ReadOnlyBase<T>): a read-only object,
// identified by its GetIdValue.
using System;

namespace Csla
{
    [Serializable]
    public abstract class ReadOnlyBase<T> where T : ReadOnlyBase<T>
    {
        /// <summary>The value that identifies the object; objects of one type with equal ids are equal.</summary>
        protected virtual object GetIdValue()
        {
            return null;
        }

        /// <summary>No authorization rule is ever set, so every property may be read.</summary>
        public bool CanReadProperty(string propertyName, bool throwOnFalse)
        {
            return true;
        }

        public override bool Equals(object obj)
        {
            object id = GetIdValue();
            if (id == null || obj == null || obj.GetType() != GetType())
                return ReferenceEquals(this, obj);
            return id.Equals(((ReadOnlyBase<T>)obj).GetIdValue());
        }

        public override int GetHashCode()
        {
            object id = GetIdValue();
            return id == null ? base.GetHashCode() : id.GetHashCode();
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? base.ToString() : id.ToString();
        }
    }
}

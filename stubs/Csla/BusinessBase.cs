// Stand-in for the Csla business-object framework (Csla.BusinessBase<T>): an editable object that
// saves itself through the data portal.
using System;

namespace Csla
{
    [Serializable]
    public abstract class BusinessBase<T> : Core.BusinessBase where T : BusinessBase<T>
    {
        /// <summary>
        /// Inserts a new object, updates a changed one or deletes one marked for deletion, and
        /// returns the saved object. A child is saved through its parent; an invalid object is
        /// refused; an unchanged one is returned as it is.
        /// </summary>
        public virtual T Save()
        {
            if (IsChildObject)
                throw new NotSupportedException("A child object is saved through its parent");
            if (!IsValid)
                throw new InvalidOperationException("Object is not valid and can not be saved: " + BrokenRulesCollection);
            if (!IsDirty)
                return (T)this;
            return DataPortal.Update((T)this);
        }
    }
}

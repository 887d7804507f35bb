// Stand-in for the Csla business-object framework (Csla.Core.BusinessBase): the state that every
// editable object keeps (new, dirty, deleted, child), its validation and authorization rules, and
// the hooks the data portal calls. Written from the calls the project makes; it has no n-level
// undo, so EditLevel stays 0 (nothing in the project calls BeginEdit).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Csla.Security;
using Csla.Validation;

namespace Csla.Core
{
    [Serializable]
    public abstract class BusinessBase : INotifyPropertyChanged
    {
        private bool _isNew = true;
        private bool _isDirty = true;
        private bool _isDeleted;
        private bool _isChild;
        private readonly ValidationRules _validationRules;
        private readonly AuthorizationRules _authorizationRules = new AuthorizationRules();

        // Rules added by AddBusinessRules are kept once per type, as the generated classes add
        // them from static handlers; AddInstanceBusinessRules adds to this object only.
        private static readonly Dictionary<Type, List<RuleMethod>> _sharedRules = new Dictionary<Type, List<RuleMethod>>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected BusinessBase()
        {
            _validationRules = new ValidationRules(this);
            AddInstanceBusinessRules();
            List<RuleMethod> shared;
            lock (_sharedRules)
            {
                if (!_sharedRules.TryGetValue(GetType(), out shared))
                {
                    shared = new List<RuleMethod>();
                    _validationRules.AddingTo = shared;
                    try { AddBusinessRules(); }
                    finally { _validationRules.AddingTo = null; }
                    _sharedRules[GetType()] = shared;
                }
            }
            _validationRules.SharedRules = shared;
            AddInstanceAuthorizationRules();
            AddAuthorizationRules();
        }

        #region State

        public bool IsNew { get { return _isNew; } }

        public virtual bool IsDirty { get { return _isDirty; } }

        public bool IsDeleted { get { return _isDeleted; } }

        internal bool IsChildObject { get { return _isChild; } }

        public virtual bool IsValid { get { return _validationRules.IsValid; } }

        public bool IsSavable { get { return IsDirty && IsValid; } }

        protected int EditLevel { get { return 0; } }

        protected internal void MarkNew()
        {
            _isNew = true;
            _isDeleted = false;
            MarkDirty();
        }

        protected internal void MarkOld()
        {
            _isNew = false;
            MarkClean();
        }

        private void MarkDirty()
        {
            _isDirty = true;
        }

        protected void MarkClean()
        {
            _isDirty = false;
        }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        /// <summary>Marks the object for deletion; the next Save deletes it.</summary>
        public void Delete()
        {
            _isDeleted = true;
            MarkDirty();
        }

        /// <summary>
        /// Called by a property setter: the property is named after the setter that calls it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void PropertyHasChanged()
        {
            string name = new StackFrame(1).GetMethod().Name;
            if (name.StartsWith("set_") || name.StartsWith("get_"))
                PropertyHasChanged(name.Substring(4));
            else
                PropertyHasChanged(null);
        }

        /// <summary>Marks the object dirty and checks the property's rules (all rules when null).</summary>
        private void PropertyHasChanged(string propertyName)
        {
            MarkDirty();
            if (propertyName == null)
                _validationRules.CheckRules();
            else
                _validationRules.CheckRules(propertyName);
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName ?? string.Empty));
        }

        #endregion

        #region Rules

        protected ValidationRules ValidationRules { get { return _validationRules; } }

        protected AuthorizationRules AuthorizationRules { get { return _authorizationRules; } }

        public BrokenRulesCollection BrokenRulesCollection { get { return _validationRules.GetBrokenRules(); } }

        protected virtual void AddBusinessRules() { }

        protected virtual void AddInstanceBusinessRules() { }

        protected virtual void AddAuthorizationRules() { }

        protected virtual void AddInstanceAuthorizationRules() { }

        /// <summary>No authorization rule is ever set, so every property may be read.</summary>
        public bool CanReadProperty(string propertyName, bool throwOnFalse)
        {
            return true;
        }

        /// <summary>No authorization rule is ever set, so every property may be written.</summary>
        public bool CanWriteProperty(string propertyName, bool throwOnFalse)
        {
            return true;
        }

        #endregion

        #region Data portal hooks

        protected virtual void DataPortal_Insert()
        {
            throw new NotSupportedException(GetType().Name + " has no DataPortal_Insert");
        }

        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException(GetType().Name + " has no DataPortal_Update");
        }

        protected virtual void DataPortal_DeleteSelf()
        {
            throw new NotSupportedException(GetType().Name + " has no DataPortal_DeleteSelf");
        }

        /// <summary>Deletes, inserts or updates by the object's state, then records the new state.</summary>
        internal void UpdateOnPortal()
        {
            if (_isDeleted)
            {
                if (!_isNew)
                    DataPortal_DeleteSelf();
                MarkNew();
            }
            else if (_isNew)
            {
                DataPortal_Insert();
                MarkOld();
            }
            else
            {
                DataPortal_Update();
                MarkOld();
            }
        }

        #endregion

        #region Identity

        /// <summary>The value that identifies the object; objects of one type with equal ids are equal.</summary>
        protected virtual object GetIdValue()
        {
            return null;
        }

        public override bool Equals(object obj)
        {
            object id = GetIdValue();
            if (id == null || obj == null || obj.GetType() != GetType())
                return ReferenceEquals(this, obj);
            return id.Equals(((BusinessBase)obj).GetIdValue());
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

        #endregion
    }
}

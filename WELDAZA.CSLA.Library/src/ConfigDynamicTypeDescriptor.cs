using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Base of the config wrappers that show an object's Config XML in a property grid. It raises
    /// PropertyChanged for the owner to write the XML back, and when IsReadOnly is set it hands the
    /// grid every property marked read-only.
    /// </summary>
    [Serializable()]
    public class ConfigDynamicTypeDescriptor : ICustomTypeDescriptor, INotifyPropertyChanged
    {
        [NonSerialized]
        private PropertyChangedEventHandler _PropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }
        protected void OnPropertyChanged(string propertyName)
        {
            if (_PropertyChanged != null) _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Overridden by each config: true when it was built from a read-only (Info) object.
        /// </summary>
        internal virtual bool IsReadOnly { get { return false; } }

        /// <summary>
        /// A stored enum setting, kept as its number ("2") or name; empty or unknown text gives the
        /// enum's zero value.
        /// </summary>
        protected static T EnumValue<T>(string value) where T : struct
        {
            T result;
            if (value != null && Enum.TryParse<T>(value, out result)) return result;
            return default(T);
        }
        protected static int IntValue(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }
        /// <summary>
        /// "Y", "True" or "1" in any case count as true.
        /// </summary>
        protected static bool BoolValue(string value)
        {
            if (value == null) return false;
            string v = value.ToUpper();
            return v == "Y" || v == "TRUE" || v == "1";
        }

        #region ICustomTypeDescriptor
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, attributes, true);
            if (!IsReadOnly) return pdc;
            // The same properties, each carrying ReadOnly(true) so the grid does not let them be edited.
            PropertyDescriptorCollection ro = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor pd in pdc)
                ro.Add(TypeDescriptor.CreateProperty(GetType(), pd, ReadOnlyAttribute.Yes));
            return ro;
        }
        #endregion
    }
}

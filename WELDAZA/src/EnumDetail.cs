using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace WELDAZA
{
    /// <summary>
    /// One value of an enum and the text that shows it (its [Description], else its name), for combo boxes.
    /// </summary>
    public class EnumDetail<T>
    {
        private string _Description;
        public string Description { get { return _Description; } }
        private T _EValue;
        public T EValue { get { return _EValue; } }
        public EnumDetail(string description, T eValue)
        {
            _Description = description;
            _EValue = eValue;
        }
        /// <summary>
        /// The enum's values in declaration order.
        /// </summary>
        public static EnumDetail<T>[] Details()
        {
            List<EnumDetail<T>> details = new List<EnumDetail<T>>();
            foreach (FieldInfo fi in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute[] da = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                details.Add(new EnumDetail<T>(da.Length > 0 ? da[0].Description : fi.Name, (T)fi.GetValue(null)));
            }
            return details.ToArray();
        }
        public override string ToString()
        {
            return _Description;
        }
    }
}

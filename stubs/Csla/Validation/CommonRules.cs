// Stand-in for the Csla business-object framework (Csla.Validation.CommonRules): the string rules
// the project adds. Both read the property's value by reflection.
using System;

namespace Csla.Validation
{
    public static class CommonRules
    {
        private static string ReadString(object target, string propertyName)
        {
            object value = target.GetType().GetProperty(propertyName).GetValue(target, null);
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>Broken when the string property is empty.</summary>
        public static bool StringRequired(object target, RuleArgs e)
        {
            if (ReadString(target, e.PropertyName).Length == 0)
            {
                e.Description = e.PropertyName + " required";
                return false;
            }
            return true;
        }

        /// <summary>Broken when the string property is longer than MaxLengthRuleArgs.MaxLength.</summary>
        public static bool StringMaxLength(object target, RuleArgs e)
        {
            int max = ((MaxLengthRuleArgs)e).MaxLength;
            if (ReadString(target, e.PropertyName).Length > max)
            {
                e.Description = e.PropertyName + " can not exceed " + max + " characters";
                return false;
            }
            return true;
        }

        [Serializable]
        public class MaxLengthRuleArgs : RuleArgs
        {
            private readonly int _maxLength;

            public MaxLengthRuleArgs(string propertyName, int maxLength)
                : base(propertyName)
            {
                _maxLength = maxLength;
            }

            public int MaxLength { get { return _maxLength; } }
        }
    }
}

// Stand-in for the Csla business-object framework (Csla.Validation.RuleArgs): what a rule method is
// given (the property it checks) and what it reports (the description of a broken rule).
using System;

namespace Csla.Validation
{
    [Serializable]
    public class RuleArgs
    {
        private readonly string _propertyName;
        private string _description = string.Empty;

        public RuleArgs(string propertyName)
        {
            _propertyName = propertyName;
        }

        public string PropertyName { get { return _propertyName; } }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}

// Stand-in for the Csla business-object framework (Csla.Validation.BrokenRule and
// BrokenRulesCollection): a rule that failed, and the live list of them kept for each object.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csla.Validation
{
    [Serializable]
    public class BrokenRule
    {
        private readonly string _ruleName;
        private readonly string _property;
        private readonly string _description;

        internal BrokenRule(string ruleName, string property, string description)
        {
            _ruleName = ruleName;
            _property = property;
            _description = description;
        }

        public string RuleName { get { return _ruleName; } }

        public string Property { get { return _property; } }

        public string Description { get { return _description; } }
    }

    [Serializable]
    public class BrokenRulesCollection : ReadOnlyCollection<BrokenRule>
    {
        internal BrokenRulesCollection(IList<BrokenRule> list)
            : base(list)
        {
        }

        /// <summary>The descriptions, one a line.</summary>
        public override string ToString()
        {
            List<string> lines = new List<string>();
            foreach (BrokenRule rule in this)
                lines.Add(rule.Description);
            return string.Join(Environment.NewLine, lines.ToArray());
        }
    }
}

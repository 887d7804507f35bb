// Stand-in for the Csla business-object framework (Csla.Validation.ValidationRules): the rules of
// one business object. CheckRules runs them (all, or those of one property) and keeps the broken
// ones, with their descriptions, in the object's BrokenRulesCollection.
using System;
using System.Collections.Generic;

namespace Csla.Validation
{
    public delegate bool RuleHandler(object target, RuleArgs e);

    public delegate bool RuleHandler<T, R>(T target, R e) where R : RuleArgs;

    /// <summary>One rule: its method, the property it checks and the arguments it gets.</summary>
    internal class RuleMethod
    {
        internal readonly string RuleName;
        internal readonly RuleArgs Args;
        private readonly Func<object, RuleArgs, bool> _invoke;

        internal RuleMethod(string ruleName, RuleArgs args, Func<object, RuleArgs, bool> invoke)
        {
            RuleName = ruleName + "(" + args.PropertyName + ")";
            Args = args;
            _invoke = invoke;
        }

        internal bool Invoke(object target)
        {
            Args.Description = string.Empty;
            return _invoke(target, Args);
        }
    }

    [Serializable]
    public class ValidationRules
    {
        private readonly object _target;
        private readonly List<RuleMethod> _instanceRules = new List<RuleMethod>();
        private readonly List<BrokenRule> _broken = new List<BrokenRule>();
        private readonly BrokenRulesCollection _brokenRules;
        [NonSerialized]
        internal List<RuleMethod> AddingTo;
        internal List<RuleMethod> SharedRules = new List<RuleMethod>();

        internal ValidationRules(object target)
        {
            _target = target;
            _brokenRules = new BrokenRulesCollection(_broken);
        }

        internal bool IsValid { get { return _broken.Count == 0; } }

        private void Add(RuleMethod rule)
        {
            (AddingTo ?? _instanceRules).Add(rule);
        }

        public void AddRule(RuleHandler handler, string propertyName)
        {
            AddRule(handler, new RuleArgs(propertyName));
        }

        public void AddRule(RuleHandler handler, RuleArgs args)
        {
            Add(new RuleMethod(handler.Method.Name, args, (t, e) => handler(t, e)));
        }

        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName)
        {
            Add(new RuleMethod(handler.Method.Name, new RuleArgs(propertyName), (t, e) => handler((T)t, e)));
        }

        /// <summary>Runs every rule.</summary>
        public void CheckRules()
        {
            Check(null);
        }

        /// <summary>Runs the rules of one property.</summary>
        public void CheckRules(string propertyName)
        {
            Check(propertyName);
        }

        private void Check(string propertyName)
        {
            foreach (List<RuleMethod> rules in new List<RuleMethod>[] { SharedRules, _instanceRules })
                foreach (RuleMethod rule in rules)
                {
                    if (propertyName != null && !string.Equals(rule.Args.PropertyName, propertyName, StringComparison.OrdinalIgnoreCase))
                        continue;
                    _broken.RemoveAll(b => b.RuleName == rule.RuleName);
                    if (!rule.Invoke(_target))
                        _broken.Add(new BrokenRule(rule.RuleName, rule.Args.PropertyName, rule.Args.Description));
                }
        }

        /// <summary>The rules now broken (a live view).</summary>
        public BrokenRulesCollection GetBrokenRules()
        {
            return _brokenRules;
        }
    }
}

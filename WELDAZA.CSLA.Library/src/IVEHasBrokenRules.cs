using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Represents an object that has one or more broken rules. See CslaObjects breaken rules.
    /// </summary>
    public interface IVEHasBrokenRules
    {
        /// <summary>
        /// Returns the object that holds broken rules, which may be this object or a child.
        /// </summary>
        IVEHasBrokenRules HasBrokenRules { get; }
        BrokenRulesCollection BrokenRules { get; }
    }
}

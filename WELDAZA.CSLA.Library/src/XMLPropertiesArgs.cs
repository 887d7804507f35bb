using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// The setting asked for by XMLProperties.LookInAncestor. AncestorLookup is true when the caller
    /// asked for the inherited value itself (ParentValue), false when the object's own value was
    /// missing.
    /// </summary>
    public class XMLPropertiesArgs : EventArgs
    {
        private string _Group;
        public string Group { get { return _Group; } }
        private string _Item;
        public string Item { get { return _Item; } }
        private bool _AncestorLookup;
        public bool AncestorLookup { get { return _AncestorLookup; } }
        public XMLPropertiesArgs(string group, string item, bool ancestorLookup)
        {
            _Group = group;
            _Item = item;
            _AncestorLookup = ancestorLookup;
        }
    }
}

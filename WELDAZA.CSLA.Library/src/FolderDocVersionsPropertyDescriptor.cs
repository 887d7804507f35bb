using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// This is a descriptor list for a property that is a collection
    /// </summary>
    public class FolderDocVersionsPropertyDescriptor : obvolorListPropertyDescriptor
    {
        public override string DisplayName
        {
            get { return Item.Name; }
        }

        public override string Description
        {
            // The grid's description pane repeats the Name here.
            get { return Item.Name; }
        }

        public override string Name
        {
            get { return Item.Name; }
        }
        /// <summary>
        /// Return the item at this position in the array.
        /// </summary>
        FolderDocVersion Item
        {
            // The stored item must be a FolderDocVersion, or this cast throws
            // InvalidCastException.
            get { return (FolderDocVersion)_Item; }
        }

        /// <param name="collection">The FolderDocVersions collection</param>
        /// <param name="index">Which DocVersion am I</param>
        public FolderDocVersionsPropertyDescriptor(FolderDocVersions collection, int index)
            : base(collection, index)
        {
        }

    }
}

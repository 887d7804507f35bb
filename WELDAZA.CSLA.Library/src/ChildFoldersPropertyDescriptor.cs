using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// This is a descriptor list for a property that is a collection
    /// </summary>
    public class ChildFoldersPropertyDescriptor : obvolorListPropertyDescriptor
    {
        /// <summary>
        /// Get the Name of this item
        /// </summary>
        public override string DisplayName
        {
            get { return Item.Name; }
        }

        /// <summary>
        /// Get the Description of this item
        /// </summary>
        public override string Description
        {
            // Shows the folder's Title in the grid's description pane, while the row label uses
            // Name.
            get { return Item.Title; }
        }

        public override string Name
        {
            get { return Item.Name; }
        }
        /// <summary>
        /// Return the item at this position in the array.
        /// </summary>
        Folder Item
        {
            // The base class stores the item untyped. It must be a Folder, or this cast throws
            // InvalidCastException.
            get { return (Folder)_Item; }
        }

        /// <param name="collection">The ChildFolders collection</param>
        /// <param name="index">Which Folder am I</param>
        public ChildFoldersPropertyDescriptor(ChildFolders collection, int index)
            : base(collection, index)
        {
        }

    }
}

using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A FormatInfo item that has a name.
    /// </summary>
    public interface IObvolorNamedFormatItem
    {
        String Name { get; }
        /// <summary>
        /// Inherited tells whether the item comes from a parent format and not from the local one.
        /// </summary>
        bool Inherited { get; }
    }
}

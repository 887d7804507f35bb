using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A FormatInfo item that has an index.
    /// </summary>
    public interface IObvolorIndexedFormatItem
    {
        /// <summary>
        /// Nullable, so an item may have no index.
        /// </summary>
        Int32? Index { get; }
    }
}

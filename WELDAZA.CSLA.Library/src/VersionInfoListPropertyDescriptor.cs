using System.Data.SqlClient;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// VersionInfoListPropertyDescriptor.<br/>
    /// Describes one item of a <see cref="VersionInfoList"/> as a property.
    /// </summary>
    public class VersionInfoListPropertyDescriptor:WELDAZA.CSLA.Library.obvolorListPropertyDescriptor
    {
        /// <summary>
        /// Casts the item held by the base descriptor, which comes from the VersionInfoList passed
        /// to the constructor.
        /// </summary>
        private VersionInfo Item
        { 
            get
            { return (VersionInfo)_Item; }
        }
 
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfoListPropertyDescriptor"/> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="index">The index.</param>
        public VersionInfoListPropertyDescriptor(VersionInfoList collection, int index) :
            base(collection,index)
        {
        }
    }
}

namespace WELDAZA.CSLA.Library
{
    /// <summary>   This describes one DetailInfo of a DetailInfoList as a property
    /// <para>This class inherits obvolorListPropertyDescriptor</para> </summary>
    public class DetailInfoListPropertyDescriptor : obvolorListPropertyDescriptor
    {
        private DetailInfo Item
        {
            get
            {
                return (DetailInfo)_Item;
            }
        }

        /// <summary>
        /// Describes the item at index in collection. Item casts the stored base item to
        /// DetailInfo.
        /// </summary>
        public DetailInfoListPropertyDescriptor(DetailInfoList collection, int index)
            : base(collection, index)
        {
        }
    }
}

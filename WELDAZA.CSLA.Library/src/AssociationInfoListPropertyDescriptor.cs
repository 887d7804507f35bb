/*
 * Describes one AssociationInfoList entry, chosen by its index, as a property;
 * AssociationInfoList.GetProperties builds one for each item.
 */
namespace WELDAZA.CSLA.Library
{
    public class AssociationInfoListPropertyDescriptor : obvolorListPropertyDescriptor
    {
        /// <summary>
        /// Casts the base class's _Item to AssociationInfo.
        /// </summary>
        private AssociationInfo Item { get { return (AssociationInfo)_Item; } }
        public AssociationInfoListPropertyDescriptor(AssociationInfoList collection, int index) :
            base(collection, index)
        {
        }

    }
}

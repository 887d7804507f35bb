/*
 * Lets a property grid show each GroupInfoList entry as a property chosen by index, with the
 * stored item cast to GroupInfo.
 */
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    //<summary>
    //PropertyDescriptor used to dynamically return properties.
    //</summary>
    public class GroupInfoListPropertyDescriptor : obvolorListPropertyDescriptor
    {
        private GroupInfo Item
        {
            get { return (GroupInfo)_Item; }
        }

        public GroupInfoListPropertyDescriptor(GroupInfoList collection, int index)
            : base(collection, index)
        { }
    }
}

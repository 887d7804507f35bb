namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// Box list type converter
  /// </summary>
  [TypeConverter(typeof(obvolorIndexedListConverter<BoxList, Box>))]
  public class BoxList : obvolorIndexedFormatList<Box>
  {
    /// <summary>
    /// Initializes a new instance of the BoxList class.
    /// </summary>
    /// <param name="xmlNodeList">List of Xml nodesv</param>
    /// <param name="myFormat">Parent format</param>
    public BoxList(XmlNodeList xmlNodeList, IFormatOrFormatInfo myFormat) : base(xmlNodeList, myFormat)
    {
    }

    /// <summary>
    /// Gets the Inherited List from the parent format's FormatData
    /// </summary>
    public override obvolorIndexedFormatList<Box> InheritedList
    {
      get
      {
        // MyFormat must be set, as it is dereferenced without a check. A parent format's BoxList
        // may chain further up. The root format returns null, which ends the lookup.
        IFormatOrFormatInfo myIParent = MyFormat.MyIParent;
        if (myIParent != null)
          return myIParent.PlantFormat.FormatData.BoxList;

        return null;
      }
    }
  }
}

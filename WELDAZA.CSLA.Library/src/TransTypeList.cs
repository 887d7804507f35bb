namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// TransType list type converter
  /// </summary>
  [TypeConverter(typeof(obvolorIndexedListConverter<TransTypeList, TransType>))]
  public class TransTypeList : obvolorIndexedFormatList<TransType>
  {
    /// <summary>
    /// Initializes a new instance of the TransTypeList class.
    /// </summary>
    /// <param name="xmlNodeList">List of Xml nodesv</param>
    /// <param name="myFormat">Parent format</param>
    public TransTypeList(XmlNodeList xmlNodeList, IFormatOrFormatInfo myFormat) : base(xmlNodeList, myFormat)
    {
    }

    /// <summary>
    /// Gets the Inherited List from the parent format's TransData
    /// </summary>
    public override obvolorIndexedFormatList<TransType> InheritedList
    {
      get
      {
        // MyFormat must be set, as TransData passes its own. Falls back to the parent format's
        // TransData list, which may chain further. The root format returns null.
        IFormatOrFormatInfo myIParent = MyFormat.MyIParent;
        if (myIParent != null)
          return myIParent.PlantFormat.FormatData.TransData.TransTypeList;

        return null;
      }
    }
  }
}

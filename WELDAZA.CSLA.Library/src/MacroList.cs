namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// Macro List wrapper class for list of Macros that can be edited in 
  /// property grid
  /// </summary>
  [TypeConverter(typeof(obvolorListConverter<MacroList, Macro>))]
  public class MacroList : obvolorNamedFormatList<Macro>
  {
    /// <summary>
    /// Initializes a new instance of the MacroList class.
    /// </summary>
    /// <param name="xmlNodeList">List of xml nodes</param>
    public MacroList(XmlNodeList xmlNodeList) : base(xmlNodeList, null)
    {
    }

    /// <summary>
    /// Retrieve the Item Step type's Inheritance List
    /// </summary>
    public override obvolorNamedFormatList<Macro> InheritedList
    {
      get
      {
        // Macros are never looked up in a parent list. Each Macro resolves its own inherited
        // values in SetupStepInheritance.
        return null;
      }
    }

  }
}

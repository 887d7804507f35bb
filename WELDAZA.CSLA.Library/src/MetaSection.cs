/*
 * Exposes one section-formatting entry as nullable numbers read from XML attributes, plus a list
 * of such entries that can fall back to a parent format's list. Each property passes its own
 * LazyLoad field and an attribute path to the base class's LazyLoad, so values come from the
 * wrapped node when first asked for. MetaSectionList.InheritedList goes from MyFormat to its
 * MyIParent and returns that parent's section-data MetaSectionList, or null when there is no
 * parent.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// Handle formatting of sections
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class MetaSection : obvolorFormatItem, IObvolorIndexedFormatItem
  {
    private LazyLoad<int?> _Index;
    private LazyLoad<float?> _SecNumPositionAdj, _SecTitlePositionAdj,
            _ColSByLevel, _TofCPositionAdj, _WidSAdjByLevel;

    public MetaSection(XmlNode xmlNode): base(xmlNode) { }
    public MetaSection() { }
    public int? Index { get { return LazyLoad(ref _Index, "@Index"); } }
    public float? SecNumPositionAdj { get { return LazyLoad(ref _SecNumPositionAdj, "@SecNumPositionAdj"); } }
    public float? SecTitlePositionAdj { get { return LazyLoad(ref _SecTitlePositionAdj, "@SecTitlePositionAdj"); } }
    public float? ColSByLevel { get { return LazyLoad(ref _ColSByLevel, "@ColSByLevel"); } }
    public float? TofCPositionAdj { get { return LazyLoad(ref _TofCPositionAdj, "@TofCPositionAdj"); } }
    public float? WidSAdjByLevel { get { return LazyLoad(ref _WidSAdjByLevel, "@WidSAdjByLevel"); } }
    public override string GetPDDisplayName()
    {
      // Index is wrapped in brackets, so Index 3 gives "[3]". A missing Index gives "[]", because
      // string.Format writes a null argument as empty text.
      return string.Format("[{0}]", Index);
    }

    public override string GetPDCategory()
    {
      return "Meta Section Values";
    }

    public override string ToString()
    {
      // Any null value leaves an empty slot, e.g. only SecNumPositionAdj 1.5 gives "1.5, , , , ".
      return string.Format("{0}, {1}, {2}, {3}, {4}", SecNumPositionAdj, SecTitlePositionAdj, ColSByLevel, TofCPositionAdj, WidSAdjByLevel);
    }
  }

  [TypeConverter(typeof(obvolorIndexedListConverter<MetaSectionList, MetaSection>))]
  public class MetaSectionList: obvolorIndexedFormatList<MetaSection>
  {
    public MetaSectionList(XmlNodeList xmlNodeList, IFormatOrFormatInfo myFormat)
                          : base(xmlNodeList, myFormat) {}
    public override obvolorIndexedFormatList<MetaSection> InheritedList
    {
      get
      {
        IFormatOrFormatInfo parent = MyFormat.MyIParent;
        if (parent != null) return parent.PlantFormat.FormatData.SectData.MetaSectionList;
        return null;
      }
    }
  }
}

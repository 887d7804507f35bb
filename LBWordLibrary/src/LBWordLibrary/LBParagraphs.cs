namespace LBWordLibrary
{
  /// <summary>
  /// The paragraphs of a selection or range.
  /// </summary>
  public class LBParagraphs : LBComObjectList<LBParagraphs, LBParagraph>
  {
    public LBParagraphs(object item)
    {
      Item = item;
    }

    public LBParagraph First
    {
      get
      {
        return new LBParagraph(GetProperty("First"));
      }
    }
  }

  public class LBParagraph : LBComObject
  {
    public LBParagraph()
    {
    }

    public LBParagraph(object item)
      : base(item)
    {
    }

    public LBRange Range
    {
      get
      {
        return new LBRange(GetProperty("Range"));
      }
    }
  }
}

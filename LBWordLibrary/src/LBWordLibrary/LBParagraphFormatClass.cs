namespace LBWordLibrary
{
  /// <summary>
  /// Late-bound wrapper over the paragraph formatting of a selection or range; spacing is in
  /// points.
  /// </summary>
  public class LBParagraphFormatClass : LBComObject
  {
    public LBParagraphFormatClass()
    {
    }

    public LBParagraphFormatClass(object item)
      : base(item)
    {
    }

    public float SpaceBefore
    {
      get
      {
        return (GetProperty("SpaceBefore") as float?) ?? 0f;
      }
      set
      {
        SetProperty("SpaceBefore", value);
      }
    }

    public float SpaceAfter
    {
      get
      {
        return (GetProperty("SpaceAfter") as float?) ?? 0f;
      }
      set
      {
        SetProperty("SpaceAfter", value);
      }
    }

    public LBWdLineSpacing LineSpacingRule
    {
      get
      {
        return (LBWdLineSpacing)GetProperty("LineSpacingRule");
      }
      set
      {
        SetProperty("LineSpacingRule", value);
      }
    }

    public float LineSpacing
    {
      get
      {
        return (GetProperty("LineSpacing") as float?) ?? 0f;
      }
      set
      {
        SetProperty("LineSpacing", value);
      }
    }
  }
}

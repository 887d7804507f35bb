namespace LBWordLibrary
{
  /// <summary>
  /// Late-bound wrapper over the font of a selection or range.
  /// </summary>
  public class LBFontClass : LBComObject
  {
    public LBFontClass()
    {
    }

    public LBFontClass(object item)
      : base(item)
    {
    }

    public string Name
    {
      get
      {
        return GetProperty("Name").ToString();
      }
      set
      {
        SetProperty("Name", value);
      }
    }

    public float Size
    {
      get
      {
        return (GetProperty("Size") as float?) ?? 0f;
      }
      set
      {
        SetProperty("Size", value);
      }
    }

    public LBWdColor Color
    {
      get
      {
        return (LBWdColor)GetProperty("Color");
      }
      set
      {
        SetProperty("Color", value);
      }
    }

    /// <summary>
    /// Points the text is raised (positive) or lowered (negative) from the base line.
    /// </summary>
    public int Position
    {
      get
      {
        return (GetProperty("Position") as int?) ?? 0;
      }
      set
      {
        SetProperty("Position", value);
      }
    }
  }
}

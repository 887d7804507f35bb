namespace LBWordLibrary
{
  /// <summary>
  /// Late-bound wrapper over a stretch of a document, from Start to End.
  /// </summary>
  public class LBRange : LBComObject
  {
    public LBRange()
    {
    }

    public LBRange(object item)
      : base(item)
    {
    }

    public int Start
    {
      get
      {
        return (GetProperty("Start") as int?) ?? 0;
      }
      set
      {
        SetProperty("Start", value);
      }
    }

    public int End
    {
      get
      {
        return (GetProperty("End") as int?) ?? 0;
      }
      set
      {
        SetProperty("End", value);
      }
    }

    public string Text
    {
      get
      {
        return GetProperty("Text").ToString();
      }
      set
      {
        SetProperty("Text", value);
      }
    }

    public LBFontClass Font
    {
      get
      {
        return new LBFontClass(GetProperty("Font"));
      }
    }

    /// <summary>
    /// Returns the raw late-bound value; callers cast it to the type of the info kind.
    /// </summary>
    public object get_Information(LBWdInformation info)
    {
      return GetProperty("Information", info);
    }
  }
}

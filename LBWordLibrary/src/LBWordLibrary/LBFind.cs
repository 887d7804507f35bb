using System.Reflection;

namespace LBWordLibrary
{
  /// <summary>
  /// Late-bound wrapper over the find object of a selection or range; a successful Execute moves
  /// its owner onto the match.
  /// </summary>
  public class LBFind : LBComObject
  {
    public LBFind()
    {
    }

    public LBFind(object item)
      : base(item)
    {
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

    public LBWdFindWrap Wrap
    {
      get
      {
        return (LBWdFindWrap)GetProperty("Wrap");
      }
      set
      {
        SetProperty("Wrap", value);
      }
    }

    public bool MatchCase
    {
      get
      {
        return (GetProperty("MatchCase") as bool?) ?? false;
      }
      set
      {
        SetProperty("MatchCase", value);
      }
    }

    public bool MatchWholeWord
    {
      get
      {
        return (GetProperty("MatchWholeWord") as bool?) ?? false;
      }
      set
      {
        SetProperty("MatchWholeWord", value);
      }
    }

    public bool MatchWildcards
    {
      get
      {
        return (GetProperty("MatchWildcards") as bool?) ?? false;
      }
      set
      {
        SetProperty("MatchWildcards", value);
      }
    }

    public bool MatchSoundsLike
    {
      get
      {
        return (GetProperty("MatchSoundsLike") as bool?) ?? false;
      }
      set
      {
        SetProperty("MatchSoundsLike", value);
      }
    }

    public bool MatchAllWordForms
    {
      get
      {
        return (GetProperty("MatchAllWordForms") as bool?) ?? false;
      }
      set
      {
        SetProperty("MatchAllWordForms", value);
      }
    }

    public void ClearFormatting()
    {
      InvokeMethod("ClearFormatting");
    }

    /// <summary>
    /// Searches with the settings already made on this object.
    /// </summary>
    public bool Execute()
    {
      return (InvokeMethod("Execute",
        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value) as bool?) ?? false;
    }

    /// <summary>
    /// A null argument is passed as Missing.Value, so that setting keeps its default.
    /// </summary>
    public bool Execute(object FindText, object MatchCase, object MatchWholeWord, object MatchWildcards,
      object MatchSoundsLike, object MatchAllWordForms, object Forward, object Wrap, object Format,
      object ReplaceWith, object Replace, object MatchKashida, object MatchDiacritics,
      object MatchAlefHamza, object MatchControl)
    {
      object[] parameters = { FindText, MatchCase, MatchWholeWord, MatchWildcards, MatchSoundsLike,
        MatchAllWordForms, Forward, Wrap, Format, ReplaceWith, Replace, MatchKashida, MatchDiacritics,
        MatchAlefHamza, MatchControl };
      for (int i = 0; i < parameters.Length; i++)
        if (parameters[i] == null) parameters[i] = Missing.Value;
      return (InvokeMethod("Execute", parameters) as bool?) ?? false;
    }
  }
}

using System.Reflection;

namespace LBWordLibrary
{
  /// <summary>
  /// Late-bound wrapper over an open document of the word processor.
  /// </summary>
  public class LBDocumentClass : LBComObject
  {
    public LBDocumentClass()
    {
    }

    public LBDocumentClass(object item)
      : base(item)
    {
    }

    public LBApplicationClass Application
    {
      get
      {
        return new LBApplicationClass(GetProperty("Application"));
      }
    }

    public LBWindow ActiveWindow
    {
      get
      {
        return new LBWindow(GetProperty("ActiveWindow"));
      }
    }

    public LBPageSetup PageSetup
    {
      get
      {
        return new LBPageSetup(GetProperty("PageSetup"));
      }
    }

    public LBShapes Shapes
    {
      get
      {
        return new LBShapes(GetProperty("Shapes"));
      }
    }

    public LBRange Range(int Start, int End)
    {
      return new LBRange(InvokeMethod("Range", Start, End));
    }

    /// <summary>
    /// The whole document.
    /// </summary>
    public LBRange Range()
    {
      return new LBRange(InvokeMethod("Range", Missing.Value, Missing.Value));
    }

    public static string GetRangeText(LBRange range)
    {
      return range.Text;
    }

    /// <summary>
    /// The document's text, kept beside its content for searching.
    /// </summary>
    public string Ascii
    {
      get
      {
        return GetRangeText(Range());
      }
    }

    /// <summary>
    /// Length in pages: the full pages before the last one, plus the part of the last page down
    /// to the end of the text.
    /// </summary>
    public float Length
    {
      get
      {
        LBRange end = Range();
        end.Start = end.End;
        int pages = (end.get_Information(LBWdInformation.wdActiveEndPageNumber) as int?) ?? 1;
        float top = (end.get_Information(LBWdInformation.wdVerticalPositionRelativeToPage) as float?) ?? 0f;
        return pages - 1 + top / PageSetup.PageHeight;
      }
    }

    // Characters that a symbol font stores in the private use area (U+F020 to U+F0FF) instead
    // of at their own codes.
    private const int SymbolOffset = 0xF000;

    private int FirstSymbolCharacter(string text)
    {
      for (int i = 0; i < text.Length; i++)
        if (text[i] >= SymbolOffset + 0x20 && text[i] <= SymbolOffset + 0xFF) return i;
      return -1;
    }

    /// <summary>
    /// The name of the font of the first symbol character in the private use area, or null when
    /// there is none.
    /// </summary>
    public string FontHasSymbolCharacters
    {
      get
      {
        int i = FirstSymbolCharacter(Ascii);
        return i < 0 ? null : Range(i, i + 1).Font.Name;
      }
    }

    /// <summary>
    /// Moves the first symbol character to its own code in the same font, and reports whether
    /// the document then holds that code.
    /// </summary>
    public bool AttemptToFixASymbolCharacter()
    {
      int i = FirstSymbolCharacter(Ascii);
      if (i < 0) return false;
      LBRange range = Range(i, i + 1);
      string fixedChar = ((char)(range.Text[0] - SymbolOffset)).ToString();
      range.Text = fixedChar;
      return GetRangeText(Range(i, i + 1)) == fixedChar;
    }

    public void FixSymbolCharacters()
    {
      while (FirstSymbolCharacter(Ascii) >= 0 && AttemptToFixASymbolCharacter()) ;
    }

    /// <summary>
    /// Exports the whole document's content for print. The debug status is that of the caller's
    /// PDF and changes nothing in the export.
    /// </summary>
    public void ExportAsFixedFormat(string outputFileName, LBWdExportFormat exportFormat, int DebugStatus)
    {
      InvokeMethod("ExportAsFixedFormat", outputFileName, exportFormat, false,
        LBWdExportOptimizeFor.wdExportOptimizeForPrint, LBWdExportRange.wdExportAllDocument, 1, 1,
        LBWdExportItem.wdExportDocumentContent, true, true, LBWdExportCreateBookmarks.wdExportCreateNoBookmarks,
        true, true, false, Missing.Value);
    }

    public void Close()
    {
      InvokeMethod("Close", Missing.Value, Missing.Value, Missing.Value);
    }
  }

  /// <summary>
  /// Late-bound wrapper over the page setup of a document; all sizes are in points.
  /// </summary>
  public class LBPageSetup : LBComObject
  {
    public LBPageSetup()
    {
    }

    public LBPageSetup(object item)
      : base(item)
    {
    }

    public float TopMargin
    {
      get { return (GetProperty("TopMargin") as float?) ?? 0f; }
      set { SetProperty("TopMargin", value); }
    }

    public float LeftMargin
    {
      get { return (GetProperty("LeftMargin") as float?) ?? 0f; }
      set { SetProperty("LeftMargin", value); }
    }

    public float BottomMargin
    {
      get { return (GetProperty("BottomMargin") as float?) ?? 0f; }
      set { SetProperty("BottomMargin", value); }
    }

    public float RightMargin
    {
      get { return (GetProperty("RightMargin") as float?) ?? 0f; }
      set { SetProperty("RightMargin", value); }
    }

    public float PageHeight
    {
      get { return (GetProperty("PageHeight") as float?) ?? 0f; }
      set { SetProperty("PageHeight", value); }
    }

    public float PageWidth
    {
      get { return (GetProperty("PageWidth") as float?) ?? 0f; }
      set { SetProperty("PageWidth", value); }
    }
  }
}

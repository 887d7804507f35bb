namespace LBWordLibrary
{
  /// <summary>
  /// Late-bound wrapper over a document window, reached for its zoom through pane and view.
  /// </summary>
  public class LBWindow : LBComObject
  {
    public LBWindow()
    {
    }

    public LBWindow(object item)
      : base(item)
    {
    }

    public LBPane ActivePane
    {
      get
      {
        return new LBPane(GetProperty("ActivePane"));
      }
    }
  }

  public class LBPane : LBComObject
  {
    public LBPane()
    {
    }

    public LBPane(object item)
      : base(item)
    {
    }

    public LBView View
    {
      get
      {
        return new LBView(GetProperty("View"));
      }
    }
  }

  public class LBView : LBComObject
  {
    public LBView()
    {
    }

    public LBView(object item)
      : base(item)
    {
    }

    public LBZoom Zoom
    {
      get
      {
        return new LBZoom(GetProperty("Zoom"));
      }
    }
  }
}

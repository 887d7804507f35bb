/*
 * Wraps a table border's line style and visibility.
 */
namespace LBWordLibrary
{
  public class LBBorder : LBComObject
  {
    public LBBorder()
    {
    }

    public LBBorder(object item)
      : base(item)
    {
    }

    public LBWdLineStyle LineStyle
    {
      get
      {
        // Unboxing a null LineStyle result throws, whereas Visible reads a null or non-bool reply
        // as false.
        return (LBWdLineStyle)GetProperty("LineStyle");
      }
      set
      {
        SetProperty("LineStyle", value);
      }
    }

    public bool Visible
    {
      get
      {
        return (GetProperty("Visible") as bool?) ?? false;
      }
      set
      {
        SetProperty("Visible", value);
      }
    }
  }
}

/*
 * Wraps a table column's width, index and neighbouring columns; each read is forwarded by name and
 * wrapped anew.
 */
namespace LBWordLibrary
{
  public class LBColumn : LBComObject
  {
    public LBColumn()
    {
    }

    public LBColumn(object item)
      : base(item)
    {
    }

    public float Width
    {
      get
      {
        // A null or non-float reply reads as 0.
        return (GetProperty("Width") as float?) ?? 0f;
      }
      set
      {
        SetProperty("Width", value);
      }
    }

    public int Index
    {
      get
      {
        // Reads as 0 when the reply is missing or not an int.
        return (GetProperty("Index") as int?) ?? 0;
      }
    }

    public LBColumn Next
    {
      get
      {
        return new LBColumn(GetProperty("Next"));
      }
    }

    public LBColumn Previous
    {
      get
      {
        return new LBColumn(GetProperty("Previous"));
      }
    }

    public void SetWidth(float ColumnWidth, LBWdRulerStyle RulerStyle)
    {
      InvokeMethod("SetWidth", ColumnWidth, RulerStyle);
    }
  }
}

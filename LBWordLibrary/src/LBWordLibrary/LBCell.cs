/*
 * Wraps a table cell. Navigation properties return a fresh wrapper around the neighbouring cell,
 * its row or its column on each read, and the size and alignment setters forward their value by
 * name.
 */
namespace LBWordLibrary
{
  public class LBCell : LBComObject
  {
    public LBCell()
    {
    }

    public LBCell(object item)
      : base(item)
    {
    }

    public LBColumn Column 
    {
      get
      {
        return new LBColumn(GetProperty("Column"));
      }
    }

    public LBCell Next
    {
      get
      {
        return new LBCell(GetProperty("Next"));
      }
    }

    public LBCell Previous
    {
      get
      {
        return new LBCell(GetProperty("Previous"));
      }
    }

    public LBRow Row 
    {
      get
      {
        return new LBRow(GetProperty("Row"));
      }
    }

    public LBWdCellVerticalAlignment VerticalAlignment
    {
      get
      {
        return (LBWdCellVerticalAlignment)GetProperty("VerticalAlignment");
      }
      set
      {
        SetProperty("VerticalAlignment", value);
      }
    }

    public float Width
    {
      get
      {
        // Reads as 0 when the reply is null or not a boxed float, for example a double.
        return (GetProperty("Width") as float?) ?? 0f;
      }
      set
      {
        SetProperty("Width", value);
      }
    }

    public LBTables Tables
    {
      get
      {
        return new LBTables(GetProperty("Tables"));
      }
    }

    public void SetWidth(float ColumnWidth, LBWdRulerStyle RulerStyle)
    {
      // Unlike the Width setter, this also passes a ruler style that chooses how other cells
      // adjust to the change.
      InvokeMethod("SetWidth", ColumnWidth, RulerStyle);
    }
  }
}

namespace LBWordLibrary
{
  /// <summary>
  /// Holds the COM reference to the tables of a selection or cell; exposes no members yet.
  /// </summary>
  public class LBTables : LBComObject
  {
    public LBTables(object item)
      : base(item)
    {
    }
  }

  /// <summary>
  /// Holds the COM reference to the inline shapes of a selection; exposes no members yet.
  /// </summary>
  public class LBInlineShapes : LBComObject
  {
    public LBInlineShapes(object item)
      : base(item)
    {
    }
  }

  /// <summary>
  /// The rows of a table.
  /// </summary>
  public class LBRows : LBComObjectList<LBRows, LBRow>
  {
    public LBRows(object item)
    {
      Item = item;
    }
  }

  /// <summary>
  /// Holds the COM reference to a table row; exposes no members yet.
  /// </summary>
  public class LBRow : LBComObject
  {
    public LBRow()
    {
    }

    public LBRow(object item)
      : base(item)
    {
    }
  }

  /// <summary>
  /// The cells of a selection or row.
  /// </summary>
  public class LBCells : LBComObjectList<LBCells, LBCell>
  {
    public LBCells(object item)
    {
      Item = item;
    }
  }
}

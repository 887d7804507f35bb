/*
 * Wraps a page's position and size and reaches down through its rectangles to their text lines.
 * Page and line measures read as 0 when the reply is null or not a boxed int. The two collection
 * wrappers set Item directly instead of calling a base constructor, and they get Add from the list
 * base, typed by their item class.
 */
namespace LBWordLibrary
{
  public class LBPage : LBComObject
  {
    public LBPage()
    {
    }

    public LBPage(object item)
      : base(item)
    {
    }  

    public int Height
    {
      get
      {
        return (GetProperty("Height") as int?) ?? 0;
      }
    }

    public int Left
    {
      get
      {
        return (GetProperty("Left") as int?) ?? 0;
      }
    }

    public LBRectangles Rectangles
    {
      get
      {
        return new LBRectangles(GetProperty("Rectangles"));
      }
    }

    public int Top
    {
      get
      {
        return (GetProperty("Top") as int?) ?? 0;
      }
    }

    public int Width
    {
      get
      {
        return (GetProperty("Width") as int?) ?? 0;
      }
    }    
  }

  public class LBRectangles : LBComObjectList<LBRectangles, LBRectangle>
  {
    /// <summary>
    /// There is no parameterless constructor, so these wrappers can only be built around an
    /// existing reference.
    /// </summary>
    public LBRectangles(object item)
    {
      Item = item;
    }

    public int Count
    {
      get
      {
        return (GetProperty("Count") as int?) ?? 0;
      }
    }
  }

  public class LBRectangle : LBComObject
  {
    public LBRectangle()
    {
    }

    public LBRectangle(object item)
      : base(item)
    {
    }  

    public LBLines Lines
    {
      get
      {
        // Each read wraps a new Lines reference.
        return new LBLines(GetProperty("Lines"));
      }
    }
  }

  public class LBLines : LBComObjectList<LBLines, LBLine>
  {
    public LBLines(object item)
    {
      Item = item;
    }

    public int Count
    {
      get
      {
        return (GetProperty("Count") as int?) ?? 0;
      }
    }
  }

  public class LBLine : LBComObject
  {
    public LBLine()
    {
    }

    public LBLine(object item)
      : base(item)
    {
    }


    public int Top
    {
      get
      {
        return (GetProperty("Top") as int?) ?? 0;
      }
    }

    public int Height
    {
      get
      {
        return (GetProperty("Height") as int?) ?? 0;
      }
    }
  }
}

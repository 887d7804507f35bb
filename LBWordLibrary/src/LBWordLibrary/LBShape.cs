namespace LBWordLibrary
{
  /// <summary>
  /// Late-bound wrapper over a floating shape, such as a picture; sizes are in points.
  /// </summary>
  public class LBShape : LBComObject
  {
    public LBShape()
    {
    }

    public LBShape(object item)
      : base(item)
    {
    }

    public float Width
    {
      get
      {
        return (GetProperty("Width") as float?) ?? 0f;
      }
      set
      {
        SetProperty("Width", value);
      }
    }

    public float Height
    {
      get
      {
        return (GetProperty("Height") as float?) ?? 0f;
      }
      set
      {
        SetProperty("Height", value);
      }
    }

    public LBMsoTriState LockAspectRatio
    {
      get
      {
        return (LBMsoTriState)GetProperty("LockAspectRatio");
      }
      set
      {
        SetProperty("LockAspectRatio", value);
      }
    }
  }

  /// <summary>
  /// The floating shapes of a document.
  /// </summary>
  public class LBShapes : LBComObjectList<LBShapes, LBShape>
  {
    public LBShapes(object item)
    {
      Item = item;
    }

    /// <summary>
    /// Adds a picture from a file, embedded, at Left and Top (points) anchored to the range; its
    /// size is the picture's own.
    /// </summary>
    public LBShape AddPicture(string FileName, float Left, float Top, LBRange Anchor)
    {
      return new LBShape(InvokeMethod("AddPicture", FileName, false, true, Left, Top,
        System.Reflection.Missing.Value, System.Reflection.Missing.Value, Anchor));
    }
  }
}

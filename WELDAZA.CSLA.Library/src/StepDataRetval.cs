namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// Step Data List
  /// </summary>
  public class StepDataRetval
  {
    /// <summary>
    /// Private variable
    /// </summary>
    private string _Name;

    /// <summary>
    /// Private variable
    /// </summary>
    private int _Index;

    /// <summary>
    /// Gets or sets Name
    /// </summary>
    public string Name
    {
      get
      {
        return _Name;
      }

      set
      {
        _Name = value;
      }
    }

    /// <summary>
    /// Gets or sets Index
    /// </summary>
    public int Index
    {
      get
      {
        return _Index;
      }

      set
      {
        _Index = value;
      }
    }

    /// <summary>
    /// Initializes a new instance of the StepDataRetval class.
    /// </summary>
    /// <param name="name">NAme parameter</param>
    /// <param name="index">Index parameter</param>
    public StepDataRetval(string name, int index)
    {
      // A plain holder with no checks: name may be null and index may be any int, including
      // negative.
      this.Name = name;
      this.Index = index;
    }
  }
}

/*
 * Wraps a style's local name, which can be read and set, and its list level.
 */
namespace LBWordLibrary
{
  public class LBStyle : LBComObject
  {
    public LBStyle()
    {
    }

    public LBStyle(object item)
      : base(item)
    {
    }

    public string NameLocal
    {
      get
      {
        // A null name throws on ToString, while ListLevelNumber falls back to 0.
        return GetProperty("NameLocal").ToString();
      }
      set
      {
        SetProperty("NameLocal", value);
      }
    }

    public int ListLevelNumber
    {
      get
      {
        return (GetProperty("ListLevelNumber") as int?) ?? 0;
      }
    }
  }
}

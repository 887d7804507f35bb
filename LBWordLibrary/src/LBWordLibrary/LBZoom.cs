/*
 * Wraps a view's zoom, meaning its page-fit mode and its percentage, with each forwarded by name.
 */
namespace LBWordLibrary
{
  public class LBZoom : LBComObject
  {
    public LBZoom()
    {
    }

    public LBZoom(object item)
      : base(item)
    {
    }   

    public LBWdPageFit PageFit
    {
      get
      {
        return (LBWdPageFit)GetProperty("PageFit");
      }
      set
      {
        SetProperty("PageFit", value);
      }
    }

    public int Percentage
    {
      get
      {
        // A null or non-int reply reads as 0.
        return (GetProperty("Percentage") as int?) ?? 0;
      }
      set
      {
        SetProperty("Percentage", value);
      }
    }
  }
}

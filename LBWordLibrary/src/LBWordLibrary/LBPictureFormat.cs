/*
 * Holds a picture format reference and exposes no members of its own.
 */
namespace LBWordLibrary
{
  public class LBPictureFormat : LBComObject
  {
    public LBPictureFormat()
    {
    }

    public LBPictureFormat(object item)
      : base(item)
    {
    }
  }
}

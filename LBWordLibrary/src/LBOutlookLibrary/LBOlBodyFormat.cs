/*
 * Integer codes for a mail body's format, cast to and from BodyFormat.
 */
namespace LBOutlookLibrary
{
  public enum LBOlBodyFormat : int
  {
    olFormatUnspecified = 0,
    olFormatPlain = 1,
    olFormatHTML = 2,
    olFormatRichText = 3
  }
}

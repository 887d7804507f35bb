/*
 * Integer codes for how an attachment is added; AddAttachment uses olByValue.
 */
namespace LBOutlookLibrary
{
  public enum LBOlAttachmentType : int
  {
    olByValue = 1,
    olByReference = 4,
    olEmbeddeditem = 5,
    olOLE = 6
  }
}

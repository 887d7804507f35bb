/*
 * Wraps a mail item so callers can read and set its text fields, reach its recipients and
 * attachments, and send it. Each member forwards to the base class's property and method calls by
 * member name.
 */
using System;

namespace LBOutlookLibrary
{
  public class LBMailItemClass : LBComObject
  {

    public LBMailItemClass()
    {
    }

    public LBMailItemClass(object item)
      : base(item)
    {
    }

    public string Body
    {
      get
      {
        // If the property comes back null, ToString throws instead of returning null.
        return GetProperty("Body").ToString();
      }
      set
      {
        SetProperty("Body", value);
      }
    }

    public LBOlBodyFormat BodyFormat
    {
      get
      {
        return (LBOlBodyFormat)GetProperty("BodyFormat");
      }
      set
      {
        SetProperty("BodyFormat", value);
      }
    }

    public LBAttachments Attachments
    {
      get
      {
        // Each read wraps a fresh Attachments reference, so nothing is cached between calls.
        return new LBAttachments(GetProperty("Attachments"));
      }
    }

    public string Subject
    {
      get
      {
        return GetProperty("Subject").ToString();
      }
      set
      {
        SetProperty("Subject", value);
      }
    }

    public LBRecipients Recipients
    {
      get
      {
        return new LBRecipients(GetProperty("Recipients"));
      }
    }

    public string To
    {
      get
      {
        return GetProperty("To").ToString();
      }
      set
      {
        SetProperty("To", value);
      }
    }

    public void Send()
    {
      InvokeMethod("Send");
    }

    public void AddAttachment(string filename)
    {
      // Attaches by value, and the two Type.Missing arguments leave the remaining optional
      // parameters at their defaults.
      Attachments.Add(filename, LBOlAttachmentType.olByValue, System.Type.Missing, System.Type.Missing);
    }
  }
}

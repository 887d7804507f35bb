/*
 * Wraps recipient and attachment references of a mail item. Each property or call forwards by name
 * to the base class, and reference results come back as new wrappers. Numeric or boolean results
 * fall back to 0 or false when the reply is null or of another type.
 */
using System;

namespace LBOutlookLibrary
{
  public class LBRecipients : LBComObject
  {
    public LBRecipients()
    {
    }

    public LBRecipients(object item)
      : base(item)
    {
    }

    public int Count
    {
      get
      {
        return (GetProperty("Count") as int?) ?? 0;
      }
    }

    public LBRecipient this[int Index]
    {
      get
      {
        // Passes Index on as the argument of Item and builds a new wrapper on every access.
        return new LBRecipient(GetProperty("Item", Index));
      }
    }

    public LBRecipient Add(string Name)
    {
      return new LBRecipient(InvokeMethod("Add", Name));
    }

    public void Remove(int Index)
    {
      InvokeMethod("Remove", Index);
    }

    public bool ResolveAll()
    {
      // The result is false when the reply is not a boxed bool.
      return (InvokeMethod("ResolveAll") as bool?) ?? false;
    }
  }

  public class LBAttachment : LBComObject
  {
    
    public LBAttachment()
    {
    }

    public LBAttachment(object item)
      : base(item)
    {
    }

    public LBOlAttachmentType Type
    {
      get
      {
        return (LBOlAttachmentType)GetProperty("Type");
      }
    }
  }

  public class LBRecipient : LBComObject
  {

    public LBRecipient()
    {
    }

    public LBRecipient(object item)
      : base(item)
    {
    }
   

    public string Address
    {
      get
      {
        // A null Address throws on ToString.
        return GetProperty("Address").ToString();
      }
    }

    public string Name
    {
      get
      {
        return GetProperty("Name").ToString();
      }
    }

    public bool Resolve()
    {
      return (InvokeMethod("Resolve") as bool?) ?? false;
    }
  }
}

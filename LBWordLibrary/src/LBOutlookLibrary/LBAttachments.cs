/*
 * Wraps a late-bound COM attachment collection: each member forwards by name through the base
 * GetProperty or InvokeMethod, and returned COM items are wrapped in new LBAttachment objects.
 */
using System;
using System.Reflection;

namespace LBOutlookLibrary
{
  /// <summary>
  /// Late-bound attachment collection.
  /// </summary>
  public class LBAttachments : LBComObject
  {
    public LBAttachments()
    {
    }

    public LBAttachments(object item)
      : base(item)
    {
    }

    public int Count
    {
      get
      {
        // A result that is not a boxed int reads as zero.
        return (GetProperty("Count") as int?) ?? 0;
      }
    }

    public LBAttachment this[int Index]
    {
      get
      {
        // Each access builds a fresh wrapper around the returned item.
        return new LBAttachment(GetProperty("Item", Index));
      }
    }

    public LBAttachment Add(object Source)
    {
      // Missing.Value leaves the optional COM arguments to their defaults.
      return new LBAttachment(InvokeMethod("Add", Source, Missing.Value, Missing.Value, Missing.Value));
    }

    public LBAttachment Add(object Source, object Type, object Position, object DisplayName)
    {
      // Any LBComObject argument is swapped for its raw COM item before the call.
      return new LBAttachment(InvokeMethod("Add", Source, Type, Position, DisplayName));
    }

    public void Remove(int Index)
    {
      InvokeMethod("Remove", Index);
    } 
  }
}

using System;
using System.Reflection;

namespace LBOutlookLibrary
{
  /// <summary>
  /// Base for late-bound COM wrappers: keeps the raw COM item and its runtime type, and routes
  /// every member access through reflection.
  /// </summary>
  public abstract class LBComObject
  {
    private object _Item = null;
    internal object Item
    {
      get
      {
        return _Item;
      }
      set
      {
        _Item = value;
        // The type is cached only for a non-null item, so an empty wrapper has no type and any
        // member call on it fails.
        if (null != value)
          _MyType = _Item.GetType();
      }
    }

    private Type _MyType = null;
    public Type MyType
    {
      get
      {
        return _MyType;
      }
      set
      {
        _MyType = value;
      }
    }

    protected LBComObject()
    {
    }

    protected LBComObject(string ProgID)
    {
      // The lookup needs the mail client registered; if it is absent the type is null and
      // CreateInstance throws. Where COM is absent (Mono), the class whose ProgId fits is created
      // instead.
      Type t;
      try { t = Type.GetTypeFromProgID(ProgID); }
      catch (NotImplementedException) { Item = Microsoft.VisualBasic.Interaction.CreateObject(ProgID); return; }
      Item = Activator.CreateInstance(t);
    }

    /// <summary>
    /// Internal use only to maintain the COM references as managed objects
    /// </summary>
    /// <param name="item">any COM reference object as returned by the COM functions</param>
    protected LBComObject(object item)
    {
      Item = item;
    }

    private object DoInvokeMember(string name, object[] parameters, BindingFlags bf, Binder b)
    {
      try
      {
        return _MyType.InvokeMember(name, bf, b, _Item, parameters);
      }
      catch (Exception ex)
      {
        // Wraps every failure with the type and member name so callers can tell which late-bound
        // call failed.
        throw new Exception(string.Format("LBComObject.DoInvokeMember {0}.{1}", _MyType.Name, name), ex);
      }
    }

    protected void SetProperty(string propertyName, params object[] parameters)
    {
      DoInvokeMember(propertyName, parameters, BindingFlags.SetProperty, null);
    }

    protected object GetProperty(string propertyName)
    {
      return DoInvokeMember(propertyName, null, BindingFlags.GetProperty, null);
    }

    protected object GetProperty(string propertyName, params object[] parameters)
    {
      return DoInvokeMember(propertyName, parameters, BindingFlags.GetProperty, null);
    }

    protected object InvokeMethod(string methodName, params object[] parameters)
    {
      // unfortunately, it seems there's no native support for providing COM objects as parameters in Reflection
      // so we have to do it ourselves
      if (null != parameters)
        FixParameters(parameters);

      return DoInvokeMember(methodName, parameters, BindingFlags.InvokeMethod, null);
    }

    private void FixParameters(object[] parameters)
    {
      for (int i = 0; i < parameters.Length; ++i)
      {
        if (parameters[i] is LBComObject)
          parameters[i] = (parameters[i] as LBComObject).Item;
      }
    }

    protected object InvokeMethod(string methodName)
    {
      return InvokeMethod(methodName, null);
    }
  }

  public class LBComObjectList<TList, TItem> : LBComObject
    where TList : LBComObjectList<TList, TItem>
    where TItem : LBComObject, new()
  {
    public TItem Add()
    {
      // Requires TItem's parameterless constructor; Item is set afterwards because the base
      // constructor taking it is protected.
      TItem result = new TItem();
      result.Item = InvokeMethod("Add");

      return result;
    }
  }  
}

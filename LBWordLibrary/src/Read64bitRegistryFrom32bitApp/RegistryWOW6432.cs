/*
 * Reads a string value from a registry key, or checks that the key exists, in either the 64-bit or
 * the 32-bit view, by calling Advapi32 directly. Each lookup opens the key with an access mask
 * that combines the query-value right and a WOW64 view flag. It then queries the value or only
 * tests that the open succeeded, and closes the handle in a finally block. The shorter helpers
 * just fix the view flag and call the general method.
 */
using System;
using System.Runtime.InteropServices;

namespace Read64bitRegistryFrom32bitApp
{
  public static class RegHive
  {
    /// <summary>
    /// Predefined root key handles, passed as the hive argument.
    /// </summary>
    public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
    public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
  }

  /// <summary>
  /// View flags added to the access mask: the 64-bit or the 32-bit view of the registry.
  /// </summary>
  public enum RegSAM
  {
    WOW64_64Key = 0x0100,
    WOW64_32Key = 0x0200
  }

  public static class RegistryWOW6432
  {
    private const int KEY_QUERY_VALUE = 0x0001;

    [DllImportAttribute("Advapi32.dll")]
    private static extern UInt32 RegOpenKeyEx(
        UIntPtr hKey,
        string lpSubKey,
        UInt32 ulOptions,
        int samDesired,
        out IntPtr phkResult);

    [DllImportAttribute("Advapi32.dll")]
    private static extern UInt32 RegCloseKey(
      IntPtr hKey);

    [DllImport("advapi32.dll")]
    public static extern Int32 RegQueryValueEx(
      IntPtr hKey,
      string lpValueName,
      int lpReserved,
      ref UInt32 lpType,
      System.Text.StringBuilder lpData,
      ref UInt32 lpcbData);

    public static string GetRegKey64Value(UIntPtr inHive, String inKeyName, String inPropertyName)
    {
      return GetRegKey64Value(inHive, inKeyName, RegSAM.WOW64_64Key, inPropertyName);
    }
    public static string GetRegKey32Value(UIntPtr inHive, String inKeyName, String inPropertyName)
    {
      // Calls the general method with the 32-bit view flag.
      return GetRegKey64Value(inHive, inKeyName, RegSAM.WOW64_32Key, inPropertyName);
    }
    public static string GetRegKey64Value(UIntPtr inHive, String inKeyName, RegSAM in32or64key, String inPropertyName)
    {
      IntPtr hkey = IntPtr.Zero;
      try
      {
        // For the 64-bit view the mask is 0x0001 | 0x0100 = 0x0101. A non-zero result is an error
        // code, and the method then returns null.
        uint lResult = RegOpenKeyEx(inHive, inKeyName, 0, (KEY_QUERY_VALUE |
                 (int)in32or64key), out hkey);
        if (0 != lResult) return null;
        UInt32 proptype = 0;
        UInt32 proplength = 1024;    //可改值

        System.Text.StringBuilder propvalue = new System.Text.StringBuilder(1024);
        // The status of this call is not checked, so the method returns whatever the buffer holds;
        // proplength is a count of bytes.
        RegQueryValueEx(hkey, inPropertyName, 0, ref proptype, propvalue, ref proplength);
        string strPropvale = propvalue.ToString();
        return strPropvale;
      }
      finally
      {
        // Closes the handle only if one was actually opened, and does so on every return path.
        if (IntPtr.Zero != hkey) RegCloseKey(hkey);
      }
    }
    public static bool CheckRegKey64Valid(UIntPtr inHive, String inKeyName)
    {
      return CheckRegKey64Valid(inHive, inKeyName, RegSAM.WOW64_64Key);
    }
    public static bool GetRegKey32Valid(UIntPtr inHive, String inKeyName)
    {
      return CheckRegKey64Valid(inHive, inKeyName, RegSAM.WOW64_32Key);
    }
    public static bool CheckRegKey64Valid(UIntPtr inHive, String inKeyName, RegSAM in32or64key)
    {
      IntPtr hkey = IntPtr.Zero;
      try
      {
        uint lResult = RegOpenKeyEx(inHive, inKeyName, 0, (KEY_QUERY_VALUE |
                 (int)in32or64key), out hkey);
        if (0 != lResult) return false;
        return true;
      }
      finally
      {
        if (IntPtr.Zero != hkey) RegCloseKey(hkey);
      }
    }
  }
}

/*
 * Builds one shared ResourceManager on first use and serves string and object lookups through it,
 * either for the current UI culture or for a given culture. Every accessor checks the shared field
 * and initializes it if needed, so callers need no setup call first.
 */
namespace Agilent.TMToolkit.Utils
{
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;

/// <summary>
/// A utility class to look up the resources associated with a Type.
/// </summary>
internal sealed class ResMgr
  /*===============================================================*/
{
  // ctor - disallow instantiation
  private ResMgr() {}

  internal static ResourceManager ResourceManager
  {
    get
    {
      if (s_rm == null)
      {
        InitResourceManager();
      }
      return s_rm;
    }
  }

  //----------------------------------------------------------

  private static ResourceManager InitResourceManager()
  {
    if (s_rm == null)
    {
      Type type = typeof(ResMgr);
      // Locking the Type object makes first-time creation one thread at a time, and the second
      // null check stops a thread that waited from replacing the manager already built.
      lock (type) // Type is a synchronization context
      {
        if (s_rm == null)
        {
          // For example, the namespace Agilent.TMToolkit.Utils gives the base name
          // "Agilent.TMToolkit.Utils.Res", which is looked up in this assembly.
          string rname = type.Namespace + ".Res";
          s_rm  = new ResourceManager(rname, type.Module.Assembly);
        }
      }
    }
    return s_rm;
  }

  internal static string GetString(string name)
  {
    if (s_rm == null)
    {
      InitResourceManager();
    }
    return s_rm.GetString(name);
  }

  internal static string GetString(string name, CultureInfo culture)
  {
    if (s_rm == null)
    {
      InitResourceManager();
    }
    return s_rm.GetString(name, culture);
  }

  internal static Object GetObject(string name)
  {
    if (s_rm == null)
    {
      InitResourceManager();
    }
    return s_rm.GetObject(name);
  }

  internal static Object GetObject(string name, CultureInfo culture)
  {
    if (s_rm == null)
    {
      InitResourceManager();
    }
    return s_rm.GetObject(name, culture);
  }

  // Utility data
  static ResourceManager s_rm = null;
}
}

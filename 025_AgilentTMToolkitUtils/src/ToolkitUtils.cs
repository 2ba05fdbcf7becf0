/*
 * Reads a class name and namespace from a wrapper assembly file by loading it inside a temporary
 * application domain based in this assembly's folder, so the loaded file is released when that
 * domain is unloaded. An AssemblyLoader is created there with the full file path as its
 * constructor argument, and the ref arguments are filled through the unwrapped object.
 */
using Agilent.TMFramework.InternalUtils;
using System.Windows.Forms;
using System;
using System.Windows;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMToolkit.AssemblyLoaderUtils;
using System.Reflection;
using System.Runtime.Remoting;
using System.IO;

namespace Agilent.TMToolkit.Utils
{
  /*************************************************************/
  public sealed class ToolkitUtils
  {
    // disallow instantiation
    private ToolkitUtils() {}


    //--------------------------------------------------------
    public static void GetClassNameNameSpaceFromWrapper(string prefix,
      string fileName, string fullFileName, ref string className, ref string nameSpace)
    {
      AppDomainSetup ads = new AppDomainSetup();
      ads.ApplicationBase = System.IO.Path.GetDirectoryName(typeof(ToolkitUtils).Module.Assembly.Location);
      AppDomain appDomain = null;

      try
      {
        appDomain = AppDomain.CreateDomain(
          "WrapperDomain", null, ads);

        BindingFlags bf = BindingFlags.CreateInstance |
          BindingFlags.Instance | BindingFlags.Public;

        ObjectHandle oh = appDomain.CreateInstance(
          "Agilent.TMToolkit.AssemblyLoaderUtils",
          "Agilent.TMToolkit.AssemblyLoaderUtils.AssemblyLoader",
          true, bf, null, new string[] {fullFileName},
          null, null, null);

        // If the loader cannot be created or any step throws, the exception is swallowed and
        // className and nameSpace keep the values the caller passed in.
        if (oh != null)
        {
          object obj = oh.Unwrap();
          AssemblyLoader wrapper = (AssemblyLoader)obj;
          wrapper.GetNameSpaceClassName(ref nameSpace, ref className);
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        AppDomain.Unload(appDomain);
      }
    }
  }
}

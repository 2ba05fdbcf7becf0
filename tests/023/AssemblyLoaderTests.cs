/*
 * Builds throwaway wrapper assemblies that hold nothing but an assembly configuration attribute.
 * It then checks how AssemblyLoader splits that text into class and namespace through its ref
 * parameters. Each test builds its own file, so the loader always reads a fresh assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Agilent.TMToolkit.AssemblyLoaderUtils;
using Xunit;

namespace Tests.P023
{
    public class AssemblyLoaderTests
    {
        /// <summary>
        /// Saves the assembly under a random name in a new temp folder, so repeated builds in one
        /// process never clash, and returns the full path of the dll.
        /// </summary>
        static string BuildWrapper(string configuration)
        {
            string dir = Path.Combine(Path.GetTempPath(), "p023_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string name = "Wrapper" + Guid.NewGuid().ToString("N");
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, dir);
            ab.SetCustomAttribute(new CustomAttributeBuilder(
                typeof(AssemblyConfigurationAttribute).GetConstructor(new[] { typeof(string) }), new object[] { configuration }));
            ab.DefineDynamicModule(name, name + ".dll");
            ab.Save(name + ".dll");
            return Path.Combine(dir, name + ".dll");
        }

        [Fact]
        public void ReadsClassAndNamespaceFromTheWrapper()
        {
            string ns = null, cls = null;
            new AssemblyLoader(BuildWrapper("Dmm Vendor.Drivers")).GetNameSpaceClassName(ref ns, ref cls);
            Assert.Equal("Dmm", cls);
            Assert.Equal("Vendor.Drivers", ns);
        }

        [Fact]
        public void WithoutASeparatingSpaceBothComeBackEmpty()
        {
            string ns = "x", cls = "y";
            // The preset values "x" and "y" show that, for the text "Dmm ", both outputs are
            // overwritten with empty strings rather than left as they were.
            new AssemblyLoader(BuildWrapper("Dmm ")).GetNameSpaceClassName(ref ns, ref cls);
            Assert.Equal("", cls);
            Assert.Equal("", ns);
            // A path with no file behind it makes the call throw FileNotFoundException instead of
            // returning empty values.
            Assert.Throws<FileNotFoundException>(() =>
                new AssemblyLoader("/nonexistent/Wrapper.dll").GetNameSpaceClassName(ref ns, ref cls));
        }
    }
}

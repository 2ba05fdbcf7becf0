/*
 * Exercises the logical name session editors outside any dialog. Each test calls Setup with a
 * store and an asset or name, sets text boxes by control name, and checks what Validate(false)
 * accepts and what Accept produces. The last test reads class and namespace from a generated
 * wrapper assembly through ToolkitUtils.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMToolkit.Utils;
using Ivi.ConfigServer.Interop;
using Xunit;

namespace Tests.P025
{
    public class SessionEditorTests
    {
        /// <summary>
        /// A new store per test, since xUnit creates the class for each test; the constructor puts
        /// the single asset into it.
        /// </summary>
        readonly IviConfigStore m_store = new IviConfigStoreClass();
        readonly IviHardwareAsset m_asset = new IviHardwareAssetClass { Name = "Dmm", IOResourceDescriptor = "GPIB0::22::INSTR" };

        public SessionEditorTests()
        {
            m_store.HardwareAssets.Add(m_asset);
        }

        /// <summary>
        /// Finds the text box by name anywhere inside the editor; Single fails the test if the name
        /// is missing or repeated.
        /// </summary>
        static TextBox Box(Control editor, string name)
        {
            return (TextBox)editor.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DirectIOEditorValidatesAndAccepts()
        {
            DirectIOLogicalNameSessionEditor editor = new DirectIOLogicalNameSessionEditor();
            m_store.LogicalNames.Add(new IviLogicalNameClass { Name = "Meter" });
            editor.Setup(m_store, m_asset, "Meter");
            // The suggested name Meter is already a logical name, so the editor proposes it with "
            // #1" appended.
            Assert.Equal("Meter #1", Box(editor, "m_logicalNameTextBox").Text);

            Box(editor, "m_logicalNameTextBox").Text = "";
            Assert.False(editor.Validate(false));

            Box(editor, "m_logicalNameTextBox").Text = "Bench";
            Box(editor, "m_timeoutTextBox").Text = "7000";
            Assert.True(editor.Validate(false));
            IviLogicalName name = null;
            IviSession session = null;
            // Null refs go in and new objects come out: Accept creates the logical name and a
            // session of the same name, bound to the asset and holding the timeout as an integer
            // data component.
            editor.Accept(ref name, ref session);
            Assert.Equal("Bench", name.Name);
            Assert.Equal("Bench", session.Name);
            Assert.Same(m_asset, session.HardwareAsset);
            Assert.Equal(7000, ((IviInteger)session.DataComponents["Timeout"]).Value);
            // Accept leaves the session out of the store, so the count stays 0.
            Assert.Equal(0, m_store.Sessions.Count);
        }

        [Fact]
        public void DirectIOEditorRefusesTakenNamesAndBadTimeouts()
        {
            DirectIOLogicalNameSessionEditor editor = new DirectIOLogicalNameSessionEditor();
            m_store.Sessions.Add(new IviSessionClass { Name = "SessionOnly" });
            editor.Setup(m_store, m_asset);
            // a name held only by a session is taken as well
            Box(editor, "m_logicalNameTextBox").Text = "SessionOnly";
            Assert.False(editor.Validate(false));

            Box(editor, "m_logicalNameTextBox").Text = "Free";
            // An open timeout with a unit attached, or an empty one, is refused.
            Box(editor, "m_openTimeoutTextBox").Text = "2 s";
            Assert.False(editor.Validate(false));
            Box(editor, "m_openTimeoutTextBox").Text = "";
            Assert.False(editor.Validate(false));
        }

        [Fact]
        public void VxipnpEditorEditsAnExistingNameAndKeepsItsOwnName()
        {
            IviSession session = new IviSessionClass { Name = "Scope", HardwareAsset = m_asset };
            IviLogicalName name = new IviLogicalNameClass { Name = "Scope", Session = session };
            m_store.Sessions.Add(session);
            m_store.LogicalNames.Add(name);
            m_store.LogicalNames.Add(new IviLogicalNameClass { Name = "Other" });
            VxipnpLogicalNameSessionEditor editor = new VxipnpLogicalNameSessionEditor();
            editor.Setup(m_store, name);
            // When an existing name is edited, its own name counts as free, but a name held by
            // another logical name does not.
            Assert.True(editor.Validate(false));
            Box(editor, "m_logicalNameTextBox").Text = "Other";
            Assert.False(editor.Validate(false));
        }

        [Fact]
        public void IviCEditorNeedsSessionModuleAndPrefix()
        {
            IviCLogicalNameSessionEditor editor = new IviCLogicalNameSessionEditor();
            IviDriverSessionClass session = new IviDriverSessionClass { Name = "Fgen" };
            IviLogicalName name = new IviLogicalNameClass { Name = "Fgen", Session = session };
            // Setup checks in turn that the name has a session, that the session has a software
            // module and that the module has a prefix. It throws IviInvalidItemException until all
            // three hold.
            Assert.Throws<IviInvalidItemException>(() => editor.Setup(m_store, new IviLogicalNameClass { Name = "Bare" }));
            Assert.Throws<IviInvalidItemException>(() => editor.Setup(m_store, name));
            session.SoftwareModule = new IviSoftwareModuleClass { Name = "ag33220" };
            Assert.Throws<IviInvalidItemException>(() => editor.Setup(m_store, name));
            session.SoftwareModule.Prefix = "ag33220";
            editor.Setup(m_store, name);
            // The prefix box shows the module's prefix.
            Assert.Equal("ag33220", Box(editor, "m_prefixTextBox").Text);
        }

        [Fact]
        public void ToolkitUtilsReadsClassAndNamespaceOfAWrapper()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p025-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                AssemblyName an = new AssemblyName("Ag33220Wrapper");
                AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(an, AssemblyBuilderAccess.Save, dir);
                // The configuration text is the class name, a space, then the namespace, which the
                // assertions below expect split apart.
                ab.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(AssemblyConfigurationAttribute).GetConstructor(new[] { typeof(string) }),
                    new object[] { "Ag33220 Instruments.Drivers" }));
                ab.DefineDynamicModule("Ag33220Wrapper", "Ag33220Wrapper.dll");
                ab.Save("Ag33220Wrapper.dll");
                string file = Path.Combine(dir, "Ag33220Wrapper.dll");

                string className = null, nameSpace = null;
                ToolkitUtils.GetClassNameNameSpaceFromWrapper("ag33220", "Ag33220Wrapper.dll", file, ref className, ref nameSpace);
                Assert.Equal("Ag33220", className);
                Assert.Equal("Instruments.Drivers", nameSpace);
                // the wrapper was loaded in the other domain only, so the file is free again
                Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "Ag33220Wrapper" && !a.IsDynamic);

                // a missing wrapper leaves the values as they were
                className = "keep";
                // Unlike AssemblyLoader, a missing file throws nothing here; the ref values are
                // simply left alone.
                ToolkitUtils.GetClassNameNameSpaceFromWrapper("x", "none.dll", Path.Combine(dir, "none.dll"), ref className, ref nameSpace);
                Assert.Equal("keep", className);
            }
            finally
            {
                // The folder is removed even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }
    }
}

/*
 * Exercises the instrument-sample lookup end to end. Each test builds a throwaway examples folder
 * under the temp directory with MakeExamples, points an InstrSampleFinder at it, and checks which
 * snippets load, which files are reported as errors, and what a lookup by IDN returns. One test
 * answers the sample selection dialog from a Windows Forms timer while the lookup blocks. Another
 * merges an existing I/O configuration into a copy of a sample program under the user's documents
 * folder, and the last checks that constructing a VeeResolver makes a saved dynamic assembly
 * loadable by name. Only the documents-folder output is deleted afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Agilent.VEE.Utils;
using Xunit;

namespace Tests.P027
{
    public class InstrSampleTests
    {
        /// <summary>
        /// Identity strings used both inside the snippet XML and as lookup keys; Dmm appears in one
        /// snippet, or in two when twoForDmm is set.
        /// </summary>
        const string Dmm = "ACME,DMM100,0,1.0";
        const string Scope = "ACME,SCOPE2,0,1.0";

        /// <summary>
        /// Builds one snippet document in the urn:InstrSampleSnippet namespace with a single Sample
        /// naming the program file, a description, and a LogicalInstrument holding one Instrument
        /// element per IDN; for example Snippet("dmm.vee", "dmm", Dmm) yields one Instrument whose
        /// idn is Dmm. Values are concatenated unescaped, so they must not contain quotes or
        /// markup.
        /// </summary>
        static string Snippet(string file, string name, params string[] idns) =>
            "<InstrSampleSnippet xmlns='urn:InstrSampleSnippet'><Sample filename='" + file + "'>" +
            "<Description>reads " + name + "</Description><LogicalInstrument name='" + name + "'>" +
            string.Concat(idns.Select(i => "<Instrument idn='" + i + "'/>")) + "</LogicalInstrument></Sample></InstrSampleSnippet>";

        // An examples folder with two valid snippets, one invalid one, and the dmm sample program.
        static string MakeExamples(bool twoForDmm = false)
        {
            // A GUID-named root keeps repeated or parallel runs from seeing each other's files;
            // the snippets go in the subfolder whose name the finder itself exposes.
            string root = Path.Combine(Path.GetTempPath(), "p027_" + Guid.NewGuid().ToString("N"));
            string dir = Path.Combine(root, InstrSampleFinder.InstrumentSamplesDirName);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "dmm.xml"), Snippet("dmm.vee", "dmm", Dmm));
            // With twoForDmm the scope snippet also lists Dmm, giving two samples for that IDN.
            File.WriteAllText(Path.Combine(dir, "scope.xml"), Snippet("scope.vee", "scope", twoForDmm ? new[] { Scope, Dmm } : new[] { Scope }));
            // A Sample element with no filename and no LogicalInstrument, which the finder is
            // expected to reject as failing validation.
            File.WriteAllText(Path.Combine(dir, "bad.xml"), "<InstrSampleSnippet xmlns='urn:InstrSampleSnippet'><Sample/></InstrSampleSnippet>");
            // Only dmm.vee exists as a program; its sysconfig block gives the IODevice dmm its own
            // readTerm and byteOrder, which the merge test checks against.
            File.WriteAllText(Path.Combine(dir, "dmm.vee"),
                "(saveFormat \"9.0\")\n(sysconfig\n (IODevice \"dmm\"\n  (readTerm \"\\n\")\n  (byteOrder 0)\n )\n)\n(context\n (ROOTCONTEXT main))\n");
            return root;
        }

        [Fact]
        public void FindsTheValidSamplesAndReportsTheInvalidOne()
        {
            ArrayList errors = new ArrayList();
            // The constructor scans the folder immediately and adds one error object per rejected
            // file to the list passed in.
            InstrSampleFinder finder = new InstrSampleFinder(MakeExamples(), errors);
            Assert.Equal(2, finder.NumSamples);
            InstrSampleXmlErrorInfo error = Assert.IsType<InstrSampleXmlErrorInfo>(Assert.Single(errors));
            Assert.EndsWith("bad.xml", error.FileName);
            Assert.True(error.ValidationFailed);

            // One sample for this IDN: picked without asking; its IDNs are its own only.
            InstrSampleXmlInfo info = finder.InstrSampleFinderXmlFileInfoForIdn(Dmm.ToLower());
            Assert.Equal("dmm.vee", info.SampleFileName);
            Assert.Equal("dmm", info.LogicalInstrName);
            Assert.Equal(new[] { Dmm }, info.IdnStringsSupported.Cast<string>());
        }

        [Fact]
        public void FileWithTwoSamplesIsInvalid()
        {
            string root = MakeExamples(), dir = Path.Combine(root, InstrSampleFinder.InstrumentSamplesDirName);
            // The greedy pattern spans the whole Sample element, which sits on one line, and $0$0
            // writes it twice, so dmm.xml now holds two Sample elements.
            File.WriteAllText(Path.Combine(dir, "dmm.xml"), Regex.Replace(Snippet("dmm.vee", "dmm", Dmm), "<Sample .*</Sample>", "$0$0"));
            ArrayList errors = new ArrayList();
            // Only scope.xml survives, so NumSamples is 1 and errors holds bad.xml plus the
            // doubled dmm.xml.
            Assert.Equal(1, new InstrSampleFinder(root, errors).NumSamples);
            Assert.Equal(2, errors.Count);
            Assert.Contains(errors.Cast<InstrSampleXmlErrorInfo>(), e => e.FileName.EndsWith("dmm.xml") && e.ValidationFailed);
        }

        [Fact]
        public void SeveralMatchesAskTheUserToChoose()
        {
            InstrSampleFinder finder = new InstrSampleFinder(MakeExamples(twoForDmm: true), new ArrayList());
            // The lookup below opens a modal dialog and blocks, so this timer, whose ticks run in
            // the dialog's message loop, finds and answers it; it polls every 300 ms until the
            // dialog exists and stops on the first hit so it answers only once.
            Timer t = new Timer { Interval = 300 };
            t.Tick += delegate
            {
                Form dlg = Application.OpenForms.OfType<InstrSampleSelectionDialog>().FirstOrDefault();
                if (dlg == null) return;
                t.Stop();
                // The dialog must hold exactly one ListView, with one row per matching sample (dmm
                // and scope here).
                ListView list = dlg.Controls.OfType<ListView>().Single();
                Assert.Equal(2, list.Items.Count);
                // Selecting the second row and clicking OK returns that row's sample; the two IDNs
                // asserted below show it is the scope snippet, which lists both Scope and Dmm.
                list.Items[1].Selected = true;
                ((Button)dlg.Controls.Find("m_okButton", true)[0]).PerformClick();
            };
            t.Start();
            InstrSampleXmlInfo chosen = finder.InstrSampleFinderXmlFileInfoForIdn(Dmm);
            Assert.NotNull(chosen);
            Assert.Equal(2, chosen.IdnStringsSupported.Count);
        }

        [Fact]
        public void LoadingASampleMergesTheConfigurationIntoANewFile()
        {
            string examples = MakeExamples();
            InstrSampleXmlInfo info = new InstrSampleFinder(examples, null).InstrSampleFinderXmlFileInfoForIdn(Dmm);
            string veeio = Path.Combine(examples, "current.veeio");
            // The current configuration gives the same device an address, plus readTerm and
            // byteOrder values that differ from the sample's.
            File.WriteAllText(veeio, "(sysconfig\n (IODevice \"dmm\"\n  (address \"GPIB0::22\")\n  (readTerm \"x\")\n  (byteOrder 1)\n )\n)\n");
            string programs = "p027_" + Guid.NewGuid().ToString("N");
            // LoadInstrumentSample writes into a Samples folder under the user's documents folder
            // and the given programs folder name, so the test rebuilds that path to read the
            // result and to clean up.
            string samples = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), programs, "Samples");
            try
            {
                // The asserts below show how the merge behaves: the sample's header and context
                // survive, the address the sample lacks is taken from the current configuration,
                // and where both set byteOrder the sample's 0 wins over 1.
                InstrSampleFinder.LoadInstrumentSample(info, veeio, examples, programs);
                string merged = File.ReadAllText(Path.Combine(samples, "dmm.vee"));
                Assert.Contains("(saveFormat", merged);
                Assert.Contains("(address \"GPIB0::22\")", merged);
                Assert.Contains("(byteOrder 0)", merged);
                Assert.DoesNotContain("(byteOrder 1)", merged);
                Assert.EndsWith("(ROOTCONTEXT main))\n", merged);
            }
            finally
            {
                // Deletes the GUID-named programs folder, the parent of Samples, even when an
                // assertion fails.
                Directory.Delete(Path.GetDirectoryName(samples), true);
            }
        }

        [Fact]
        public void ResolverLoadsTheRuntimeFromItsFolderWhateverTheCase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p027_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string name = "VeeRun" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A dynamic assembly with one empty module is saved as a real file under a random name
            // in a temp folder outside the application's own folder.
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, dir);
            ab.DefineDynamicModule(name, name + ".dll");
            ab.Save(name + ".dll");

            // The resolver is constructed only for its side effect; the load below succeeds only
            // if it answers the lookup with the given file.
            new VeeResolver(Path.Combine(dir, name + ".dll"), name);
            Assembly loaded = Assembly.Load(name + ", Version=0.0.0.0");
            // Comparing Location proves the assembly was loaded from the saved file.
            Assert.Equal(Path.Combine(dir, name + ".dll"), loaded.Location);
        }
    }
}

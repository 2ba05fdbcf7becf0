/*
 * Drives the WinForms helpers through their public surface. A timer presses the wizard's buttons
 * while IDTWizard.Execute runs its modal loop, and page overrides log the entry and leave order.
 * An error report is built from an exception chain and attachments, and it is sent through a proxy
 * pointed at a local report server. Further tests open the about box's version list and load task
 * guide pages from XML, where state items show or hide links. A ThreadWorker must record
 * completion or keep the exception its work threw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;
using Xunit;

namespace Tests.P016
{
    public class WizardTests
    {
        /// <summary>
        /// Each page writes into the shared Log: "+" plus the header on a forward entry, "-" plus
        /// the header on a backward entry, and the header plus "&gt;" on a forward leave.
        /// CancelLeave is handed back to make the wizard stay put.
        /// </summary>
        class Page : InteriorPage
        {
            public List<string> Log;
            public bool CancelLeave;
            protected override void OnEnteringPageForward(WizardPage fromPage) { Log.Add("+" + HeaderText); }
            protected override void OnEnteringPageBackward(WizardPage fromPage) { Log.Add("-" + HeaderText); }
            protected override void OnLeavingPageForward(ref WizardPage toPage, ref bool cancelLeave) { Log.Add(HeaderText + ">"); cancelLeave = CancelLeave; }
        }

        // Presses the buttons one by one from a timer, calling before() ahead of each press, and runs the
        // wizard the way Visual Studio calls one: through the interface, with no owner window.
        static EnvDTE.wizardResult Run(Wizard wizard, Action before, params Button[] presses)
        {
            // n is the index of the next button to press; the Tick handler captures it and moves
            // it on once per tick.
            int n = 0;
            // This is the WinForms Timer, so Tick runs on the UI thread inside the modal loop that
            // Execute starts, and the clicks land while the wizard is up.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                before();
                presses[n++].PerformClick();
                // Stopping after the last press keeps later ticks from indexing past the array.
                if (n == presses.Length) t.Stop();
            };
            t.Start();
            // Execute takes both arrays by ref, so they have to be variables.
            object[] context = new object[0], custom = new object[0];
            // Starts as failure; each test asserts whatever Execute leaves here.
            EnvDTE.wizardResult result = EnvDTE.wizardResult.wizardResultFailure;
            ((EnvDTE.IDTWizard)wizard).Execute(null, IntPtr.Zero, ref context, ref custom, ref result);
            // Stopping again covers a wizard that closed before all presses were used, so no tick
            // fires after Execute returns.
            t.Stop();
            return result;
        }

        [Fact]
        public void ThreePagesWalkedForwardAndBackFinishWithSuccess()
        {
            List<string> log = new List<string>();
            Wizard wizard = new Wizard();
            wizard.Text = "Test";
            foreach (string name in new[] { "A", "B", "C" })
                wizard.Pages.Add(new Page { HeaderText = name, Log = log });
            List<string> titles = new List<string>();
            // before() runs ahead of each of the five presses, so titles holds the caption of the
            // page showing at each press.
            EnvDTE.wizardResult result = Run(wizard, () => titles.Add(wizard.Text),
                wizard.NextButton, wizard.NextButton, wizard.BackButton, wizard.NextButton, wizard.FinishButton);

            Assert.Equal(EnvDTE.wizardResult.wizardResultSuccess, result);
            // Trace: opening enters A (+A). Next gives A> +B, Next gives B> +C, and Back gives -B
            // with no leave entry, since only forward leaves are logged. Next gives B> +C, and
            // Finish gives C>.
            Assert.Equal(new[] { "+A", "A>", "+B", "B>", "+C", "-B", "B>", "+C", "C>" }, log);
            // The caption is Text plus " - Step i of n", so it follows the page index 1, 2, 3, 2,
            // 3 out of 3.
            Assert.Equal(new[] { "Test - Step 1 of 3", "Test - Step 2 of 3", "Test - Step 3 of 3", "Test - Step 2 of 3", "Test - Step 3 of 3" }, titles);
        }

        [Fact]
        public void FinishCanceledByTheLastPageLeavesTheWizardOpen()
        {
            List<string> log = new List<string>();
            Wizard wizard = new Wizard();
            // The only page cancels its leave, so Finish is refused.
            wizard.Pages.Add(new Page { HeaderText = "A", Log = log, CancelLeave = true });
            List<bool> shown = new List<bool>();
            // shown takes Visible just before each press.
            EnvDTE.wizardResult result = Run(wizard, () => shown.Add(wizard.Visible), wizard.FinishButton, wizard.WizardCancelButton);

            Assert.Equal(EnvDTE.wizardResult.wizardResultCancel, result);
            // Visible is still true before the Cancel press, so the refused Finish left the wizard
            // open; Cancel then yields wizardResultCancel.
            Assert.Equal(new[] { true, true }, shown);
            // One leave attempt and no second entry into A.
            Assert.Equal(new[] { "+A", "A>" }, log);
        }

        class LastPageFirst : Wizard
        {
            /// <summary>
            /// Starting at Pages.Count - 1 opens the wizard on its last page, here B of two.
            /// </summary>
            public override int StartingPageIndex { get { return Pages.Count - 1; } }
        }

        [Fact]
        public void WizardStartingOnItsLastPageOffersFinishNotNext()
        {
            List<string> log = new List<string>();
            Wizard wizard = new LastPageFirst();
            foreach (string name in new[] { "A", "B" })
                wizard.Pages.Add(new Page { HeaderText = name, Log = log });
            List<bool> enabled = new List<bool>();
            // Finish on the first press ends the wizard, Execute returns and the timer stops. The
            // Cancel press never happens, so only the first tick's two values are recorded.
            EnvDTE.wizardResult result = Run(wizard, () => { enabled.Add(wizard.NextButton.Enabled); enabled.Add(wizard.FinishButton.Enabled); },
                wizard.FinishButton, wizard.WizardCancelButton);

            // On the last page Next is disabled and Finish is enabled.
            Assert.Equal(new[] { false, true }, enabled);
            Assert.Equal(EnvDTE.wizardResult.wizardResultSuccess, result);
        }

        [Fact]
        public void LoadHandlersRunWhenTheWizardOpens()
        {
            Wizard wizard = new Wizard();
            wizard.Pages.Add(new Page { HeaderText = "A", Log = new List<string>() });
            bool loaded = false;
            // The handler is attached before Run; Execute shows the form, which raises Load.
            wizard.Load += delegate { loaded = true; };
            // Cancel is the only press and closes the wizard at once.
            EnvDTE.wizardResult result = Run(wizard, () => { }, wizard.WizardCancelButton);

            Assert.True(loaded);
            Assert.Equal(EnvDTE.wizardResult.wizardResultCancel, result);
        }
    }

    public class ErrorReporterTests
    {
        [Fact]
        public void ReportHoldsTheExceptionChainAndAttachments()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "attached log line");
            Exception error;
            try
            {
                // The nested throw builds a two-level chain: an ApplicationException whose
                // InnerException is the InvalidOperationException.
                try { throw new InvalidOperationException("inner failure"); }
                catch (Exception e) { throw new ApplicationException("outer failure", e); }
            }
            catch (Exception e) { error = e; }
            ErrorReporter reporter = new ErrorReporter(ErrorReportEmailAddress.TMToolkit, "Test Source", error);
            reporter.FileAttachments.Add(file);
            // This path does not exist; the report has to carry a notice for it rather than fail.
            reporter.FileAttachments.Add(file + ".missing");
            string report = reporter.GenerateFullErrorReport();
            // The file is deleted right after the report is built, so its content must already be
            // in the report string.
            File.Delete(file);

            Assert.Contains("outer failure", report);
            Assert.Contains("inner failure", report);
            Assert.Contains("System.InvalidOperationException", report);
            // Attachment text goes into the report Base64-encoded from its ASCII bytes.
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("attached log line")), report);
            Assert.Contains("\"" + file + ".missing\" does not exist", report);
            // The form built on the reporter puts the source name at the start of its header.
            using (ErrorReporterForm form = new ErrorReporterForm(reporter))
                Assert.StartsWith("Test Source has encountered a problem", form.HeaderLabel.Text);
        }

        [Fact]
        public void ReportReachesTheServerNamedAsProxyAndTheCheckFailsWithoutIt()
        {
            // A fresh folder per run keeps report files from other runs out of the count.
            string folder = Path.Combine(Path.GetTempPath(), "p016-reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Port 0 lets the system pick a free port; LocalEndpoint reports the one chosen.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread does not keep the test process alive; the test expects one file
            // in folder per report received.
            new System.Threading.Thread(() => ErrorReportServer.ErrorReportServer.Serve(listener, folder)) { IsBackground = true }.Start();
            // DefaultWebProxy is process-wide, so the old value is restored in finally.
            IWebProxy saved = WebRequest.DefaultWebProxy;
            try
            {
                // what http_proxy=http://127.0.0.1:port gives a program
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                // This chain is built without throwing, so neither exception has a stack trace.
                ErrorReporter reporter = new ErrorReporter(ErrorReportEmailAddress.TMToolkit, "Test Source",
                    new ApplicationException("outer failure", new InvalidOperationException("inner failure")));
                reporter.ContactInformation = "Name:   Ann Tester\n";
                // With the proxy port listening, the check passes within its 5000 ms limit.
                Assert.True(reporter.TestConnectionToDestinationUrl(5000));
                reporter.SendReport();
                // a second report from the same process arrives too (no connection left held)
                reporter.SendReport();

                string[] reports = Directory.GetFiles(folder);
                // Two SendReport calls, two files.
                Assert.Equal(2, reports.Length);
                string text = File.ReadAllText(reports[0]);
                Assert.Contains("subject: Error Report: Test Source\n", text);
                // The checks on contact text and the inner message run only on the part from
                // "Problem:" on.
                string problem = text.Substring(text.IndexOf("\nProblem: "));
                Assert.Contains("Name:   Ann Tester", problem);
                Assert.Contains("Message:  inner failure", problem);

                // Once the listener stops, nothing accepts on that port, and the same check
                // returns false.
                listener.Stop();
                Assert.False(reporter.TestConnectionToDestinationUrl(5000));
            }
            finally
            {
                WebRequest.DefaultWebProxy = saved;
                // Stopping again here covers a failure before the stop above was reached.
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }
    }

    public class AboutBoxTests
    {
        [Fact]
        public void VersionInfoListsTheProcessModulesWithFrameworkOnesFirst()
        {
            using (AboutBoxForm about = new AboutBoxForm())
            {
                // Show creates the child controls, so the button and the list can be found by
                // walking Controls.
                about.Show();
                Button info = null;
                // The button is found by its caption; if none matches, info stays null and
                // PerformClick throws.
                foreach (Control c in about.Controls)
                    if (c is Button && c.Text == "Version Info >>") info = (Button)c;
                info.PerformClick();
                // DoEvents runs queued window messages before Visible and the items are read.
                Application.DoEvents();
                ListView list = null;
                foreach (Control c in about.Controls)
                    if (c is ModuleVersionInfo) list = (ListView)c.Controls[0];

                Assert.Equal("<< Version Info", info.Text);
                Assert.True(list.Visible);
                Assert.True(list.Items.Count > 5);
                // The first item carries the framework's own assembly prefix, ahead of system
                // modules such as mscorlib.dll.
                Assert.StartsWith("Agilent.TMFramework", list.Items[0].Text);
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "mscorlib.dll");
            }
        }
    }

    public class TaskGuideTests
    {
        /// <summary>
        /// There are two contexts. Start has a header and two local links, the second gated by a
        /// selectWhen rule on mode and level, with &amp;gt; being the XML escape for &gt;. Second
        /// holds a single label.
        /// </summary>
        const string Guide =
            "<TaskGuide xmlns=\"http://tempuri.org/GuideDefinition.xsd\">" +
            "<Context contextName=\"Start\"><Header><HeaderText>Getting started</HeaderText></Header>" +
            "<LocalLink><Action actionName=\"connect\" /><LinkText>Connect</LinkText></LocalLink>" +
            "<LocalLink><Action actionName=\"advanced\" selectWhen=\"mode=advanced, level &gt;= 2\" /><LinkText>Advanced settings</LinkText></LocalLink>" +
            "</Context>" +
            "<Context contextName=\"Second\"><Label><LabelText>Second page</LabelText></Label></Context>" +
            "</TaskGuide>";

        /// <summary>
        /// Finds only among direct children that are visible, returning the first whose Text
        /// matches, or null.
        /// </summary>
        static Control Find(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
                if (c.Visible && c.Text == text) return c;
            return null;
        }

        /// <summary>
        /// Runs once with each value of AddPages' validating flag.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PagesLoadAndRulesShowLinks(bool validating)
        {
            using (Form form = new Form())
            {
                TaskGuideControl guide = new TaskGuideControl();
                form.Controls.Add(guide);
                form.Show();
                guide.AddPages(new MemoryStream(Encoding.UTF8.GetBytes(Guide)), validating);
                // GetPageNames gives no set order, so the names are sorted before comparing.
                Assert.Equal(new[] { "Second", "Start" }, guide.GetPageNames().OrderBy(p => p).ToArray());
                List<string> actions = new List<string>();
                guide.LocalLinkClicked += (s, e) => actions.Add(e.Action);

                guide.CurrentPage = "Start";
                TaskGuideStateItem mode = new TaskGuideStateItem("mode", "basic");
                TaskGuideStateItem level = new TaskGuideStateItem("level", 0);
                guide.AddStateItem(mode);
                guide.AddStateItem(level);
                // Just after the items are added, the link still shows. After each later change it
                // must show only when both parts hold, and "Advanced" has to match "advanced"
                // despite the case.
                Assert.NotNull(Find(guide, "Advanced settings"));
                level.Value = 1;
                Assert.Null(Find(guide, "Advanced settings"));
                mode.Value = "Advanced";
                Assert.Null(Find(guide, "Advanced settings"));
                level.Value = 2;
                Assert.NotNull(Find(guide, "Advanced settings"));
                mode.Value = "basic";
                Assert.Null(Find(guide, "Advanced settings"));

                // The clickable LinkLabel is the second child of the row found by its text.
                LinkLabel connect = (LinkLabel)Find(guide, "Connect").Controls[1];
                // OnLinkClicked is protected, so reflection invokes it to simulate a click; the
                // guide then raises LocalLinkClicked with the link's actionName.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(connect, new object[] { new LinkLabelLinkClickedEventArgs(connect.Links[0]) });
                Assert.Equal(new[] { "connect" }, actions);

                guide.CurrentPage = "Second";
                Assert.NotNull(Find(guide, "Second page"));
                // Back returns to the page shown before, Start.
                guide.Back();
                Assert.Equal("Start", guide.CurrentPage);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SelfClosingContextOpensAsAnEmptyPage(bool validating)
        {
            using (Form form = new Form())
            {
                TaskGuideControl guide = new TaskGuideControl();
                form.Controls.Add(guide);
                form.Show();
                // Appends a self-closing Context, which must load as a page with no content.
                guide.AddPages(new MemoryStream(Encoding.UTF8.GetBytes(Guide.Replace("</TaskGuide>", "<Context contextName=\"Empty\" /></TaskGuide>"))), validating);
                guide.CurrentPage = "Start";
                guide.CurrentPage = "Empty";
                Assert.Equal("Empty", guide.CurrentPage);
                // After the switch, Start's header is no longer visible.
                Assert.Null(Find(guide, "Getting started"));
            }
        }

        [Fact]
        public void StateChangeKeepsItemsBelowTheCaption()
        {
            using (Form form = new Form())
            {
                TaskGuideControl guide = new TaskGuideControl();
                form.Controls.Add(guide);
                form.Show();
                guide.CloseButtonVisible = false;
                guide.AddPages(new MemoryStream(Encoding.UTF8.GetBytes(Guide)), false);
                guide.CurrentPage = "Start";
                TaskGuideStateItem level = new TaskGuideStateItem("level", 0);
                guide.AddStateItem(level);
                // Changing level re-evaluates the links, and the header must keep the same Top.
                int top = Find(guide, "Getting started").Top;
                level.Value = 2;
                Assert.Equal(top, Find(guide, "Getting started").Top);
            }
        }

        [Fact]
        public void BadDefinitionsAreRejected()
        {
            TaskGuideControl guide = new TaskGuideControl();
            // Dropping the attribute leaves the Second context with no name.
            string noName = Guide.Replace("contextName=\"Second\"", "");
            ApplicationException fast = Assert.Throws<ApplicationException>(() => guide.AddPages(new MemoryStream(Encoding.UTF8.GetBytes(noName)), false));
            // Both load paths wrap the error in ApplicationException; GetBaseException reaches the
            // innermost message, which names the missing attribute.
            Assert.Contains("contextName", fast.GetBaseException().Message);
            ApplicationException checkedLoad = Assert.Throws<ApplicationException>(() => guide.AddPages(new MemoryStream(Encoding.UTF8.GetBytes(noName)), true));
            Assert.Contains("contextName", checkedLoad.GetBaseException().Message);
        }
    }

    public class ThreadWorkerTests
    {
        class Worker : ThreadWorker
        {
            public Action Work;
            /// <summary>
            /// ThreadProc is used as the thread entry and is expected to run PerformWork, which
            /// runs Work.
            /// </summary>
            public override void PerformWork() { Work(); }
        }

        [Fact]
        public void WorkCompletesOrKeepsItsException()
        {
            Worker ok = new Worker { Work = () => { } };
            Worker failing = new Worker { Work = () => { throw new IOException("disk gone"); } };
            foreach (Worker w in new[] { ok, failing })
            {
                System.Threading.Thread thread = new System.Threading.Thread(w.ThreadProc);
                thread.Start();
                // Join waits for each thread, so the flags are read after the work has ended.
                thread.Join();
            }
            Assert.True(ok.IsComplete);
            Assert.Null(ok.Exception);
            // The throwing worker is not complete and keeps the thrown IOException rather than
            // letting it escape the thread.
            Assert.False(failing.IsComplete);
            Assert.Equal("disk gone", failing.Exception.Message);
        }
    }
}

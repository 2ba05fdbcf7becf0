/*
 * Shows a three-page wizard and then an about box, and prints what each one displays. Unless
 * "wait" is given, a Windows Forms timer clicks the wizard's buttons in a set order. The wizard's
 * result comes back through the ref argument of Execute. In the about box's Shown handler, the
 * version button is clicked, the module list is found by a recursive control search, and the box
 * closes itself after 1.5 s unless "wait" is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Examples
{
    // Runs a three-page wizard through Execute as the programs do (null DTE, no owner window),
    // pressing Next, Next, Back, Next, Finish a moment apart (or waiting for the user with
    // "wait"), then opens the about box with its module list. Prints what it saw.
    public static class P016
    {
        public static void Run(string[] args)
        {
            // "wait" is recognised at any position in the arguments.
            bool wait = Array.IndexOf(args, "wait") >= 0;
            Wizard wizard = new Wizard();
            wizard.Text = "Example Wizard";
            StartPage start = new StartPage();
            start.TitleText = "Welcome to the example wizard";
            start.BodyText = new string[] { "This wizard has three pages.", "", "Click Next to continue." };
            InteriorPage options = new InteriorPage();
            options.HeaderText = "Options";
            options.SubHeaderText = "The second of three pages.";
            InteriorPage summary = new InteriorPage();
            summary.HeaderText = "Summary";
            summary.SubHeaderText = "Click Finish to close the wizard.";
            wizard.Pages.Add(start);
            wizard.Pages.Add(options);
            wizard.Pages.Add(summary);
            if (!wait)
            {
                // Starting on the start page, these presses go to options, then summary, back to
                // options, to summary again, and then Finish.
                Button[] presses = { wizard.NextButton, wizard.NextButton, wizard.BackButton, wizard.NextButton, wizard.FinishButton };
                int n = 0;
                // A Windows Forms timer ticks on the UI thread. It is started before Execute, so
                // its ticks run inside the wizard's message loop.
                Timer t = new Timer { Interval = 700 };
                t.Tick += delegate
                {
                    Console.WriteLine("  \"" + wizard.Text + "\"; pressing " + presses[n].Text);
                    presses[n++].PerformClick();
                    // The timer stops once the fifth press is made, so n never indexes past the
                    // end of presses.
                    if (n == presses.Length) t.Stop();
                };
                t.Start();
            }
            object[] context = new object[0], custom = new object[0];
            // The result starts as failure and stays failure unless Execute sets it.
            EnvDTE.wizardResult result = EnvDTE.wizardResult.wizardResultFailure;
            wizard.Execute(null, 0, ref context, ref custom, ref result);
            Console.WriteLine("wizard result: " + result);

            AboutBoxForm about = new AboutBoxForm();
            about.Text = "About Examples";
            about.AboutText = "Examples for the toolkit's parts.\nPart 016: wizard, about box, error reporter, task guide.";
            // Needs "Examples.AboutBox.bmp" embedded as a manifest resource in this assembly.
            about.PictureBox.Image = new Bitmap(typeof(P016).Assembly.GetManifestResourceStream("Examples.AboutBox.bmp"));
            about.Shown += delegate
            {
                // FindButton searches only the form's direct children, so the button must sit at
                // that level.
                Button info = FindButton(about, "Version Info >>");
                info.PerformClick();
                ListView list = (ListView)FindControl(about, typeof(ListView));
                // Items[0] needs at least one module in the list.
                Console.WriteLine("about box: version " + about.VersionInfo + ", " + list.Items.Count + " modules listed, first: " + list.Items[0].Text);
                if (!wait)
                {
                    Timer t = new Timer { Interval = 1500 };
                    // The timer stops before closing the box, so it fires only once.
                    t.Tick += delegate { t.Stop(); about.Close(); };
                    t.Start();
                }
            };
            about.ShowDialog();
        }

        /// <summary>
        /// A depth-first search in child order that returns the first control of the given type, or
        /// null if there is none.
        /// </summary>
        static Control FindControl(Control parent, Type type)
        {
            foreach (Control c in parent.Controls)
            {
                if (type.IsInstanceOfType(c)) return c;
                Control found = FindControl(c, type);
                if (found != null) return found;
            }
            return null;
        }

        static Button FindButton(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
                if (c is Button && c.Text == text) return (Button)c;
            return null;
        }
    }
}

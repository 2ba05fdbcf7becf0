using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing
{
    /// <summary>
    /// Provides a description of a sequence application.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SequenceApplication : MarshalByRefObject
    {
        #region AppRuntime class
        /// <summary>
        /// Data used to run the sequence.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public sealed class AppRuntime : MarshalByRefObject
        {
            /// <summary>
            /// Stays null when no runtime is supplied; every counter then reads zero or empty.
            /// </summary>
            private SequenceRuntime m_root;
            public AppRuntime(SequenceRuntime root)
            {
                m_root = root;
            }

            /// <summary>
            /// Indicates how many times the sequence has been run.
            /// </summary>
            /// <value>The value zero is returned if the sequence is not running.</value>
            public int RunCount
            {
                get
                {
                    if (m_root != null)
                    {
                        return m_root.RunCount;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Indicates how many items have passed in the sequence.
            /// </summary>
            /// <value>The value zero is returned if the sequence is not running.</value>
            public int PassingItems
            {
                get
                {
                    if (m_root != null)
                    {
                        return m_root.PassingItems;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Indicates how many items have failed in the sequence.
            /// </summary>
            /// <value>The value zero is returned if the sequence is not running.</value>
            public int FailingItems
            {
                get
                {
                    if (m_root != null)
                    {
                        return m_root.FailingItems;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Indicates how many items have completed in the sequence.
            /// </summary>
            /// <value>The value zero is returned if the sequence is not running.</value>
            public int CompletedItems
            {
                get
                {
                    if (m_root != null)
                    {
                        return m_root.CompletedItems;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Returns the locator for the last failing item or flow control, in
            /// string form.
            /// </summary>
            /// <value>The empty string is returned if the sequence is not running.</value>
            public string LastFailingLocator
            {
                get
                {
                    if (m_root != null)
                    {
                        return m_root.LastFailingLocator;
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// Returns the locator for the first error, in string form.
            /// </summary>
            /// <value>The empty string is returned if the sequence is not running.</value>
            public string FirstErrorLocator
            {
                get
                {
                    if (m_root != null)
                    {
                        return m_root.FirstErrorLocator;
                    }
                    return string.Empty;
                }
            }
        }
        #endregion
        #region AppEnvironment class
        /// <summary>
        /// Data used to describe the running environment.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public sealed class AppEnvironment : MarshalByRefObject
        {
            private SequenceRuntime m_root;
            private string m_operatorID = string.Empty;
            private string m_testStationID = string.Empty;
            private string m_uutID = string.Empty;
            private string m_uutTypeID = string.Empty;
            private string m_fixtureID = string.Empty;
            private string m_sequenceFileName = string.Empty;
            private string m_sequenceName = string.Empty;
            /// <summary>
            /// Used as the owner of message boxes so they appear over the application window.
            /// </summary>
            private System.Windows.Forms.Control m_topLevelControl;

            public AppEnvironment(SequenceRuntime root)
            {
                m_root = root;
            }

            public string OperatorID
            {
                get
                {
                    return m_operatorID;
                }
                set
                {
                    m_operatorID = value;
                }
            }

            public string TestStationID
            {
                get
                {
                    return m_testStationID;
                }
                set
                {
                    m_testStationID = value;
                }
            }

            public string UutID
            {
                get
                {
                    return m_uutID;
                }
                set
                {
                    m_uutID = value;
                }
            }

            public string UutTypeID
            {
                get
                {
                    return m_uutTypeID;
                }
                set
                {
                    m_uutTypeID = value;
                }
            }

            public string FixtureID
            {
                get
                {
                    return m_fixtureID;
                }
                set
                {
                    m_fixtureID = value;
                }
            }

            public string SequenceFileName
            {
                get
                {
                    return m_sequenceFileName;
                }
                set
                {
                    m_sequenceFileName = value;
                }
            }

            public string SequenceName
            {
                get
                {
                    // The running definition's name takes priority; the stored value is used only
                    // when there is no runtime or definition.
                    if (m_root != null && m_root.Definition != null)
                    {
                        return m_root.Definition.Name;
                    }
                    return m_sequenceName;
                }
                set
                {
                    m_sequenceName = value;
                }
            }

            /// <summary>
            /// Write-only; only ShowMessage reads this control.
            /// </summary>
            public System.Windows.Forms.Control TopLevelControl
            {
                set
                {
                    m_topLevelControl = value;
                }
            }

            /// <summary>
            /// Displays a simple text box to the user.
            /// </summary>
            /// <param name="message"></param>
            public void ShowMessage(string message)
            {
                this.ShowMessage(message, string.Empty, MessageBoxButtons.OK);
            }

            /// <summary>
            /// Displays a simple text box to the user.
            /// </summary>
            /// <param name="message"></param>
            /// <param name="caption"></param>
            public void ShowMessage(string message, string caption)
            {
                this.ShowMessage(message, caption, MessageBoxButtons.OK);
            }

            /// <summary>
            /// Displays a text box to the user.
            /// </summary>
            /// <param name="message"></param>
            /// <param name="caption"></param>
            /// <param name="buttons"></param>
            /// <returns>One of the <see cref="System.Windows.Forms.DialogResult"/> constants.</returns>
            public System.Windows.Forms.DialogResult ShowMessage(string message, string caption,
                MessageBoxButtons buttons)
            {
                // Without an owner control the message box is unowned and may appear behind other
                // windows.
                if (m_topLevelControl != null)
                {
                    return System.Windows.Forms.MessageBox.Show(m_topLevelControl, message, caption, buttons);
                }
                return System.Windows.Forms.MessageBox.Show(message, caption, buttons);
            }
        }
        #endregion

        private SequenceRuntime m_root;
        private AppRuntime m_runtime;
        private AppEnvironment m_environment;
        /// <summary>
        /// Both nested objects share the same runtime root as this object.
        /// </summary>
        public SequenceApplication(SequenceRuntime root)
        {
            m_root = root;
            m_runtime = new AppRuntime(root);
            m_environment = new AppEnvironment(root);
        }

        /// <summary>
        /// A null lease makes this remoted object live until its application domain unloads,
        /// instead of expiring.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Runtime description of the sequence application.
        /// </summary>
        public AppRuntime Runtime
        {
            get
            {
                return m_runtime;
            }
        }

        /// <summary>
        /// Environment description of the sequence application.
        /// </summary>
        public AppEnvironment Environment
        {
            get
            {
                return m_environment;
            }
        }
    }
}

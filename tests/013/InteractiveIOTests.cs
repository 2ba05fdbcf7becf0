/*
 * Drives the InteractiveIO control inside a real, shown form against simulated instruments, the
 * way a user would: typing into the command box, clicking buttons, and raising protected keyboard
 * and toolbar handlers by reflection where WinForms offers no public trigger. Run connects the
 * control before each test body and disposes the form afterwards. The tests then read the history
 * text box, where "->" marks what was sent, "<-" what came back and " ! " an error. Most tests
 * start with DeviceClear so that no answer left over from an earlier step is read. A second class
 * checks TextBoxWriter, which writes lines and hex text into a text box.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO;
using Xunit;

namespace Tests.P013
{
    // The control in a shown window, as InteractiveIO.exe holds it, on the simulated bus of the
    // visa32 stand-in (instruments in stubs/native/visa32/visa32.conf).
    public class InteractiveIOTests
    {
        const string Dmm = "GPIB0::22::INSTR";
        /// <summary>
        /// The identity string the simulated instrument at Dmm returns for *IDN?.
        /// </summary>
        const string DmmIdn = "Simulated Instruments,34401A,0,11-5-2";

        /// <summary>
        /// Searches the child controls recursively and takes the first match; if no control has
        /// that name, indexing the empty result array throws IndexOutOfRangeException.
        /// </summary>
        static T Find<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true)[0]; }
        /// <summary>
        /// Converts CRLF to LF so the assertions can write \n between history lines.
        /// </summary>
        static string History(InteractiveIO io) { return Find<TextBox>(io, "m_historyTextBox").Text.Replace("\r\n", "\n"); }
        static void Raise(object target, Type type, string method, EventArgs e)
        {
            // Calls a protected On... method directly, which is how the key-press and
            // toolbar-click handlers run without real input.
            type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
        }
        static void Enter(InteractiveIO io, string command)
        {
            ComboBox combo = Find<ComboBox>(io, "m_commandComboBox");
            combo.Text = command;
            // The control treats a carriage-return key press in the combo box as Enter.
            Raise(combo, typeof(Control), "OnKeyPress", new KeyPressEventArgs('\r'));
        }
        static void Click(InteractiveIO io, string button, string command)
        {
            // A null command leaves the combo text unchanged, for buttons such as Read that send
            // nothing.
            if (command != null) Find<ComboBox>(io, "m_commandComboBox").Text = command;
            Find<Button>(io, button).PerformClick();
        }

        static void Run(string address, Action<InteractiveIO> body)
        {
            using (Form form = new Form())
            {
                InteractiveIO io = new InteractiveIO();
                io.Dock = DockStyle.Fill;
                form.Controls.Add(io);
                // The form is shown so that the control and its children have handles and behave
                // as they do on screen.
                form.Show();
                // A null address skips connecting, for tests that connect on their own.
                if (address != null) io.Connect(address);
                body(io);
            }
        }

        [Fact]
        public void EnterSendsAndReadsBackAQueryOnlyWhenItEndsInQuestionMark()
        {
            Run(Dmm, io =>
            {
                int starting = 0, complete = 0;
                io.IOStarting += delegate { starting++; };
                io.IOComplete += delegate { complete++; };
                io.DeviceClear();
                Enter(io, "*IDN?");
                Assert.Contains("-> *IDN?\n<- " + DmmIdn, History(io));
                // The device clear and the query together raise two of each event.
                Assert.Equal(2, starting);
                Assert.Equal(2, complete);

                io.ClearHistory();
                Enter(io, "*CLS");
                // A command without a trailing '?' produces only the send line, with no read.
                Assert.Equal("-> *CLS", History(io).Trim());
            });
        }

        [Fact]
        public void SendThenReadAndQueryButtonsTalkToTheInstrument()
        {
            Run(Dmm, io =>
            {
                io.DeviceClear();
                Click(io, "m_sendCommandButton", "*IDN?");
                // Send only writes; the answer stays in the instrument until Read is clicked.
                Assert.DoesNotContain("<-", History(io));
                Click(io, "m_readButton", null);
                Assert.Contains("<- " + DmmIdn, History(io));
                Click(io, "m_executeQueryButton", "*OPC?");
                Assert.Contains("-> *OPC?\n<- 1", History(io));
            });
        }

        [Fact]
        public void IeeeBlockIsReadWholeAcrossTermCharsWithUnprintablesInHex()
        {
            // The socket session stops each read at a line feed; the block header keeps reading.
            Run("TCPIP0::localhost::5025::SOCKET", io =>
            {
                io.DeviceClear();
                // This is an IEEE 488.2 definite-length block: '#', then the digit 2 giving the
                // length of the length field, then "10". The next 10 bytes, "ab\ncd\nef h", are
                // read whole even though two line feeds fall inside them. The history shows the
                // line feeds, and even the space, as hex inside « ».
                Click(io, "m_executeQueryButton", "#210ab\ncd\nef h");
                Assert.Contains("<- #210ab\u00ABx0A\u00BBcd\u00ABx0A\u00BBef\u00ABx20\u00BBh", History(io));

                // Without a block header the read ends at the first line feed.
                Click(io, "m_executeQueryButton", "ab\ncd");
                // This read stops at the first line feed.
                Assert.EndsWith("<- ab", History(io).TrimEnd());
            });
        }

        [Fact]
        public void StatusByteShowsPendingAnswerUntilDeviceClearDropsIt()
        {
            Run(Dmm, io =>
            {
                io.DeviceClear();
                Click(io, "m_sendCommandButton", "*IDN?");
                // 0x10 sets only bit 4, the IEEE 488.2 message-available bit, because the *IDN?
                // answer has not been read yet.
                io.ReadSTB();
                Assert.Contains("-> Read status byte\n<- 0x10, (16)", History(io));

                io.ClearHistory();
                // The device clear discards that pending answer, so the status byte then reads 0.
                io.DeviceClear();
                io.ReadSTB();
                Click(io, "m_readButton", null);
                string h = History(io);
                Assert.Contains("-> Device clear\n-> Read status byte\n<- 0x00, (0)", h);
                // Nothing is left to read: the read times out and reports the VISA error.
                Assert.Contains(" ! VI_ERROR_TMO", h);
                // The history reports the VISA status by name and also by number, in decimal and
                // in hex.
                Assert.Contains("VISA error code -1073807339 (0xBFFF0015)", h);
            });
        }

        [Fact]
        public void InvalidAddressReportsItsErrorAndLeavesTheControlDisconnected()
        {
            // Nothing answers at this address, so Connect fails inside Run and the test body
            // starts disconnected.
            Run("GPIB0::9::INSTR", io =>
            {
                Assert.False(io.IsConnected());
                Assert.Contains(" ! VI_ERROR_RSRC_NFOUND", History(io));
                Enter(io, "*IDN?");
                // Enter is refused before anything is sent, so no "->" line is written.
                Assert.EndsWith(" ! Not connected to an instrument.", History(io).Trim());
                Assert.DoesNotContain("-> *IDN?", History(io));
            });
        }

        [Fact]
        public void ConnectEnablesAndDisconnectDisablesTheInstrumentButtons()
        {
            Run(null, io =>
            {
                ToolBar bar = Find<ToolBar>(io, "m_toolBar");
                io.Connect(Dmm);
                Assert.True(io.IsConnected());
                // Button 2 is one of the instrument buttons whose enabled state follows the
                // connection.
                Assert.True(bar.Buttons[2].Enabled);
                io.Disconnect();
                Assert.False(io.IsConnected());
                Assert.False(bar.Buttons[2].Enabled);
                // After Disconnect, an instrument operation writes the error to the history
                // instead of throwing.
                io.DeviceClear();
                Assert.Contains(" ! Not connected to an instrument.", History(io));
            });
        }

        [Fact]
        public void CommandHistoryKeepsTheNewestCommandsUnderItsHeader()
        {
            Run(Dmm, io =>
            {
                ComboBox combo = Find<ComboBox>(io, "m_commandComboBox");
                // The loop sends 60 distinct commands, then the newest one is sent again. The list
                // holds the header plus 49 commands, newest first: with 59 at index 1, the oldest
                // kept is 59 - 48 = 11. The repeat does not add a second entry.
                for (int i = 0; i < 60; i++)
                    Click(io, "m_sendCommandButton", "*ESE " + i);
                Click(io, "m_sendCommandButton", "*ESE 59");
                Assert.Equal(50, combo.Items.Count);
                Assert.Equal("<Command History>", combo.Items[0]);
                Assert.Equal("*ESE 59", combo.Items[1]);
                Assert.Equal("*ESE 11", combo.Items[49]);
                // A culled command is new again.
                Click(io, "m_sendCommandButton", "*ESE 0");
                Assert.Equal("*ESE 0", combo.Items[1]);
                // The count stays at 50, so adding one command removes one from the list.
                Assert.Equal(50, combo.Items.Count);
            });
        }

        [Fact]
        public void ToolBarRunsSystErrAndClearHistory()
        {
            Run(Dmm, io =>
            {
                ToolBar bar = Find<ToolBar>(io, "m_toolBar");
                io.DeviceClear();
                // Button 4 sends SYST:ERR? and reads its answer.
                Raise(bar, typeof(ToolBar), "OnButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons[4]));
                Assert.Contains("-> SYST:ERR?\n<- ", History(io));
                // Button 6 clears the history; no assertion follows, so the click only has to
                // complete.
                Raise(bar, typeof(ToolBar), "OnButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons[6]));
            });
        }

        [Fact]
        public void OptionsDialogSetsTimeoutAndEndOfLine()
        {
            Run(Dmm, io =>
            {
                // DisplayOptions does not return until the dialog closes. This WinForms timer
                // ticks on the UI thread while the dialog is open, finds the dialog, fills it in
                // and presses OK.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "OptionsDlg")
                        {
                            // The timer is stopped first so that another tick cannot re-enter
                            // while the dialog is being filled in.
                            t.Stop();
                            Find<TextBox>(f, "m_timeoutTextBox").Text = "1234";
                            Find<ComboBox>(f, "m_eolComboBox").Text = @"\r";
                            // Focus moves from the timeout box to OK, as it would when a user
                            // tabs, so any leave or validation handling on the box runs before the
                            // click.
                            Find<Control>(f, "m_timeoutTextBox").Focus();
                            Find<Control>(f, "m_okButton").Focus();
                            Find<Button>(f, "m_okButton").PerformClick();
                            return;
                        }
                };
                t.Start();
                io.DisplayOptions();
                // DisplayOptions returns only after OK, and by then the timeout is applied.
                Assert.Equal(1234, io.Timeout);
                // The instrument echoes what it is sent, adding a line feed: the new end of line
                // "\r" is sent, and only it is trimmed from the answer.
                io.DeviceClear();
                Click(io, "m_executeQueryButton", "HELLO");
                Assert.EndsWith("<- HELLO\u00ABx0D\u00BB\u00ABx0A\u00BB", History(io).TrimEnd());
            });
        }

        [Fact]
        public void AbortStopsAReadAndFlushesTheAnswer()
        {
            Run(Dmm, io =>
            {
                io.DeviceClear();
                Click(io, "m_sendCommandButton", "*IDN?");
                int ios = 0;
                ToolBar bar = Find<ToolBar>(io, "m_toolBar");
                bool abortEnabled = false;
                // This handler runs as the read starts. It records whether Abort is enabled, then
                // calls CancelIoOperation from another thread; the 100 ms sleep gives that thread
                // time to run.
                io.IOStarting += delegate
                {
                    abortEnabled = bar.Buttons[0].Enabled;
                    new Thread(io.CancelIoOperation).Start();
                    Thread.Sleep(100);
                };
                Click(io, "m_readButton", null);
                Assert.True(abortEnabled);
                // Abort is disabled again once the read has ended.
                Assert.False(bar.Buttons[0].Enabled);
                Assert.Contains(" ! Read aborted", History(io));
                Assert.DoesNotContain(DmmIdn, History(io));
                io.ReadSTB();
                // The status byte reads 0, so the aborted read also flushed the unread answer.
                Assert.Contains("<- 0x00, (0)", History(io));
            });
        }

        [Fact]
        public void ProgressBarFollowsTheTimeoutDuringARead()
        {
            Run(Dmm, io =>
            {
                ProgressBar bar = Find<ProgressBar>(io, "m_progressBar");
                io.Timeout = 1000;
                io.DeviceClear();
                Click(io, "m_sendCommandButton", "*IDN?");
                int during = -1;
                bool visible = false;
                // The handler sleeps 700 ms of the 1000 ms timeout and then samples the bar while
                // it is still shown; about 70 is expected, and the range 40 to 100 leaves room for
                // timing.
                io.IOComplete += delegate { Thread.Sleep(700); during = bar.Value; visible = bar.Visible; };
                Click(io, "m_readButton", null);
                Assert.True(visible);
                Assert.InRange(during, 40, 100);
                // The bar is hidden once the read is over.
                Assert.False(bar.Visible);
            });
        }
    }

    public class TextBoxWriterTests
    {
        [Fact]
        public void KeepsTheLastLinesAndWritesHex()
        {
            TextBox box = new TextBox { Multiline = true };
            TextBoxWriter writer = new TextBoxWriter(box);
            for (int i = 0; i < 310; i++)
                writer.WriteLine("line {0}", i);
            Assert.InRange(box.Lines.Length, 299, 300);
            Assert.DoesNotContain("line 9", box.Lines);
            Assert.Equal("line 309", box.Lines[box.Lines.Length - 1]);

            writer.Clear();
            // Hex mode writes each character's code, 41 for 'A' and 0A for the line feed; the
            // plain text written after it ends up in Text with no trailing space or line break.
            writer.Write("A\n", TextBoxWriterDisplayFormat.Hex);
            writer.Write("ok \r\n");
            Assert.Equal("41 0A ok", box.Text);
            // Disposing the writer also disposes the text box it wraps.
            writer.Dispose();
            Assert.True(box.IsDisposed);
        }
    }
}

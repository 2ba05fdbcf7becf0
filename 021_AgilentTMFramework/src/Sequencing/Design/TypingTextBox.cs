/*
 * Extends a TextBox so that typing '@' or '.' outside double quotes opens a drop-down list of
 * reference names, and accepting an entry writes it into the text. Root names come from the parent
 * definition's builder; child names are the public property names of the type the builder finds
 * for the root reference before the caret. The TypingState value records whether a root or a child
 * is being chosen, the key handlers open, steer and close the list by it, and m_referenceStart
 * marks where the chosen name is written. Hosts can edit the offered items and the inserted text,
 * or watch state changes, through three events.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing.Design
{
    public class TypingTextBox : TextBox
    {
        public TypingTextBox()
        {
        }

        /// <summary>
        /// Source of all alternates; when it or its Builder is null the list gets no items, so
        /// DisplayAlternates closes it again at once.
        /// </summary>
        private NamedDefinition m_parentDefinition;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public NamedDefinition ParentDefinition
        {
            get { return m_parentDefinition; }
            set { m_parentDefinition = value; }
        }

        private TypingTextBox.TypingState m_typingState = TypingTextBox.TypingState.Text;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected TypingTextBox.TypingState State
        {
            get { return m_typingState; }
            // TypingStateChanging fires before the field changes and on every assignment,
            // including ones that repeat the current state.
            set
            {
                if (TypingStateChanging != null)
                    TypingStateChanging(this, new TypingTextBox.TypingStateChangingEventArgs(value, m_typingState));
                this.m_typingState = value;
            }
        }

        /// <summary>
        /// When true, '@' only starts a reference in an empty box, typed '@' and '.' are swallowed
        /// rather than written, and the child list also carries the root names.
        /// </summary>
        private bool m_singleReference = false;
        [DefaultValue(false)]
        public bool SingleReference
        {
            get { return m_singleReference; }
            set { m_singleReference = value; }
        }

        private bool m_closeOnLeave = true;
        public bool CloseOnLeave
        {
            get { return m_closeOnLeave; }
            set { m_closeOnLeave = value; }
        }

        /// <summary>
        /// The dialog exists only while a list is being chosen from, so DroppedDown reports its
        /// presence instead of keeping a separate flag; setting DroppedDown opens or closes it.
        /// </summary>
        private TextAlternateDialog m_alternatesDialog;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DroppedDown
        {
            get { return m_alternatesDialog != null; }
            set
            {
                if (value)
                    this.ChooseAlternates();
                else
                    this.CloseAlternates();
            }
        }

        /// <summary>
        /// Looks at the root reference ending at the selection's end and is true when the builder
        /// resolves it to a type with at least one public property, that is, when a child list
        /// would not be empty.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HaveReferenceChildAlternates
        {
            get
            {
                string rootReference = GetRootReference(this.SelectionStart + this.SelectionLength);
                if (rootReference.Length > 0 &&
                    m_parentDefinition != null && m_parentDefinition.Builder != null)
                {
                    Type refType = m_parentDefinition.Builder.FindReferenceType(m_parentDefinition, rootReference);
                    if (refType != null)
                        return refType.GetProperties().Length > 0;
                }
                return false;
            }
        }

        /// <summary>
        /// -1 means the list takes the text box's own width when shown; a new value is applied at
        /// once to a list that is already open.
        /// </summary>
        private int m_dropDownWidth = -1;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DropDownWidth
        {
            get { return m_dropDownWidth; }
            set
            {
                if (m_dropDownWidth != value &&
                    m_alternatesDialog != null)
                {
                    m_alternatesDialog.Width = value;
                }
                m_dropDownWidth = value;
            }
        }

        #region Input Processing
        /// <summary>
        /// Clicking while a list is open closes it, which also returns the state to Text.
        /// </summary>
        protected override void OnClick(System.EventArgs e)
        {
            if (this.Selecting())
                this.CloseAlternates();
            base.OnClick(e);
        }

        /// <summary>
        /// Can set e.Handled to true to override the default keydown processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            // Key-down messages are caught here, before the TextBox's own key handling, so Up,
            // Down, Page keys, Tab and Escape can drive the list; 256 and 260 are the Win32
            // WM_KEYDOWN and WM_SYSKEYDOWN codes.
            const int WM_KEYDOWN = 256;
            const int WM_SYSKEYDOWN = 260;

            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
            {
                // check for special keyboard alternate selection handling.
                KeyEventArgs e = new KeyEventArgs(keyData);
                this.SpecialKeyDown(this, e);
                if (e.Handled)
                    return true;
            }
            return base.ProcessCmdKey(ref m, keyData);
        }
        /// <summary>
        /// Can set e.Handled to true to override the default keypress processing.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // If the cursor is in a text is quote, ignore this keypress.
            if (!InQuote(this.SelectionStart))
            {
                // Handled is set only for keys that must not be written into the text;
                // base.OnKeyPress still runs afterwards for every key.
                switch (e.KeyChar)
                {
                    case '@':
                        // '@' opens the root list only at the start of the text or after a
                        // character that cannot belong to a name, so in "a@b" the '@' is typed as
                        // plain text.
                        if (this.ReferenceStart(this.SelectionStart))
                        {
                            State = TypingState.SelectingRoot;
                            if (this.SingleReference)
                                e.Handled = true;
                            // The recorded start lies before the '@', so an accepted root name
                            // later replaces the '@' and any letters typed after it.
                            m_referenceStart = this.SelectionStart;
                            DisplayRootAlternatives();
                        }
                        break;

                    case '.':
                        // get the name up to that point.
                        // . will always come after an @.
                        string rootReferenceName = GetRootReference(this.SelectionStart);
                        if (rootReferenceName.Length > 0)
                        {
                            this.State = TypingState.SelectingChild;
                            // Outside SingleReference mode the child name is written just after
                            // the typed '.', keeping it; in SingleReference mode the '.' is
                            // swallowed, and DisplayRootAndChildAlternatives later moves this
                            // start back over the root name.
                            if (this.SingleReference)
                            {
                                m_referenceStart = this.SelectionStart;
                                e.Handled = true;
                            }
                            else
                                m_referenceStart = this.SelectionStart + 1;
                            DisplayChildAlternatives();
                        }
                        break;

                    case '\r':
                        // If we are in the Selecting mode, Enter key insert the selected text
                        if (this.Selecting())
                        {
                            // Enter accepts the highlighted entry instead of reaching the text
                            // box.
                            e.Handled = true;
                            InsertSymbol(m_alternatesDialog.Text);
                        }
                        break;

                    case '\b': // Backspace
                        // If we are in the Selecting mode, backspace should update the location of m_referenceStart
                        if (this.Selecting())
                        {
                            int spot = this.SelectionStart - 1;
                            if (spot >= 0 && spot < this.Text.Length)
                            {
                                // Deleting the '.' or '@' that opened the list removes the
                                // reference it belonged to, so the list is closed.
                                if (this.Text[spot] == '.' || this.Text[spot] == '@')
                                {
                                    CloseAlternates();
                                    break;
                                }
                                else // backspace on local name
                                {
                                    // The local name is read up to the deleted character, and the
                                    // padding ' ' is dropped. For "@Ab|" the name is "A", and the
                                    // list selects the first entry starting with "A".
                                    string text = this.LocalName(spot, ' ');
                                    if (text.Length > 0)
                                    {
                                        text = text.Substring(0, text.Length - 1);
                                        int index = m_alternatesDialog.FindString(text, -1);
                                        if (index >= 0)
                                        {
                                            m_alternatesDialog.SelectedIndex = index;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    default:
                        if (this.Selecting())
                        {
                            // as the user typed, if they match one of the alternatives, update the selected alternate.
                            if (IsLocalNameChar(e.KeyChar))
                            {
                                // The typed key is not yet in the text, so it is appended to the
                                // name before the caret: "@Fo" plus 'o' looks up "@Foo", and
                                // "@A.Ba" plus 'r' looks up "Bar", since the name stops at the
                                // '.'.
                                string localName = LocalName(this.SelectionStart, e.KeyChar);
                                int index = m_alternatesDialog.FindString(localName, -1);
                                if (index >= 0)
                                {
                                    m_alternatesDialog.SelectedIndex = index;
                                }
                            }
                            else
                            {
                                // Any other character, such as a space or an operator, ends the
                                // choice without inserting anything.
                                this.State = TypingTextBox.TypingState.Text;
                                this.CloseAlternates();
                            }
                        }
                        break;
                }
            }
            base.OnKeyPress(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // Focus leaving the box closes the list unless CloseOnLeave has been cleared.
            if (CloseOnLeave)
                this.CloseAlternates();
            base.OnLeave(e);
        }
        #endregion

        #region Special Keyboard Handling
        protected override void Dispose(bool disposing)
        {
            // Closing first unhooks the handlers on the dialog and on the top-level form, so
            // neither keeps a reference to this box's handlers.
            if (m_alternatesDialog != null)
                this.CloseAlternates();
            base.Dispose(disposing);
        }

        private void ChooseAlternates()
        {
            // Choose alternates for the reference at hand if appropriate...
            // ... if the rootReferenceName is zero-length, it's a reference to root.
            // ... if the reference is a single root reference and that root reference has no child alternates,
            //  its a root reference (i.e. do the root reference alternates)
            string rootReferenceName = GetRootReference(this.SelectionStart + this.SelectionLength);
            // In SingleReference mode the whole text is the reference, so a root choice is written
            // from index 0.
            int refStart = this.SelectionStart;
            if (SingleReference)
                refStart = 0;

            if (rootReferenceName.Length == 0 || (SingleReference && !HaveReferenceChildAlternates))
            {
                DisplayRootAlternatives();
                // If the dropdown is displayed.
                if (DroppedDown)
                {
                    // The '@' is only written once the list has proved non-empty, so an empty list
                    // leaves the text unchanged; refStart still points before it, so the accepted
                    // root replaces this '@'.
                    if (!this.SingleReference)
                        InsertText("@");
                    m_referenceStart = refStart;
                    State = TypingState.SelectingRoot;
                }
            }
            else if (HaveReferenceChildAlternates)
            {
                if (!this.SingleReference)
                {
                    InsertText(".");
                    // After the '.' is inserted, SelectionStart is already past it, so the child
                    // name is inserted at the caret.
                    refStart = this.SelectionStart;
                }
                m_referenceStart = refStart;
                State = TypingState.SelectingChild;
                DisplayChildAlternatives();
            }
        }

        private void SpecialKeyDown(object sender, KeyEventArgs e)
        {
            // Only acts while a list is being chosen from; keys marked handled are consumed by
            // ProcessCmdKey, so arrows move the list highlight rather than the caret.
            if (this.Selecting())
            {
                if (e.KeyCode == Keys.Escape)
                {
                    State = TypingState.Text;
                    e.Handled = true;
                    CloseAlternates();
                }
                else if (e.KeyCode == Keys.Tab)
                {
                    // Handle tab.  If the tab completes the text the same way a
                    // the return.
                    if (m_alternatesDialog != null) // Ignore enters when leaving the windnow.
                    {
                        e.Handled = true;
                        InsertSymbol(m_alternatesDialog.Text);
                    }
                }
                else if (e.KeyCode == Keys.Down)
                {
                    e.Handled = true;
                    if (m_alternatesDialog != null)
                        m_alternatesDialog.MoveDown();
                }
                else if (e.KeyCode == Keys.Up)
                {
                    e.Handled = true;
                    if (m_alternatesDialog != null)
                        m_alternatesDialog.MoveUp();
                }
                else if (e.KeyCode == Keys.PageDown)
                {
                    e.Handled = true;
                    if (m_alternatesDialog != null)
                        m_alternatesDialog.PageDown();
                }
                else if (e.KeyCode == Keys.PageUp)
                {
                    e.Handled = true;
                    if (m_alternatesDialog != null)
                        m_alternatesDialog.PageUp();
                }
            }
        }
        #endregion

        #region Lexical Analysis Helper Functions
        private int CursorLocation()
        {
            return this.SelectionStart;
        }

        /// <summary>
        /// Counts double quotes before the position; an odd count means the position is inside a
        /// quoted string, e.g. in a"b@ the one quote before '@' makes it quoted. Positions beyond
        /// the text are clamped to its length.
        /// </summary>
        private bool InQuote(int position)
        {
            bool inQuote = false;
            if (position > this.Text.Length)
                position = this.Text.Length;
            if (position <= 0)
                return false;
            for (int i = 0; i < position; i++)
            {
                if (this.Text[i] == '"')
                    inQuote = !inQuote;
            }
            return inQuote;
        }

        /// <summary>
        /// '@' counts as a name character so root names keep their leading '@'; '.' is excluded so
        /// a local name stops at the member separator.
        /// </summary>
        private bool IsLocalNameChar(char ch)
        {
            if (Char.IsLetterOrDigit(ch))
                return true;
            if (ch == '@' || ch == '_')
                return true;
            return false;
        }

        private bool IsFullNameChar(char ch)
        {
            return IsLocalNameChar(ch) || ch == '.';
        }

        /// <summary>
        /// Gets the first portion of the name, i.e. "@FirstThing.SecondThing" -> "@FirstThing"
        /// Pre-condition: Must not be in a quote.
        /// </summary>
        private string GetRootReference(int position)
        {
            string rootReference = string.Empty;
            if (position <= 0 || this.InQuote(position))
                return string.Empty;

            if (position > this.Text.Length)
                position = this.Text.Length;

            // A '.' just before the position is stepped over first; the backward scan then takes
            // '.' like any name character. In "x+@A.B" position 6 gives "@A.B", while position 4,
            // just before the '.', gives "@A".
            int spot = position - 1;
            if (this.Text[spot] == '.')
                spot -= 1;

            while (spot >= 0 && IsFullNameChar(this.Text[spot]))
                spot -= 1;

            // After the scan, spot is on the first character that is not part of the name, or at
            // -1; stepping forward lands on the name's first character.
            if (spot < 0 || !IsFullNameChar(this.Text[spot]))
                ++spot;

            rootReference = this.Text.Substring(spot, position - spot);
            // A name without a leading '@' is not a reference, so plain identifiers give an empty
            // string.
            if (rootReference.Length > 0 && rootReference[0] != '@')
                return string.Empty;

            return rootReference;
        }

        /// <summary>
        /// Make sure the position isn't inside a reference already...
        /// and make sure it is the first one
        /// </summary>
        private bool ReferenceStart(int position)
        {
            if (position < 0 || this.InQuote(position))
                return false;
            if (position > this.Text.Length)
                return false;

            // In SingleReference mode a reference may only start in an empty box.
            if (this.Text.Length > 0 && this.SingleReference)
                return false;

            return position == 0 || !IsFullNameChar(this.Text[position - 1]);
        }

        private bool Selecting()
        {
            return this.State == TypingState.SelectingRoot || this.State == TypingState.SelectingChild;
        }

        /// <summary>
        /// Gets the local name that ends at the position, followed by the given character.
        /// </summary>
        private string LocalName(int position, char lastChar)
        {
            if (position < 0 || this.InQuote(position))
                return string.Empty;

            if (position > this.Text.Length)
                position = this.Text.Length;

            // Walks back over letters, digits, '_' and '@' from position-1 and appends lastChar;
            // e.g. text "@A.Fo" at position 5 with 'o' gives "Foo".
            int spot = position - 1;
            while (spot >= 0 && IsLocalNameChar(this.Text[spot]))
            {
                if (this.Text[spot] == '.')
                    break;
                spot -= 1;
            }

            // spot reaches -1 only when the name begins the text, so the name starts at 0;
            // otherwise it starts one past the character that stopped the scan.
            if (spot < 0)
                spot = 0;
            else
                ++spot;

            return this.Text.Substring(spot, position - spot) + lastChar;
        }
        #endregion

        #region Text Insertion
        /// <summary>
        /// Index where the next InsertText writes; the text from there up to the selection's end is
        /// replaced. -1 means the caret is used, and InsertText resets it to -1 after each use.
        /// </summary>
        private int m_referenceStart = -1;

        private void InsertText(string text)
        {
            InsertText(text, false);
        }

        private void InsertText(string text, bool afterSelectedText)
        {
            int insertPoint = this.SelectionStart;
            if (m_referenceStart >= 0)
            {
                insertPoint = m_referenceStart;
                m_referenceStart = -1;
            }
            if (insertPoint > this.Text.Length)
                insertPoint = this.Text.Length;
            string newText = this.Text.Substring(0, insertPoint);


            // If inserting after the selected text, the text has to be moved.
            int cursorSpot = newText.Length + text.Length;
            int lengthSelected = 0;
            if (afterSelectedText)
            {
                cursorSpot = this.SelectionStart;
                lengthSelected = this.SelectionLength + text.Length;
                newText += this.Text.Substring(this.SelectionStart, this.SelectionLength);
            }

            newText += text;
            int selectionEnd = this.SelectionStart + this.SelectionLength;
            if (selectionEnd < this.Text.Length)
                newText += this.Text.Substring(selectionEnd);
            this.Text = newText;
            this.SelectionStart = cursorSpot;
            this.SelectionLength = lengthSelected;
        }

        /// <summary>
        /// Handlers may replace Symbol; a null replacement becomes an empty string, so InsertText
        /// never receives null.
        /// </summary>
        public class InsertingSymbolEventArgs : EventArgs
        {
            private string m_symbol;
            private int m_selectedIndex;
            private TypingTextBox.TypingState m_state = TypingTextBox.TypingState.SelectingRoot;
            public InsertingSymbolEventArgs(TypingTextBox.TypingState state, string symbol, int selectedIndex)
            {
                m_state = state;
                this.Symbol = symbol;
                m_selectedIndex = selectedIndex;
            }
            public TypingTextBox.TypingState State
            {
                get { return m_state; }
            }
            public string Symbol
            {
                get { return m_symbol; }
                set
                {
                    if (value == null)
                        m_symbol = string.Empty;
                    else
                        m_symbol = value;
                }
            }
            public int SelectedIndex
            {
                get { return m_selectedIndex; }
            }
        }
        public delegate void InsertingSymbolEventHandler(object sender, InsertingSymbolEventArgs e);
        public event InsertingSymbolEventHandler InsertingSymbol;

        /// <summary>
        /// Common end of Enter, Tab and a list selection made while the box lacks focus: the chosen
        /// name is written at m_referenceStart, the state returns to Text and the list closes.
        /// </summary>
        private void InsertSymbol(string symbol)
        {
            if (this.InsertingSymbol != null)
            {
                // Whatever Symbol holds after the handlers have run is what gets written, so a
                // handler can change or blank the inserted text.
                InsertingSymbolEventArgs e = new InsertingSymbolEventArgs(State, m_alternatesDialog.Text, m_alternatesDialog.SelectedIndex);
                InsertingSymbol(this, e);
                symbol = e.Symbol;
            }
            InsertText(symbol);
            this.State = TypingTextBox.TypingState.Text;
            this.CloseAlternates();
        }
        #endregion

        #region Alternate Display Stuff
        /// <summary>
        /// Hands handlers the live item collection, so entries they add or remove decide both what
        /// is offered and whether the list is shown at all.
        /// </summary>
        public class DisplayingAlternatesEventArgs : EventArgs
        {
            private TypingState m_state;
            private ListBox.ObjectCollection m_alternates;
            public DisplayingAlternatesEventArgs(TypingState state, ListBox.ObjectCollection alternates)
            {
                m_state = state;
                this.m_alternates = alternates;
            }
            public TypingState State
            {
                get { return m_state; }
            }
            public ListBox.ObjectCollection Alternates
            {
                get { return m_alternates; }
            }
        }
        public delegate void DisplayingAlternatesEventHandler(object sender, DisplayingAlternatesEventArgs e);
        public event DisplayingAlternatesEventHandler DisplayingAlternates;

        /// <summary>
        /// The selection-change handler is attached before DisplayingAlternates handlers edit the
        /// items; the list is then placed under the box in screen coordinates, and focus is given
        /// back to the text box so typing continues there.
        /// </summary>
        private void DisplayAlternates()
        {
            if (m_alternatesDialog != null)
            {
                m_alternatesDialog.SelectedValueChanged +=
                  new EventHandler(m_alternatesDialog_SelectedValueChanged);

                if (this.DisplayingAlternates != null)
                {
                    DisplayingAlternatesEventArgs de = new DisplayingAlternatesEventArgs(this.State, this.m_alternatesDialog.Items);
                    DisplayingAlternates(this, de);
                }

                if (m_alternatesDialog.Items.Count > 0)
                {
                    // In client coordinates (-1, Height) is one pixel left of the box's
                    // bottom-left corner, so the list opens directly underneath.
                    Point location = new Point(-1, Height);
                    m_alternatesDialog.Location = PointToScreen(location);
                    if (DropDownWidth == -1)
                        m_alternatesDialog.Width = Width;
                    else
                        m_alternatesDialog.Width = DropDownWidth;
                    m_alternatesDialog.Show();

                    this.Focus();

                    // The list keeps its screen position, so moving the top-level form closes it
                    // instead of leaving it behind.
                    m_parentForm = this.TopLevelControl;
                    if (m_parentForm is Form)
                        m_parentForm.Move += new System.EventHandler(this.CloseAlternates);
                }
                else
                {
                    // With no alternates the dialog is closed and dropped, and the box goes back
                    // to plain text.
                    CloseAlternates();
                }
            }
            else
                State = TypingState.Text;
        }
        private System.Windows.Forms.Control m_parentForm = null;

        /// <summary>
        /// Detaching a delegate that was never attached has no effect, so this can run whether or
        /// not the list was shown; the state is set to Text in every case.
        /// </summary>
        private void CloseAlternates()
        {
            if (m_alternatesDialog != null)
            {
                if (m_parentForm is Form)
                    m_parentForm.Move -= new System.EventHandler(this.CloseAlternates);
                m_alternatesDialog.SelectedValueChanged -= new EventHandler(m_alternatesDialog_SelectedValueChanged);
                m_alternatesDialog.Close();
                m_alternatesDialog = null;
            }
            this.State = TypingTextBox.TypingState.Text;
        }

        private bool IsReferenceRoot(string rootReferenceName, string referenceName)
        {
            if (rootReferenceName == referenceName)
                return true;
            if (referenceName.StartsWith(rootReferenceName) &&
                referenceName.Length > rootReferenceName.Length &&
                referenceName[rootReferenceName.Length] == '.')
            {
                return true;
            }
            return false;
        }

        private void DisplayRootAlternatives()
        {
            if (m_alternatesDialog == null)
                m_alternatesDialog = new TextAlternateDialog();
            // The dialog may be reused from an earlier list, so old entries are cleared first.
            m_alternatesDialog.Items.Clear();
            // Bring up a list all the root reference alternatives
            if (m_parentDefinition != null && m_parentDefinition.Builder != null)
            {
                ICollection roots = m_parentDefinition.Builder.Property.GetMergedReferenceAlternates(
                    m_parentDefinition, false, ReferenceDirection.In);
                foreach (object root in roots)
                    m_alternatesDialog.Items.Add(root);
            }
            DisplayAlternates();
        }

        /// <summary>
        /// Each public property name of the type the builder finds for the root before the caret
        /// becomes an entry; an unresolved root gives an empty list, which DisplayAlternates then
        /// closes.
        /// </summary>
        private void DisplayChildAlternatives()
        {
            if (m_alternatesDialog == null)
                m_alternatesDialog = new TextAlternateDialog();

            // If this is a single reference type textbox, display both the roots and the children
            if (SingleReference)
            {
                this.DisplayRootAndChildAlternatives();
                return;
            }

            m_alternatesDialog.Items.Clear();
            string referenceName = GetRootReference(this.SelectionStart);
            if (referenceName != string.Empty &&
                m_parentDefinition != null && m_parentDefinition.Builder != null)
            {
                Type refType = m_parentDefinition.Builder.FindReferenceType(m_parentDefinition, referenceName);
                if (refType != null)
                {
                    // Get the reference type, and get its properties.
                    PropertyInfo[] properties = refType.GetProperties();
                    foreach (PropertyInfo propinfo in properties)
                        m_alternatesDialog.Items.Add(propinfo.Name);
                }
            }
            this.DisplayAlternates();
        }

        private void DisplayRootAndChildAlternatives()
        {
            if (m_alternatesDialog == null)
                m_alternatesDialog = new TextAlternateDialog();
            m_alternatesDialog.Items.Clear();
            string rootReferenceName = GetRootReference(this.SelectionStart + this.SelectionLength);
            int defaultIndex = 0;
            if (rootReferenceName != string.Empty &&
                m_parentDefinition != null && m_parentDefinition.Builder != null)
            {
                Type refType = m_parentDefinition.Builder.FindReferenceType(m_parentDefinition, rootReferenceName);

                ICollection roots = m_parentDefinition.Builder.Property.GetMergedReferenceAlternates(
                    m_parentDefinition, false, ReferenceDirection.In);
                foreach (string root in roots)
                {
                    int index = m_alternatesDialog.Items.Add(root);
                    if (IsReferenceRoot(root, rootReferenceName))
                    {
                        if (refType != null)
                        {
                            // if we are referencing this root explicitly, select it otherwise choose the first item.
                            defaultIndex = index;
                            if (!rootReferenceName.Equals(root))
                                defaultIndex = m_alternatesDialog.Items.Add(rootReferenceName);

                            // Get the reference type, and get its properties.
                            PropertyInfo[] properties = refType.GetProperties();
                            foreach (PropertyInfo propinfo in properties)
                                m_alternatesDialog.Items.Add(rootReferenceName + '.' + propinfo.Name);
                        }
                    }
                }
            }

            this.DisplayAlternates();

            // Select the root reference
            if (m_alternatesDialog != null)
                m_alternatesDialog.SelectedIndex = defaultIndex;
            // Moves the selection back over the typed root so an accepted entry replaces it; e.g.
            // after typing "@Foo" and '.', m_referenceStart is 4, refStart is 0, and the selection
            // and m_referenceStart both start at 0.
            int refStart = this.m_referenceStart - rootReferenceName.Length;
            if (refStart >= 0)
            {
                this.SelectionStart = refStart;
                this.SelectionLength = this.m_referenceStart + 1;
                this.m_referenceStart = this.SelectionStart;
            }
        }
        #endregion

        private void m_alternatesDialog_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // A selection changed in the list while the text box lacks focus, such as a click on
            // the list, is taken as the choice and inserted at once; changes made while typing
            // happen with focus here and are ignored.
            if (Selecting() && !this.Focused)
                this.InsertSymbol(m_alternatesDialog.Text);
        }

        /// <summary>
        /// Handler form hooked to the top-level form's Move event; it does nothing when no list is
        /// open.
        /// </summary>
        private void CloseAlternates(object sender, System.EventArgs e)
        {
            if (m_alternatesDialog == null)
                return;
            CloseAlternates();
        }

        /// <summary>
        /// Text is plain editing; SelectingRoot and SelectingChild mean a list of root or child
        /// names is open and keys are routed to it.
        /// </summary>
        public enum TypingState
        {
            Text,
            SelectingRoot,
            SelectingChild
        }

        /// <summary>
        /// Carries the state being entered and the one being left; the State setter raises it
        /// before the change takes effect.
        /// </summary>
        public class TypingStateChangingEventArgs : System.EventArgs
        {
            private TypingTextBox.TypingState m_newState;
            private TypingTextBox.TypingState m_prevState;
            public TypingStateChangingEventArgs(TypingTextBox.TypingState newState, TypingTextBox.TypingState prevState)
            {
                this.m_newState = newState;
                this.m_prevState = prevState;
            }
            public TypingTextBox.TypingState NewState
            {
                get { return m_newState; }
            }
            public TypingTextBox.TypingState PrevState
            {
                get { return m_prevState; }
            }
        }
        public delegate void TypingStateChangingEventHandler(object sender, TypingStateChangingEventArgs e);
        public event TypingStateChangingEventHandler TypingStateChanging;
    }
}

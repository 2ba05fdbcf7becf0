/*
 * Shows a borderless, topmost form that holds a single list box of alternates and acts like a
 * drop-down list. Its properties pass selection, items and text through to that list box, and the
 * Page and Move methods step the selection for a caller that handles the keys. When the form
 * loads, it sizes itself to fit the items up to a row limit. It then starts re-raising the list's
 * SelectedValueChanged event with the form as the sender.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Sequencing
{
	internal class TextAlternateDialog : System.Windows.Forms.Form
	{
		System.Windows.Forms.ListBox m_alternates = null;

		public System.Windows.Forms.ListBox.ObjectCollection Items
		{
			get
			{
				if (m_alternates != null)
				{
					return m_alternates.Items;
				}
				else
				{
					return null;
				}
			}
		}

		public int SelectedIndex
		{
			get
			{
				if (m_alternates != null)
				{
					return m_alternates.SelectedIndex;
				}
				else
				{
					return -1;
				}
			}
			set
			{
				if (m_alternates != null)
				{
					m_alternates.SelectedIndex = value;
				}
			}
		}

		public object SelectedValue
		{
			get
			{
				if (m_alternates != null)
				{
					return m_alternates.SelectedValue;
				}
				else
				{
					// With no list box, the form's own Text stands in as the value.
					return Text;
				}
			}
			set
			{
				if (m_alternates != null)
				{
					m_alternates.SelectedValue = value;
				}
			}
		}

		/// <summary>
		/// Once the list box exists, Text reads and writes the list box instead of the form
		/// caption. So the Text assignment in InitializeComponent, made after the list box is
		/// created, lands on the list box.
		/// </summary>
		public override string Text
		{
			get
			{
				if (m_alternates != null)
				{
					return m_alternates.Text;
				}
				else
				{
					return base.Text;
				}
			}
			set
			{
				if (m_alternates != null)
				{
					m_alternates.Text = value;
				}
				else
				{
					base.Text = value;
				}
			}
		}

		int m_maxDropDownItems = 8;
		public int MaxDropDownItems
		{
			get
			{
				return m_maxDropDownItems;
			}
			set
			{
				// This only shrinks the form. For example, 8 rows with an ItemHeight of 13 gives a
				// cap of 104; a shorter form keeps its height.
				if (m_maxDropDownItems != value)
				{
					m_maxDropDownItems = value;

					if (m_alternates != null)
					{
						int maxHeight = m_maxDropDownItems * m_alternates.ItemHeight;
						if (Height > maxHeight)
						{
							Height = maxHeight;
						}
					}
				}
			}
		}

		private System.ComponentModel.Container components = null;

		public TextAlternateDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_alternates != null)
				{
					m_alternates.SelectedValueChanged -= new System.EventHandler(this.m_alternates_SelectedValueChanged);
				}
				
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public int FindString(string s, int startIndex)
		{
			return m_alternates.FindString(s, startIndex);
		}

		public void PageDown()
		{
			// The page size is the number of whole rows visible. For example, 80 / 16 gives 5, so
			// selection 7 of 10 items becomes 12, which is clamped to 9.
			int pageSize = m_alternates.Height / m_alternates.ItemHeight;
			int index    = m_alternates.SelectedIndex + pageSize;

			if (index >= m_alternates.Items.Count)
			{
				index = m_alternates.Items.Count - 1;
			}

			m_alternates.SelectedIndex = index;
		}

		public void PageUp()
		{
			int pageSize = m_alternates.Height / m_alternates.ItemHeight;
			int index    = m_alternates.SelectedIndex - pageSize;

			if (index < 0)
			{
				// On an empty list this gives -1, which clears the selection; otherwise it gives
				// the first item.
				index = Math.Min(0, m_alternates.Items.Count - 1);
			}

			m_alternates.SelectedIndex = index;
		}

		public void MoveDown()
		{
			// With no selection (-1) and at least one item, this moves to item 0.
			if (m_alternates.SelectedIndex < m_alternates.Items.Count - 1)
			{
				m_alternates.SelectedIndex ++;
			}
		}

		public void MoveUp()
		{
			if (m_alternates.SelectedIndex > 0)
			{
				m_alternates.SelectedIndex --;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TextAlternateDialog));
			this.m_alternates = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_alternates
			// 
			this.m_alternates.AccessibleDescription = resources.GetString("m_alternates.AccessibleDescription");
			this.m_alternates.AccessibleName = resources.GetString("m_alternates.AccessibleName");
			this.m_alternates.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_alternates.Anchor")));
			this.m_alternates.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_alternates.BackgroundImage")));
			this.m_alternates.ColumnWidth = ((int)(resources.GetObject("m_alternates.ColumnWidth")));
			this.m_alternates.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_alternates.Dock")));
			this.m_alternates.Enabled = ((bool)(resources.GetObject("m_alternates.Enabled")));
			this.m_alternates.Font = ((System.Drawing.Font)(resources.GetObject("m_alternates.Font")));
			this.m_alternates.HorizontalExtent = ((int)(resources.GetObject("m_alternates.HorizontalExtent")));
			this.m_alternates.HorizontalScrollbar = ((bool)(resources.GetObject("m_alternates.HorizontalScrollbar")));
			this.m_alternates.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_alternates.ImeMode")));
			this.m_alternates.IntegralHeight = ((bool)(resources.GetObject("m_alternates.IntegralHeight")));
			this.m_alternates.ItemHeight = ((int)(resources.GetObject("m_alternates.ItemHeight")));
			this.m_alternates.Location = ((System.Drawing.Point)(resources.GetObject("m_alternates.Location")));
			this.m_alternates.Name = "m_alternates";
			this.m_alternates.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_alternates.RightToLeft")));
			this.m_alternates.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_alternates.ScrollAlwaysVisible")));
			this.m_alternates.Size = ((System.Drawing.Size)(resources.GetObject("m_alternates.Size")));
			this.m_alternates.TabIndex = ((int)(resources.GetObject("m_alternates.TabIndex")));
			this.m_alternates.Visible = ((bool)(resources.GetObject("m_alternates.Visible")));
			// 
			// TextAlternateDialog
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.m_alternates);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TextAlternateDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.TextAlternateDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public event System.EventHandler SelectedValueChanged;

		/// <summary>
		/// Passes the event on with this form as the sender.
		/// </summary>
		private void m_alternates_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (SelectedValueChanged != null)
			{
				SelectedValueChanged(this, e);
			}
		}

		private void TextAlternateDialog_Load(object sender, System.EventArgs e)
		{
			if (m_alternates != null)
			{
				int maxHeight = m_maxDropDownItems * m_alternates.ItemHeight;

				if (maxHeight > m_alternates.PreferredHeight)
				{
					maxHeight = m_alternates.PreferredHeight;
				}
				
				Height = maxHeight;

				// Subscribed only here, so selection changes before Load are not passed on;
				// Dispose removes this handler.
				m_alternates.SelectedValueChanged += new System.EventHandler(this.m_alternates_SelectedValueChanged);
			}
		}
	}
}

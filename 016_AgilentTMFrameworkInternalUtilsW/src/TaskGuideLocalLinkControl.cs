namespace Agilent.TMFramework.InternalUtils.WinForms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// A user control that creates a link to a file based on information from a task guide.
	/// </summary>
	internal class TaskGuideLocalLinkControl : System.Windows.Forms.UserControl
	{
		private LinkLabel m_linkLabel;
		private PictureBox m_pictureBox;
		private const int c_minimumSpacing = 8;

		int m_autoWidth = 0;
		int m_autoHeight = 0;
		string m_linkAction = null;
		string m_toolTipText = String.Empty;
		HelpType m_helpContext = HelpType.none;
		string m_helpTopic = "";
		string m_showWhen = "";
		TaskGuideRule[] m_rules = null;
		bool[] m_matches = null;

		/// <summary>
		/// A constructor for the TaskGuideLocalLinkControl.
		/// </summary>
		internal TaskGuideLocalLinkControl()
		{
			InitializeComponent();
			// remove junk text that may be associated with the control
			this.m_linkLabel.Text = String.Empty;

			this.m_pictureBox.Visible = false;
		}

		/// <summary>
		/// A constructor for the TaskGuideLocalLinkControl.
		/// </summary>
		/// <param name="definition">The definition to create the control from.</param>
		/// <param name="imageList">A list of images that icons will come from</param>
		/// <param name="imageNames">A list of names for images that the icons will use</param>
		internal TaskGuideLocalLinkControl(LocalLinkType definition, ImageList imageList, string[] imageNames)
		{
			InitializeComponent();
			Define(definition, imageList, imageNames);
		}

		/// <summary>
		/// Defines the control using an XML defintion from the task guide.
		/// </summary>
		/// <param name="definition">The XML defintion to create the control from.</param>
		/// <param name="imageList">A list of images that icons will come from</param>
		/// <param name="imageNames">A list of names for images that the icons will use</param>
		internal void Define(LocalLinkType definition, ImageList imageList, string[] imageNames)
		{
			m_linkAction = String.Empty;
			m_toolTipText = String.Empty;

			if ( definition.Action.actionName != null )
			{
				m_linkAction = definition.Action.actionName.ToString();
			}
			// helpTopic and showHelpContext keep their earlier values when absent, whereas the
			// action and tool tip are reset above.
			if ( definition.Action.helpTopic != null )
			{
				m_helpTopic = definition.Action.helpTopic;
			}
			if ( definition.Action.showHelpContextSpecified != false )
			{
				m_helpContext = definition.Action.showHelpContext;
			}
			
			m_pictureBox.Visible = false;
			// if we have a definition of an icon and an image list and image names, look them up
			if ( definition.iconSpecified && imageList != null && imageNames != null )
			{
				string iconPath = definition.icon.ToString().Trim();
				int imageIndex = 0;
				// imageNames and imageList.Images are read as parallel lists, so the first trimmed
				// name equal to the icon picks the image at the same index. Entries must be
				// non-null because each is trimmed.
				foreach ( string imageName in imageNames )
				{
					if ( imageName.Trim().Equals(iconPath) )
					{
						// A matching name with no image at that index ends the search with no icon
						// shown.
						if ( imageIndex >= imageList.Images.Count )
						{
							break;
						}
						// if the image is really small, just display it. Otherwise, make sure
						// that the image fits within a 24x24 pixel square
						m_pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
						// The picture box is 24 x 24. Images up to 24 on both sides are centered,
						// and anything larger is stretched into it.
						if ( imageList.Images[imageIndex].Size.Height > 24 || imageList.Images[imageIndex].Size.Width > 24 )
						{
							m_pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
						}
						m_pictureBox.Image = imageList.Images[imageIndex];
						m_pictureBox.Visible = true;
						break;
					}
					imageIndex++;
				}
			}

			// This is assigned directly rather than through SetText, so the measured sizes are
			// refreshed only when LinkText is present.
			m_linkLabel.Text = String.Empty;

			if ( definition.LinkText != null )
			{
				SetText(definition.LinkText);
			}

			// store the tool tips!
			if ( definition.LinkTip != null && definition.LinkTip.Length > 0 )
			{
				m_toolTipText = definition.LinkTip;
			}

			// Unlike the ShowWhen setter, this path does not trim the rule string. A missing
			// selectWhen becomes empty.
			m_showWhen = definition.Action.selectWhen;
			if ( m_showWhen == null )
			{
				m_showWhen = String.Empty;
			}

			SetRules(m_showWhen);
		}
		/// <summary>
		/// Releases the resources used by the TaskGuideLocalLinkControl.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaskGuideLocalLinkControl));
			this.m_linkLabel = new System.Windows.Forms.LinkLabel();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// m_linkLabel
			// 
			this.m_linkLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
			this.m_linkLabel.ActiveLinkColor = System.Drawing.Color.Blue;
			this.m_linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_linkLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.m_linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_linkLabel.LinkColor = System.Drawing.Color.Blue;
			this.m_linkLabel.Location = new System.Drawing.Point(32, 0);
			this.m_linkLabel.Name = "m_linkLabel";
			this.m_linkLabel.Size = new System.Drawing.Size(160, 24);
			this.m_linkLabel.TabIndex = 0;
			this.m_linkLabel.TabStop = true;
			this.m_linkLabel.Text = "Local Link";
			this.m_linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_linkLabel.UseMnemonic = false;
			this.m_linkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
			this.m_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel_LinkClicked);
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.Image")));
			this.m_pictureBox.Location = new System.Drawing.Point(0, 0);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(24, 24);
			this.m_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_pictureBox.TabIndex = 1;
			this.m_pictureBox.TabStop = false;
			this.m_pictureBox.Click += new System.EventHandler(this.PictureBox_Click);
			// 
			// TaskGuideLocalLinkControl
			// 
			this.Controls.Add(this.m_pictureBox);
			this.Controls.Add(this.m_linkLabel);
			this.Name = "TaskGuideLocalLinkControl";
			this.Size = new System.Drawing.Size(200, 24);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Sets the string to display as the link text in the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text to display as the link text")]
		public override string Text 
		{ 
			get 
			{
				return this.m_linkLabel.Text;
			} 
			set 
			{
				if ( value == null )
				{
					throw new ArgumentNullException("Text");
				}

				SetText(value);
			} 
		} // end Text

		/// <summary>
		/// Sets the icon displayed at the left of the link text.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The icon to place at the left of the link text")]
		public Image Icon
		{ 
			get 
			{
				return this.m_pictureBox.Image;
			} 
			set 
			{
				this.m_pictureBox.Image = value;
			} 
		} // end Icon

		/// <summary>
		/// Sets the tool tip text provided for the link.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The tool tip text provided for the link")]
		public string ToolTipText
		{ 
			get 
			{
                return m_toolTipText;
			} 
			set 
			{
				if ( value == null )
				{
					throw new ArgumentNullException("ToolTipText");
				}

				m_toolTipText = value;
			} 
		} // end ToolTipText
		/// <summary>
		/// Sets the font of the link text in the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(System.Drawing.Font), "Tahoma, 8.25pt")]
		[Description("Selects the font of the text displayed in the label")]
		public override System.Drawing.Font Font 
		{ 
			get 
			{
                return base.Font;
			} 
			set 
			{
				base.Font = value;
				// must reset the text to get the control to resize
				SetText( this.Text );
			} 
		} // end Font
		
		/// <summary>
		/// Sets the color of the text displayed in the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(System.Drawing.Color), "Blue")]
		[Description("Selects the color of the text displayed in the label")]
		public override Color ForeColor
		{ 
			get 
			{
				return this.m_linkLabel.LinkColor;
			} 
			set 
			{
				// All three colors are set alike so the link keeps one color while pressed and
				// after being visited.
				this.m_linkLabel.LinkColor = value;
				this.m_linkLabel.ActiveLinkColor = value;
				this.m_linkLabel.VisitedLinkColor = value;
			} 
		} // end ForeColor

		/// <summary>
		/// String containing rules about when to show the local link control.
		/// </summary>
		[Category("Behavior"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The rules used to decide when to show this link.")]
		public string ShowWhen
		{ 
			get 
			{
				return m_showWhen; 
			} 
			set 
			{
				if  ( value == null )
				{
					throw new ArgumentNullException("ShowWhen");
				}
				// An empty string still rebuilds the rules, with one empty rule.
				m_showWhen = value.Trim();
				SetRules(m_showWhen);
			} 
		} // end ShowWhen

		/// <summary>
		/// The action to be performed when the link is clicked.
		/// </summary>
		[Category("Behavior"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The action to be performed when the link is is clicked")]
		public string Action
		{ 
			get 
			{
				return m_linkAction; 
			} 
			set 
			{
				m_linkAction = value;
			} 
		} // end Action
		/// <summary>
		/// The help file and index specification for the online help to be displayed for this control.
		/// </summary>
		[Category("Behavior"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Specifies a help topic for the the link.")]
		public string HelpTopic
		{ 
			get 
			{
				return m_helpTopic; 
			} 
			set 
			{
				m_helpTopic = value;
			} 
		}
		/// <summary>
		/// The help kind indicator for the online help to be displayed for this control.
		/// </summary>
		[Category("Behavior"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Specifies the kind of help for the link.")]
		public HelpType HelpKind
		{ 
			get 
			{
				return m_helpContext; 
			} 
			set 
			{
				m_helpContext = value; 
			} 
		}

		/// <summary>
		/// Whether the link label sizes itself to its text.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(false)]
		[Description("The text value displayed as the header")]
		public new bool AutoSize
		{
			// This hides UserControl.AutoSize and applies only to the inner link label.
			get
			{
				return this.m_linkLabel.AutoSize;
			}
			set
			{
				this.m_linkLabel.AutoSize = value;
			}
		} // end AutoSize

		/// <summary>
		/// A read only automatically calculated value that gives the recommended height to use
		/// based on the current width of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public int RecommendedHeight
		{
			get
			{
				// if the width is not positive, return the normal height so it won't cause problems
				if ( this.m_linkLabel.Width <= 0 )
					return m_autoHeight;
				// The picture height counts even when the icon is hidden.
				int pictureSpace = this.m_pictureBox.Height;
				if ( m_autoHeight > pictureSpace )
					pictureSpace = m_autoHeight;
				// otherwise, calculate the idealized height
				int lines = m_autoWidth / this.m_linkLabel.Width + 1;
				int recommendedHeight = pictureSpace;
				// This getter also changes TextAlign: middle for one line, top when wrapped.
				m_linkLabel.TextAlign = ContentAlignment.MiddleLeft;
				if ( lines > 1 )
				{
					m_linkLabel.TextAlign = ContentAlignment.TopLeft;
					// Example: measured width 400, label width 160 and line height 13 give 400/160
					// + 1 = 3 lines and 3*13 + 6 = 45, never less than the icon height.
					recommendedHeight = lines * m_autoHeight + m_autoHeight/2;
					if ( recommendedHeight < pictureSpace )
						recommendedHeight = pictureSpace;
				}
				return recommendedHeight;
			}
		}

		/// <summary>
		/// Adds an event that the task guide dialog will listen for.
		/// </summary>
		[Browsable(true),Category("Property Changed")]
		[Description( "Occurs when the local link control text is clicked." )]
		public event EventHandler LinkClicked;

		/// <summary>
		/// Fires the LinkClicked event.
		/// </summary>
		/// <param name="e">A description of what makes up the EventArgs</param>
		protected virtual void OnLinkClicked(EventArgs e)
		{
			if ( LinkClicked != null)
				LinkClicked(this, e);
		}

		private void PictureBox_Click(object sender, System.EventArgs e)
		{
			// Clicking the icon raises the same event as the text. Handlers get plain EventArgs,
			// not the link label's arguments.
			OnLinkClicked(new EventArgs());
		}

		private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnLinkClicked(new EventArgs());
		}

		/// <summary>
		/// Records the one-line auto size of the inner link label, then restores its AutoSize, size
		/// and anchor.
		/// </summary>
		private void SetText(string text)
		{
			AnchorStyles anchor = this.m_linkLabel.Anchor;
			bool originalAutoSize = this.m_linkLabel.AutoSize;
			int origW = this.m_linkLabel.Width;
			int origH = this.m_linkLabel.Height;

			this.m_linkLabel.AutoSize = true;
			this.m_linkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			this.m_linkLabel.Text = text;

			m_autoWidth = this.m_linkLabel.Width;
			m_autoHeight = this.m_linkLabel.Height;

			// put these back
			this.m_linkLabel.AutoSize = originalAutoSize;
			this.m_linkLabel.Width = origW;
			this.m_linkLabel.Height = origH;
			this.m_linkLabel.Anchor = anchor;
		}

		/// <summary>
		/// Splits on commas, giving one TaskGuideRule per piece, and an empty string still yields
		/// one rule from an empty piece. Each result starts true so a rule whose state has not been
		/// reported does not hide the link.
		/// </summary>
		private void SetRules(string ruleString)
		{
			string[] ruleStrings = ruleString.Split(new char[]{','});
			m_rules = new TaskGuideRule[ruleStrings.Length];
			m_matches = new bool[ruleStrings.Length];
			int count = 0;
			foreach ( string individualString in ruleStrings )
			{
				TaskGuideRule newRule = new TaskGuideRule(individualString);
				m_rules[count] = newRule;
				m_matches[count] = true;
				count++;
			}
		}

		/// <summary>
		/// Results persist in m_matches between calls, so state items can arrive one at a time.
		/// Each call updates only rules whose Name equals item.Name, and the link matches only
		/// while every stored result is true. mustCheckAll stays false, so every rule is visited.
		/// </summary>
		internal bool Matches(TaskGuideStateItem item)
		{
			// m_rules is null only when no rule string has been set, as after the parameterless
			// constructor, and the link then always matches.
			if ( m_rules == null )
				return true;
			bool result = true;
			bool mustCheckAll = false;
			int count = 0;
			foreach ( TaskGuideRule rule in m_rules )
			{
				if ( Object.Equals(rule.Name, item.Name) )
					m_matches[count] = rule.Matches(item.Value);
				if ( m_matches[count] == false )
					result = false;
				if ( result == false )
				{
					if ( mustCheckAll )
						break;
				}
				count++;
			}
			return result;
		}
	}
}

/*
 * Lays out the results viewer's panel, caption label, tool bar and grid, and exposes the tool
 * bar's display settings as designer properties with matching change events. RealignControls is
 * the one layout pass: it stacks caption, tool bar and grid from top to bottom inside the panel,
 * applies the per-button visibility flags and decides which separators to show. Each visibility
 * setter stores its flag, reruns RealignControls and then raises its event, so listeners see the
 * finished layout. Turning button labels off and on goes through SaveToolBarText, ClearToolBarText
 * and RestoreToolBarText, which keep the label texts in fields while the buttons show none and
 * then realign.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Agilent.TMFramework.ResultsVisualization
{
public partial class ResultsTableViewer : UserControl
	{
		//---------------------------------------------------
		// Method : RealignControls
		//---------------------------------------------------
		private void RealignControls ()
		{
			// Layout is skipped entirely while the panel is hidden, so flags changed in the
			// meantime take effect only on the next call made while the panel is visible.
			if (!m_resultsPanel.Visible)
			{
				return;
			}

			// The panel fills the control's whole client area; every other part is then placed
			// relative to the panel's client area, not the control's.
			m_resultsPanel.Left = 0;

			m_resultsPanel.Width = ClientSize.Width;

			m_resultsPanel.Top = 0;

			m_resultsPanel.Height = ClientSize.Height;

			// The grid is always shown and its built-in caption is turned off; the separate
			// caption label takes that role and appears only when m_captionVisible is set.
			m_resultsGrid.Visible = true;
			m_resultsGrid.CaptionVisible = false;
			m_captionLabel.Visible = m_captionVisible;

			m_minimumCaptionLabelWidth = m_resultsPanel.ClientSize.Width;

			if (m_captionLabel.Visible)
				{
				// Switching AutoSize on makes the label size itself to its current text and font,
				// and switching it off again keeps that size so the height and width below can be
				// set by hand.
				m_captionLabel.AutoSize =  true;
				m_captionLabel.AutoSize =  false;

				m_captionLabel.Top = 0;

				m_captionLabel.Left = 0;

				// Adds 30 percent padding to the measured height, truncated to an int: a label
				// that auto-sizes to 20 pixels ends up 26 pixels tall.
				m_captionLabel.Height = (int) (m_captionLabel.Height * 1.3);
				m_captionLabel.Width = m_resultsPanel.ClientSize.Width;
				if (m_captionLabel.Width < m_minimumCaptionLabelWidth)
					{
					m_captionLabel.Width = m_minimumCaptionLabelWidth;
					}
				}

			// Individual buttons and separators are only updated inside this branch, so flags
			// changed while the tool bar is hidden are applied when it is shown again and
			// realigned.
			m_toolBar.Visible = m_toolBarVisible;

			if (m_toolBar.Visible)
				{
				m_toolBar.Left = 0;

				m_toolBar.Width = m_resultsPanel.ClientSize.Width;

				// The tool bar sits directly under the caption when there is one, otherwise at the
				// top of the panel.
				if (m_captionLabel.Visible)
					{
					m_toolBar.Top =  m_captionLabel.Bottom;
					}
				else
					{
					m_toolBar.Top = 0;
					}
				
				// Buttons fall into three groups followed by the options button: columns through
				// properties, then sort, then export through print preview. Each flag here says
				// whether its group has at least one visible button.
				bool buttonSeparator1Visible = m_toolBarColumnsButtonVisible
					|| m_toolBarExpandButtonVisible || m_toolBarCollapseButtonVisible
					|| m_toolBarRemoveButtonVisible || m_toolBarRenameButtonVisible
					|| m_toolBarPropertiesButtonVisible;

				bool buttonSeparator2Visible = m_toolBarSortButtonVisible;
				bool buttonSeparator3Visible = m_toolBarExportButtonVisible
					|| m_toolBarPageSetupButtonVisible || m_toolBarPrintButtonVisible
					|| m_toolBarPrintPreviewButtonVisible;

				bool optionsButtonVisible = m_toolBarOptionsButtonVisible;

				m_columnsToolBarButton.Visible = m_toolBarColumnsButtonVisible;
				m_expandToolBarButton.Visible = m_toolBarExpandButtonVisible;
				m_collapseToolBarButton.Visible = m_toolBarCollapseButtonVisible;
				m_removeToolBarButton.Visible = m_toolBarRemoveButtonVisible;
				m_renameToolBarButton.Visible = m_toolBarRenameButtonVisible;
				m_propertiesToolBarButton.Visible = m_toolBarPropertiesButtonVisible;
				// A separator is shown only when the group before it has a visible button and
				// something after it is visible too, so none leads, trails or doubles up. Example:
				// with only the columns and options buttons on, separator 1 shows because options
				// follows, while separators 2 and 3 stay hidden because the sort and export groups
				// are empty.
				m_separator1.Visible = buttonSeparator1Visible && (buttonSeparator2Visible
					|| buttonSeparator3Visible || optionsButtonVisible);
				m_sortColumnsToolBarButton.Visible = m_toolBarSortButtonVisible;
				m_separator2.Visible = buttonSeparator2Visible && (buttonSeparator3Visible
					|| optionsButtonVisible);
				m_exportToolBarButton.Visible = m_toolBarExportButtonVisible;
				m_pageSetupToolBarButton.Visible = m_toolBarPageSetupButtonVisible;
				m_printToolBarButton.Visible = m_toolBarPrintButtonVisible;
				m_printPreviewToolBarButton.Visible = m_toolBarPrintPreviewButtonVisible;
				// The last separator depends only on the options button, since nothing else
				// follows it.
				m_separator3.Visible = buttonSeparator3Visible && optionsButtonVisible;
				m_optionsToolBarButton.Visible = m_toolBarOptionsButtonVisible;
				}

			if (m_resultsGrid.Visible)
				{
				m_resultsGrid.Left = 0;

				m_resultsGrid.Width = m_resultsPanel.ClientSize.Width;

				// The grid starts below the lowest visible part above it: the tool bar, else the
				// caption, else the top of the panel.
				if (m_toolBar.Visible)
					{
					m_resultsGrid.Top = m_toolBar.Bottom;
					}
				else if (m_captionLabel.Visible)
					{
					m_resultsGrid.Top = m_captionLabel.Bottom;
					}
				else
					{
					m_resultsGrid.Top = 0;
					}

				// The grid gets whatever height the caption and tool bar leave over. Example: a
				// panel client height of 400 with a 28 pixel tool bar and a 26 pixel caption gives
				// 400 - 28 - 26 = 346.
				int resultsGridHeight = m_resultsPanel.ClientSize.Height;

				if (m_toolBar.Visible)
					{
					resultsGridHeight = resultsGridHeight - m_toolBar.Height;
					}

				if (m_captionLabel.Visible)
					{
					resultsGridHeight = resultsGridHeight - m_captionLabel.Height;
					}

				// Clamped at zero so a panel shorter than caption and tool bar together never
				// yields a negative grid height.
				if (resultsGridHeight < 0)
					{
					resultsGridHeight = 0;
					}

				m_resultsGrid.Height = resultsGridHeight;
				}
			}

		//---------------------------------------------------
		// Property : ToolBarVisible
		//---------------------------------------------------
		[Category("Display")]
		[Description("Indicates whether the tool bar for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool ToolBarVisible 
			{
			get 
				{
				return m_toolBarVisible;
				}
			set 
				{
				// An unchanged value neither relayouts nor raises the event; on a change the field
				// is stored first, because RealignControls reads the field and not the property.
				if (m_toolBarVisible != value)
					{
					m_toolBarVisible = value;
					RealignControls();
					OnToolBarVisibleChanged(new EventArgs());
					}
				}	
			}


		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarVisible property on results table changes.")] 
		public event EventHandler ToolBarVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarVisibleChanged (EventArgs e) 
			{
			// Invoked only from the setter after a real change, with this control as sender. Being
			// protected virtual, a derived control can override it to react before or instead of
			// the subscribers.
			if (ToolBarVisibleChanged != null)
				{
				ToolBarVisibleChanged (this, e);
				}
			}
		
		//---------------------------------------------------
		// Property : ToolBarFont
		//---------------------------------------------------
		[Category("Appearance")]
		[Description("Indicates the Font used for the tool bar labels.")]
		[Browsable(true)]
		[DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt")]
		public Font ToolBarFont 
			{
			get 
				{
				// The font is held by the tool bar itself, with no separate field, so the getter
				// always reflects what the tool bar currently uses.
				return m_toolBar.Font;
				}
			set 
				{
				// A new font changes the tool bar's text metrics, so the current grid column's
				// editor state is refreshed and the layout rerun before the event fires.
				if (!m_toolBar.Font.Equals(value))
					{
					m_toolBar.Font = value;

					if (m_resultsGrid != null)
						{
						// Passes the grid's current column index to RefreshEditorColumnState.
						RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
						}
					
					RealignControls();
					OnToolBarFontChanged(new EventArgs());
					}
				}	
			}


		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarFont property on the results table changes.")] 
		public event EventHandler ToolBarFontChanged; 

		//---------------------------------------------------
		// Method : OnToolBarFontChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarFontChanged (EventArgs e) 
			{
			if (ToolBarFontChanged != null)
				{
				ToolBarFontChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarBackColor
		//---------------------------------------------------
		[Category("Color")]
		[Description("Indicates the background color of the top tool bar area.")]
		[Browsable(true)]
		[DefaultValue(typeof(Color), "Control")]
		public Color ToolBarBackColor
			{
			get
				{
				return m_toolBar.BackColor;
				}
			set
				{
				// Colors are compared by their ARGB values, so assigning a color that differs only
				// by name, such as a named system color and an unnamed color with the same value,
				// counts as no change and raises no event.
				if (m_toolBar.BackColor.ToArgb() != value.ToArgb())
					{
					// Only the tool bar's color is set and the event raised; no relayout is done
					// because sizes do not depend on the back color.
					m_toolBar.BackColor = value;
					OnToolBarBackColorChanged(new EventArgs());
				}
			}
		}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarBackColor property on the results table changes.")] 
		public event EventHandler ToolBarBackColorChanged; 

		//---------------------------------------------------
		// Method : OnToolBarBackColorChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarBackColorChanged (EventArgs e) 
			{
			if (ToolBarBackColorChanged != null)
				{
				ToolBarBackColorChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarForeColor
		//---------------------------------------------------
		[Category("Color")]
		[Description("Indicates the foreground color of the top tool bar area.")]
		[Browsable(true)]
		[DefaultValue(typeof(Color), "ControlText")]
		public Color ToolBarForeColor
			{
			get
				{
				return m_toolBar.ForeColor;
				}
			set
				{
				// Uses the same ARGB comparison as ToolBarBackColor.
				if (m_toolBar.ForeColor.ToArgb() != value.ToArgb())
					{
					m_toolBar.ForeColor = value;

					// Forces the tool bar to repaint with the new fore color before listeners are
					// notified.
					m_toolBar.Invalidate();
					OnToolBarForeColorChanged(new EventArgs());
				}
			}
		}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarForeColor property on the results table changes.")] 
		public event EventHandler ToolBarForeColorChanged; 

		//---------------------------------------------------
		// Method : OnToolBarForeColorChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarForeColorChanged (EventArgs e) 
			{
			if (ToolBarForeColorChanged != null)
				{
				ToolBarForeColorChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ShowToolTips
		//---------------------------------------------------
		[Category("Behavior")]
		[Description("Indicates whether tool tips will be shown.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool ShowToolTips 
			{
			get 
				{
				return m_toolBar.ShowToolTips;
				}
			set 
				{
				// The tool bar's setting is the stored state that the getter reads; the grid is
				// kept in step by receiving the same value.
				if (m_toolBar.ShowToolTips != value)
					{
					m_toolBar.ShowToolTips = value;
					m_resultsGrid.ShowToolTips = value;

					OnShowToolTipsChanged(new EventArgs());
					}
				}	
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ShowToolTips property on the results table changes.")] 
		public event EventHandler ShowToolTipsChanged; 

		//---------------------------------------------------
		// Method : OnShowToolTipsChanged 
		//---------------------------------------------------
		protected virtual void OnShowToolTipsChanged (EventArgs e) 
			{
			if (ShowToolTipsChanged != null)
				{
				ShowToolTipsChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Method : SaveToolBarText
		//---------------------------------------------------
		private void SaveToolBarText ()
			{
			// Each label is copied into its saved field only when the button currently has a text,
			// so a null text leaves the previously saved label in place rather than overwriting
			// it.
			if (m_expandToolBarButton.Text != null)
				{
				m_expandToolBarButtonText = m_expandToolBarButton.Text;
				}
			if (m_collapseToolBarButton.Text != null)
				{
				m_collapseToolBarButtonText = m_collapseToolBarButton.Text;
				}
			if (m_removeToolBarButton.Text != null)
				{
				m_removeToolBarButtonText = m_removeToolBarButton.Text;
				}
			if (m_renameToolBarButton.Text != null)
				{
				m_renameToolBarButtonText = m_renameToolBarButton.Text;
				}
			if (m_propertiesToolBarButton.Text != null)
				{
				m_propertiesToolBarButtonText = m_propertiesToolBarButton.Text;
				}
			if (m_columnsToolBarButton.Text != null)
				{
				m_columnsToolBarButtonText = m_columnsToolBarButton.Text;
				}
			if (m_exportToolBarButton.Text != null)
				{
				m_exportToolBarButtonText = m_exportToolBarButton.Text;
				}
			if (m_pageSetupToolBarButton.Text != null)
				{
				m_pageSetupToolBarButtonText = m_pageSetupToolBarButton.Text;
				}
			if (m_printPreviewToolBarButton.Text != null)
				{
				m_printPreviewToolBarButtonText = m_printPreviewToolBarButton.Text;
				}
			if (m_printToolBarButton.Text != null)
				{
				m_printToolBarButtonText = m_printToolBarButton.Text;
				}
			if (m_sortColumnsToolBarButton.Text != null)
				{
				m_sortColumnsToolBarButtonText = m_sortColumnsToolBarButton.Text;
				}
			if (m_optionsToolBarButton.Text != null)
				{
				m_optionsToolBarButtonText = m_optionsToolBarButton.Text;
				}
			}

		//---------------------------------------------------
		// Method : RestoreToolBarText
		//---------------------------------------------------
		private void RestoreToolBarText ()
			{
			// Only a non-empty saved label is written back; a button whose saved label is empty
			// keeps whatever text it has now.
			if (m_expandToolBarButtonText.Length > 0)
				{
				m_expandToolBarButton.Text = m_expandToolBarButtonText;
				}
			if (m_collapseToolBarButtonText.Length > 0)
				{
				m_collapseToolBarButton.Text = m_collapseToolBarButtonText;
				}
			if (m_removeToolBarButtonText.Length > 0)
				{
				m_removeToolBarButton.Text = m_removeToolBarButtonText;
				}
			if (m_renameToolBarButtonText.Length > 0)
				{
				m_renameToolBarButton.Text = m_renameToolBarButtonText;
				}
			if (m_propertiesToolBarButtonText.Length > 0)
				{
				m_propertiesToolBarButton.Text = m_propertiesToolBarButtonText;
				}
			if (m_columnsToolBarButtonText.Length > 0)
				{
				m_columnsToolBarButton.Text = m_columnsToolBarButtonText;
				}
			if (m_sortColumnsToolBarButtonText.Length > 0)
				{
				m_sortColumnsToolBarButton.Text = m_sortColumnsToolBarButtonText;
				}
			if (m_exportToolBarButtonText.Length > 0)
				{
				m_exportToolBarButton.Text = m_exportToolBarButtonText;
				}
			if (m_pageSetupToolBarButtonText.Length > 0)
				{
				m_pageSetupToolBarButton.Text = m_pageSetupToolBarButtonText;
				}
			if (m_printToolBarButtonText.Length > 0)
				{
				m_printToolBarButton.Text = m_printToolBarButtonText;
				}
			if (m_printPreviewToolBarButtonText.Length > 0)
				{
				m_printPreviewToolBarButton.Text = m_printPreviewToolBarButtonText;
				}
			if (m_optionsToolBarButtonText.Length > 0)
				{
				m_optionsToolBarButton.Text = m_optionsToolBarButtonText;
				}

			m_optionsToolBarButton.Visible = false;			// Workaround Win2k toolbar bug
			// The options button ends up with the visibility its flag asks for, whatever it was
			// before.
			m_optionsToolBarButton.Visible = m_toolBarOptionsButtonVisible;

			// Layout is rerun last because restored labels can change the tool bar's height, which
			// moves the grid and changes its height.
			RealignControls();
			}

		//---------------------------------------------------
		// Method : ClearToolBarText
		//---------------------------------------------------
		private void ClearToolBarText ()
			{
			// Labels must be saved before they are cleared; reversing the order would leave
			// nothing for RestoreToolBarText to put back.
			SaveToolBarText();

			// A null text on the expand button ends the method right after saving, without
			// clearing the other buttons, resetting the button size or realigning.
			if (m_expandToolBarButton.Text == null)
				{
				return;
				}

			// Each button is cleared only when it has a label, so buttons already without one are
			// left untouched.
			if (m_expandToolBarButton.Text.Length > 0)
				{
				m_expandToolBarButton.Text = null;
				}
			if (m_collapseToolBarButton.Text.Length > 0)
				{
				m_collapseToolBarButton.Text = null;
				}
			if (m_removeToolBarButton.Text.Length > 0)
				{
				m_removeToolBarButton.Text = null;
				}
			if (m_renameToolBarButton.Text.Length > 0)
				{
				m_renameToolBarButton.Text = null;
				}
			if (m_propertiesToolBarButton.Text.Length > 0)
				{
				m_propertiesToolBarButton.Text = null;
				}
			if (m_columnsToolBarButton.Text.Length > 0)
				{
				m_columnsToolBarButton.Text = null;
				}
			if (m_sortColumnsToolBarButton.Text.Length > 0)
				{
				m_sortColumnsToolBarButton.Text = null;
				}
			if (m_exportToolBarButton.Text.Length > 0)
				{
				m_exportToolBarButton.Text = null;
				}
			if (m_pageSetupToolBarButton.Text.Length > 0)
				{
				m_pageSetupToolBarButton.Text = null;
				}
			if (m_printToolBarButton.Text.Length > 0)
				{
				m_printToolBarButton.Text = null;
				}
			if (m_printPreviewToolBarButton.Text.Length > 0)
				{
				m_printPreviewToolBarButton.Text = null;
				}
			if (m_optionsToolBarButton.Text.Length > 0)
				{
				m_optionsToolBarButton.Text = null;
				}

			m_optionsToolBarButton.Visible = false;		// Workaround Win2k toolbar bug

			// The button size is reset to an empty Size after all labels are gone, while the
			// options button is hidden, and before the layout pass measures the tool bar.
			m_toolBar.ButtonSize = new Size();

			m_optionsToolBarButton.Visible = m_toolBarOptionsButtonVisible;

			// Realigns so the grid follows any change in the tool bar's height.
			RealignControls();
			}

		//---------------------------------------------------
		// Property : ShowToolBarText
		//---------------------------------------------------
		[Category("Display")]
		[Description("Indicates whether tool bar buttons will show text labels.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool ShowToolBarText
			{
			get
				{
				// Whether labels are shown is read from the expand button alone: a non-empty text
				// there counts as labels on for the whole tool bar.
				return m_expandToolBarButton.Text.Length > 0;
				}
			set
				{
				// Compares against the getter, so assigning the current state does nothing and
				// raises no event; a change restores or clears the labels and then fires the
				// event.
				if (ShowToolBarText != value)
					{
					if (value)
						{
						RestoreToolBarText();
						}
					else
						{
						ClearToolBarText();
						}

					OnShowToolBarTextChanged(new EventArgs());
					}
				}
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ShowToolBarText property on the results table changes.")] 
		public event EventHandler ShowToolBarTextChanged; 

		//---------------------------------------------------
		// Method : OnShowToolBarTextChanged 
		//---------------------------------------------------
		protected virtual void OnShowToolBarTextChanged (EventArgs e) 
			{
			if (ShowToolBarTextChanged != null)
				{
				ShowToolBarTextChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarExpandButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar expand button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool ToolBarExpandButtonVisible 
			{
			get 
				{
				return m_toolBarExpandButtonVisible;
				}
			set 
				{
				// Same pattern as ToolBarVisible: store, realign, then notify, and nothing happens
				// when the value is unchanged. The flag reaches the button only inside
				// RealignControls, and only while both the panel and the tool bar are visible.
				if (m_toolBarExpandButtonVisible != value)
					{
					m_toolBarExpandButtonVisible = value;
					RealignControls();
					OnToolBarExpandButtonVisibleChanged(new EventArgs());
					}
				}	
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarExpandButtonVisible property on the results table changes.")] 
		public event EventHandler ToolBarExpandButtonVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarExpandButtonVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarExpandButtonVisibleChanged (EventArgs e) 
			{
			// Subscribers get this control as sender; like the other raisers here it is protected
			// virtual so a derived control can hook the change.
			if (ToolBarExpandButtonVisibleChanged != null)
				{
				ToolBarExpandButtonVisibleChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarCollapseButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar collapse button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool ToolBarCollapseButtonVisible 
			{
			get 
				{
				return m_toolBarCollapseButtonVisible;
				}
			set 
				{
				// Collapse belongs to the first button group, so toggling it can also show or hide
				// separator 1.
				if (m_toolBarCollapseButtonVisible != value)
					{
					m_toolBarCollapseButtonVisible = value;
					RealignControls();
					OnToolBarCollapseButtonVisibleChanged(new EventArgs());
					}
				}	
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarCollapseButtonVisible property on the results table changes.")] 
		public event EventHandler ToolBarCollapseButtonVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarCollapseButtonVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarCollapseButtonVisibleChanged (EventArgs e) 
			{
			if (ToolBarCollapseButtonVisibleChanged != null)
				{
				ToolBarCollapseButtonVisibleChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarRemoveButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar remove button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool ToolBarRemoveButtonVisible 
			{
			get 
				{
				return m_toolBarRemoveButtonVisible;
				}
			set 
				{
				// Remove is in the first group as well; hiding it hides separator 1 only if every
				// other button in that group is hidden too.
				if (m_toolBarRemoveButtonVisible != value)
					{
					m_toolBarRemoveButtonVisible = value;
					RealignControls();
					OnToolBarRemoveButtonVisibleChanged(new EventArgs());
					}
				}	
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarRemoveButtonVisible property on the results table changes.")] 
		public event EventHandler ToolBarRemoveButtonVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarRemoveButtonVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarRemoveButtonVisibleChanged (EventArgs e) 
			{
			if (ToolBarRemoveButtonVisibleChanged != null)
				{
				ToolBarRemoveButtonVisibleChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarRenameButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar rename button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool ToolBarRenameButtonVisible 
			{
			get 
				{
				return m_toolBarRenameButtonVisible;
				}
			set 
				{
				// Rename is part of the first group, so its flag feeds the check for separator 1.
				if (m_toolBarRenameButtonVisible != value)
					{
					m_toolBarRenameButtonVisible = value;
					RealignControls();
					OnToolBarRenameButtonVisibleChanged(new EventArgs());
					}
				}	
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarRenameButtonVisible property on the results table changes.")] 
		public event EventHandler ToolBarRenameButtonVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarRenameButtonVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarRenameButtonVisibleChanged (EventArgs e) 
			{
			if (ToolBarRenameButtonVisibleChanged != null)
				{
				ToolBarRenameButtonVisibleChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarPropertiesButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar properties button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool ToolBarPropertiesButtonVisible 
			{
			get 
				{
				return m_toolBarPropertiesButtonVisible;
				}
			set 
				{
				// Properties is the last button of the first group and defaults to visible, unlike
				// expand, collapse, remove and rename.
				if (m_toolBarPropertiesButtonVisible != value)
					{
					m_toolBarPropertiesButtonVisible = value;
					RealignControls();
					OnToolBarPropertiesButtonVisibleChanged(new EventArgs());
					}
				}	
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarPropertiesButtonVisible property on the results table changes.")] 
		public event EventHandler ToolBarPropertiesButtonVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarPropertiesButtonVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarPropertiesButtonVisibleChanged (EventArgs e) 
			{
			if (ToolBarPropertiesButtonVisibleChanged != null)
				{
				ToolBarPropertiesButtonVisibleChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarColumnsButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar columns button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool ToolBarColumnsButtonVisible 
			{
			get 
				{
				return m_toolBarColumnsButtonVisible;
				}
			set 
				{
				// Columns is the first button of the first group; it defaults to visible, so
				// separator 1 can appear by default as long as a later group or the options button
				// is also shown.
				if (m_toolBarColumnsButtonVisible != value)
					{
					m_toolBarColumnsButtonVisible = value;
					RealignControls();
					OnToolBarColumnsButtonVisibleChanged(new EventArgs());
					}
				}	
			}


		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarColumnsButtonVisible property on the results table changes.")] 
		public event EventHandler ToolBarColumnsButtonVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarColumnsButtonVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarColumnsButtonVisibleChanged (EventArgs e) 
			{
			if (ToolBarColumnsButtonVisibleChanged != null)
				{
				ToolBarColumnsButtonVisibleChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarSortButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar sort button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool ToolBarSortButtonVisible 
			{
			get 
				{
				return m_toolBarSortButtonVisible;
				}
			set 
				{
				// Sort forms a group of its own, so its flag alone decides whether separator 2 can
				// appear, and it can also make separator 1 show.
				if (m_toolBarSortButtonVisible != value)
					{
					m_toolBarSortButtonVisible = value;
					RealignControls();
					OnToolBarSortButtonVisibleChanged(new EventArgs());
					}
				}	
			}

		[Category("Property Changed")]
		[Browsable(true)]
		[Description("Occurs when the ToolBarSortButtonVisible property on the results table changes.")] 
		public event EventHandler ToolBarSortButtonVisibleChanged; 

		//---------------------------------------------------
		// Method : OnToolBarSortButtonVisibleChanged 
		//---------------------------------------------------
		protected virtual void OnToolBarSortButtonVisibleChanged (EventArgs e) 
			{
			if (ToolBarSortButtonVisibleChanged != null)
				{
				ToolBarSortButtonVisibleChanged (this, e);
				}
			}

		//---------------------------------------------------
		// Property : ToolBarPageSetupButtonVisible
		//---------------------------------------------------
		[Category("ToolBar")]
		[Description("Indicates whether the tool bar print page setup button for the grid is visible.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool ToolBarPageSetupButtonVisible 
			{
			get 
				{
				return m_toolBarPageSetupButtonVisible;
				}
			set 
				{
				// Page setup is in the export group, so toggling it can change separators 1, 2 and
				// 3, depending on which buttons come before it and whether the options button is
				// visible.
				if (m_toolBarPageSetupButtonVisible != value)
					{
					m_toolBarPageSetupButtonVisible = value;
					RealignControls();
					OnToolBarPageSetupButtonVisibleChanged(new EventArgs());
					}
				}	
			}
	}
}

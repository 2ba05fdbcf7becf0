using System.Drawing;

namespace Agilent.TMFramework.ResultsVisualization
{
	internal partial class ResultsTableColumnWidthDialog
	{
		/// <summary>
		/// Pixel width of one character ("0") of the column header font, measured once per font
		/// (m_characterWidth is -1 while stale).
		/// </summary>
		private decimal CharacterWidth
		{
			get
			{
				if (m_characterWidth <= 0)
				{
					m_characterWidth = ColumnCharacterWidth.Measure(this, m_columnHeaderFont);
				}
				return m_characterWidth;
			}
		}
	}

	internal partial class ResultsTableColumnPropertiesDialog
	{
		/// <summary>
		/// Pixel width of one character ("0") of the column header font, measured once per font
		/// (m_characterWidth is -1 while stale).
		/// </summary>
		private decimal CharacterWidth
		{
			get
			{
				if (m_characterWidth <= 0)
				{
					m_characterWidth = ColumnCharacterWidth.Measure(this, m_columnHeaderFont);
				}
				return m_characterWidth;
			}
		}
	}

	internal static class ColumnCharacterWidth
	{
		/// <summary>
		/// Measures "0" as the grid does for its widths in characters; the form's own font stands
		/// in until a header font is given.
		/// </summary>
		internal static decimal Measure(System.Windows.Forms.Control control, Font font)
		{
			using (Graphics g = control.CreateGraphics())
			{
				g.PageUnit = GraphicsUnit.Pixel;
				SizeF size = g.MeasureString("0", font ?? control.Font, 1024, StringFormat.GenericTypographic);
				return size.Width > 0 ? (decimal)size.Width : 1;
			}
		}
	}
}

using System;
using System.Drawing;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Construction, measuring and auto-positioning of a caption.
	/// </summary>
	public partial class Caption
	{
		/// <summary>
		/// Creates a visible, transparent, auto-sized caption with no text at the top left.
		/// </summary>
		public Caption()
		{
			m_utility = new Utility();
			m_text = "";
			m_font = new Font("Microsoft Sans Serif", 8.25f);
			m_backColor = SystemColors.Control;
			m_foreColor = SystemColors.ControlText;
			m_visible = true;
			m_transparent = true;
			m_autoSize = true;
			m_position = ContentAlignment.TopLeft;
			m_location = new Point(78, 14);
			m_size = new Size(14, 35);
			m_isDirty = true;
		}

		/// <summary>
		/// Measures the caption and places it at the spot of its alignment, as the next draw
		/// would; the graph does this when it attaches the caption.
		/// </summary>
		internal void LayOut()
		{
			UpdateStringSize();
			CheckValid(m_position);
			m_isDirty = false;
		}

		/// <summary>
		/// Measures the text; with AutoSize the caption takes that size, turned on its side when
		/// the caption is vertical.
		/// </summary>
		private void UpdateStringSize()
		{
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				m_stringSize = g.MeasureString(m_text, m_font);
			}
			if (m_autoSize)
			{
				Size textSize = new Size((int)Math.Ceiling(m_stringSize.Width) + 2, (int)Math.Ceiling(m_stringSize.Height) + 1);
				m_size = m_vertical ? new Size(textSize.Height, textSize.Width) : textSize;
			}
		}

		/// <summary>
		/// Moves the caption to the standard spot of the given alignment for its type (the spots
		/// IsSameSetByPosition recognises). Alignments without a spot keep the location.
		/// </summary>
		private void CheckValid(ContentAlignment position)
		{
			GraphBase p = m_parentGraph;
			int plotW = p.PlotArea.Size.Width;
			int plotH = p.PlotArea.Size.Height;
			int x = m_location.X, y = m_location.Y;
			// An X-axis caption in the middle row sits where the bottom row's does.
			if (m_captionType == CaptionType.XAxis && position == ContentAlignment.MiddleLeft) position = ContentAlignment.BottomLeft;
			if (m_captionType == CaptionType.XAxis && position == ContentAlignment.MiddleRight) position = ContentAlignment.BottomRight;
			if (m_captionType == CaptionType.MainTitle || m_captionType == CaptionType.XAxis)
			{
				switch (position)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.BottomLeft:
						x = p.MarginLeft; break;
					case ContentAlignment.TopCenter:
					case ContentAlignment.BottomCenter:
						x = p.MarginLeft + m_utility.IntHalfUp(plotW) - m_utility.IntHalfUp(m_size.Width); break;
					case ContentAlignment.TopRight:
					case ContentAlignment.BottomRight:
						x = p.MarginLeft + plotW - m_size.Width; break;
					default:
						return;
				}
				if (position == ContentAlignment.TopLeft || position == ContentAlignment.TopCenter || position == ContentAlignment.TopRight)
					y = p.MarginTop - m_size.Height - 4;
				else
					y = p.MarginTop + plotH + m_size.Height;
			}
			else
			{
				int middleY = p.MarginTop + m_utility.IntHalfUp(plotH) - m_utility.IntHalfUp(m_size.Height);
				int rightX = p.MarginLeft + plotW + 2;
				switch (position)
				{
					case ContentAlignment.TopLeft: x = 8; y = p.MarginTop + 7; break;
					case ContentAlignment.BottomLeft: x = 8; y = p.MarginTop + plotH - m_size.Height; break;
					case ContentAlignment.TopRight: x = rightX; y = p.MarginTop + 7; break;
					case ContentAlignment.MiddleRight: x = rightX; y = middleY; break;
					case ContentAlignment.BottomRight: x = rightX; y = p.MarginTop + plotH - m_size.Height; break;
					case ContentAlignment.MiddleLeft:
						y = middleY;
						if (p.GraphType == GraphType.PhaseSpectrumGraph) x = 5;
						else if (p.GraphType == GraphType.MagnitudeSpectrumGraph) x = 15;
						else if (p.GraphType == GraphType.WaveformGraph) x = 20;
						else x = 25;
						break;
					default:
						return;
				}
			}
			m_location = new Point(x, y);
		}
	}
}

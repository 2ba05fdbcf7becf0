/*
 * Shows the point-marker types as an owner-drawn list: each row has a 20-pixel frame holding the
 * marker sketch, with the type's name to its right. The constructor fills the rows and selects the
 * current type, OnDrawItem paints each row with a pen and brush kept between calls, and a
 * left-button release is sent on as an Enter keystroke. DrawPoint is static and draws only from a
 * type number, a pen and a rectangle, so VeePointTypeEditor uses it as well for its preview box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualC;

public class PointTypeControl : ListBox
{
	#region Fields

	/// <summary>
	/// Kept between OnDrawItem calls and rebuilt only when the item fore color changes; released in
	/// Dispose.
	/// </summary>
	private Pen m_foreColorPen;
	private SolidBrush m_foreColorBrush;

	#endregion

	#region Properties

	#endregion

	#region Methods

    protected override void Dispose(bool disposing)
    {
        // Only the managed path releases the cached GDI+ objects; either may still be null if no
        // row was ever drawn.
        if (disposing)
        {
            if (m_foreColorPen != null)
            {
                m_foreColorPen.Dispose();
            }
            if (m_foreColorBrush != null)
            {
                m_foreColorBrush.Dispose();
            }
        }

        base.Dispose(disposing);
    }

	protected override void OnDrawItem(DrawItemEventArgs e)
	{
        // Background and focus rectangle are painted first so the frame, marker and text land on
        // top of them.
        e.DrawBackground();
        e.DrawFocusRectangle();

        Rectangle rectMain = e.Bounds;

        // With row bounds (0, 30, 120, 15) and ItemHeight 15 the frame is (2, 31, 20, 12): inset 2
        // from the left and 1 from the top, and 3 pixels shorter than the row.
        Rectangle rectSymbol = rectMain;
        rectSymbol.X += 2;
        rectSymbol.Y += 1;
        rectSymbol.Width = 20;
        rectSymbol.Height = ItemHeight - 3;

        // DrawItemEventArgs.ForeColor differs for selected rows, so the cached brush is swapped
        // when its color no longer matches instead of being reused.
        if (m_foreColorBrush == null)
        {
            m_foreColorBrush = new SolidBrush(e.ForeColor);
        }
        else if (e.ForeColor != m_foreColorBrush.Color)
        {
            m_foreColorBrush.Dispose();
            m_foreColorBrush = new SolidBrush(e.ForeColor);
        }

        int index = e.Index;

        SolidBrush sb = m_foreColorBrush;

        if (m_foreColorPen == null)
        {
            m_foreColorPen = new Pen(e.ForeColor);
        }
        else if (e.ForeColor != m_foreColorPen.Color)
        {
            m_foreColorPen.Dispose();
            m_foreColorPen = new Pen(e.ForeColor);
        }

        Pen pen = m_foreColorPen;
        e.Graphics.DrawRectangle(pen, rectSymbol);            
        
        // The marker is picked by row index, so row i must hold the type whose VeePointType value
        // is i, or the sketch and its name would disagree.
        DrawPoint(index, e.Graphics, pen, rectSymbol);

        RectangleF rectText = (RectangleF)rectMain;
        // The text begins 4 pixels past the frame; in the example above the frame's Right is 22,
        // so the text starts at x 26.
        rectText.X = rectSymbol.Right + 4;

        String sList = (string)Items[e.Index];
        e.Graphics.DrawString(sList, e.Font, sb, rectText);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        // SendKeys queues an Enter keystroke for the active application, so releasing the left
        // button on a row acts like pressing Enter.
        if (e.Button == MouseButtons.Left)
        {
            SendKeys.Send("{Enter}");
        }

        base.OnMouseUp(e);
    }

    public PointTypeControl(int pointType)
	{
        // OwnerDrawFixed gives every row the same ItemHeight and routes painting through
        // OnDrawItem; the 2 extra pixels leave room for the frame inset.
        DrawMode = DrawMode.OwnerDrawFixed;
        BorderStyle = BorderStyle.FixedSingle;
        ItemHeight += 2;

        // Rows are added in the same order as DrawPoint's cases, 18 in all, so that the row index
        // can serve as the point type.
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Automatic));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Dot));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Square));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.X));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Plus));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Hash));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Equal));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Triangle));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Diamond));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Bone));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Bowtie));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Up_Arrow));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Down_Arrow));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Right_Arrow));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Left_Arrow));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Pentagon));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Hexagon));
        Items.Add(VeePointTypeConverter.StringForPointType(VeePointType.Star_Sequences));

        // The incoming type becomes the selected row; -1 leaves nothing selected, and any value
        // outside -1 to 17 makes ListBox throw ArgumentOutOfRangeException.
        SelectedIndex = pointType;
    }

	/// <summary>
	/// Each case draws a few single-pen lines near the center of bounds, mostly within a 7 by 7
	/// pixel area, so bounds mainly sets the position; a value that no case matches draws nothing.
	/// With bounds (2, 31, 20, 12) the center is x 12, y 37, which the examples below use.
	/// </summary>
	public static void DrawPoint(int pointType, Graphics graphics, Pen pen, Rectangle bounds)
	{
        switch (pointType)
        {
            case (int)(VeePointType.Automatic):
                {
                    // A two-pixel vertical tick at the center, from (12, 37) to (12, 38) in the
                    // example.
                    int y = bounds.Height / 2 + bounds.Top;
                    int x = bounds.Width / 2 + bounds.Left;
                    graphics.DrawLine(pen, x, y, x, y + 1);
                    break;
                }
            case (int)(VeePointType.Dot):
                {
                    // A rhombus outline joining points 3 pixels above, left of, below and right of
                    // the center.
                    int x = bounds.Width / 2 + bounds.Left;
                    int y0 = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y0, x - 3, y0 + 3);
                    graphics.DrawLine(pen, x, y0, x + 3, y0 + 3);
                    graphics.DrawLine(pen, x - 3, y0 + 3, x, y0 + 6);
                    graphics.DrawLine(pen, x + 3, y0 + 3, x, y0 + 6);
                    break;
                }
            case (int)(VeePointType.Square):
                {
                    // A 6 by 6 outline whose top-left corner sits 3 pixels up and left of the
                    // center; in the example its corners are (9, 34) and (15, 40).
                    int x = bounds.Left + bounds.Width / 2 - 3;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x + 6, y);
                    graphics.DrawLine(pen, x, y, x, y + 6);
                    graphics.DrawLine(pen, x + 6, y, x + 6, y + 6);
                    graphics.DrawLine(pen, x, y + 6, x + 6, y + 6);
                    break;
                }
            case (int)(VeePointType.X):
                {
                    // The two diagonals of the same 6 by 6 box.
                    int x = bounds.Left + bounds.Width / 2 - 3;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x + 6, y + 6);
                    graphics.DrawLine(pen, x + 6, y, x, y + 6);
                    break;
                }
            case (int)(VeePointType.Plus):
                {
                    // A vertical stroke 6 long starting 3 above the center; y then moves down to
                    // the center for a 6-wide horizontal bar.
                    int x = bounds.Width / 2 + bounds.Left;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x, y + 6);
                    y += 3;
                    graphics.DrawLine(pen, x - 3, y, x + 3, y);
                    break;
                }
            case (int)(VeePointType.Hash):
                {
                    // Vertical bars rise from a baseline 4 below the center: 8 tall in the middle,
                    // 6 tall at 3 pixels out on each side, 4 tall at 6 out, with the baseline
                    // running from 6 left to 6 right; in the example that baseline is y 41 from x
                    // 6 to 18.
                    int x0 = bounds.Width / 2 + bounds.Left;
                    int x1 = bounds.Width / 2 + bounds.Left;

                    int y = bounds.Top + bounds.Height / 2 + 4;
                    graphics.DrawLine(pen, x0, y, x0, y - 8);

                    x0 -= 3;
                    x1 += 3;

                    graphics.DrawLine(pen, x0, y, x0, y - 6);
                    graphics.DrawLine(pen, x1, y, x1, y - 6);

                    x0 -= 3;
                    x1 += 3;
                    graphics.DrawLine(pen, x0, y, x0, y - 4);
                    graphics.DrawLine(pen, x1, y, x1, y - 4);
                    graphics.DrawLine(pen, x0, y, x1, y);
                    break;
                }
            case (int)(VeePointType.Equal):
                {
                    // Rows build upward from 4 below the center: two 14-wide lines starting 7 left
                    // of center, then two 10-wide lines shifted 2 right.
                    int x = bounds.Left + bounds.Width / 2 - 7;
                    int y = bounds.Top + bounds.Height / 2 + 4;

                    graphics.DrawLine(pen, x, y, x + 14, y);
                    y--;
                    graphics.DrawLine(pen, x, y, x + 14, y);
                    y--;
                    x += 2;
                    int width = 10;
                    graphics.DrawLine(pen, x, y, x + 10, y);
                    y--;
                    graphics.DrawLine(pen, x, y, x + 10, y);

                    // Four more passes, each one row higher, one pixel further right and 2
                    // narrower, give widths 8, 6, 4 and 2, a stepped top.
                    int n = 4;
                    do
                    {
                        y -= 1;
                        x += 1;
                        width = width - 2;
                        if (width < 1)
                        {
                            width = 1;
                        }
                        graphics.DrawLine(pen, x, y, x + width, y);
                    } while (--n > 0);
                    break;
                }
            case (int)(VeePointType.Triangle):
                {
                    // Apex 2 above the center, sides down to a base 3 below it that spans 2 pixels
                    // on each side.
                    int x = bounds.Width / 2 + bounds.Left;
                    int y = bounds.Top + bounds.Height / 2 - 2;
                    graphics.DrawLine(pen, x, y, x - 2, y + 5);
                    graphics.DrawLine(pen, x, y, x + 2, y + 5);
                    graphics.DrawLine(pen, x - 2, y + 5, x + 2, y + 5);
                    break;
                }
            case (int)(VeePointType.Diamond):
                {
                    // The two diagonals of the 6 by 6 box plus its top edge.
                    int x = bounds.Left + bounds.Width / 2 - 3;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x + 6, y + 6);
                    graphics.DrawLine(pen, x + 6, y, x, y + 6);
                    graphics.DrawLine(pen, x, y, x + 6, y);
                    break;
                }
            case (int)(VeePointType.Bone):
                {
                    // Built row by row from 3 above the center to 3 below: a one-pixel stub, a
                    // 7-wide bar, short pairs at 1 to 2 pixels either side, verticals at 2 pixels
                    // out, the pairs again, a second 7-wide bar and a closing stub, symmetric
                    // about the center row.
                    int x = bounds.Width / 2 + bounds.Left;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    int y2 = y + 1;
                    graphics.DrawLine(pen, x, y, x, y2);
                    y = y2;
                    graphics.DrawLine(pen, x - 3, y, x + 3, y);
                    y = y + 1;
                    graphics.DrawLine(pen, x - 2, y, x - 1, y);
                    graphics.DrawLine(pen, x + 1, y, x + 2, y);
                    y = y + 1;
                    graphics.DrawLine(pen, x - 2, y, x - 2, y + 1);
                    graphics.DrawLine(pen, x + 2, y, x + 2, y + 1);
                    y2 = y + 1;
                    graphics.DrawLine(pen, x - 2, y2, x - 1, y2);
                    graphics.DrawLine(pen, x + 1, y2, x + 2, y2);
                    y2 = y2 + 1;
                    graphics.DrawLine(pen, x - 3, y2, x + 3, y2);
                    graphics.DrawLine(pen, x, y2, x, y2 + 1);
                    break;
                }
            case (int)(VeePointType.Bowtie):
                {
                    // An octagon outline: a top edge 4 wide at 4 above the center, slants out to 4
                    // pixels either side, vertical sides from 1 above to 1 below the center,
                    // slants back in, and a bottom edge at 4 below.
                    int x0 = bounds.Left + bounds.Width / 2 - 2;
                    int x1 = bounds.Left + bounds.Width / 2 + 2;

                    int y = bounds.Top + bounds.Height / 2 - 4;
                    graphics.DrawLine(pen, x0, y, x1, y);
                    graphics.DrawLine(pen, x0, y, x0 - 2, y + 2);
                    graphics.DrawLine(pen, x1, y, x1 + 2, y + 2);

                    int y2 = y + 2 + 1;
                    graphics.DrawLine(pen, x0 - 2, y2, x0 - 2, y2 + 2);
                    graphics.DrawLine(pen, x1 + 2, y2, x1 + 2, y2 + 2);

                    y2 = y2 + 2 + 1;
                    graphics.DrawLine(pen, x0 - 2, y2, x0, y2 + 2);
                    graphics.DrawLine(pen, x1 + 2, y2, x1, y2 + 2);

                    y2 = y2 + 2;
                    graphics.DrawLine(pen, x0, y2, x1, y2);
                    break;
                }
            case (int)(VeePointType.Up_Arrow):
                {
                    // A 6-long vertical stroke with a 6-wide bar across its middle, plus two lines
                    // from the top down to the ends of that bar.
                    int x = bounds.Width / 2 + bounds.Left;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x, y + 6);
                    graphics.DrawLine(pen, x - 3, y + 3, x + 3, y + 3);
                    graphics.DrawLine(pen, x, y, x - 3, y + 3);
                    graphics.DrawLine(pen, x, y, x + 3, y + 3);
                    break;
                }
            case (int)(VeePointType.Down_Arrow):
                {
                    // The X of the 6 by 6 box drawn over a plus of the same size, giving eight
                    // arms.
                    int x = bounds.Left + bounds.Width / 2 - 3;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x + 6, y + 6);
                    graphics.DrawLine(pen, x + 6, y, x, y + 6);
                    int x1 = bounds.Width / 2 + bounds.Left;
                    int y1 = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x1, y1, x1, y1 + 6);
                    y1 += 3;
                    graphics.DrawLine(pen, x1 - 3, y1, x1 + 3, y1);
                    break;
                }
            case (int)(VeePointType.Right_Arrow):
                {
                    // A 6-long vertical stroke with 2-wide caps at its top and bottom.
                    int x = bounds.Width / 2 + bounds.Left;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x, y + 6);
                    graphics.DrawLine(pen, x - 1, y, x + 1, y);
                    graphics.DrawLine(pen, x - 1, y + 6, x + 1, y + 6);
                    break;
                }
            case (int)(VeePointType.Left_Arrow):
                {
                    // Lines from the box's two top corners meet at the center, then a stem runs
                    // down to 3 below it.
                    int x = bounds.Left + bounds.Width / 2 - 3;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x + 3, y + 3);
                    graphics.DrawLine(pen, x + 6, y, x + 3, y + 3);
                    graphics.DrawLine(pen, x + 3, y + 3, x + 3, y + 6);
                    break;
                }
            case (int)(VeePointType.Pentagon):
                {
                    // A 4 by 4 square outline from 2 up and left of the center, with a one-pixel
                    // diagonal tick pointing outward from each corner.
                    int x = bounds.Left + bounds.Width / 2 - 2;
                    int y = bounds.Top + bounds.Height / 2 - 2;
                    graphics.DrawLine(pen, x, y, x + 4, y);
                    graphics.DrawLine(pen, x, y, x, y + 4);
                    graphics.DrawLine(pen, x + 4, y, x + 4, y + 4);
                    graphics.DrawLine(pen, x, y + 4, x + 4, y + 4);
                    graphics.DrawLine(pen, x, y, x - 1, y - 1);
                    int x2 = x + 4 + 1;                    
                    graphics.DrawLine(pen, x + 4, y, x2, y - 1);
                    int y2 = y + 4;
                    graphics.DrawLine(pen, x, y2, x - 1, y2 + 1);
                    graphics.DrawLine(pen, x + 4, y2, x2, y2 + 1);
                    break;
                }
            case (int)(VeePointType.Hexagon):
                {
                    // Top edge, a diagonal from top right to bottom left, and bottom edge, plus a
                    // bar one pixel in from each side across the center row.
                    int x = bounds.Left + bounds.Width / 2 - 3;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x + 6, y);
                    graphics.DrawLine(pen, x + 6, y, x, y + 6);
                    graphics.DrawLine(pen, x, y + 6, x + 6, y + 6);
                    int y2 = y + 3;
                    graphics.DrawLine(pen, x + 1, y2, x + 6 - 1, y2);
                    break;
                }
            case (int)(VeePointType.Star_Sequences):
                {
                    // The two diagonals of the 6 by 6 box plus its top and bottom edges, an
                    // hourglass.
                    int x = bounds.Left + bounds.Width / 2 - 3;
                    int y = bounds.Top + bounds.Height / 2 - 3;
                    graphics.DrawLine(pen, x, y, x + 6, y + 6);
                    graphics.DrawLine(pen, x + 6, y, x, y + 6);
                    graphics.DrawLine(pen, x, y, x + 6, y);
                    graphics.DrawLine(pen, x, y + 6, x + 6, y + 6);
                    break;
                }
        }
	}

	#endregion

}

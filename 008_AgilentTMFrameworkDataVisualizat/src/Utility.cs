/*
 * Provides stateless helpers for the graph controls: drawing marker outlines with GDI+, turning a
 * series index into a repeating marker shape or colour, printing small values with a milli, micro
 * or nano suffix, finding a component's field name by reflection, and rounding axis values. Round
 * splits a value into a mantissa and a power of ten, then hands the scaled mantissa to
 * RoundUpOnePlus or RoundDownOnePlus, which snap it to steps of 1, 2 or 5 depending on its size.
 * The remaining helpers give even-integer rounding, minimum and maximum, and quadrant tests of one
 * point against another. GetFieldName is the only method that writes outside its own locals, and
 * it writes only into the Hashtable the caller passes.
 */
using System;
using System.Drawing;
using System.Windows.Forms ;
using System.Collections;
using System.Data;
using System.Reflection;
using System.ComponentModel ;


namespace Agilent.TMFramework.DataVisualization
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of callers; every method depends only
    /// on its arguments.
    /// </summary>
    internal class Utility
    {
        #region internal members
        internal Utility()
        {
        }

        /// <summary>
        /// Draws one segment from (x1, y1) to (x2, y2) with the caller's pen; the caller sets the
        /// tick's length and direction through the coordinates it passes.
        /// </summary>
        internal void DrawTick(Graphics g, Pen pen, int x1, int y1, int x2, int y2)
        {
            g.DrawLine(pen, new Point(x1, y1), new Point(x2, y2));
        }

        /// <summary>
        /// Draws a shape outline centred on p. Its half size is 6, 5, 4, 3 or 2 pixels from Large
        /// to Smallest, as the marker cursor gap; None draws nothing.
        /// </summary>
        internal void DrawShape(Graphics g, Pen pen, Point p, ShapeStyle shape, ShapeSize size)
        {
            // A larger ShapeSize value gives a smaller half-width r. Every shape below stays
            // within x - r to x + r and y - r to y + r, so a marker is 2r pixels across.
            int r = 6 - (int)size;
            int x = p.X, y = p.Y;
            // Only the thirteen listed styles draw anything; any other ShapeStyle value passes
            // through the switch untouched.
            switch (shape)
            {
                case ShapeStyle.Diamond:
                    // The vertices run top, right, bottom, left, each at distance r from the
                    // centre.
                    g.DrawPolygon(pen, new Point[] { new Point(x, y - r), new Point(x + r, y), new Point(x, y + r), new Point(x - r, y) });
                    break;
                case ShapeStyle.Box:
                    // Box and Circle share the same 2r by 2r bounding square, with its corner at
                    // (x - r, y - r).
                    g.DrawRectangle(pen, x - r, y - r, 2 * r, 2 * r);
                    break;
                case ShapeStyle.Cross:
                    g.DrawLine(pen, x - r, y - r, x + r, y + r);
                    g.DrawLine(pen, x - r, y + r, x + r, y - r);
                    break;
                case ShapeStyle.Plus:
                    g.DrawLine(pen, x - r, y, x + r, y);
                    g.DrawLine(pen, x, y - r, x, y + r);
                    break;
                case ShapeStyle.UpTriangle:
                    // Screen y grows downward, so the apex at y - r points up and the base lies
                    // along y + r.
                    g.DrawPolygon(pen, new Point[] { new Point(x, y - r), new Point(x + r, y + r), new Point(x - r, y + r) });
                    break;
                case ShapeStyle.DownTriangle:
                    g.DrawPolygon(pen, new Point[] { new Point(x, y + r), new Point(x + r, y - r), new Point(x - r, y - r) });
                    break;
                case ShapeStyle.RightTriangle:
                    // The apex at (x + r, y) points right, and the base stands along x - r.
                    g.DrawPolygon(pen, new Point[] { new Point(x + r, y), new Point(x - r, y - r), new Point(x - r, y + r) });
                    break;
                case ShapeStyle.LeftTriangle:
                    g.DrawPolygon(pen, new Point[] { new Point(x - r, y), new Point(x + r, y - r), new Point(x + r, y + r) });
                    break;
                case ShapeStyle.UpHome:
                    // Forms a house outline with the peak at (x, y - r) and vertical walls from y
                    // down to y + r; DownHome below mirrors it vertically.
                    g.DrawPolygon(pen, new Point[] { new Point(x, y - r), new Point(x + r, y), new Point(x + r, y + r), new Point(x - r, y + r), new Point(x - r, y) });
                    break;
                case ShapeStyle.DownHome:
                    g.DrawPolygon(pen, new Point[] { new Point(x, y + r), new Point(x + r, y), new Point(x + r, y - r), new Point(x - r, y - r), new Point(x - r, y) });
                    break;
                case ShapeStyle.Splat:
                    // Splat draws the two Cross diagonals and the two Plus axes, giving four lines
                    // through the centre.
                    g.DrawLine(pen, x - r, y - r, x + r, y + r);
                    g.DrawLine(pen, x - r, y + r, x + r, y - r);
                    g.DrawLine(pen, x - r, y, x + r, y);
                    g.DrawLine(pen, x, y - r, x, y + r);
                    break;
                case ShapeStyle.Circle:
                    g.DrawEllipse(pen, x - r, y - r, 2 * r, 2 * r);
                    break;
                case ShapeStyle.Star:
                    // Ten vertices alternate between outer tips and inner notches, giving a
                    // five-pointed star.
                    Point[] star = new Point[10];
                    for (int i = 0; i < 10; i++)
                    {
                        // Angles step by 36 degrees from -90 degrees, so vertex 0 is straight up
                        // on screen.
                        double a = Math.PI * i / 5 - Math.PI / 2;
                        // Even vertices are tips at radius r, and odd ones are notches at r / 2.
                        double len = (i % 2 == 0) ? r : r / 2.0;
                        // With r = 4, vertex 1 lies at 2 * (cos -54°, sin -54°), about (1.18,
                        // -1.62), which rounds to (x + 1, y - 2).
                        star[i] = new Point(x + (int)Math.Round(len * Math.Cos(a)), y + (int)Math.Round(len * Math.Sin(a)));
                    }
                    g.DrawPolygon(pen, star);
                    break;
            }
        }

        /// <summary>
        /// Maps a series index to one of 13 marker styles and repeats every 13 indices; for
        /// example, 14 gives 1, DownHome.
        /// </summary>
        internal ShapeStyle ShapeByIndex(int i)
        {
            int	resultValue;
            ShapeStyle result;
            // Abs is taken before the modulo, so -1 and 1 both give DownHome. Math.Abs throws
            // OverflowException for Int32.MinValue.
            resultValue = Math.Abs(i) % 13;

            switch (resultValue)
            {
                case 0:
                    result = ShapeStyle.Diamond;
                    break;
                case 1:
                    result = ShapeStyle.DownHome;
                    break;
                case 2:
                    result = ShapeStyle.UpHome;
                    break;
                case 3:
                    result = ShapeStyle.Box;
                    break;
                case 4:
                    result = ShapeStyle.Splat;
                    break;
                case 5:
                    result = ShapeStyle.Cross;
                    break;
                case 6:
                    result = ShapeStyle.DownTriangle;
                    break;
                case 7:
                    result = ShapeStyle.UpTriangle;
                    break;
                case 8:
                    result = ShapeStyle.LeftTriangle;
                    break;
                case 9:
                    result = ShapeStyle.RightTriangle;
                    break;
                case 10:
                    result = ShapeStyle.Plus;
                    break;
                case 11:
                    result = ShapeStyle.Star;
                    break;
                case 12:
                    result = ShapeStyle.Circle;
                    break;
                default:
                    result = ShapeStyle.Diamond;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Uses the same table as ShapeByIndex, shifted by five. For the same index, it returns the
        /// shape ShapeByIndex gives five places later: index 0 gives Cross, and index 8 wraps to
        /// slot 0, Diamond.
        /// </summary>
        internal ShapeStyle ShapeByIndex5(int i)
        {
            int	resultValue;
            ShapeStyle result;
            // The offset is added before Abs, so negative indices mirror around -5: -3 and -7 both
            // reach slot 2, UpHome, and -5 gives Diamond.
            resultValue = Math.Abs(i + 5) % 13;

            switch (resultValue)
            {
                case 0:
                    result = ShapeStyle.Diamond;
                    break;
                case 1:
                    result = ShapeStyle.DownHome;
                    break;
                case 2:
                    result = ShapeStyle.UpHome;
                    break;
                case 3:
                    result = ShapeStyle.Box;
                    break;
                case 4:
                    result = ShapeStyle.Splat;
                    break;
                case 5:
                    result = ShapeStyle.Cross;
                    break;
                case 6:
                    result = ShapeStyle.DownTriangle;
                    break;
                case 7:
                    result = ShapeStyle.UpTriangle;
                    break;
                case 8:
                    result = ShapeStyle.LeftTriangle;
                    break;
                case 9:
                    result = ShapeStyle.RightTriangle;
                    break;
                case 10:
                    result = ShapeStyle.Plus;
                    break;
                case 11:
                    result = ShapeStyle.Star;
                    break;
                case 12:
                    result = ShapeStyle.Circle;
                    break;
                default:
                    result = ShapeStyle.Diamond;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps an index onto a cycle of 40 colours, so index 41 gives slot 1, Lime. Slots 5 and 19
        /// both hold LightGreen, and slots 27 and 36 both hold SeaShell, so the cycle holds 38
        /// distinct colours.
        /// </summary>
        internal Color ColorByIndex(int i)
        {
            Color result;
            int	resultValue;

            resultValue = Math.Abs(i) % 40;

            switch (resultValue)
            {
                case 0:
                    result = Color.Yellow;
                    break;
                case 1:
                    result = Color.Lime;
                    break;
                case 2:
                    result = Color.LightCyan;
                    break;
                case 3:
                    result = Color.Pink;
                    break;
                case 4:
                    result = Color.Orange;
                    break;
                case 5:
                    result = Color.LightGreen;
                    break;
                case 6:
                    result = Color.MistyRose;
                    break;
                case 7:
                    result = Color.Beige;
                    break;
                case 8:
                    result = Color.LightCoral;
                    break;
                case 9:
                    result = Color.Gold;
                    break;
                case 10:
                    result = Color.BlanchedAlmond;
                    break;
                case 11:
                    result = Color.LightBlue;
                    break;
                case 12:
                    result = Color.Blue;
                    break;
                case 13:
                    result = Color.LightSalmon;
                    break;
                case 14:
                    result = Color.LightPink;
                    break;
                case 15:
                    result = Color.LightSteelBlue;
                    break;
                case 16:
                    result = Color.LightGoldenrodYellow;
                    break;
                case 17:
                    result = Color.LightSkyBlue;
                    break;
                case 18:
                    result = Color.LightYellow;
                    break;
                case 19:
                    result = Color.LightGreen;
                    break;
                case 20:
                    result = Color.Firebrick;
                    break;
                case 21:
                    result = Color.AliceBlue;
                    break;
                case 22:
                    result = Color.Plum;
                    break;
                case 23:
                    result = Color.PeachPuff;
                    break;
                case 24:
                    result = Color.GreenYellow;
                    break;
                case 25:
                    result = Color.Honeydew;
                    break;
                case 26:
                    result = Color.SeaGreen;
                    break;
                case 27:
                    result = Color.SeaShell;
                    break;
                case 28:
                    result = Color.OliveDrab;
                    break;
                case 29:
                    result = Color.Aqua;
                    break;
                case 30:
                    result = Color.Wheat;
                    break;
                case 31:
                    result = Color.Purple;
                    break;
                case 32:
                    result = Color.PaleGoldenrod;
                    break;
                case 33:
                    result = Color.PaleTurquoise;
                    break;
                case 34:
                    result = Color.RoyalBlue;
                    break;
                case 35:
                    result = Color.Salmon;
                    break;
                case 36:
                    result = Color.SeaShell;
                    break;
                case 37:
                    result = Color.DeepPink;
                    break;
                case 38:
                    result = Color.LemonChiffon;
                    break;
                case 39:
                    result = Color.Snow;
                    break;
                default:
                    result = Color.Lime;
                    break;
            }

            return result;
        }

        internal Color ColorByIndex5(int i)
        {
            int	resultValue;
            Color result;

            // The shift of five means index 0 lands on slot 5 and returns Cyan, and index 35 wraps
            // to slot 0 and returns Lime. This table differs from ColorByIndex at slots 0, 1 and
            // 5. Negative indices mirror around -5, so -4 and -6 both give slot 1, Yellow.
            resultValue = Math.Abs(i + 5) % 40;

            switch (resultValue)
            {
                case 0:
                    result = Color.Lime;
                    break;
                case 1:
                    result = Color.Yellow;
                    break;
                case 2:
                    result = Color.LightCyan;
                    break;
                case 3:
                    result = Color.Pink;
                    break;
                case 4:
                    result = Color.Orange;
                    break;
                case 5:
                    result = Color.Cyan;
                    break;
                case 6:
                    result = Color.MistyRose;
                    break;
                case 7:
                    result = Color.Beige;
                    break;
                case 8:
                    result = Color.LightCoral;
                    break;
                case 9:
                    result = Color.Gold;
                    break;
                case 10:
                    result = Color.BlanchedAlmond;
                    break;
                case 11:
                    result = Color.LightBlue;
                    break;
                case 12:
                    result = Color.Blue;
                    break;
                case 13:
                    result = Color.LightSalmon;
                    break;
                case 14:
                    result = Color.LightPink;
                    break;
                case 15:
                    result = Color.LightSteelBlue;
                    break;
                case 16:
                    result = Color.LightGoldenrodYellow;
                    break;
                case 17:
                    result = Color.LightSkyBlue;
                    break;
                case 18:
                    result = Color.LightYellow;
                    break;
                case 19:
                    result = Color.LightGreen;
                    break;
                case 20:
                    result = Color.Firebrick;
                    break;
                case 21:
                    result = Color.AliceBlue;
                    break;
                case 22:
                    result = Color.Plum;
                    break;
                case 23:
                    result = Color.PeachPuff;
                    break;
                case 24:
                    result = Color.GreenYellow;
                    break;
                case 25:
                    result = Color.Honeydew;
                    break;
                case 26:
                    result = Color.SeaGreen;
                    break;
                case 27:
                    result = Color.SeaShell;
                    break;
                case 28:
                    result = Color.OliveDrab;
                    break;
                case 29:
                    result = Color.Aqua;
                    break;
                case 30:
                    result = Color.Wheat;
                    break;
                case 31:
                    result = Color.Purple;
                    break;
                case 32:
                    result = Color.PaleGoldenrod;
                    break;
                case 33:
                    result = Color.PaleTurquoise;
                    break;
                case 34:
                    result = Color.RoyalBlue;
                    break;
                case 35:
                    result = Color.Salmon;
                    break;
                case 36:
                    result = Color.SeaShell;
                    break;
                case 37:
                    result = Color.DeepPink;
                    break;
                case 38:
                    result = Color.LemonChiffon;
                    break;
                case 39:
                    result = Color.Snow;
                    break;
                default:
                    result = Color.Lime;
                    break;
            }
            return result;
        }

        internal Color ColorByIndex10(int i)
        {
            int	resultValue;
            Color result;

            // The shift of ten sends index 0 to slot 10, which holds Yellow here, so index 0 gets
            // the same colour as ColorByIndex(0). Index 30 and index -10 both land on slot 0,
            // Lime. Compared with ColorByIndex, this table swaps Lime and Yellow out of slots 0
            // and 1 and moves BlanchedAlmond to slot 1.
            resultValue = Math.Abs(i + 10) % 40;

            switch (resultValue)
            {
                case 0:
                    result = Color.Lime;
                    break;
                case 1:
                    result = Color.BlanchedAlmond;
                    break;
                case 2:
                    result = Color.LightCyan;
                    break;
                case 3:
                    result = Color.Pink;
                    break;
                case 4:
                    result = Color.Orange;
                    break;
                case 5:
                    result = Color.LightGreen;
                    break;
                case 6:
                    result = Color.MistyRose;
                    break;
                case 7:
                    result = Color.Beige;
                    break;
                case 8:
                    result = Color.LightCoral;
                    break;
                case 9:
                    result = Color.Gold;
                    break;
                case 10:
                    result = Color.Yellow;
                    break;
                case 11:
                    result = Color.LightBlue;
                    break;
                case 12:
                    result = Color.Blue;
                    break;
                case 13:
                    result = Color.LightSalmon;
                    break;
                case 14:
                    result = Color.LightPink;
                    break;
                case 15:
                    result = Color.LightSteelBlue;
                    break;
                case 16:
                    result = Color.LightGoldenrodYellow;
                    break;
                case 17:
                    result = Color.LightSkyBlue;
                    break;
                case 18:
                    result = Color.LightYellow;
                    break;
                case 19:
                    result = Color.LightGreen;
                    break;
                case 20:
                    result = Color.Firebrick;
                    break;
                case 21:
                    result = Color.AliceBlue;
                    break;
                case 22:
                    result = Color.Plum;
                    break;
                case 23:
                    result = Color.PeachPuff;
                    break;
                case 24:
                    result = Color.GreenYellow;
                    break;
                case 25:
                    result = Color.Honeydew;
                    break;
                case 26:
                    result = Color.SeaGreen;
                    break;
                case 27:
                    result = Color.SeaShell;
                    break;
                case 28:
                    result = Color.OliveDrab;
                    break;
                case 29:
                    result = Color.Aqua;
                    break;
                case 30:
                    result = Color.Wheat;
                    break;
                case 31:
                    result = Color.Purple;
                    break;
                case 32:
                    result = Color.PaleGoldenrod;
                    break;
                case 33:
                    result = Color.PaleTurquoise;
                    break;
                case 34:
                    result = Color.RoyalBlue;
                    break;
                case 35:
                    result = Color.Salmon;
                    break;
                case 36:
                    result = Color.SeaShell;
                    break;
                case 37:
                    result = Color.DeepPink;
                    break;
                case 38:
                    result = Color.LemonChiffon;
                    break;
                case 39:
                    result = Color.Snow;
                    break;
                default:
                    result = Color.Lime;
                    break;
            }
            return result;
        }
 
        /// <summary>
        /// Only positive values from just above 1e-12 up to 0.001 are scaled and given a suffix.
        /// Zero, all negative values, values above 0.001 and values at or below 1e-12 are printed
        /// by ToString as they are, in the current culture.
        /// </summary>
        internal String Format(double dValue)
        {
            String stringValue;
            stringValue = "";
            // The upper bound is inclusive, so 0.001 falls in this band. For example, 0.0005 *
            // 1000 gives "0.5m".
            if ((dValue <= 0.001) && (dValue > 0.000001))
            {
                dValue = dValue * 1000;
                stringValue = (dValue.ToString() + "m");
            }
            else if ((dValue <= 0.000001) && (dValue > 0.000000001))
            {
                // For example, 2.5e-7 is multiplied by 1e6 and printed as about 0.25 with u. The
                // product is not rounded, so floating-point residue can appear in the digits.
                dValue = dValue * 1000000;
                stringValue = (dValue.ToString() + "u");
            }
            else if ((dValue <= 0.000000001) && (dValue > 0.000000000001))
            {
                dValue = dValue * 1000000000;
                stringValue = (dValue.ToString() + "n");
            }
            else
            {
                // For example, 0.002 and -0.0005 both print unscaled and without a suffix.
                stringValue = dValue.ToString();
            }
            return stringValue;
        }

        /// <summary>
        /// Returns the name of the container field that holds item, or null when no field does. A
        /// found name is stored in componentNames, keyed by item, so a later call for the same item
        /// skips the reflection scan.
        /// </summary>
        internal String GetFieldName(Object item, Hashtable componentNames, IContainer container)
        {
            if (componentNames.Contains(item))
            {
                return (String)(componentNames[item]);
            }

            // Reads public and non-public instance fields of the container's runtime type.
            // GetFields does not return private fields declared only on a base class.
            FieldInfo[] fields = container.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | 
                BindingFlags.Public);
            Type itemType = item.GetType();
            for (Int32 i = 0; i < fields.Length; i++)
            {
                // The type test skips fields that could not hold item, so GetValue is called only
                // on possible matches.
                if (fields[i].FieldType.IsAssignableFrom(itemType))
                {
                    // == on Object compares references, so only the very same instance matches,
                    // not an equal copy. The first match found is returned.
                    if (fields[i].GetValue(container) == item)
                    {
                        componentNames[item] = fields[i].Name;

                        return fields[i].Name;
                    }
                }
            }
            // A miss is not cached, so each later call for the same unknown item repeats the scan.
            return null;
        }

        /// <summary>
        /// Snaps a mantissa that Round has already scaled onto an integer grid that coarsens with
        /// size. Values below 1, negatives and NaN fail every test and return unchanged.
        /// </summary>
        internal Double RoundUpOnePlus(Double input)
        {
            // round up to the multiple of 1, 2 or 5. 
            if ((input >= 1) && (input <= 10))
            {
                // In this band the value is only truncated, so 7.8 becomes 7 and 10 stays 10.
                input = (Int32)input;
            }
            else if ((input > 10) && (input <= 40))
            {
                input = (Int32)input;
                if (input % 2 != 0)
                {
                    // For example, 23.4 truncates to 23, which is odd, so (11 + 1) * 2 gives 24.
                    // An even value such as 24 stays as it is.
                    input = ((Int32)(input / 2) + 1) * 2;
                }
            }
            else if (input > 40)
            {
                input = (Int32)input;
                if (input % 5 != 0)
                {
                    // For example, 43.2 truncates to 43 and becomes (8 + 1) * 5 = 45. A value of
                    // 40.5 also falls in this band, but it truncates to 40, a multiple of 5, so it
                    // stays 40.
                    input = ((Int32)(input / 5) + 1) * 5;
                }
            }
            return input;
        }

        /// <summary>
        /// Uses the same bands as RoundUpOnePlus but moves to the grid point below instead of
        /// above; values under 1 return unchanged.
        /// </summary>
        internal Double RoundDownOnePlus(Double input)
        {
            // round down to the multiple of 1, 2 or 5. 
            if ((input >= 1) && (input <= 10))
            {
                input = (Int32)input;
            }
            else if ((input > 10) && (input <= 40))
            {

                input = (Int32)input;
                if (input % 2 != 0)
                {
                    // For example, 23 becomes 11 * 2 = 22. In the next band, 41.9 truncates to 41
                    // and drops to 8 * 5 = 40.
                    input = ((Int32)(input / 2)) * 2;
                }
            }
            else if (input > 40)
            {
                input = (Int32)input;
                if (input % 5 != 0)
                {
                    input = ((Int32)(input / 5)) * 5;
                }
            }

            return input;
        }

        /// <summary>
        /// Rounds to sig significant figures, with the last figure snapped to the helpers' 1, 2 or
        /// 5 grid. isUp chooses between RoundUpOnePlus and RoundDownOnePlus, which act on the
        /// magnitude; the sign is put back at the end.
        /// </summary>
        internal Double Round(Double input, Int32 sig, Boolean isUp)
        {
            // if input = 1, -1 or 0, then just return input.
            if ((input == 1) || (input == -1) || (input == 0))
            {
                // Zero must not reach Math.Log10, which returns negative infinity for it. Plus and
                // minus 1 are returned as they are.
                return input;
            }

            Boolean isPlus;
            if (input > 0)
            {
                isPlus = true;
            }
            else
            {
                isPlus = false;
            }
            // Remove sign
            input = Math.Abs(input);

            Double x, y;
            Double savedPower;

            if (input > 1)
            {
                // For 523, log10 is about 2.718, which gives savedPower 2 and x about 0.718, so y
                // = 10^x is about 5.23.
                x = Math.Log10(input) - (Int32)(Math.Log10(input));
                savedPower = (Int32)(Math.Log10(input));
            }
            else
            {
                // The cast truncates toward zero, so for values below 1 one more is subtracted to
                // reach the floor. For 0.0523, log10 is about -1.28, the cast gives -1, savedPower
                // becomes -2 and y is again about 5.23. An exact power such as 0.1 gives x = 1 and
                // y = 10.
                x = Math.Log10(input) - ((Int32)(Math.Log10(input)) - 1);
                savedPower = ((Int32)(Math.Log10(input))) - 1;
            }

            y = Math.Pow(10, x);
            // The upper limit is about 309.25, the decimal exponent range of Double plus one, so
            // valid values of sig run from 1 to 309. Outside that range the method shows a message
            // box and returns -1 instead of throwing.
            if ((sig <= 0) || (sig > Math.Log10(Double.MaxValue) + 1))
            {
                MessageBox.Show("Invalid Paramenter. Significant number have to be greater than 1");
                return -1;
            }

            // With sig = 2, y of about 5.23 becomes 52.3, so the helper works on a two-digit
            // number.
            y = y * Math.Pow(10, (sig - 1));
            if (isUp)
            {
                // Rounding up turns 52.3 into 55 (the band above 40), while rounding down gives
                // 50. With sig = 1, 5.23 becomes 5 in both directions, because the 1 to 10 band
                // only truncates.
                y = RoundUpOnePlus(y);
            }
            else
            {
                y = RoundDownOnePlus(y);
            }

            y = y / Math.Pow(10, (sig - 1));
            // Undoes the scaling: for input 523, 55 / 10 * 10^2 gives about 550, or about 500 when
            // rounding down. Pow results can carry floating-point error.
            input = y * Math.Pow(10, savedPower);

            if (!isPlus)
            {
                // Rounding acted on the magnitude, so -523 rounded up becomes about -550, further
                // from zero.
                input = -input;
            }

            return input;
        }

        /// <summary>
        /// Truncates toward zero, then moves an odd result to the neighbouring even number. For
        /// example, 3.7 gives 3, then 4 when rounding up or 2 when rounding down. For -3.7 the cast
        /// gives -3, whose remainder is -1, so rounding up gives -2 and rounding down gives -4.
        /// </summary>
        internal Int32 roundToInt(Double vd, Boolean isUp)
        {
            Int32 vint = (Int32)vd;
            if (vint % 2 == 0)
                return vint;
            else
            {
                if (isUp == true)
                    vint++;
                else
                    vint--;
                return vint;
            }
        }

        /// <summary>
        /// Matches roundToInt with isUp set to true: 5.9 truncates to 5 and returns 6, while 6.9
        /// returns 6.
        /// </summary>
        internal Int32 IntUp(Double vd)
        {
            Int32 vint = (Int32)vd;
            if (vint % 2 == 0)
                return vint;
            else
            {
                vint++;
                return vint;
            }
        }

        /// <summary>
        /// Returns half of the even value that IntUp would give. For example, 5.9 becomes 5, then
        /// 6, then 3, and 8.2 becomes 8, then 4. For -3.5, the cast gives -3, which becomes -2 and
        /// then -1.
        /// </summary>
        internal Int32 IntHalfUp(Double vd)
        {
            Int32 vint = (Int32)vd;
            if (vint % 2 == 0)
                return vint / 2;
            else
            {
                vint++;
                return vint / 2;
            }
        }

        /// <summary>
        /// Ties return v1. Every comparison with NaN is false, so GetMaxFrom(NaN, 3) gives 3 and
        /// GetMaxFrom(3, NaN) gives NaN.
        /// </summary>
        internal Double GetMaxFrom(Double v1, Double v2)
        {
            if (v1 >= v2)
                return v1;
            else
                return v2;
        }

        /// <summary>
        /// NaN goes the other way here: GetMinFrom(NaN, 3) gives NaN and GetMinFrom(3, NaN) gives
        /// 3.
        /// </summary>
        internal Double GetMinFrom(Double v1, Double v2)
        {
            if (v1 >= v2)
                return v2;
            else
                return v1;
        }

        /// <summary>
        /// The Single overloads follow the same tie and NaN rules as the Double ones.
        /// </summary>
        internal Single GetMaxFrom(Single v1, Single v2)
        {
            if (v1 >= v2)
                return v1;
            else
                return v2;
        }

        internal Single GetMinFrom(Single v1, Single v2)
        {
            if (v1 >= v2)
                return v2;
            else
                return v1;
        }

        /// <summary>
        /// In the Int32 versions there is no NaN case, so these give a plain maximum and minimum,
        /// with ties returning v1 for the maximum and v2 for the minimum.
        /// </summary>
        internal Int32 GetMaxIntOf(Int32 v1, Int32 v2)
        {
            if (v1 >= v2)
                return v1;
            else
                return v2;
        }

        internal Int32 GetMinIntOf(Int32 v1, Int32 v2)
        {
            if (v1 >= v2)
                return v2;
            else
                return v1;
        }

        /// <summary>
        /// Tests where (moveX, moveY) lies relative to (baseX, baseY), with y growing downward, so
        /// "top" means a smaller y. All four tests are strict: the base point itself, or a point on
        /// its row or column, is in none of the four quadrants.
        /// </summary>
        internal Boolean IsTopLeft(Int32 moveX, Int32 moveY, Int32 baseX, Int32 baseY)
        {
            if (moveX < baseX && moveY < baseY)
            {
                return true;
            }
            else
                return false;
        }

        internal Boolean IsBottomRight(Int32 moveX, Int32 moveY, Int32 baseX, Int32 baseY)
        {
            // For example, (15, 25) against a base of (10, 20) is bottom right. A moveY of 20
            // would make all four tests false.
            if (moveX > baseX && moveY > baseY)
            {
                return true;
            }
            else
                return false;
        }


        internal Boolean IsTopRight(Int32 moveX, Int32 moveY, Int32 baseX, Int32 baseY)
        {
            // This is top right: x is larger and y is smaller, for example (15, 5) against a base
            // of (10, 20).
            if (moveX > baseX && moveY < baseY)
            {
                return true;
            }
            else
                return false;
        }

        internal Boolean IsBottomLeft(Int32 moveX, Int32 moveY, Int32 baseX, Int32 baseY)
        {
            // This is bottom left: x is smaller and y is larger, for example (5, 25) against a
            // base of (10, 20).
            if (moveX < baseX && moveY > baseY)
            {
                return true;
            }
            else
                return false;
        }

        internal void CheckValidFormatPrefix(GraphBase parent, Axis axis)
        {
        }

        internal void CheckValidFormatPrefix(GraphBase parent, String format)
        {
        }

        #endregion

    }
}

/*
 * Lets a property grid show and edit a line type that is stored as a list index 0..5, while the
 * drawing code works with line type numbers 12..17, which are the index plus 12.
 * VeeLineTypeConverter turns names into indexes and back, going through the 12..17 numbers, and
 * maps those numbers to GDI+ dash styles. VeeLineTypeEditor opens LineTypeControl as a drop-down
 * and paints a dashed preview line beside the value. LineTypeControl adds its six items in number
 * order, so an item's position equals the stored index. Its pen and brush are cached across paint
 * calls and replaced when the text color changes.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;


	// --------------------------
	//  VeeLineTypeConverter
	// --------------------------
	public class VeeLineTypeConverter : TypeConverter
	{
	  public override bool CanConvertFrom(
		ITypeDescriptorContext context,
		Type sourceType)
	  {
	    if (sourceType == typeof(string))
	      return true;
	    return base.CanConvertFrom(context, sourceType);
	  }

	  public override bool CanConvertTo(
		ITypeDescriptorContext context,
		Type destinationType)
	  {
	    if (destinationType == typeof(string))
	      return true;
	    return base.CanConvertTo(context, destinationType);
	  }

	  public override object ConvertFrom(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value)
	  {
	  if (value.GetType() == typeof(string)) {
	    // Parsing is case-insensitive and never fails. "dash" gives 15 and then index 3, while an
	    // unknown name gives 12 and then index 0, the Solid entry.
	    return IndexForLineType(LineTypeForString((string)value));
	  }
	    return base.ConvertFrom(context, culture, value);
	  }

	  public override object ConvertTo(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value,
		Type destinationType)
	  {
	  // The value is a list index, as ConvertFrom gives it.
	  if ((destinationType == typeof(string)) && (value is int)) {
	    // Example: index 3 becomes type 15 and then "Dash". An index outside 0..5 lands outside
	    // 12..17 and shows as "Solid".
	    return StringForLineType(LineTypeForIndex((int)value));
	  }
	    return base.ConvertTo(context, culture, value, destinationType);
	  }

	  /// <summary>
	  /// The name LineTypeForString reads back as the same type; a type outside 12..17 gives
	  /// "Solid", as unknown names give 12.
	  /// </summary>
	  public static string StringForLineType(int lineType)
	  {
	    switch(lineType)
	    {
	      case 13: return "Point";
	      case 14: return "Dot";
	      case 15: return "Dash";
	      case 16: return "DashDot";
	      case 17: return "DashDotDot";
	    }
	    return "Solid";
	  }

	  public static int LineTypeForIndex(int index)
	  {
	    return(index + 12);
	  }

	  public static int IndexForLineType(int lineType)
	  {
	    return(lineType - 12);
	  }

	  public static DashStyle DashStyleForLineType(int lineType)
	  {
	    // Both 12 (Solid) and 13 (Point) get a solid pen; OnDrawItem sets Point apart only by
	    // drawing it as a very short segment. Numbers outside 12..17 also give Solid.
	    switch(lineType - 12)
	    {
	      case 0: return DashStyle.Solid;
	      case 1: return DashStyle.Solid;
	      case 2: return DashStyle.Dot;
	      case 3: return DashStyle.Dash;
	      case 4: return DashStyle.DashDot;
	      case 5: return DashStyle.DashDotDot; 
	    }
	    return DashStyle.Solid;
	  }

	  public static int LineTypeForString(string @string)
	  {
	    // Each test compares the whole string, ignoring case under the current culture, so the
	    // order of the tests does not matter and "DashDot" never matches the "Dash" test.
	    if (string.Compare(@string, "Solid", true) == 0) 
	      return 12;
	    if (string.Compare(@string, "Point", true) == 0) 
	      return 13;
	    if (string.Compare(@string, "Dot", true) == 0) 
	      return 14;
	    if (string.Compare(@string, "DashDot", true) == 0) 
	      return 16;
	    if (string.Compare(@string, "Dash", true) == 0) 
	      return 15;
	    if (string.Compare(@string, "DashDotDot", true) == 0) 
	      return 17;
	    return 12;
	  }
	}

	public class LineTypeControl : ListBox, IDisposable 
	{
	  /// <summary>
	  /// The pen and brush are created on the first draw and reused while the item text color stays
	  /// the same; Dispose releases them.
	  /// </summary>
	  private Pen m_foreColorPen;
	  private SolidBrush m_foreColorBrush;

	  public LineTypeControl(int index) 
	  {
	    this.DrawMode = DrawMode.OwnerDrawFixed;
	    this.BorderStyle = BorderStyle.FixedSingle;

        this.Items.Add(VeeLineTypeConverter.StringForLineType(12));
        this.Items.Add(VeeLineTypeConverter.StringForLineType(13));
        this.Items.Add(VeeLineTypeConverter.StringForLineType(14));
        this.Items.Add(VeeLineTypeConverter.StringForLineType(15));
        this.Items.Add(VeeLineTypeConverter.StringForLineType(16));
        this.Items.Add(VeeLineTypeConverter.StringForLineType(17));

	    // index must be in -1..5. -1 selects nothing, and a larger value makes ListBox throw
	    // ArgumentOutOfRangeException.
	    this.SelectedIndex = index;
	  }

	  protected override void Dispose(Boolean disposing)
	  {
	    if (disposing)
	    {
	      if (m_foreColorPen != null) 
	        m_foreColorPen.Dispose();
	      if (m_foreColorBrush != null) 
	        m_foreColorBrush.Dispose();
	    }
        base.Dispose(disposing);
	  }

	  protected override void OnDrawItem(DrawItemEventArgs e) 
	  {
	    e.DrawBackground();
	    e.DrawFocusRectangle();

	    Rectangle boxRect = e.Bounds;
	    boxRect.X += 2;
	    boxRect.Y += 2;
	    boxRect.Width = 25; 
	    boxRect.Height = this.ItemHeight - 5;

		if (m_foreColorBrush == null) {
		  m_foreColorBrush = new SolidBrush(e.ForeColor);
		} else {
		  // e.ForeColor differs for selected items, so the brush is rebuilt when the color changes
		  // rather than on every draw.
		  if (m_foreColorBrush.Color != e.ForeColor) {
			m_foreColorBrush.Dispose();
			m_foreColorBrush = new SolidBrush(e.ForeColor);
		  }
		}
		SolidBrush foreColorBrush = this.m_foreColorBrush;

		int lineType = VeeLineTypeConverter.LineTypeForIndex(e.Index);
		if (m_foreColorPen == null) {
		  m_foreColorPen = new Pen(e.ForeColor);
		} else {
		  if (m_foreColorPen.Color != e.ForeColor) {
			m_foreColorPen.Dispose();
			m_foreColorPen = new Pen(e.ForeColor);
		  }
		}
		Pen foreColorPen = this.m_foreColorPen;
	
		// draw line no matter what linetype
		if (foreColorPen != null) {
	      // The pen is shared by all items and keeps the previous item's dash style, so it is
	      // reset to solid before the swatch frame is drawn.
	      foreColorPen.DashStyle = DashStyle.Solid;
	      e.Graphics.DrawRectangle(foreColorPen, boxRect);
	    }
	    if (foreColorPen != null) {
	      foreColorPen.DashStyle = VeeLineTypeConverter.DashStyleForLineType(lineType);
	    }

	    // Point (13) is drawn as a tiny segment at the swatch center; with the 25-pixel box,
	    // centerX is left + 12.
	    if (lineType == 13) {
	      int centerY = boxRect.Top + boxRect.Height / 2 + 1;
	      int centerX = boxRect.Width / 2 + boxRect.Left;
	      e.Graphics.DrawLine(foreColorPen, centerX, centerY, centerX + 1, centerY);
	    } else {
	      // Other types get a 19-pixel line, 3 pixels in from each side of the swatch and one
	      // pixel below its vertical middle.
	      int left = boxRect.Left + 3;
	      int y = boxRect.Top + boxRect.Height / 2 + 1;
	      int width = boxRect.Width - 6;
	      e.Graphics.DrawLine(foreColorPen, left, y, width + left, y);
	    }

	    string itemString =(string)this.Items[e.Index];
	    Rectangle textRect = e.Bounds;
	    RectangleF textRectF = (RectangleF)textRect;
	    textRectF.X = (float)(boxRect.Right + 4);

	    e.Graphics.DrawString(
		  itemString,
		  e.Font,
		  foreColorBrush,
		  textRectF);
	  }
 
	  protected override void OnMouseUp(MouseEventArgs e) 
	  {
	    if (e.Button == MouseButtons.Left) {
		  // A left click sends an Enter keystroke, so a mouse pick is committed the same way as
		  // pressing Enter.
		  SendKeys.Send("{Enter}");
		}
		base.OnMouseUp(e);
	  }
	 
	}


	// ---------------------------
	//  VeeLineTypeEditor
	// ---------------------------
	public class VeeLineTypeEditor : UITypeEditor
	{
	  private Pen m_foreColorPen;

	  public override UITypeEditorEditStyle GetEditStyle(
	    ITypeDescriptorContext context)
	  {
	    return(UITypeEditorEditStyle.DropDown);
	  }

	  // custom draw

	  public override Boolean GetPaintValueSupported(
	    ITypeDescriptorContext context)
	  {
	    return(true);
	  }

	  public override object EditValue(
		ITypeDescriptorContext context,
		IServiceProvider provider,
		object value)
	  {
	    System.Windows.Forms.Design.IWindowsFormsEditorService editorService =
	      (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
	    if (editorService != null) {
	      // The value must be a boxed int list index. DropDownControl blocks until the drop-down
	      // closes, and a selection of -1 keeps the old value.
	      LineTypeControl lineTypeControl = new LineTypeControl((int)value);
	      editorService.DropDownControl(lineTypeControl);
	      if (lineTypeControl.SelectedIndex >= 0)
	        value = lineTypeControl.SelectedIndex;
	    }
	    return(value);
	  }

	  public override void PaintValue(PaintValueEventArgs e)
	  {
	    if (m_foreColorPen == null)
	      m_foreColorPen = new Pen(SystemColors.WindowText);
	    m_foreColorPen.DashStyle = VeeLineTypeConverter.DashStyleForLineType(VeeLineTypeConverter.LineTypeForIndex((int)e.Value));
	    int y = e.Bounds.Top + e.Bounds.Height / 2;
	    e.Graphics.DrawLine(m_foreColorPen, e.Bounds.Left + 1, y, e.Bounds.Right - 1, y);
	  }
	}

/*
 * Pairs small holder classes with a converter and a modal editor each, so a property grid can show
 * a short summary for a setting and open a host dialog through Module to change it.
 * VeeNumberFormat, VeeNumberFormatRecord and VeeXyScales each carry an unmanaged pointer handed
 * straight to the dialog, a help link name and a read-only flag. The editors copy the help link,
 * and for number formats an extra title, into ANSI unmanaged memory for the call and free it
 * afterwards. VeePropList instead holds a nested property list, which its converter expands in the
 * grid under the parent property's display name.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using Agilent.VEE.Utils;

	// ---------------------------
	//  VeeNumberFormat
	// ---------------------------
	public class VeeNumberFormat 
	{
	  /// <summary>
	  /// The fields are set only in the constructor and read through getters, so an edit produces a
	  /// new instance instead of changing this one.
	  /// </summary>
	  private Boolean m_showReal;
	  private Boolean m_showInt;
	  /// <summary>
	  /// This unmanaged pointer is passed unchanged to the number format dialog; this class never
	  /// reads it or frees it.
	  /// </summary>
	  unsafe private void * m_formatView;
	  private string m_helpLinkName;
	  private string m_extraTitle;
	  private int    m_multiFormatOffset;
	  private Boolean m_readOnly;

	  unsafe public VeeNumberFormat(
		Boolean showReal, Boolean showInt, void *formatView,
		string helpLinkName, string extraTitle, int multiFormatOffset,
		Boolean bReadOnly)
	  {
		// requires the use of /unsafe
		m_showReal = showReal;
		m_showInt = showInt;
		m_formatView = formatView;
		m_helpLinkName = helpLinkName;
		m_extraTitle = extraTitle;
		m_multiFormatOffset = multiFormatOffset;
		m_readOnly = bReadOnly;
	  }
	  public Boolean ShowReal { get { return(this.m_showReal); } }
	  public Boolean ShowInt { get { return(this.m_showInt); } }
	  unsafe public void *FormatView { get { return(this.m_formatView); } }
	  public string HelpLinkName { get { return(this.m_helpLinkName); } }
	  public string ExtraTitle { get { return(this.m_extraTitle); } }
	  public int MultiFormatOffset { get { return(this.m_multiFormatOffset); } }
	  public Boolean ReadOnly { get { return(this.m_readOnly); } }
	}


	// --------------------------
	//  VeeNumberFormatConverter
	// --------------------------
	public class VeeNumberFormatConverter : TypeConverter
	{
	  public override bool CanConvertTo(
		ITypeDescriptorContext context,
		Type destinationType)
	  {
	    if (destinationType == typeof(string))
	      return true;
	    return base.CanConvertTo(context, destinationType);
	  }

	  public override object ConvertTo(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value,
		Type destinationType)
	  {
	  // The summary follows the two flags. Both give "Format Real, Int", one gives just that kind,
	  // and neither leaves s null, so null is returned.
	  if ((destinationType == typeof(string)) && (value is VeeNumberFormat)) {
	    string s = null;
	    VeeNumberFormat vnf = (VeeNumberFormat)value;
	    bool bShowInt = vnf.ShowInt;
	    bool bShowReal = vnf.ShowReal;
	    if (bShowInt) {
	      if (bShowReal) {
	        s = "Format Real, Int";
		  } else {
	        s = "Format Int";
		  }
	    } else {
		  if (bShowReal) {
	        s = "Format Real";
		  }
		}
	    return s;
	  }
	    return base.ConvertTo(context, culture, value, destinationType);
	  }
	}


	// ---------------------------
	//  VeeNumberFormatEditor
	// ---------------------------

	// This type conversion editor requires use of /unsafe

	public class VeeNumberFormatEditor : UITypeEditor
	{
	  public override UITypeEditorEditStyle GetEditStyle(
	    ITypeDescriptorContext context)
	  {
	    // Modal makes the grid show an ellipsis button that calls EditValue.
	    return(UITypeEditorEditStyle.Modal);
	  }
	  unsafe public override object EditValue(
		ITypeDescriptorContext context,
		IServiceProvider provider,
		object value)
	  {
	    VeeNumberFormat vnf = (VeeNumberFormat)value;

	    sbyte *szExtraTitle;
	    sbyte *szHelpLinkName;

	    bool bShowInt = vnf.ShowInt;
	    bool bShowReal = vnf.ShowReal;
	    // The dialog gets the view pointer itself, not a copy of its settings.
	    void *view_be = vnf.FormatView;
	    string helpLinkName = vnf.HelpLinkName;
	    string extraTitle = vnf.ExtraTitle;
	    int multiFormatOffset = vnf.MultiFormatOffset;
	    bool bReadOnly = vnf.ReadOnly;

	    // StringToHGlobalAnsi turns a null string into IntPtr.Zero, and freeing IntPtr.Zero does
	    // nothing, so null help links and titles need no special case.
	    IntPtr ptr_be_HelpLinkName = Marshal.StringToHGlobalAnsi(helpLinkName);
	    szHelpLinkName = (sbyte *) ptr_be_HelpLinkName.ToPointer();

	    IntPtr ptr_be_ExtraTitle   = Marshal.StringToHGlobalAnsi(extraTitle);
	    szExtraTitle = (sbyte *) ptr_be_ExtraTitle.ToPointer();

	    bool bSuccess;
	    // The dialog takes the int flag before the real flag, the reverse of the VeeNumberFormat
	    // constructor order, so each call must keep its own order.
	    bSuccess = Module.ShowOldVeeNumberFormatDialog(
										  view_be,
										  bShowInt,
										  bShowReal,
										  szHelpLinkName,
										  szExtraTitle,
										  multiFormatOffset,
										  bReadOnly);

	    // Rebuilding the IntPtr from the raw pointer gives the same address that
	    // StringToHGlobalAnsi returned. It is freed only after the dialog returns, because the
	    // dialog reads the strings during the call.
	    IntPtr ptr_HelpLinkName = new IntPtr(szHelpLinkName);
	    Marshal.FreeHGlobal(ptr_HelpLinkName);

	    IntPtr ptr_ExtraTitle = new IntPtr(szExtraTitle);
	    Marshal.FreeHGlobal(ptr_ExtraTitle);

	    if (bSuccess) {
	      // The dialog sends no values back, so the new instance holds the same fields as the old
	      // one. On failure, the old instance itself is returned.
	      value = new VeeNumberFormat(bShowReal, bShowInt, view_be,
			helpLinkName,
			extraTitle,
			multiFormatOffset,
			bReadOnly);
	    }

	    return(value);
	  }
	}


	// ---------------------------
	//  VeeNumberFormatRecord
	// ---------------------------
	public class VeeNumberFormatRecord 
	{
	  /// <summary>
	  /// This pointer is handed to the record format dialog and is kept and returned as it is.
	  /// </summary>
	  unsafe private void * m_recView;
	  private string m_helpLinkName;
	  private Boolean m_readOnly;

	  unsafe public VeeNumberFormatRecord(
		void *recView,
		string helpLinkName,
		Boolean bReadOnly)
	  {
		m_recView = recView;
		m_helpLinkName = helpLinkName;
		m_readOnly = bReadOnly;
	  }
	  unsafe public void *RecView { get { return(m_recView); } }
	  public string HelpLinkName { get { return(m_helpLinkName); } }
	  public Boolean ReadOnly { get { return(m_readOnly); } }
	}


	// ------------------------------
	//  VeeNumberFormatRecordConverter
	// ------------------------------
	public class VeeNumberFormatRecordConverter : TypeConverter
	{
	  public override bool CanConvertTo(
		ITypeDescriptorContext context,
		Type destinationType)
	  {
	    if (destinationType == typeof(string))
	      return true;
	    return base.CanConvertTo(context, destinationType);
	  }

	  public override object ConvertTo(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value,
		Type destinationType)
	  {
	  if (destinationType == typeof(string)) {
	    VeeNumberFormatRecord vnf = (VeeNumberFormatRecord)value;
	    // Any request for a string gets the same fixed text; none of the record's fields are read.
	    return("Format Fields");
	  }
	    return base.ConvertTo(context, culture, value, destinationType);
	  }
	}


	// ---------------------------
	//  VeeNumberFormatRecordEditor
	// ---------------------------
	// This type conversion editor requires use of /unsafe
	public class VeeNumberFormatRecordEditor : UITypeEditor
	{
	  public override UITypeEditorEditStyle GetEditStyle(
	    ITypeDescriptorContext context)
	  {
	    return(UITypeEditorEditStyle.Modal);
	  }
	  unsafe public override object EditValue(
		ITypeDescriptorContext context,
		IServiceProvider provider,
		object value)
	  {
	    VeeNumberFormatRecord vnf = (VeeNumberFormatRecord)value;

	    sbyte *szHelpLinkName;

		void *recView = vnf.RecView;
	    string helpLinkName = vnf.HelpLinkName;
	    bool bReadOnly = vnf.ReadOnly;

	    // The record editor follows the same marshal, call and free order as the number format
	    // editor, with only the help link name to pass.
	    IntPtr ptr_be_HelpLinkName = Marshal.StringToHGlobalAnsi(helpLinkName);
	    szHelpLinkName = (sbyte *) ptr_be_HelpLinkName.ToPointer();

	    bool bSuccess;
	    bSuccess = Module.ShowOldVeeNumberFormatRecordDialog(
										recView,
										szHelpLinkName,
										bReadOnly);

	    IntPtr ptr_HelpLinkName = new IntPtr(szHelpLinkName);
	    Marshal.FreeHGlobal(ptr_HelpLinkName);

	    if (bSuccess) {
	      // Success returns a new record wrapping the same pointer and settings; failure returns
	      // the original object.
	      value = new VeeNumberFormatRecord(recView,
			helpLinkName,
			bReadOnly);
	    }

	    return(value);
	  }
	}


	// ---------------------------
	//  VeeXyScales
	// ---------------------------
	public class VeeXyScales 
	{
	  /// <summary>
	  /// This pointer is handed to the scales dialog; this class only stores it.
	  /// </summary>
	  unsafe private void * m_xyDisplay;
	  private string m_helpLinkName;
	  private Boolean m_readOnly;

	  unsafe public VeeXyScales(
		void *xyDisplay,
		string helpLinkName,
		Boolean bReadOnly)
	  {
		m_xyDisplay = xyDisplay;
		m_helpLinkName = helpLinkName;
		m_readOnly = bReadOnly;
	  }
	  unsafe public void *XyDisplay { get { return(m_xyDisplay); } }
	  public string HelpLinkName { get { return(m_helpLinkName); } }
	  public Boolean ReadOnly { get { return(m_readOnly); } }
	}


	// ------------------------------
	//  VeeXyScalesConverter
	// ------------------------------
	public class VeeXyScalesConverter : TypeConverter
	{
	  public override bool CanConvertTo(
		ITypeDescriptorContext context,
		Type destinationType)
	  {
	    if (destinationType == typeof(string))
	      return true;
	    return base.CanConvertTo(context, destinationType);
	  }

	  public override object ConvertTo(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value,
		Type destinationType)
	  {
	  // Any VeeXyScales gets fixed text; other values go to the base converter.
	  if (destinationType == typeof(string) && value is VeeXyScales) {
	    return("Scales");
	  }
	    return base.ConvertTo(context, culture, value, destinationType);
	  }
	}


	// ---------------------------
	//  VeeXyScalesEditor
	// ---------------------------
	// This type conversion editor requires use of /unsafe
	public class VeeXyScalesEditor : UITypeEditor
	{
	  public override UITypeEditorEditStyle GetEditStyle(
	    ITypeDescriptorContext context)
	  {
	    return(UITypeEditorEditStyle.Modal);
	  }
	  unsafe public override object EditValue(
		ITypeDescriptorContext context,
		IServiceProvider provider,
		object value)
	  {
	    VeeXyScales vnf = (VeeXyScales)value;

	    sbyte *szHelpLinkName;

		void *xyDisplay = vnf.XyDisplay;
	    string helpLinkName = vnf.HelpLinkName;
	    bool bReadOnly = vnf.ReadOnly;

	    IntPtr ptr_be_HelpLinkName = Marshal.StringToHGlobalAnsi(helpLinkName);
	    szHelpLinkName = (sbyte *) ptr_be_HelpLinkName.ToPointer();

	    bool bSuccess;
	    // The scales dialog receives the display pointer and the read-only flag. Its bool result
	    // alone decides whether a new VeeXyScales is returned.
	    bSuccess = Module.ShowVeeXyScalesDialog(
										xyDisplay,
										szHelpLinkName,
										bReadOnly);

	    IntPtr ptr_HelpLinkName = new IntPtr(szHelpLinkName);
	    Marshal.FreeHGlobal(ptr_HelpLinkName);

	    if (bSuccess) {
	      value = new VeeXyScales(xyDisplay,
			helpLinkName,
			bReadOnly);
	    }

	    return(value);
	  }
	}


	// ---------------------------
	//  VeePropList
	// ---------------------------
	public class VeePropList : VeePropertyProxy
	{
	  /// <summary>
	  /// The constructor does not set this; VeePropListConverter reads it for the summary text.
	  /// </summary>
	  private VeePropertyDescriptor m_parentDescriptor;

	  /// <summary>
	  /// Both arguments go unchanged to VeePropertyProxy.
	  /// </summary>
	  unsafe public VeePropList(void *realPropertyOwner,
		          VeePropertyDescriptor[] props)
		: base(realPropertyOwner, props)
	  {}

	  public VeePropertyDescriptor ParentDescriptor
	  {
	    get { return m_parentDescriptor; }
	    set { m_parentDescriptor = value; }
	  }
	}


	// ------------------------------
	//  VeePropListConverter
	// ------------------------------
	public class VeePropListConverter : TypeConverter
	{
	  public override bool CanConvertTo(
		ITypeDescriptorContext context,
		Type sourceType)
	  {
	    if (sourceType == typeof(string))
	      return true;
	    return base.CanConvertTo(context, sourceType);
	  }

	  public override object ConvertTo(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value,
		Type destinationType)
	  {
	  if ((destinationType == typeof(string)) && (value is VeePropList)) {
	    VeePropList propList= (VeePropList)value;
	    // Shows the parent property's display name as the summary. This throws
	    // NullReferenceException if ParentDescriptor was never set.
	    return(propList.ParentDescriptor.DisplayName);
	  }
	    return base.ConvertTo(context, culture, value, destinationType);
	  }

	  // PropertyProxy properties
	  public override Boolean GetPropertiesSupported(ITypeDescriptorContext context)
	  {
	    // Returning true makes the grid show an expand box and ask GetProperties for the child
	    // rows.
	    return true;
	  }
	  public override PropertyDescriptorCollection GetProperties(
	                    ITypeDescriptorContext context,
	                    object value,
	                    Attribute[] attributes)
	  {
	    VeePropList propList= (VeePropList)value;
	    // The attributes argument is not used; the list's own GetProperties supplies the rows.
	    return(propList.GetProperties());
	  }

	}

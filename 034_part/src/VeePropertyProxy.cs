/*
 * Presents properties of a native object to the WinForms PropertyGrid through pointers to native
 * _property records. VeePropertyProxy implements ICustomTypeDescriptor and hands the grid a fixed
 * collection of VeePropertyDescriptor objects. Each descriptor reads its record's mPropBits to
 * choose a .NET type, a TypeConverter and a UITypeEditor, and routes writes through SetValueCore
 * to the native owner held by the proxy. Colours and fonts travel as host indices, and the
 * converters and editors turn them into names, swatches or dialogs through Module calls. The small
 * sequential structs expose pairs and complex numbers as capitalised properties so the grid can
 * expand them into child rows.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

public partial class VeePropertyDescriptor: PropertyDescriptor
{
  /// <summary>
  /// The base name comes from the record's ANSI mName, while the grid shows DisplayName. Only the
  /// argument that matches mPropBits is kept: the enum list for the two enum kinds, the sub-list
  /// for a property list, and the array for a property-list array. The other arguments are ignored.
  /// </summary>
  public unsafe VeePropertyDescriptor(_property* pVeeProperty, Attribute[] attributes, [MarshalAs(UnmanagedType.U1)]bool readOnly, SortedList enumValuesSortedList, VeePropList subPropProxy, System.Array propDescArray)
    :base(Marshal.PtrToStringAnsi(new IntPtr((Int32)(pVeeProperty->mName))), attributes) 
  {
    // The pointer is stored, not the record, so the native _property must stay valid as long as
    // this descriptor does, because every getter and the converter and editor choice dereference
    // it.
    m_pVeeProperty = pVeeProperty;
    // The display name is read once here, so later changes to mDisplayName in the native record do
    // not show in the grid.
    IntPtr DisplayNamePtr = new IntPtr((Int32)(m_pVeeProperty->mDisplayName));
    m_displayName = Marshal.PtrToStringAnsi(DisplayNamePtr);
    m_readOnly = readOnly;
    switch(m_pVeeProperty->mPropBits)
    {
      case (Int32) propType.propAPROPENUM:
      case (Int32) propType.propAPROPENUM_ITEMCHOICE:
      {
	    m_enumValuesSortedList  = enumValuesSortedList;
      } break;
      
      case (Int32) propType.propAVEEPROPLIST:
      {
		m_subPropList = subPropProxy;
		// The back-link lets the sub-list reach the descriptor that owns it.
		m_subPropList.ParentDescriptor = this;
      } break;
      
      case (Int32) propType.propAVEEPROPLISTARRAY:
      {
		m_propDescArray = propDescArray;
		// Every element must be a VeePropList, or the cast below throws InvalidCastException. Each
		// element gets this descriptor as its parent.
		Int32 sizeData = m_propDescArray.Length;
		for (Int32 i = 0; i < sizeData; i++)
		{
		  ((VeePropList)m_propDescArray.GetValue(i)).ParentDescriptor = this;
		}
      } break;
      
    }
  }
  
  /// <summary>
  /// Editors pass this raw record to Module calls, such as the default colour lookup in
  /// VeeColorEditor.
  /// </summary>
  public unsafe _property* VeeProperty
  {
    get
    {
      return m_pVeeProperty;
    }
  }

  public override string DisplayName
  {
    get
    {
      return m_displayName;
    }
  }

  public override bool IsReadOnly
  {
    get
    {
      return m_readOnly;
    }
  }
  
  /// <summary>
  /// Maps the native kind to the type the grid works with. The enum kinds report String because
  /// their values are shown as names. Line, fill and point types report Int32 because they are host
  /// indices. A property-list array is a plain Array, and any kind not listed yields null.
  /// </summary>
  public override unsafe Type PropertyType
  {
    get
    {
      Type retType = null;
      switch(m_pVeeProperty->mPropBits)
      {
	case (Int32) propType.propASTRING:
	case (Int32) propType.propBSTRING:
	case (Int32) propType.propCSTRING:
	case (Int32) propType.propAPROPENUM:
	case (Int32) propType.propAPROPENUM_ITEMCHOICE:
	  retType = typeof(String);
	  break;
	case (Int32) propType.propAREAL64:
	  retType = typeof(Double);
	  break;
	case (Int32) propType.propABOOLEAN:
	  retType = typeof(Boolean);
	  break;
	case (Int32) propType.propALINETYPE:
	case (Int32) propType.propAAREAFILLTYPE:
	case (Int32) propType.propAINT32:
	  retType = typeof(Int32);
	  break;
	case (Int32) propType.propAFONT:
	case (Int32) propType.propBFONT:
	  retType = typeof(VeeFont);
	  break;
	case (Int32) propType.propAVEE2INT32S:
	  retType = typeof(Vee2Int32s);
	  break;
	case (Int32) propType.propAVEE2REAL64S:
	  retType = typeof(Vee2Real64s);
	  break;
	case (Int32) propType.propAVEECOMPLEX:
	  retType = typeof(VeeComplex);
	  break;
	case (Int32) propType.propAVEEPCOMPLEX:
	  retType = typeof(VeePComplex);
	  break;
	case (Int32) propType.propAVEESIZE:
	  retType = typeof(Size);
	  break;
	case (Int32) propType.propAVEEPOINT:
	  retType = typeof(Point);
	  break;
	case (Int32) propType.propAVEEPROPLIST:
	  retType = typeof(VeePropList);
	  break;
	case (Int32) propType.propAVEEPROPLISTARRAY:
	  retType = typeof(Array);
	  break;         
  	case (Int32) propType.propAPOINTTYPE:  
	  retType = typeof(Int32);
	  break;


	case (Int32) propType.propAPICTURE:	
	  retType = typeof(VeePicture);
	  break;
	case (Int32) propType.propANUMBERFORMAT:
	  retType = typeof(VeeNumberFormat);
	  break;
	case (Int32) propType.propANUMBERFORMATRECORD:
	  retType = typeof(VeeNumberFormatRecord);
	  break;
	case (Int32) propType.propAVEEXYSCALES:
	  retType = typeof(VeeXyScales);
	  break;
	    
      }
      return retType;
    }
  }
  
  /// <summary>
  /// Every descriptor belongs to the proxy, which matches GetPropertyOwner returning the proxy
  /// itself.
  /// </summary>
  public override Type ComponentType 
  {
    get
    {
      return typeof(VeePropertyProxy);
    }
  }
  
  /// <summary>
  /// A new converter is built on each call. Kinds not listed, such as strings, reals, booleans and
  /// property-list arrays, fall back to base.Converter, which is derived from PropertyType.
  /// </summary>
  public override unsafe TypeConverter Converter
  {
    get
    {
      switch(this.m_pVeeProperty->mPropBits)
      {
	case (Int32) propType.propAAREAFILLTYPE:
	  return new VeeColorConverter();
	case (Int32) propType.propAFONT:
	case (Int32) propType.propBFONT:
	  return new VeeFontConverter();
	case (Int32) propType.propAPROPENUM:
	case (Int32) propType.propAPROPENUM_ITEMCHOICE:
	  // create an enum converter from the enum values.
	  
	  return new VeeEnumConverter(this.m_enumValuesSortedList);
        case (Int32) propType.propALINETYPE:
	  return new VeeLineTypeConverter();
	case (Int32) propType.propAVEE2INT32S:
	  return new Vee2Int32sConverter();
	case (Int32) propType.propAVEE2REAL64S:
	  return new Vee2Real64sConverter();
	case (Int32) propType.propAVEECOMPLEX:
	  return new VeeComplexConverter();
	case (Int32) propType.propAVEEPCOMPLEX:
	  return new VeePComplexConverter();
	case (Int32) propType.propAVEESIZE:
	  return new SizeConverter();
	case (Int32) propType.propAVEEPOINT:
	  return new PointConverter();
	case (Int32) propType.propAVEEPROPLIST:
	  return new VeePropListConverter();
        case (Int32) propType.propAPOINTTYPE:  
	  return new VeePointTypeConverter();
	case (Int32) propType.propAPICTURE:	
	  return new VeePictureConverter();

	case (Int32) propType.propANUMBERFORMAT:
	  return new VeeNumberFormatConverter();
	case (Int32) propType.propANUMBERFORMATRECORD:
	  return new VeeNumberFormatRecordConverter();

	case (Int32) propType.propAVEEXYSCALES:
	  return new VeeXyScalesConverter();
      } // end switch

      // For example, propAREAL64 reaches here and gets the framework's converter for Double.
      return base.Converter;
    }
  }
  
  /// <summary>
  /// Chooses a popup editor by native kind. A property list breaks out to the base lookup instead
  /// of getting a custom editor, so it relies on its converter for display.
  /// </summary>
  public override unsafe Object GetEditor(Type editorBaseType)
  {
    switch(this.m_pVeeProperty->mPropBits)
    {
      case (Int32) propType.propAAREAFILLTYPE:
	  return new VeeColorEditor();
      case (Int32) propType.propAFONT:
      case (Int32) propType.propBFONT:
         // return a font editor
	  return new VeeFontEditor();
      
      case (Int32) propType.propAVEEPROPLIST:
	  break;

      case (Int32) propType.propALINETYPE:
        return new VeeLineTypeEditor();
      case (Int32) propType.propAPOINTTYPE:  
        return new VeePointTypeEditor();
      case (Int32) propType.propAPICTURE:	
        return new VeePictureEditor();
      case (Int32) propType.propANUMBERFORMAT:
        return new VeeNumberFormatEditor();
      case (Int32) propType.propANUMBERFORMATRECORD:
        return new VeeNumberFormatRecordEditor();
      case (Int32) propType.propAVEEXYSCALES:
        return new VeeXyScalesEditor();
    }
    return base.GetEditor(editorBaseType);
  }
  
  /// <summary>
  /// Always false, so the grid never shows a value in bold as changed from its default.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool ShouldSerializeValue(Object component) 
  {
    return false;
  }

  /// <summary>
  /// Resetting is offered only when the native record carries a non-null mDefaultValue pointer.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public override unsafe bool CanResetValue(Object component) 
  {
      return (m_pVeeProperty->mDefaultValue!=null)?true:false;
  }

  public override void ResetValue(Object component) 
  {
  }

  /// <summary>
  /// The component must be a VeePropertyProxy, or the cast throws. The value is written to the
  /// proxy's native owner using this descriptor's record, and the enum list is passed along with
  /// it.
  /// </summary>
  public override unsafe void SetValue(Object component, Object value) 
  {
    // Get the real _property object and use our 'set' function to set it.
    void* propObj = ((VeePropertyProxy)component).RealPropertyOwner;
    // The flag marks the write as coming from the grid. The finally block clears it even when
    // SetValueCore throws, so later calls are not mistaken for grid calls.
    Module.s_DebugInCallFromMSPropGrid = true;
    try
    {
      SetValueCore(propObj, m_pVeeProperty, null, value, m_enumValuesSortedList);
    }
    finally
    {
      Module.s_DebugInCallFromMSPropGrid = false;
    }
  }
  
  
  
  /// <summary>
  /// These overloads pass straight through to the base descriptor without adding anything.
  /// </summary>
  public override PropertyDescriptorCollection GetChildProperties(Object __unnamed000,  Attribute[] __unnamed001)
  {
      return base.GetChildProperties(__unnamed000, __unnamed001);
  }
  public PropertyDescriptorCollection GetChildProperties(Object __unnamed000)
  {
      return base.GetChildProperties(__unnamed000);
  }
  public PropertyDescriptorCollection GetChildProperties(Attribute[] __unnamed000)
  {
      return base.GetChildProperties(__unnamed000);
  }
  public PropertyDescriptorCollection GetChildProperties()
  {
      return base.GetChildProperties();
  }
  
  unsafe _property* m_pVeeProperty;
  string m_displayName;
  bool m_readOnly;
  /// <summary>
  /// Set only for the two enum kinds and read by Converter to build the list of names.
  /// </summary>
  SortedList m_enumValuesSortedList;
  Int32 m_traceIndex;
  /// <summary>
  /// Set only for propAVEEPROPLIST.
  /// </summary>
  VeePropList m_subPropList;
  /// <summary>
  /// Set only for propAVEEPROPLISTARRAY.
  /// </summary>
  System.Array m_propDescArray;
}



// the thing that gets fed to the control. This has latebound props listed, and
// basically wraps a real thing

public partial class VeePropertyProxy: ICustomTypeDescriptor
{
  /// <summary>
  /// Builds the descriptor list from the owner with SetupProperties.
  /// </summary>
  public unsafe VeePropertyProxy(void* realPropertyOwner)
  {
    // hold on to the 'real' property holder.
    m_realPropertyOwner = realPropertyOwner;
    SetupProperties();
  }
  /// <summary>
  /// Uses descriptors the caller has already built, so SetupProperties is not run here.
  /// </summary>
  public unsafe VeePropertyProxy(void* realPropertyOwner, VeePropertyDescriptor[] props)
  {
    // hold on to the 'real' property holder.
    m_realPropertyOwner = realPropertyOwner;
    m_propertyCollection = new PropertyDescriptorCollection(props);
  }
  
  /// <summary>
  /// Passing null yields an empty attribute collection.
  /// </summary>
  public virtual System.ComponentModel.AttributeCollection GetAttributes()
  {
    return new System.ComponentModel.AttributeCollection(null);
  }
  
  public unsafe void* RealPropertyOwner
  {
    get
    {    
      return m_realPropertyOwner;
    }
    set
    {
      // The list is rebuilt only when the pointer actually changes. Assigning the same owner again
      // keeps the existing descriptors and any state they hold.
      if((Int32)value != (Int32)m_realPropertyOwner)
      {
        m_realPropertyOwner = value;
        SetupProperties();
      }
    }
  }
  
  public virtual String GetClassName()
  {
    return "Don't Know Class Name";
  }
		
  public virtual String GetComponentName()
  {
    return "Don't Know Component Name";
  }
  
  /// <summary>
  /// The grid receives the same collection object on every call.
  /// </summary>
  public virtual PropertyDescriptorCollection GetProperties()
  {
    return m_propertyCollection;
  }

  /// <summary>
  /// The filter is ignored, so attribute-based filtering never removes a descriptor here.
  /// </summary>
  public virtual PropertyDescriptorCollection GetProperties(Attribute[] filter)
  {
    return m_propertyCollection;
  }

  public virtual TypeConverter GetConverter()
  {
    return null;
  }

  public virtual EventDescriptor GetDefaultEvent()
  {
    return null;
  }

  public virtual EventDescriptorCollection GetEvents()
  {
    return EventDescriptorCollection.Empty;
  }

  public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
  {
    return EventDescriptorCollection.Empty;
  }

  /// <summary>
  /// Returns the first descriptor whose native mDefault is nonzero. For example, with flags 0, 1, 1
  /// the second descriptor is returned, and with all zero the result is null. Every entry is
  /// assumed to be a VeePropertyDescriptor.
  /// </summary>
  public virtual unsafe PropertyDescriptor GetDefaultProperty()
  {
    // return the 'default' property.

    PropertyDescriptor retDesc = null;
    for(Int32 i=0; i < m_propertyCollection.Count; i++)
    {
      retDesc = (PropertyDescriptor)m_propertyCollection[i];
      if(((VeePropertyDescriptor)retDesc).VeeProperty->mDefault != 0)
        return retDesc;
    }
    return null;
  }

  public virtual Object GetEditor(Type editorBaseType)
  {
      return null;
  }
  
  /// <summary>
  /// Returning the proxy is what lets SetValue cast its component to VeePropertyProxy and reach
  /// RealPropertyOwner.
  /// </summary>
  public virtual Object GetPropertyOwner(PropertyDescriptor pd)
  {
    return this;
  }
   
  unsafe void* m_realPropertyOwner;
  PropertyDescriptorCollection m_propertyCollection;
  

}


// converter - make ASCII color names there.

public class VeeColorConverter: TypeConverter
{
  /// <summary>
  /// Converts between colour names typed or shown in the grid and host colour indices.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertFrom(context, sourceType);
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
  {
    if (destinationType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertTo(context, destinationType);
  }
  
  public override unsafe Object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value) 
  {
    if (value.GetType() == typeof(String)) 
    {
      // The name is copied into a temporary ANSI buffer for the host lookup. The buffer is freed
      // before the result is checked, so it is released even on the throw path.
      IntPtr colorName = Marshal.StringToHGlobalAnsi((String)(value));
      SByte* colorNameStr = (SByte*)colorName.ToPointer();
      Int32 colorIndex = Module.colorIndexForName(colorNameStr);
      Marshal.FreeHGlobal(new IntPtr(colorNameStr));
      
      // A result of -1 means the name is unknown. The ArgumentException is what the grid reports
      // as an invalid value.
      if(colorIndex == -1)
      {
              throw new ArgumentException("Invalid color name");
      }
      
      return colorIndex;
    }
    return base.ConvertFrom(context, culture, value);
  }

  public override unsafe Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
  {
    // The value is a host colour index; the host names it.
    if (destinationType == typeof(String) && value is Int32)
    {
      return Marshal.PtrToStringAnsi(new IntPtr(Module.nameForVeeColorIndex((Int32)value)));
    }
    return base.ConvertTo(context, culture, value, destinationType);
  }
    
}

public partial class VeeColorControl: ListBox
{
  /// <summary>
  /// Row 0 is the default row: empty when there is no default, otherwise the default's name with "
  /// (Default)". The standard names follow from row 1, so colour index k sits at row k+1, which is
  /// the same mapping SelectedColorIndex reverses.
  /// </summary>
  public unsafe VeeColorControl(Int32 currentColorIndex, Int32 defaultColorIndex)
  {
    m_defaultColorIndex = defaultColorIndex;
    
    DrawMode = DrawMode.OwnerDrawFixed;
    BorderStyle = BorderStyle.FixedSingle;
    
    // The standard table is loaded once and shared by all instances through static fields.
    if(s_standardColorNames==null)
      GetStandardColorInfo();
    
    // When the default index is -1, an empty entry still occupies row 0 so the k+1 row offset
    // holds.
    if(defaultColorIndex == -1)
      Items.Add(String.Empty);
    else
    {
      IntPtr defaultName = new IntPtr((Int32)Module.nameForVeeColorIndex(defaultColorIndex));
      String defNameStr = Marshal.PtrToStringAnsi(defaultName);
      defNameStr += " (Default)";
      Items.Add(defNameStr);
    }
    for(Int32 i=0; i < s_standardColorNames.Length; i++)
      Items.Add(s_standardColorNames[i]);
      
    // A current index of -1 leaves nothing selected. For example, with current 4, default 2 and 16
    // standard names, Items.Count is 17, and 5 < 17 selects row 5. If current equals the default,
    // or current+1 is past the end, row 0 is selected.
    if(currentColorIndex != -1)
    {
      if((currentColorIndex != defaultColorIndex) && currentColorIndex + 1 < Items.Count)
        SelectedIndex = currentColorIndex+1;
      else
        SelectedIndex = 0;
    }
        
  }
  
  // Get the 'standard' colors and their
  // actual rgb values.
  
  public static Int32[] StandardColorRgbs()
  {
    // The shared table is loaded when the names array is still null, and then the RGB array is
    // returned.
    if(s_standardColorNames==null)
	GetStandardColorInfo();
    return s_standardColorRgbs;
  }

  /// <summary>
  /// Row 0 gives back the default index, which may be -1. No selection (-1) gives -2. Row k gives
  /// k-1; for example, row 5 gives colour index 4.
  /// </summary>
  public Int32 SelectedColorIndex
  {
    get
    {
      Int32 iIndex = SelectedIndex;
      if(iIndex==0)
      {
        return m_defaultColorIndex;
      }
      else
        return iIndex-1; // remember that first entry is for 'default color'
    }
  }  
  
  /// <summary>
  /// A left click is turned into an Enter keystroke, so a single click on a row acts like pressing
  /// Enter on the list.
  /// </summary>
  protected override void OnMouseUp(MouseEventArgs e)
  {
    if (e.Button == MouseButtons.Left)
      System.Windows.Forms.SendKeys.Send("{Enter}");

    base.OnMouseUp (e);
  }
  
  Int32 m_defaultColorIndex;
  static String[] s_standardColorNames;
  static Int32[]  s_standardColorRgbs;
}

// The editor thats dropped down when you click on the right button is the VeeColorControl, a listbox.

public class VeeColorEditor: UITypeEditor
{
  /// <summary>
  /// The list drops down under the grid row rather than opening a modal dialog.
  /// </summary>
  public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
  {
    return UITypeEditorEditStyle.DropDown;
  }

  /// <summary>
  /// Returning true makes the grid call PaintValue to draw a swatch beside the value.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetPaintValueSupported(ITypeDescriptorContext context)
  {
    return true;
  }

  /// <summary>
  /// If the editor service, a VeePropertyDescriptor or a VeePropertyProxy is missing, the value
  /// comes back unchanged.
  /// </summary>
  public override unsafe Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
  {
    System.Windows.Forms.Design.IWindowsFormsEditorService editorService =
      (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
    VeePropertyDescriptor descriptor = context.PropertyDescriptor as VeePropertyDescriptor;
    VeePropertyProxy proxy = context.Instance as VeePropertyProxy;
    if (editorService == null || descriptor == null || proxy == null)
      return value;
    // The default colour is looked up from the native record together with the receiver the host
    // returns for this owner and record.
    Int32 defaultColorIndex = Module.getDefaultPropertyValueColorIndex(descriptor.VeeProperty,
      Module.propertyReceiverForProperty(proxy.RealPropertyOwner, descriptor.VeeProperty));
    // The value must be a boxed Int32 colour index, or the cast throws.
    VeeColorControl colorControl = new VeeColorControl((Int32)value, defaultColorIndex);
    // This call blocks until the drop-down closes.
    editorService.DropDownControl(colorControl);
    Int32 selected = colorControl.SelectedColorIndex;
    // -2: nothing chosen; -1: the empty default row.
    return (selected >= 0) ? selected : value;
  }

  /// <summary>
  /// Values that are not Int32 paint nothing. The host supplies the RGB parts through pointers, and
  /// the brush is disposed after the fill.
  /// </summary>
  public override unsafe void PaintValue(PaintValueEventArgs e)
  {
    if (e.Value is Int32)
    {
      Int32 r, g, b;
      Module.getRgbOfColorIndex((Int32)e.Value, &r, &g, &b);
      using (SolidBrush brush = new SolidBrush(Color.FromArgb(r, g, b)))
        e.Graphics.FillRectangle(brush, e.Bounds);
    }
  }
}



/////////////////////////////////////////////////////////////////////////////////
//
//	VeeFont: implementation of PropertyValue for VEE Font, which is the public
//	/internal font format definition.

[TypeConverter(typeof(VeeFontConverter)),
 EditorAttribute(typeof(VeeFontEditor), typeof(UITypeEditor))]
public class VeeFont
{
  /// <summary>
  /// Holds a copy of what the host reports for a font index and its default. Setting Name, Size,
  /// Bold or Italic changes only this object.
  /// </summary>
  public VeeFont( Int32 curFontIndex, String name, Int16 size, [MarshalAs(UnmanagedType.U1)]bool bold, [MarshalAs(UnmanagedType.U1)]bool italic, 
		  Int32 defFontIndex, String defaultName, [MarshalAs(UnmanagedType.U1)]bool bReadOnly, [MarshalAs(UnmanagedType.U1)]bool allowResize )
  {
    m_currentFontIndex = curFontIndex;
    m_name = name;
    m_size = size;
    m_bold = bold;
    m_italic = italic;
    m_defaultFontIndex = defFontIndex;
    m_defaultName = defaultName;
    m_readOnly = bReadOnly;
    m_allowResize = allowResize;
  }

  /// <summary>
  /// Only the two indices are compared. Two fonts with indices 3 and 1 are equal even if one has
  /// had its Name or Size changed through the setters.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(Object obj)
  {
    if(obj != null && GetType() == obj.GetType())
    {
      VeeFont testObj = (VeeFont)obj;
      if(m_currentFontIndex == testObj.CurrentFontIndex &&
	 m_defaultFontIndex == testObj.DefaultFontIndex) 
	 return true;
      else 
	 return false;
    }
    else
      return false;
  }
  
  
  public Int32  CurrentFontIndex
  { get{return m_currentFontIndex;} }
  
  public Int32 DefaultFontIndex
  { get{return m_defaultFontIndex;} }

  public String DefaultFontName
  { get{return m_defaultName;} }

  /// <summary>
  /// True when the current index equals the default index. VeeFontConverter uses this to append "
  /// (Default)".
  /// </summary>
  public Boolean IsProperty
  { get{return (m_currentFontIndex == m_defaultFontIndex)?true:false;} }
  
  /// <summary>
  /// RefreshProperties.Repaint makes the grid repaint the row after this value changes.
  /// </summary>
  [ RefreshProperties(RefreshProperties.Repaint)]
	  public String Name
  { 
    get{return m_name;}  
    set{ m_name=value; }
  }

  [RefreshProperties(RefreshProperties.Repaint)]
	  public Int16 Size
  { 
    get{return m_size;}
    set{ m_size = value; }
  }

  [ RefreshProperties(RefreshProperties.Repaint)]
	  public Boolean Bold
  { 
    get{return m_bold;}
    set { m_bold=value; }
  }
  
  [ RefreshProperties(RefreshProperties.Repaint)]
	  public Boolean Italic
  { 
    get{return m_italic;}
    set{ m_italic=value; }
  }

  public Boolean ReadOnly
  { get{return m_readOnly;} }
  
  public Boolean AllowResize
  { get{return m_allowResize;} }
  
  /// <summary>
  /// A single static flag shared by all fonts. VeeFontEditor sets it after the dialog, and the
  /// parameterless overload reads it back.
  /// </summary>
  public static void DoResize ([MarshalAs(UnmanagedType.U1)]bool bVal)
  {
      s_doResize = bVal;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public static bool DoResize()
  {
      return s_doResize;
  }
  
  private static bool s_doResize = false;
  
  private Int32   m_currentFontIndex;
  private Int32   m_defaultFontIndex;
  private String  m_defaultName;
  private String  m_name;
  private Int16   m_size;
  private Boolean m_bold;
  private Boolean m_italic;
  private Boolean m_readOnly;
  private Boolean m_allowResize;
}

// This converter takes a font and dumps out it's info as a string.

public class VeeFontConverter : TypeConverter
{
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
  {
    // This enables us to take an font and view it as a string.
    if (destinationType == typeof(String)) 
    {
      return true;
    }
    return base.CanConvertTo(context, destinationType);
  }

  /// <summary>
  /// Builds a line such as "Sans, 10, Bold" from the name and size, adding Bold and Italic only
  /// when they are set. " (Default)" is appended when IsProperty is true.
  /// </summary>
  public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
  {
    if (destinationType == typeof(String) && value is VeeFont)
    {
      VeeFont font = (VeeFont)value;
      String text = font.Name + ", " + font.Size;
      if (font.Bold)
        text += ", Bold";
      if (font.Italic)
        text += ", Italic";
      return font.IsProperty ? text + " (Default)" : text;
    }
    return base.ConvertTo(context, culture, value, destinationType);
  }

}

// You click get a font picker if you click on the button.

public class VeeFontEditor: UITypeEditor
{
  public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
  {
    return UITypeEditorEditStyle.Modal; // popup when button is clicked.
  }

  /// <summary>
  /// The value must be a VeeFont, or the cast throws.
  /// </summary>
  public override unsafe Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
  {
    VeeFont font = (VeeFont)value;
    Int32 fontIndex = font.CurrentFontIndex;
    bool doResize = false;
    // The dialog receives the current and default indices, and writes the chosen index and the
    // resize choice back through the pointers. A false result leaves the original value unchanged.
    if (Module.ShowOldVeeFontDialog(font.CurrentFontIndex, font.DefaultFontIndex, &fontIndex, font.ReadOnly, font.AllowResize, &doResize))
    {
      VeeFont.DoResize(doResize);
      // A new VeeFont is built from the host, so the grid sees a new object. Because Equals
      // compares only indices, choosing the same index again still compares equal.
      value = FontForIndex(fontIndex, font.DefaultFontIndex, font.ReadOnly, font.AllowResize);
    }
    return value;
  }

  /// <summary>A VeeFont holding what the host knows of a font index and its default.</summary>
  public static unsafe VeeFont FontForIndex(Int32 fontIndex, Int32 defaultFontIndex, bool readOnly, bool allowResize)
  {
    // The name, size, bold and italic flags are queried from the host for fontIndex, and the
    // default name is queried for defaultFontIndex. The readOnly and allowResize flags are passed
    // through unchanged.
    return new VeeFont(fontIndex, Marshal.PtrToStringAnsi(new IntPtr(Module.getFontNameFromFontIndex(fontIndex))),
                       Module.getFontSizeFromFontIndex(fontIndex), Module.getFontBoldFromFontIndex(fontIndex),
                       Module.getFontItalicFromFontIndex(fontIndex), defaultFontIndex,
                       Marshal.PtrToStringAnsi(new IntPtr(Module.getFontNameFromFontIndex(defaultFontIndex))), readOnly, allowResize);
  }

}


/////////////////////////////////////////////////////////////////////////////////
//
//	VeeEnumConverter
//
//	This takes a list of enum Strings and returns them as an editable list.
//	This is where we do the composite of 'enum' and 'enum string' into one.
//

public class VeeEnumConverter: TypeConverter
{
  /// <summary>
  /// Copies the sorted list's values in key order into a StringCollection and drops the keys. Every
  /// value must be a String, or the cast throws. An empty list gives an empty drop-down.
  /// </summary>
  public VeeEnumConverter(SortedList enumList)
  {
    Int32 sizeData = enumList.Count;
    m_enumValuesCollection = new StringCollection();
    String curString;
    IList valueList = enumList.GetValueList();
    for (Int32 i = 0; i < sizeData; i++)
    {
      curString = (String)valueList[i];
      m_enumValuesCollection.Add(curString);
    }
  }

  /// <summary>
  /// Returning true makes the grid offer the names as a drop-down list. Exclusivity is not
  /// overridden, so the base converter reports the list as not exclusive.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
  {
    return true;
  }

  /// <summary>
  /// The collection is built once in the constructor and wrapped anew on each call.
  /// </summary>
  public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
  {
    return new StandardValuesCollection(m_enumValuesCollection);
  }
  
  private StringCollection m_enumValuesCollection;
}

/////////////////////////////////////////////////////////////////////////////////
//
//	Point and Size classes - no embedded resizer even, so we genarate our own
//	classes with the property accesors CAPPED, so that the property inspector
//	is happy.
//

[StructLayout(LayoutKind.Sequential)]
public struct Vee2Int32s
{
  /// <summary>
  /// X and Y are properties rather than public fields because the grid only lists properties, and
  /// they are the child rows the expandable converter shows.
  /// </summary>
  public Vee2Int32s(Int32 x, Int32 y)
  {
    m_xval = x;
    m_yval = y;
  }

  public Int32 X
  {
    set
    {
      m_xval = value;
    }
    get
    {
      return m_xval;
    }
  }


  public Int32 Y
  {
    set
    {
      m_yval = value;
    }
    get
    {
      return m_yval;
    }
  }
  
  private Int32 m_xval;
  private Int32 m_yval;
}

// converter - displays x: y: on the line.

public class Vee2Int32sConverter: ExpandableObjectConverter
{
  /// <summary>
  /// The base expandable converter, together with GetPropertiesSupported, shows X and Y as child
  /// rows under the value.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertFrom(context, sourceType);
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertTo(context, sourceType);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetPropertiesSupported(ITypeDescriptorContext context)
  {
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
  {
      return true;
  }
  
}

/// <summary>
/// The same layout as Vee2Int32s, holding a Double pair.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct Vee2Real64s
{
  public Vee2Real64s(Double x, Double y)
  {
    m_xval = x;
    m_yval = y;
  }

  public Double X
  {
    set
    {
      m_xval = value;
    }
    get
    {
      return m_xval;
    }
  }


  public Double Y
  {
    set
    {
      m_yval = value;
    }
    get
    {
      return m_yval;
    }
  }

  private Double m_xval;
  private Double m_yval;
  
}

/// <summary>
/// The same expandable behaviour as Vee2Int32sConverter, applied to the Double pair.
/// </summary>
public class Vee2Real64sConverter: ExpandableObjectConverter
{
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertFrom(context, sourceType);
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertTo(context, sourceType);
  }
  

  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetPropertiesSupported(ITypeDescriptorContext context)
  {
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
  {
      return true;
  }
  
}

/////////////////////////////////////////////////////////////////////////////////
//
//	VeeComplex and VeePComplex structures - no embedded resizer even, so we generate our own
//	classes with the property accesors CAPPED, so that the property inspector
//	is happy.
//

[StructLayout(LayoutKind.Sequential)]
public struct VeeComplex
{
  /// <summary>
  /// Stores the real and imaginary parts, exposed as properties for expansion in the grid.
  /// </summary>
  public VeeComplex(Double rVal, Double iVal)
  {
    m_realVal = rVal;
    m_imagVal = iVal;
  }

  public Double Real
  {
    set
    {
      m_realVal = value;
    }
    get
    {
      return m_realVal;
    }
  }


  public Double Imag
  {
    set
    {
      m_imagVal = value;
    }
    get
    {
      return m_imagVal;
    }
  }
  
  private Double m_realVal;
  private Double m_imagVal;
  
}

// converter - displays r: im: on the line.

public class VeeComplexConverter: ExpandableObjectConverter
{
  /// <summary>
  /// Shows Real and Imag as child rows through the base expandable converter.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertFrom(context, sourceType);
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertTo(context, sourceType);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetPropertiesSupported(ITypeDescriptorContext context)
  {
    return true;
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
  {
      return true;
  }
  
  
}

[StructLayout(LayoutKind.Sequential)]
public struct VeePComplex
{
  /// <summary>
  /// Stores a magnitude and a phase, exposed as Mag and Phase child rows.
  /// </summary>
  public VeePComplex(Double mVal, Double pVal)
  {
    m_magVal = mVal;
    m_phaseVal = pVal;
  }

  public Double Mag
  {
    set
    {
      m_magVal = value;
    }
    get
    {
      return m_magVal;
    }
  }


  public Double Phase
  {
    set
    {
      m_phaseVal = value;
    }
    get
    {
      return m_phaseVal;
    }
  }

  private Double m_magVal;
  private Double m_phaseVal;

}

/// <summary>
/// Shows Mag and Phase as child rows through the base expandable converter.
/// </summary>
public class VeePComplexConverter: ExpandableObjectConverter
{
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertFrom(context, sourceType);
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType) 
  {
    if (sourceType == typeof(string)) 
    {
      return true;
    }
    return base.CanConvertTo(context, sourceType);
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetPropertiesSupported(ITypeDescriptorContext context)
  {
    return true;
  }
  
  [return: MarshalAs(UnmanagedType.U1)]
  public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
  {
      return true;
  }
}

///////////////////////////////////////////////////////////
// Implememnt the VeePicture class.

public class VeePicture
{
  /// <summary>
  /// There are only getters, so this object cannot be changed after it is constructed. A different
  /// picture needs a new VeePicture.
  /// </summary>
  public VeePicture(String fileName, SByte mode, Int16 availModes, String helpLinkName, [MarshalAs(UnmanagedType.U1)]bool bDisableFileEditing, [MarshalAs(UnmanagedType.U1)]bool bReadOnly)
  {
    m_fileName            = fileName;
    m_mode		  = mode;
    m_availableModes      = availModes;
    m_helpLinkName        = helpLinkName;
    m_bDisableFileEditing = bDisableFileEditing;
    m_readOnly            = bReadOnly;
  }
  
  public String FileName
  { get{return this.m_fileName;} }

  public SByte Mode
  { get{return this.m_mode;} }
  
  public Int16 AvailableModes
  { get{return this.m_availableModes;} }

  public String HelpLinkName
  { get{return this.m_helpLinkName;} }

  public Boolean DisableFileEditing
  { get{return this.m_bDisableFileEditing;} }

  public Boolean ReadOnly
  { get{return this.m_readOnly;} }

  private String m_fileName; 
  private SByte m_mode;
  private Int16 m_availableModes;
  private String m_helpLinkName;
  private Boolean m_bDisableFileEditing;
  private Boolean m_readOnly;
};

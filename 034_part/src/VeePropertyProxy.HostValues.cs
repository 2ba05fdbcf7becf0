/*
 * Moves host property values to and from the property grid by switching on each property's
 * mPropBits kind. GetValue turns host getter results into managed values such as Size, Point,
 * VeeComplex or VeePicture, and SetValueCore unpacks them again for the matching host setter. Both
 * first resolve the receiver object with propertyReceiverForProperty and pass it to every host
 * call. DescriptorsFor walks a carrier's property table, skips entries that are not browsable, and
 * collects enum value/name pairs; for property lists it calls itself on each sub-object, and
 * SetupProperties wraps the carrier's result in the proxy's collection. GetStandardColorInfo
 * copies the host's standard colour values and names into static arrays, and OnDrawItem uses them
 * to paint each row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// The rest of the property grid plumbing: reading and writing host property values, building the
// descriptors of a host object, and the standard colour list.
public partial class VeePropertyDescriptor
{
  /// <summary>
  /// Reads the value from the host object the proxy wraps, as the type PropertyType names. Property
  /// lists are held here and need no host call.
  /// </summary>
  public override unsafe Object GetValue(Object component)
  {
    _property* p = m_pVeeProperty;
    // Property lists come from the fields filled when the descriptor was built, so they need no
    // receiver lookup.
    switch(p->mPropBits)
    {
      case (Int32) propType.propAVEEPROPLIST:
        return m_subPropList;
      case (Int32) propType.propAVEEPROPLISTARRAY:
        return m_propDescArray;
    }
    // The component must be a VeePropertyProxy, or this cast throws.
    void* r = Module.propertyReceiverForProperty(((VeePropertyProxy)component).RealPropertyOwner, p);
    switch(p->mPropBits)
    {
      case (Int32) propType.propASTRING:
      case (Int32) propType.propCSTRING:
      case (Int32) propType.propAPROPENUM_ITEMCHOICE:
        return AnsiString(Module.getPropertyValueAnsiString(p, r));
      case (Int32) propType.propBSTRING:
        // BSTRING values are quoted for display; SetValueCore unquotes them on the way back, so
        // the host keeps its unquoted form.
        return AnsiString(Module.quoteStr(Module.getPropertyValueAnsiString(p, r)));
      case (Int32) propType.propAPROPENUM:
        // The host returns the raw enum value, which is a key of the sorted list; the lookup by
        // key gives the display name, or null if that key is absent.
        return (String)m_enumValuesSortedList[Module.getPropertyValueInt32(p, r)];
      case (Int32) propType.propAREAL64:
        return Module.getPropertyValueDouble(p, r);
      case (Int32) propType.propABOOLEAN:
        return Module.getPropertyValueBoolean(p, r);
      case (Int32) propType.propAINT32:
      case (Int32) propType.propAPOINTTYPE:
        return Module.getPropertyValueInt32(p, r);
      case (Int32) propType.propALINETYPE:
        // The grid sees a line type as a converter index; SetValueCore maps it back with
        // LineTypeForIndex.
        return VeeLineTypeConverter.IndexForLineType(Module.getPropertyValueInt32(p, r));
      case (Int32) propType.propAAREAFILLTYPE:
        return Module.getPropertyValueColorIndex(p, r);
      case (Int32) propType.propAFONT:
      case (Int32) propType.propBFONT:
        // Both the current and the default font index are passed; the last argument is true only
        // for propAFONT.
        return VeeFontEditor.FontForIndex(Module.getPropertyValueFontIndex(p, r), Module.getDefaultPropertyValueFontIndex(p, r),
                                          m_readOnly, p->mPropBits == (Int32) propType.propAFONT);
      case (Int32) propType.propAVEE2INT32S:
      {
        Int32 x, y;
        Module.getPropertyValue2Int32s(p, r, &x, &y);
        return new Vee2Int32s(x, y);
      }
      case (Int32) propType.propAVEE2REAL64S:
      case (Int32) propType.propAVEECOMPLEX:
      case (Int32) propType.propAVEEPCOMPLEX:
      {
        Double x, y;
        Module.getPropertyValue2Real64s(p, r, &x, &y);
        if (p->mPropBits == (Int32) propType.propAVEECOMPLEX)
          return new VeeComplex(x, y);
        if (p->mPropBits == (Int32) propType.propAVEEPCOMPLEX)
          return new VeePComplex(x, y);
        return new Vee2Real64s(x, y);
      }
      case (Int32) propType.propAVEESIZE:
      case (Int32) propType.propAVEEPOINT:
      {
        // Packed as two 16-bit halves: x (width) low, y (height) high.
        UInt32 packed = Module.getPropertyValueSizeLocation(p, r);
        // Each 16-bit half is sign-extended through Int16, so packed 0xFFFE0064 gives x = 100 and
        // y = -2.
        Int32 x = (Int16)(packed & 0xFFFF), y = (Int16)(packed >> 16);
        if (p->mPropBits == (Int32) propType.propAVEESIZE)
          return new Size(x, y);
        return new Point(x, y);
      }
      case (Int32) propType.propAPICTURE:
      {
        // The out values start as null, zero or false, so anything the host leaves unset reads as
        // that; a null name pointer becomes a null string.
        sbyte* fileName = null, helpLinkName = null;
        sbyte mode = 0;
        Int16 availModes = 0;
        bool disableFileEditing = false;
        Module.getPropertyValuePicture(p, r, &fileName, &mode, &availModes, &helpLinkName, &disableFileEditing);
        return new VeePicture(AnsiString(fileName), mode, availModes, AnsiString(helpLinkName), disableFileEditing, m_readOnly);
      }
      case (Int32) propType.propANUMBERFORMAT:
      {
        void* view = null;
        bool showInt = false, showReal = false;
        sbyte* helpLinkName = null, extraTitle = null;
        Int32 offset = 0;
        Module.getPropertyValueNumberFormat(p, r, &view, &showInt, &showReal, &helpLinkName, &extraTitle, &offset);
        return new VeeNumberFormat(showReal, showInt, view, AnsiString(helpLinkName), AnsiString(extraTitle), offset, m_readOnly);
      }
      case (Int32) propType.propANUMBERFORMATRECORD:
      {
        void* view = null;
        sbyte* helpLinkName = null;
        Module.getPropertyValueNumberFormatRecord(p, r, &view, &helpLinkName);
        return new VeeNumberFormatRecord(view, AnsiString(helpLinkName), m_readOnly);
      }
      case (Int32) propType.propAVEEXYSCALES:
      {
        void* view = null;
        sbyte* helpLinkName = null;
        Module.getPropertyValueXyScales(p, r, &view, &helpLinkName);
        return new VeeXyScales(view, AnsiString(helpLinkName), m_readOnly);
      }
    }
    // Kinds with no case here yield null.
    return null;
  }

  /// <summary>
  /// Writes value to the host object (also the undo path), then repaints its view. A colour name or
  /// enum string the host does not know throws ArgumentException.
  /// </summary>
  public static unsafe void SetValueCore(void* propertyOwner, _property* p, Object oldValue, Object value, SortedList enumValuesSortedList)
  {
    // This static path takes the raw owner pointer rather than a proxy.
    void* r = Module.propertyReceiverForProperty(propertyOwner, p);
    if (value == null)
    {
      // A null value clears the property and skips the switch, but the repaint below still runs.
      Module.setPropertyValueNoValue(p, r);
    }
    else
    switch(p->mPropBits)
    {
      case (Int32) propType.propASTRING:
      case (Int32) propType.propBSTRING:
      case (Int32) propType.propCSTRING:
      case (Int32) propType.propAPROPENUM_ITEMCHOICE:
      {
        IntPtr str = Marshal.StringToHGlobalAnsi((String)value);
        sbyte* ansi = (sbyte*)str.ToPointer();
        if (p->mPropBits == (Int32) propType.propBSTRING)
          ansi = Module.unQuoteStr(ansi);
        Module.setPropertyValueAnsiString(p, ansi, r);
        Marshal.FreeHGlobal(str);
      } break;
      case (Int32) propType.propAPROPENUM:
      {
        // IndexOfValue searches the display names, and the key at that index is the host value
        // that gets written: with {0:"Off", 1:"On"}, "On" gives index 1 and key 1.
        Int32 index = enumValuesSortedList.IndexOfValue(value);
        if (index < 0)
          throw new ArgumentException("Invalid enum value");
        Module.setPropertyValueInt32(p, (Int32)enumValuesSortedList.GetKey(index), r);
      } break;
      case (Int32) propType.propAREAL64:
        Module.setPropertyValueDouble(p, (Double)value, r);
        break;
      case (Int32) propType.propABOOLEAN:
        Module.setPropertyValueBoolean(p, (Boolean)value, r);
        break;
      case (Int32) propType.propAINT32:
      case (Int32) propType.propAPOINTTYPE:
        Module.setPropertyValueInt32(p, (Int32)value, r);
        break;
      case (Int32) propType.propALINETYPE:
        Module.setPropertyValueInt32(p, VeeLineTypeConverter.LineTypeForIndex((Int32)value), r);
        break;
      case (Int32) propType.propAAREAFILLTYPE:
        Module.setPropertyValueColorIndex(p, (Int32)value, r);
        break;
      case (Int32) propType.propAFONT:
      case (Int32) propType.propBFONT:
        // After a font change, VeeFont.DoResize decides whether the carrier's default extent is
        // recomputed.
        Module.setPropertyValueFontIndex(p, ((VeeFont)value).CurrentFontIndex, r);
        if (VeeFont.DoResize())
          Module.setCarrierDefaultExtent(propertyOwner);
        break;
      case (Int32) propType.propAVEE2INT32S:
        Module.setPropertyValue2Int32s(p, ((Vee2Int32s)value).X, ((Vee2Int32s)value).Y, r);
        break;
      case (Int32) propType.propAVEE2REAL64S:
        Module.setPropertyValue2Real64s(p, ((Vee2Real64s)value).X, ((Vee2Real64s)value).Y, r);
        break;
      case (Int32) propType.propAVEECOMPLEX:
        Module.setPropertyValue2Real64s(p, ((VeeComplex)value).Real, ((VeeComplex)value).Imag, r);
        break;
      case (Int32) propType.propAVEEPCOMPLEX:
        Module.setPropertyValue2Real64s(p, ((VeePComplex)value).Mag, ((VeePComplex)value).Phase, r);
        break;
      case (Int32) propType.propAVEESIZE:
        // Width goes in the low half and height in the high half, the reverse of the unpacking in
        // GetValue.
        Module.setPropertyValueSizeLocation(p, Pack(((Size)value).Width, ((Size)value).Height), r);
        break;
      case (Int32) propType.propAVEEPOINT:
        Module.setPropertyValueSizeLocation(p, Pack(((Point)value).X, ((Point)value).Y), r);
        break;
      case (Int32) propType.propAPICTURE:
      {
        VeePicture picture = (VeePicture)value;
        IntPtr str = Marshal.StringToHGlobalAnsi(picture.FileName);
        Module.setPropertyValuePicture(p, (sbyte*)str.ToPointer(), picture.Mode, r);
        Marshal.FreeHGlobal(str);
      } break;
      // Number formats, scales and property lists are edited in place by the host's dialogs or
      // their own children; only the repaint is left.
    }
    // Every path that does not throw ends here, including the null path and kinds with no case.
    Module.repaintViewAndSetModified(r, p);
  }

  static UInt32 Pack(Int32 low, Int32 high)
  {
    // Each half is masked to 16 bits: Pack(-2, 100) gives 0x0064FFFE, which GetValue decodes back
    // to (-2, 100). Values outside the Int16 range lose their upper bits.
    return (UInt32)(low & 0xFFFF) | ((UInt32)(high & 0xFFFF) << 16);
  }

  static unsafe String AnsiString(sbyte* str)
  {
    // A null pointer gives a null string.
    return Marshal.PtrToStringAnsi(new IntPtr(str));
  }
}

public partial class VeePropertyProxy
{
  unsafe void SetupProperties()
  {
    // Passing true selects the carrier's property table; nested lists are built with
    // propertiesForVeeObject.
    m_propertyCollection = new PropertyDescriptorCollection(DescriptorsFor(m_realPropertyOwner, true));
  }

  /// <summary>
  /// One descriptor per browsable property of a host carrier (or of a sub-object, for property
  /// lists), with its enum values and sub-lists.
  /// </summary>
  static unsafe VeePropertyDescriptor[] DescriptorsFor(void* owner, bool isCarrier)
  {
    Int32 count = 0, defaultIndex = 0;
    // Both counts are out values. defaultIndex is not read again here.
    _property** props = isCarrier ? Module.propertiesForVeeCarrier(owner, &count, &defaultIndex)
                                  : Module.propertiesForVeeObject(owner, &count, &defaultIndex);
    ArrayList descriptors = new ArrayList();
    for (Int32 i = 0; i < count; i++)
    {
      _property* p = props[i];
      void* r = Module.propertyReceiverForProperty(owner, p);
      // Skipped properties get no descriptor, so a descriptor's position need not match its index
      // in the host table.
      if (!Module.getPropertyIsBrowsable(p, r))
        continue;
      SortedList enumValues = null;
      VeePropList subList = null;
      Array subLists = null;
      switch (p->mPropBits)
      {
        case (Int32) propType.propAPROPENUM:
        case (Int32) propType.propAPROPENUM_ITEMCHOICE:
        {
          Int32* values = null;
          Int32 n = 0;
          // values and names are parallel arrays of length n. The list is keyed and sorted by host
          // value, and a repeated value keeps only its last name.
          sbyte** names = Module.getPropertyEnumValues(p, r, &values, &n);
          enumValues = new SortedList();
          for (Int32 j = 0; j < n; j++)
            enumValues[values[j]] = new String(names[j]);
        } break;
        case (Int32) propType.propAVEEPROPLIST:
        {
          void* id = Module.getPropertyValueId(p, r);
          // The recursion builds the sub-object's own descriptors, so the depth follows the host's
          // nesting of property lists.
          subList = new VeePropList(id, DescriptorsFor(id, false));
        } break;
        case (Int32) propType.propAVEEPROPLISTARRAY:
        {
          void** ids = null;
          Int32 n = 0;
          Module.getPropertyValueIdArray(p, r, &ids, &n);
          // When n is zero this is an empty array.
          subLists = new VeePropList[n];
          for (Int32 j = 0; j < n; j++)
            subLists.SetValue(new VeePropList(ids[j], DescriptorsFor(ids[j], false)), j);
        } break;
      }
      // The read-only flag is taken from the host once, when the descriptor is built.
      descriptors.Add(new VeePropertyDescriptor(p, new Attribute[0], Module.getPropertyIsReadOnly(p, r), enumValues, subList, subLists));
    }
    return (VeePropertyDescriptor[])descriptors.ToArray(typeof(VeePropertyDescriptor));
  }
}

public partial class VeeColorControl
{
  static unsafe void GetStandardColorInfo()
  {
    Int32 count = 0;
    // The host's values are copied into managed arrays, so the statics do not point into host
    // memory.
    Int32* rgbs = Module.getStandardColorRgbs(&count);
    Int32[] standardRgbs = new Int32[count];
    for (Int32 i = 0; i < count; i++)
      standardRgbs[i] = rgbs[i];
    // count is reused, so each array gets the length reported by its own call.
    sbyte** names = Module.getStandardColorNames(&count);
    String[] standardNames = new String[count];
    for (Int32 i = 0; i < count; i++)
      standardNames[i] = new String(names[i]);
    // Both statics are assigned only after both arrays are complete.
    s_standardColorRgbs = standardRgbs;
    s_standardColorNames = standardNames;
  }

  /// <summary>Each row shows a swatch of its colour (host COLORREF values) and the name.</summary>
  protected override void OnDrawItem(DrawItemEventArgs e)
  {
    e.DrawBackground();
    e.DrawFocusRectangle();
    if (e.Index < 0)
      return;
    // Row 0 shows the control's default colour, and row k shows standard colour k-1; for example,
    // row 3 draws colour 2.
    Int32 colorIndex = (e.Index == 0) ? m_defaultColorIndex : e.Index - 1;
    Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 1, 20, e.Bounds.Height - 3);
    Int32[] rgbs = StandardColorRgbs();
    // If the index is out of range, for example a negative default, no swatch is drawn but the
    // name still is.
    if (colorIndex >= 0 && colorIndex < rgbs.Length)
    {
      // FromWin32 reads the value as a COLORREF, with red in the low byte.
      using (SolidBrush brush = new SolidBrush(ColorTranslator.FromWin32(rgbs[colorIndex])))
        e.Graphics.FillRectangle(brush, swatch);
      using (Pen pen = new Pen(e.ForeColor))
        e.Graphics.DrawRectangle(pen, swatch);
    }
    using (SolidBrush textBrush = new SolidBrush(e.ForeColor))
      e.Graphics.DrawString((String)Items[e.Index], e.Font, textBrush, swatch.Right + 4, e.Bounds.Y);
  }
}

/*
 * Declares internal classes that each hold one public field named value, of a single value type:
 * Single, Boolean, Byte, and the System.Drawing types FontStyle, GraphicsUnit, KnownColor and
 * Color.
 */
using System;
using Microsoft.VisualC;

/// <summary>
/// Each class carries a RequiredAttribute that names the class itself as its argument.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttribute(typeof(__boxed_System_Single))]
internal class __boxed_System_Single
  {
   public Single value;
  }



[System.Runtime.CompilerServices.RequiredAttribute(typeof(__boxed_System_Boolean))]
internal class __boxed_System_Boolean
  {
   public Boolean value;
  }



[System.Runtime.CompilerServices.RequiredAttribute(typeof(__boxed_System_Drawing_FontStyle))]
internal class __boxed_System_Drawing_FontStyle
  {
   public System.Drawing.FontStyle value;
  }



[System.Runtime.CompilerServices.RequiredAttribute(typeof(__boxed_System_Drawing_GraphicsUnit))]
internal class __boxed_System_Drawing_GraphicsUnit
  {
   public System.Drawing.GraphicsUnit value;
  }



[System.Runtime.CompilerServices.RequiredAttribute(typeof(__boxed_System_Drawing_KnownColor))]
internal class __boxed_System_Drawing_KnownColor
  {
   public System.Drawing.KnownColor value;
  }



[System.Runtime.CompilerServices.RequiredAttribute(typeof(__boxed_System_Drawing_Color))]
internal class __boxed_System_Drawing_Color
  {
   public System.Drawing.Color value;
  }



[System.Runtime.CompilerServices.RequiredAttribute(typeof(__boxed_System_Byte))]
internal class __boxed_System_Byte
  {
   public Byte value;
  }

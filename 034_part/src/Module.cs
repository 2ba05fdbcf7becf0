/*
 * Connects a native host to .NET code: most members declare native entry points, and the method
 * bodies let native callers create and drive managed objects and edit native assembly records.
 * Managed objects such as the property grid, rich text boxes, property proxy and sample-finder
 * results reach native code as GCHandle pointers. Later calls cast those pointers back to GCHandle
 * to recover the object, and ReleaseDotNetObject frees them. Assembly records form singly linked
 * lists read by raw byte offset: the next-record pointer is at 0, type lists at 4, 8 and 12, a
 * symbol table at 16, and strings from offset 40 on. Most text box helpers return on a null handle
 * and discard exceptions, so failures are not reported back to native code.
 */
using Agilent.VEE.Utils;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;

internal partial class Module
{
	/// <summary>
	/// Each extern here is bound with MethodImplOptions.Unmanaged and PreserveSig, so a call runs
	/// native code and hands back its raw result. SuppressUnmanagedCodeSecurity drops the per-call
	/// security stack walk on these transitions.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int colorIndexForName(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* nameForVeeColorIndex(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int* getStandardColorRgbs(int* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* sc_free(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte** getStandardColorNames(int* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void getRgbOfColorIndex(int p0, int* p1, int* p2, int* p3);

	/// <summary>
	/// Native bool results are marshaled as a single byte (UnmanagedType.U1), so zero reads as
	/// false and any other byte value as true.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool getFontItalicFromFontIndex(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool getFontBoldFromFontIndex(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern short getFontSizeFromFontIndex(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* getFontNameFromFontIndex(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ShowOldVeeFontDialog(
		int p0,
		int p1,
		int* p2,
		bool p3,
		bool p4,
		bool* p5);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* baseName(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool isInstallPath(sbyte* p0, sbyte p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ShowOldVeePictureDialog(
		sbyte* p0,
		sbyte p1,
		short p2,
		sbyte* p3,
		bool p4,
		sbyte** p5,
		sbyte* p6,
		bool p7);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ShowOldVeeNumberFormatDialog(
		void* p0,
		bool p1,
		bool p2,
		sbyte* p3,
		sbyte* p4,
		int p5,
		bool p6);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ShowOldVeeNumberFormatRecordDialog(
		void* p0,
		sbyte* p1,
		bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ShowVeeXyScalesDialog(void* p0, sbyte* p1, bool p2);

	/// <summary>
	/// Property accessors share one argument order. Getters take the property descriptor, then the
	/// receiver. Setters put the new value between descriptor and receiver, as in
	/// setPropertyValueInt32(property, value, receiver).
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void getPropertyValue2Int32s(_property* p0, void* p1, int* p2, int* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void getPropertyValue2Real64s(_property* p0, void* p1, double* p2, double* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe uint getPropertyValueSizeLocation(_property* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void getPropertyValueXyScales(
		_property* p0,
		void* p1,
		void** p2,
		sbyte** p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void getPropertyValueNumberFormatRecord(
		_property* p0,
		void* p1,
		void** p2,
		sbyte** p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void getPropertyValueNumberFormat(
		_property* p0,
		void* p1,
		void** p2,
		bool* p3,
		bool* p4,
		sbyte** p5,
		sbyte** p6,
		int* p7);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void getPropertyValuePicture(
		_property* p0,
		void* p1,
		sbyte** p2,
		sbyte* p3,
		short* p4,
		sbyte** p5,
		bool* p6);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int getDefaultPropertyValueFontIndex(
		_property* p0,
		void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int getPropertyValueFontIndex(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int getPropertyValueColorIndex(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* quoteStr(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* getPropertyValueAnsiString(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool getPropertyValueBoolean(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe double getPropertyValueDouble(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int getPropertyValueInt32(_property* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void repaintViewAndSetModified(void* p0, _property* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void setCarrierDefaultExtent(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void setPropertyValueAnsiString(_property* p0, sbyte* p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* unQuoteStr(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setPropertyValueBoolean(_property* p0, bool p1, void* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setPropertyValueDouble(_property* p0, double p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void setPropertyValueColorIndex(_property* p0, int p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int getDefaultPropertyValueColorIndex(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void setPropertyValueInt32(_property* p0, int p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void setPropertyValueNoValue(_property* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setPropertyValuePicture(_property* p0, sbyte* p1, sbyte p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setPropertyValueFontIndex(_property* p0, int p1, void* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setPropertyValue2Int32s(_property* p0, int p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setPropertyValue2Real64s(_property* p0, double p1, double p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setPropertyValueSizeLocation(_property* p0, uint p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte** getPropertyEnumValues(_property* p0, void* p1, int** p2, int* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void getPropertyValueIdArray(
		_property* p0,
		void* p1,
		void*** p2,
		int* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe _property** propertiesForVeeObject(void* p0, int* p1, int* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* getPropertyValueId(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool getPropertyIsReadOnly(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool getPropertyIsBrowsable(_property* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void* propertyReceiverForProperty(void* p0, _property* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe _property** propertiesForVeeCarrier(void* p0, int* p1, int* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void notifyFocusSetTo(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void WndHandleCreated(void* p0, void* p1);

	/// <summary>
	/// Wraps the native carrier pointer in a new VeePropertyProxy and keeps it alive with a normal
	/// GCHandle. Native code gets the handle's value, not an object address, so the proxy stays
	/// reachable until that handle is freed, for example through ReleaseDotNetObject.
	/// </summary>
	public static unsafe void* CreateProxyClass(void* carrier)
	{
		GCHandle h = GCHandle.Alloc(new VeePropertyProxy(carrier));
		IntPtr result = (IntPtr)h;
		return result.ToPointer();
	}

	/// <summary>
	/// Lets native code raise a managed exception. The null-terminated byte string becomes the
	/// message of a plain Exception, so managed callers see the text but no specific exception
	/// type.
	/// </summary>
	public static unsafe void throwManagedException(sbyte* message)
	{
		throw new Exception(new string(message));
	}

	/// <summary>
	/// Applies an undo or redo step. The old and new values arrive as GCHandle pointers, are turned
	/// back into objects and passed with the receiver and property to
	/// VeePropertyDescriptor.SetValueCore. The handles are only read here and are not freed.
	/// </summary>
	public static unsafe void setValueFromUndo(
		void* receiver,
		_property* pVeeProperty,
		void* mcppOldValue,
		void* mcppNewValue,
		void* mcppEnumValuesSortedList)
	{
		IntPtr hglobal = new IntPtr(mcppOldValue);
		GCHandle d2 = (GCHandle)hglobal;
		object target = d2.Target;
		hglobal = new IntPtr(mcppNewValue);
		GCHandle d = (GCHandle)hglobal;
		object target2 = d.Target;
		SortedList sortedList = null;
		// The enum list is optional: a null pointer passes a null SortedList on. A non-null
		// pointer must be a GCHandle to a SortedList, or the cast throws InvalidCastException.
		if (mcppEnumValuesSortedList != null)
		{
			GCHandle d3 = (GCHandle)new IntPtr(mcppEnumValuesSortedList);
			sortedList = (SortedList)d3.Target;
		}
		VeePropertyDescriptor.SetValueCore(receiver, pVeeProperty, target, target2, sortedList);
	}

	public static void DebugAssertMcpp()
	{
	}

	/// <summary>
	/// Builds a DotNetPropertyGrid under the native parent window and produces two outputs. The
	/// grid's window handle goes out through pVeeRealWindowHandle. The result is a GCHandle pointer
	/// that later calls such as SetDotNetPropGridBounds use to find the grid again.
	/// </summary>
	public static unsafe void* CreatePropertyGrid(
		void** pVeeRealWindowHandle,
		void* parentWindowHandle,
		void* propGridHolderView,
		int left,
		int right,
		int width,
		int height)
	{
		PropertyGrid propertyGrid = new DotNetPropertyGrid(parentWindowHandle, propGridHolderView);
		// SetBounds takes x, y, width, height in that order, so the value named right is used as
		// the top coordinate.
		propertyGrid.SetBounds(left, right, width, height);
		// Reading Handle makes WinForms create the native window if it does not exist yet, so the
		// handle written back is already valid when the native side receives it.
		IntPtr windowHandle = propertyGrid.Handle;
		*pVeeRealWindowHandle = windowHandle.ToPointer();
		GCHandle h = GCHandle.Alloc(propertyGrid);
		IntPtr result = (IntPtr)h;
		return result.ToPointer();
	}

	/// <summary>
	/// Moves and resizes a grid made by CreatePropertyGrid. A null pointer is ignored, and
	/// exceptions from the cast or from SetBounds are discarded, so a bad handle does not unwind
	/// into native code.
	/// </summary>
	public static unsafe void SetDotNetPropGridBounds(
		void* aPropGrid,
		int a,
		int b,
		int c,
		int d)
	{
		if (aPropGrid != null)
		{
			IntPtr intPtr = (IntPtr)aPropGrid;
			GCHandle d2 = (GCHandle)intPtr;
			object target = d2.Target;
			try
			{
				((DotNetPropertyGrid)target).SetBounds(a, b, c, d);
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// These accessor pairs expose the two ProcessStatsLogger settings as plain static functions
	/// that native callers can read and write. LogProcessStats and LogProcessStatsEx below forward
	/// the iteration count; the Ex form also passes forceOutput.
	/// </summary>
	public static int get_ForceOutputEveryNIterations()
	{
		return ProcessStatsLogger.ForceOutputEveryNIterations;
	}

	public static void set_ForceOutputEveryNIterations(int value)
	{
		ProcessStatsLogger.ForceOutputEveryNIterations = value;
	}

	public static int get_ForceOutputOnInterval()
	{
		return ProcessStatsLogger.ForceOutputOnInterval;
	}

	public static void set_ForceOutputOnInterval(int value)
	{
		ProcessStatsLogger.ForceOutputOnInterval = value;
	}

	public static void LogProcessStats(int iter)
	{
		ProcessStatsLogger.LogStats(iter);
	}

	public static void LogProcessStatsEx(int iter, [MarshalAs(UnmanagedType.U1)] bool forceOutput)
	{
		ProcessStatsLogger.LogStats(iter, forceOutput);
	}

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void showHelp(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void showDotNetHelp(
		void* p0,
		sbyte* p1,
		sbyte* p2,
		sbyte* p3,
		sbyte* p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void reportErrorWithStr(short p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void reportCaution(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void addCautionInfo(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void sc_strncpytobuf(sbyte* p0, sbyte* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void getToolBarBitmaps(tagBmpStruct** p0, short* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void getBitmaps(tagBmpStruct** p0, short* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetCurrentThreadId();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void reportError(short p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void addErrorInfo(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SysFreeString(ushort* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* strAnsiFromBSTR(ushort* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LoadTypeLib(ushort* p0, ITypeLib** p1);

	/// <summary>
	/// With createAppBaseDir nonzero this defers to the one-argument GetAppBaseDirectory overload.
	/// Otherwise it reads the ANSI string whose pointer sits in the wrapper's first slot, the slot
	/// ConstructVee2NetWrapper sets to null.
	/// </summary>
	public static unsafe string GetAppBaseDirectory(Vee2NetWrapper* wrapper, sbyte createAppBaseDir)
	{
		if (createAppBaseDir != 0)
		{
			return GetAppBaseDirectory(wrapper);
		}
		return new string(*(sbyte**)wrapper);
	}

	/// <summary>
	/// Returns vee2Net.GetAssemblyReflector(). When that throws, it reports the exception through
	/// ReportGetVee2NetError and returns null, so callers must check for null instead of catching.
	/// </summary>
	public static AssemblyReflector TryAndGetAssemblyReflector(Vee2Net vee2Net)
	{
		AssemblyReflector result = null;
		try
		{
			result = vee2Net.GetAssemblyReflector();
		}
		catch (Exception ex)
		{
			ReportGetVee2NetError(ex);
		}
		return result;
	}

	/// <summary>
	/// Walks the assembly list through the next pointer at offset 0 and compares toFind with the
	/// name string at offset 44 using string.Compare, which is case-sensitive. Returns 1 on the
	/// first match, and 0 when the list is empty or no entry matches.
	/// </summary>
	public static unsafe sbyte IsAssemblyNamePresent(tagASSEMBLYINFO* pFirst, string toFind)
	{
		tagASSEMBLYINFO* ptr = pFirst;
		if (pFirst != null)
		{
			// The loop ends in one of two ways: on a match, with ptr still on the matching node,
			// or when the next link is null, with ptr null. The test after the loop tells the two
			// cases apart.
			while (string.Compare(toFind, new string(*(sbyte**)((byte*)ptr + 44))) != 0)
			{
				ptr = *(tagASSEMBLYINFO**)ptr;
				if (ptr == null)
				{
					break;
				}
			}
			if (ptr != null)
			{
				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Decides whether a file is a .NET assembly by reading its first 4096 bytes and following the
	/// Portable Executable headers. It needs the DOS header magic, a PE signature at the offset the
	/// DOS header names, and a non-empty CLR runtime header entry in the data directory table.
	/// Shorter files are still checked because unread buffer bytes stay zero, and a missing file
	/// makes FileInfo.Open throw to the caller.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool isManaged(string sFilename)
	{
		byte[] header = new byte[4096];
		Stream stream = new FileInfo(sFilename).Open(FileMode.Open, FileAccess.Read, FileShare.Read);
		stream.Read(header, 0, 4096);
		stream.Close();
		// Bytes 0 and 1 are combined little-endian. 0x5A4D is the standard DOS header magic at the
		// start of every PE image, so anything else is rejected at once.
		if ((header[1] << 8 | header[0]) != 0x5A4D)
		{
			return false;
		}
		// Bytes 60 to 63 hold the little-endian 32-bit offset of the PE header; for example, bytes
		// 80 00 00 00 give peOffset 128.
		int peOffset = ((header[63] << 8 | header[62]) << 8 | header[61]) << 8 | header[60];
		// The four bytes at peOffset must read as the PE signature, 0x00004550 in little-endian
		// order. The two bytes at peOffset + 24, read next, are the optional header magic that
		// selects the PE32 or PE32+ layout.
		if ((((header[peOffset + 3] << 8 | header[peOffset + 2]) << 8 | header[peOffset + 1]) << 8 | header[peOffset]) != 0x4550)
		{
			return false;
		}
		// 232 = 4-byte signature + 20-byte file header + 96 bytes of PE32 optional header fields +
		// 14 data directories of 8 bytes each. This is the CLR runtime header entry in a PE32
		// layout; a PE32+ optional header (magic 0x20B) has 16 more bytes of fields before it.
		int clrHeaderStart = peOffset + ((header[peOffset + 25] << 8 | header[peOffset + 24]) == 0x20B ? 248 : 232);
		// The directory entry is 8 bytes: a 4-byte address and a 4-byte size. OR-ing every byte
		// gives nonzero only if some byte is set. With peOffset 128 and a PE32 header, bytes 360
		// to 367 are examined, and all zero means an image with no CLR header.
		int clrHeaderBits = 0;
		for (int i = clrHeaderStart; i < clrHeaderStart + 8; i++)
		{
			clrHeaderBits |= header[i];
		}
		return clrHeaderBits != 0;
	}

	/// <summary>
	/// Creates a symbol table, adds each namespace name from the list, and stores the table pointer
	/// at offset 16 of the record. updateSymbolTablesForNamespacelessTypes later reads that slot,
	/// so this must run first for each record. A null record does nothing, and the list must hold
	/// only strings or the cast throws.
	/// </summary>
	public static unsafe void createSymbolTableForAssembly(tagASSEMBLYINFO* pAssemblyInfo, ArrayList namespaces)
	{
		if (pAssemblyInfo != null)
		{
			void* symbolTable = createAssemblySymbolTable();
			for (int i = 0; i < namespaces.Count; i++)
			{
				// Each name goes through a temporary ANSI copy that is freed with sc_free right
				// after the add call. A null list entry passes a null pointer to
				// addNamespaceSymbolToAssemblySymbolTable.
				sbyte* namespaceName = MarshalAndCopyStringToAnsi((string)namespaces[i]);
				addNamespaceSymbolToAssemblySymbolTable(symbolTable, namespaceName);
				sc_free(namespaceName);
			}
			*(void**)((byte*)pAssemblyInfo + 16) = symbolTable;
		}
	}

	/// <summary>
	/// For every record in the list, adds entries (bSelect nonzero) or removes them (bSelect zero)
	/// for the types whose names contain no dot. It uses the table stored at offset 16 by
	/// createSymbolTableForAssembly, and a null list returns at once.
	/// </summary>
	public static unsafe void updateSymbolTablesForNamespacelessTypes(tagASSEMBLYINFO* pAssemblyHead, sbyte bSelect)
	{
		if (pAssemblyHead == null)
		{
			return;
		}
		tagASSEMBLYINFO* assembly = pAssemblyHead;
		do
		{
			// Each record holds three separate type lists, headed by the pointers at offsets 4, 8
			// and 12. Each list is linked through offset 0 of its type nodes, and a null head
			// skips that list.
			for (int listIndex = 0; listIndex < 3; listIndex++)
			{
				tagASSEMTYPEINFO* typeInfo;
				if (listIndex == 0)
				{
					typeInfo = *(tagASSEMTYPEINFO**)((byte*)assembly + 4);
				}
				else if (listIndex == 1)
				{
					typeInfo = *(tagASSEMTYPEINFO**)((byte*)assembly + 8);
				}
				else
				{
					typeInfo = *(tagASSEMTYPEINFO**)((byte*)assembly + 12);
				}
				while (typeInfo != null)
				{
					sbyte* typeName = *(sbyte**)((byte*)typeInfo + 4);
					// strrchr finding no '.' means the name has no namespace part: "Widget" is
					// handled while "Lib.Widget" is left alone. Adds also pass the pointer at
					// offset 8 of the type node along with the name.
					if (strrchr(typeName, '.') == null)
					{
						if (bSelect != 0)
						{
							addTypeSymbolToAssemblySymbolTable(*(void**)((byte*)assembly + 16), typeName, *(void**)((byte*)typeInfo + 8));
						}
						else
						{
							removeTypeSymbolFromAssemblySymbolTable(*(void**)((byte*)assembly + 16), typeName);
						}
					}
					typeInfo = *(tagASSEMTYPEINFO**)typeInfo;
				}
			}
			assembly = *(tagASSEMBLYINFO**)assembly;
		}
		while (assembly != null);
	}

	/// <summary>
	/// Returns 1 as soon as any record has a nonzero 32-bit value at offset 20. Returns 0 for an
	/// empty list or when every record holds zero there.
	/// </summary>
	public static unsafe sbyte isAnyAssemblyNamespacePresent(tagASSEMBLYINFO* pAssemblyInfo)
	{
		while (pAssemblyInfo != null)
		{
			if (*(int*)((byte*)pAssemblyInfo + 20) != 0)
			{
				return 1;
			}
			pAssemblyInfo = *(tagASSEMBLYINFO**)pAssemblyInfo;
		}
		return 0;
	}

	/// <summary>
	/// Scans pSrc for a record whose string at offset 48 equals pFind's ignoring case, skipping
	/// records whose string is null. pFind must not be null, since it is read whenever a source
	/// record has a string; a null string in pFind just gives 0.
	/// </summary>
	public static unsafe sbyte isAssemblyPresent(tagASSEMBLYINFO* pSrc, tagASSEMBLYINFO* pFind)
	{
		while (pSrc != null)
		{
			sbyte* srcName = *(sbyte**)((byte*)pSrc + 48);
			if (srcName != null)
			{
				sbyte* findName = *(sbyte**)((byte*)pFind + 48);
				if (findName != null && stricmp(srcName, findName) == 0)
				{
					return 1;
				}
			}
			pSrc = *(tagASSEMBLYINFO**)pSrc;
		}
		return 0;
	}

	/// <summary>
	/// Builds a new 80-byte record from an existing one. The seven string fields from offset 40 to
	/// 64 each go through strcopy, and the byte at 69, the 16-bit values at 70 and 72 and the
	/// 32-bit value at 76 are copied directly. Fields not written here are left as sc_calloc
	/// returns them rather than taken from the source: the next link at 0, the type lists, the
	/// symbol table at 16 and the value at 20. A null source returns null.
	/// </summary>
	public static unsafe tagASSEMBLYINFO* copyAssemblyInfo(tagASSEMBLYINFO* pAssemblyInfo)
	{
		if (pAssemblyInfo == null)
		{
			return null;
		}
		byte* source = (byte*)pAssemblyInfo;
		byte* copy = (byte*)sc_calloc(1, 80);
		*(sbyte**)(copy + 40) = strcopy(*(sbyte**)(source + 40));
		*(sbyte**)(copy + 44) = strcopy(*(sbyte**)(source + 44));
		*(sbyte**)(copy + 48) = strcopy(*(sbyte**)(source + 48));
		*(sbyte**)(copy + 52) = strcopy(*(sbyte**)(source + 52));
		*(sbyte**)(copy + 56) = strcopy(*(sbyte**)(source + 56));
		*(sbyte**)(copy + 60) = strcopy(*(sbyte**)(source + 60));
		*(sbyte**)(copy + 64) = strcopy(*(sbyte**)(source + 64));
		*(copy + 69) = *(source + 69);
		*(ushort*)(copy + 70) = *(ushort*)(source + 70);
		*(ushort*)(copy + 72) = *(ushort*)(source + 72);
		*(int*)(copy + 76) = *(int*)(source + 76);
		return (tagASSEMBLYINFO*)copy;
	}

	/// <summary>
	/// Maps a type-library record onto the assembly record layout. Source strings at 24, 28, 32 and
	/// 36 go to 40, 44, 52 and 56, and the values at 40, 42 and 44 go to 70, 72 and 76. The string
	/// at 48, the strings at 60 and 64 and the byte at 69 stay unset; these are exactly the fields
	/// addAssemblyInfoToTlbInfo fills in.
	/// </summary>
	public static unsafe tagASSEMBLYINFO* copyTypeLibInfoToAssemblyInfo(tagTYPELIBINFO* pTLibInfo)
	{
		if (pTLibInfo == null)
		{
			return null;
		}
		byte* source = (byte*)pTLibInfo;
		byte* copy = (byte*)sc_calloc(1, 80);
		*(sbyte**)(copy + 40) = strcopy(*(sbyte**)(source + 24));
		*(sbyte**)(copy + 44) = strcopy(*(sbyte**)(source + 28));
		*(sbyte**)(copy + 52) = strcopy(*(sbyte**)(source + 32));
		*(sbyte**)(copy + 56) = strcopy(*(sbyte**)(source + 36));
		*(ushort*)(copy + 70) = *(ushort*)(source + 40);
		*(ushort*)(copy + 72) = *(ushort*)(source + 42);
		*(int*)(copy + 76) = *(int*)(source + 44);
		return (tagASSEMBLYINFO*)copy;
	}

	/// <summary>
	/// Moves every record of the pSrce list into pDest unless pDest already holds one whose name at
	/// offset 44 matches through strimatch. Unmatched records are unlinked and appended at the tail
	/// of pDest; matched ones are freed. The source list must not be used afterwards.
	/// </summary>
	public static unsafe void mergeAssemblyInfo(tagASSEMBLYINFO* pDest, tagASSEMBLYINFO* pSrce)
	{
		tagASSEMBLYINFO* last = null;
		while (pSrce != null)
		{
			tagASSEMBLYINFO* current = pDest;
			sbyte found = 0;
			while (current != null)
			{
				if (*(sbyte**)((byte*)current + 44) == null)
				{
					sbyte* displayName = *(sbyte**)((byte*)current + 48);
					if (displayName != null)
					{
						sbyte* comma = strchr(displayName, ',');
						if (comma != null)
						{
							*(sbyte**)((byte*)current + 44) = sc_strncpy(*(sbyte**)((byte*)current + 44), displayName, (int)(comma - displayName));
						}
					}
				}
				if (*(sbyte**)((byte*)pSrce + 44) == null)
				{
					sbyte* displayName = *(sbyte**)((byte*)pSrce + 48);
					if (displayName != null)
					{
						sbyte* comma = strchr(displayName, ',');
						if (comma != null)
						{
							*(sbyte**)((byte*)pSrce + 44) = sc_strncpy(*(sbyte**)((byte*)pSrce + 44), displayName, (int)(comma - displayName));
						}
					}
				}
				sbyte* currentName = *(sbyte**)((byte*)current + 44);
				sbyte* sourceName = *(sbyte**)((byte*)pSrce + 44);
				// last tracks the final record visited, so when the walk finishes without a match
				// it points at the tail of pDest.
				if (currentName != null && sourceName != null && strimatch(currentName, sourceName) != 0)
				{
					found = 1;
					break;
				}
				last = current;
				current = *(tagASSEMBLYINFO**)current;
			}
			tagASSEMBLYINFO* next = *(tagASSEMBLYINFO**)pSrce;
			// Appending writes through last, so pDest must be non-empty whenever a source record
			// has no match. The moved record's link is cleared first so that it ends the list, and
			// next was read beforehand so the walk of the source list still continues.
			if (found == 0)
			{
				*(tagASSEMBLYINFO**)pSrce = null;
				*(tagASSEMBLYINFO**)last = pSrce;
			}
			else
			{
				// A matched duplicate has its owned fields released through freeAssemblyInfoGuts
				// before the node itself is freed.
				freeAssemblyInfoGuts(pSrce);
				sc_free(pSrce);
			}
			pSrce = next;
		}
	}

	/// <summary>
	/// Fills dest with the values at 76, 70 and 72 and the strings at 52, 56 and 40 from src, each
	/// string through strcopy. Does nothing when either pointer is null.
	/// </summary>
	public static unsafe void addTlbInfoToAssemblyInfo(tagASSEMBLYINFO* dest, tagASSEMBLYINFO* src)
	{
		if (dest != null && src != null)
		{
			*(int*)((byte*)dest + 76) = *(int*)((byte*)src + 76);
			*(sbyte**)((byte*)dest + 52) = strcopy(*(sbyte**)((byte*)src + 52));
			*(sbyte**)((byte*)dest + 56) = strcopy(*(sbyte**)((byte*)src + 56));
			*(sbyte**)((byte*)dest + 40) = strcopy(*(sbyte**)((byte*)src + 40));
			*(ushort*)((byte*)dest + 70) = *(ushort*)((byte*)src + 70);
			*(ushort*)((byte*)dest + 72) = *(ushort*)((byte*)src + 72);
		}
	}

	/// <summary>
	/// Counterpart of addTlbInfoToAssemblyInfo: copies the strings at 48, 44, 60 and 64 through
	/// strcopy, plus the byte at 69. Together the two cover every field copyAssemblyInfo copies.
	/// Neither pointer is checked here, so both must be non-null.
	/// </summary>
	public static unsafe void addAssemblyInfoToTlbInfo(tagASSEMBLYINFO* dest, tagASSEMBLYINFO* src)
	{
		*(sbyte**)((byte*)dest + 48) = strcopy(*(sbyte**)((byte*)src + 48));
		*(sbyte**)((byte*)dest + 44) = strcopy(*(sbyte**)((byte*)src + 44));
		*(sbyte**)((byte*)dest + 60) = strcopy(*(sbyte**)((byte*)src + 60));
		*(sbyte**)((byte*)dest + 64) = strcopy(*(sbyte**)((byte*)src + 64));
		*((byte*)dest + 69) = *((byte*)src + 69);
	}

	/// <summary>
	/// Releases one type node and what it owns: the name at offset 4 with sc_free, the handle at 8
	/// with freeGCHandle, the class info at 16 with freeAssemblyClassInfo, and finally the node. It
	/// does not follow the next link, so a caller freeing a list must read each link before this
	/// call.
	/// </summary>
	public static unsafe void freeAssemblyTypeInfo(tagASSEMTYPEINFO* pTypeInfo)
	{
		if (pTypeInfo == null)
		{
			return;
		}
		void* typeName = *(void**)((byte*)pTypeInfo + 4);
		if (typeName != null)
		{
			*(void**)((byte*)pTypeInfo + 4) = sc_free(typeName);
		}
		void* typeHandle = *(void**)((byte*)pTypeInfo + 8);
		if (typeHandle != null)
		{
			*(void**)((byte*)pTypeInfo + 8) = freeGCHandle(typeHandle);
		}
		void* classInfo = *(void**)((byte*)pTypeInfo + 16);
		if (classInfo != null)
		{
			freeAssemblyClassInfo(classInfo);
			*(void**)((byte*)pTypeInfo + 16) = null;
		}
		sc_free(pTypeInfo);
	}

	/// <summary>
	/// Frees a whole record list. Each next pointer is read before its node is released, and each
	/// node's own link is cleared before freeAssemblyInfoGuts runs. Returns null so a caller can
	/// write head = freeAssemblyInfoList(head) in one step.
	/// </summary>
	public static unsafe void* freeAssemblyInfoList(tagASSEMBLYINFO* pHead)
	{
		tagASSEMBLYINFO* current = pHead;
		while (current != null)
		{
			tagASSEMBLYINFO* next = *(tagASSEMBLYINFO**)current;
			*(tagASSEMBLYINFO**)current = null;
			freeAssemblyInfoGuts(current);
			sc_free(current);
			current = next;
		}
		return null;
	}

	/// <summary>
	/// Frees one record and its owned fields without touching any record it links to.
	/// </summary>
	public static unsafe void freeAssemblyInfo(tagASSEMBLYINFO* pAssemblyInfo)
	{
		freeAssemblyInfoGuts(pAssemblyInfo);
		sc_free(pAssemblyInfo);
	}

	/// <summary>
	/// Turns a managed string into a buffer the caller owns. Null gives null, and an empty string
	/// gives a one-byte buffer holding only the terminator. Any other string is converted to the
	/// ANSI code page in HGlobal memory, copied with strcopy, and the HGlobal block freed. Callers
	/// release the result with sc_free, as createSymbolTableForAssembly does.
	/// </summary>
	public static unsafe sbyte* MarshalAndCopyStringToAnsi(string managedStr)
	{
		sbyte* result = null;
		if (managedStr != null)
		{
			if (managedStr.Length > 0)
			{
				IntPtr ansi = Marshal.StringToHGlobalAnsi(managedStr);
				if (ansi != IntPtr.Zero)
				{
					result = strcopy((sbyte*)ansi.ToPointer());
					Marshal.FreeHGlobal(ansi);
				}
			}
			else
			{
				result = (sbyte*)sc_malloc(1);
				*result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Shows a standard open-file dialog and returns the chosen path as a caller-owned ANSI string.
	/// Returns null when the user cancels or closes the dialog.
	/// </summary>
	public static unsafe sbyte* getFileNameWithOpenFileDialog()
	{
		OpenFileDialog dialog = new OpenFileDialog();
		if (dialog.ShowDialog() == DialogResult.OK)
		{
			return MarshalAndCopyStringToAnsi(dialog.FileName);
		}
		return null;
	}

	/// <summary>
	/// Returns the file name without folder or extension as a new caller-owned ANSI string; for
	/// example, "C:\data\run.txt" gives "run".
	/// </summary>
	public static unsafe sbyte* getFileName(sbyte* filePath)
	{
		return MarshalAndCopyStringToAnsi(Path.GetFileNameWithoutExtension(new string(filePath)));
	}

	/// <summary>
	/// Drops one COM reference on the container with Marshal.Release; a null pointer is ignored.
	/// </summary>
	public static unsafe void releaseDotNetContainerControl(void* pContainer)
	{
		if (pContainer != null)
		{
			Marshal.Release(new IntPtr(pContainer));
		}
	}

	/// <summary>
	/// Opens the URL only after a request to it succeeds. GetResponse must complete without
	/// throwing before Process.Start hands the URL to the shell, and any failure inside the try
	/// returns 0. WebRequest.Create sits outside the try, so a malformed or unsupported URL throws
	/// to the caller.
	/// </summary>
	public static unsafe sbyte TestAndOpenURL(sbyte* pszURL)
	{
		WebRequest request = WebRequest.Create(new string(pszURL));
		try
		{
			WebResponse response = request.GetResponse();
			response.Close();
			Process.Start(new string(pszURL));
			return 1;
		}
		catch (Exception)
		{
		}
		return 0;
	}

	/// <summary>
	/// Frees a browse-info list by reading each successor before freeAssemblyBrowseInfo releases
	/// the node. Returns null so the head can be reassigned in one step.
	/// </summary>
	public static unsafe void* freeAssemblyBrowseInfoList(tagASSEMBROWSEINFO* pHead)
	{
		tagASSEMBROWSEINFO* current = pHead;
		while (current != null)
		{
			tagASSEMBROWSEINFO* next = *(tagASSEMBROWSEINFO**)current;
			freeAssemblyBrowseInfo(current);
			current = next;
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LoadRegTypeLib(
		tagGUID* p0,
		ushort p1,
		ushort p2,
		uint p3,
		ITypeLib** p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CLSIDFromString(ushort* p0, tagGUID* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ushort* strUnicodeFromAnsi(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte getAssemblyName(tagASSEMTYPEINFO* p0, sbyte* p1, ushort* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe uint getAssemblyLastKnownLocation(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void setAssemblyLastKnownLocation(sbyte* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte fileExists(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ushort GetUserDefaultLangID();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* sc_stristr(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegQueryValueExA(
		HKEY__* p0,
		sbyte* p1,
		uint* p2,
		uint* p3,
		byte* p4,
		uint* p5);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strcopy(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int RegQueryValueA(HKEY__* p0, sbyte* p1, sbyte* p2, int* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe double atof(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int atoi(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int RegCloseKey(HKEY__* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern int isdigit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int RegOpenKeyExA(
		HKEY__* p0,
		sbyte* p1,
		uint p2,
		uint p3,
		HKEY__** p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegEnumKeyA(HKEY__* p0, uint p1, sbyte* p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe short strimatch(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strtok(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void removeTypeSymbolFromAssemblySymbolTable(void* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void addTypeSymbolToAssemblySymbolTable(
		void* p0,
		sbyte* p1,
		void* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strrchr(sbyte* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int _stricmp(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int stricmp(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* sc_calloc(int p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void disableCautionCancel();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* sc_malloc(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void addNamespaceSymbolToAssemblySymbolTable(void* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* createAssemblySymbolTable();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* freeId(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strconcat(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void* sc_memcpy(void* p0, void* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* sc_strncpy(sbyte* p0, sbyte* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strchr(sbyte* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strconcat3(sbyte* p0, sbyte* p1, sbyte* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern int tolower(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* prependStr(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void addInputToUF(void* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void addOutputToUF(void* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* appendStr(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int VirtualFree(void* p0, uint p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int GetWindowTextA(HWND__* p0, sbyte* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* VirtualAlloc(void* p0, uint p1, uint p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int GetWindowTextLengthA(HWND__* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int MulDiv(int p0, int p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int SetMapMode(HDC__* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int GetMapMode(HDC__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LPtoDP(HDC__* p0, tagPOINT* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetDeviceCaps(HDC__* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HWND__* SetFocus(HWND__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern short GetKeyState(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PostMessageA(HWND__* p0, uint p1, uint p2, int p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int isVeeModalBehavior();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DoFullAcceptDotNet(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void StrDotNet(void* p0, sbyte* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void ClearModel(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* strconcat4(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe uint strlen(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strconcat5(
		sbyte* p0,
		sbyte* p1,
		sbyte* p2,
		sbyte* p3,
		sbyte* p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* strconcat6(
		sbyte* p0,
		sbyte* p1,
		sbyte* p2,
		sbyte* p3,
		sbyte* p4,
		sbyte* p5);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* getReferencedAssemblyDisplayName(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe sbyte* strstr(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void getReferencedAssemblyDisplayNames(int* p0, sbyte*** p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void nv();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* getNPortVariableName(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* getCurrentFileName();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int exceptionInfoToVeeError(_EXCEPTION_RECORD* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint sehFilter(_EXCEPTION_POINTERS* p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void saveExceptionInfo(
		_EXCEPTION_POINTERS* p0,
		_EXCEPTION_RECORD* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void VariantInit(tagVARIANT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* vdcFree(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void variantFromVDC(
		void* p0,
		tagVARIANT* p1,
		int p2,
		int p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int VariantClear(tagVARIANT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte callDotNetEventHandlerUF(
		void* p0,
		sbyte* p1,
		void* p2,
		int p3,
		int p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void vdcDotNetObjFromVDCComObj(void* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void* vdcFromVariant(tagVARIANT* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte veeIsInteractive();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* getUserFunctionName(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte isUserFunctionExecuting(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* getDotNetEventHandlerUF(void* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern sbyte veeIsDotNetEnabled();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte veeIsRunning();

	/// <summary>
	/// Creates a DotNetTextBox under the native parent and returns its window handle through
	/// pHandle. The result is a GCHandle pointer, the aTextBox value every text box helper below
	/// takes. Reading Handle creates the window before the handle is written out.
	/// </summary>
	public static unsafe void* GetDotNetTextBox(
		void** pHandle,
		void* parentHandle,
		void* viewId,
		int a,
		int b,
		int c,
		int d,
		[MarshalAs(UnmanagedType.U1)] bool showHScrollBar,
		[MarshalAs(UnmanagedType.U1)]
		bool textOnly,
		[MarshalAs(UnmanagedType.U1)]
		bool isModal,
		[MarshalAs(UnmanagedType.U1)]
		bool ignoreInput)
	{
		DotNetTextBox textBox = new DotNetTextBox(viewId, parentHandle, a, b, c, d, showHScrollBar, textOnly, isModal, ignoreInput);
		IntPtr windowHandle = ((Control)textBox).Handle;
		*pHandle = windowHandle.ToPointer();
		GCHandle h = GCHandle.Alloc(textBox);
		IntPtr result = (IntPtr)h;
		return result.ToPointer();
	}

	/// <summary>
	/// Makes a second text box for viewId with the same parent, position, size, scroll bar setting
	/// and flags as the one behind from, and returns a new GCHandle to it. Each of the two handles
	/// must then be released separately.
	/// </summary>
	public static unsafe void* CloneDotNetTextBox(void* from, void* viewId)
	{
		if (from == null)
		{
			return null;
		}
		IntPtr hglobal = new IntPtr(from);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		if (target != null)
		{
			DotNetTextBox obj = (DotNetTextBox)target;
			// ScrollBars equal to Both maps back to showHScrollBar true, matching how
			// ShowDotNetTextBoxHScrollBar sets it.
			DotNetTextBox obj2 = new DotNetTextBox(viewId, obj.ParentHandle, ((Control)obj).Left, ((Control)obj).Top, ((Control)obj).Width, ((Control)obj).Height, obj.ScrollBars == RichTextBoxScrollBars.Both, obj.TextOnly, obj.IsModal, obj.IgnoreInput);
			// Plain-text boxes copy Text; rich boxes copy Rtf so the formatting carries over.
			if (obj.TextOnly)
			{
				obj2.Text = obj.Text;
			}
			else
			{
				obj2.Rtf = obj.Rtf;
			}
			GCHandle h = GCHandle.Alloc(obj2);
			hglobal = (IntPtr)h;
			return hglobal.ToPointer();
		}
		return null;
	}

	/// <summary>
	/// Frees a handle made by GCHandle.Alloc in this file. The object becomes collectable once
	/// nothing else refers to it, and the pointer must not be passed to any helper afterwards.
	/// </summary>
	public static unsafe void ReleaseDotNetObject(void* obj)
	{
		if (obj != null)
		{
			GCHandle handle = (GCHandle)new IntPtr(obj);
			handle.Free();
		}
	}

	/// <summary>
	/// Returns the window handle of any Control behind a GCHandle pointer. Returns null when the
	/// pointer is null or the handle's target is null.
	/// </summary>
	public static unsafe void* GetDotNetWindowHandle(void* aDotNetControl)
	{
		if (aDotNetControl == null)
		{
			return null;
		}
		IntPtr hglobal = new IntPtr(aDotNetControl);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		if (target != null)
		{
			hglobal = ((Control)target).Handle;
			return hglobal.ToPointer();
		}
		return null;
	}

	/// <summary>
	/// Moves and resizes a text box. A null pointer is ignored, and any exception from the cast or
	/// SetBounds is discarded.
	/// </summary>
	public static unsafe void SetDotNetTextBoxBounds(void* aTextBox, int a, int b, int c, int d)
	{
		if (aTextBox != null)
		{
			IntPtr hglobal = new IntPtr(aTextBox);
			GCHandle handle = (GCHandle)hglobal;
			object target = handle.Target;
			try
			{
				((DotNetTextBox)target).SetBounds(a, b, c, d);
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Replaces the whole content with a null-terminated ANSI string. A plain-text box takes it as
	/// Text. A rich box first tries it as RTF; if RichTextBox rejects it with ArgumentException,
	/// the string is shown as plain text and IsOldStyle is set for SetDotNetWindowFont to check.
	/// Every other exception is discarded.
	/// </summary>
	public static unsafe void SetDotNetWindowText(void* aTextBox, sbyte* text)
	{
		if (aTextBox == null)
		{
			return;
		}
		try
		{
			IntPtr hglobal = new IntPtr(aTextBox);
			GCHandle d = (GCHandle)hglobal;
			DotNetTextBox obj = (DotNetTextBox)d.Target;
			if (obj.TextOnly)
			{
				IntPtr hglobal2 = new IntPtr(text);
				obj.Text = Marshal.PtrToStringAnsi(hglobal2);
				return;
			}
			try
			{
				IntPtr hglobal2 = new IntPtr(text);
				obj.Rtf = Marshal.PtrToStringAnsi(hglobal2);
			}
			catch (ArgumentException)
			{
				IntPtr hglobal2 = new IntPtr(text);
				obj.Text = Marshal.PtrToStringAnsi(hglobal2);
				obj.IsOldStyle = true;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Applies a native font handle. Font.FromHfont runs before the try, so an invalid handle
	/// throws to the caller. Only plain-text boxes and rich boxes flagged IsOldStyle take the font;
	/// other rich boxes are left unchanged.
	/// </summary>
	public static unsafe void SetDotNetWindowFont(void* aTextBox, void* hFont)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		hglobal = (IntPtr)hFont;
		Font font = Font.FromHfont(hglobal);
		try
		{
			DotNetTextBox obj = (DotNetTextBox)target;
			if (obj.TextOnly || obj.IsOldStyle)
			{
				obj.Font = font;
				// A box flagged IsOldStyle also calls UpdateVEEModel once after the font is set
				// and then clears the flag, so later font changes skip that step.
				if (obj.IsOldStyle)
				{
					obj.UpdateVEEModel();
					obj.IsOldStyle = false;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Lets the user choose a font and colour for the current selection. A message is first sent to
	/// the box's window, then a FontDialog with colour enabled opens on the selection's font and
	/// colour. Any result other than Cancel applies both choices, and exceptions are discarded.
	/// </summary>
	public static unsafe void SetDotNetTextBoxFontAndColor(void* aTextBox)
	{
		if (aTextBox == null)
		{
			return;
		}
		try
		{
			IntPtr hglobal = new IntPtr(aTextBox);
			GCHandle d = (GCHandle)hglobal;
			DotNetTextBox dotNetTextBox = (DotNetTextBox)d.Target;
			hglobal = ((Control)dotNetTextBox).Handle;
			SendMessageA((HWND__*)hglobal.ToPointer(), 1087u, 0u, 0);
			FontDialog obj = new FontDialog
			{
				ShowColor = true,
				Font = dotNetTextBox.SelectionFont,
				Color = dotNetTextBox.SelectionColor
			};
			if (((CommonDialog)obj).ShowDialog() != DialogResult.Cancel)
			{
				dotNetTextBox.SelectionFont = obj.Font;
				Color color = obj.Color;
				dotNetTextBox.SelectionColor = color;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// True shows both scroll bars and false shows only the vertical one, so the vertical bar is
	/// present in either case.
	/// </summary>
	public static unsafe void ShowDotNetTextBoxHScrollBar(
		void* aTextBox,
		[MarshalAs(UnmanagedType.U1)] bool bShowHScrollBar)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			if (bShowHScrollBar)
			{
				((DotNetTextBox)target).ScrollBars = RichTextBoxScrollBars.Both;
			}
			else
			{
				((DotNetTextBox)target).ScrollBars = RichTextBoxScrollBars.Vertical;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Replaces the current selection, or inserts at the caret when nothing is selected. Plain-text
	/// boxes receive text as plain text and rich boxes as RTF. The finally block returns keyboard
	/// focus to the box whenever the handle resolved to a DotNetTextBox, even after a failed
	/// insert.
	/// </summary>
	public static unsafe void InsertDotNetTextBoxWithString(void* aTextBox, string text)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		_ = d.Target;
		DotNetTextBox dotNetTextBox = null;
		try
		{
			try
			{
				hglobal = new IntPtr(aTextBox);
				GCHandle target = (GCHandle)hglobal;
				dotNetTextBox = (DotNetTextBox)target.Target;
				if (dotNetTextBox.TextOnly)
				{
					dotNetTextBox.SelectedText = text;
				}
				else
				{
					dotNetTextBox.SelectedRtf = text;
				}
			}
			catch (ArgumentException)
			{
				// Text that is not valid RTF makes SelectedRtf throw ArgumentException, and the
				// same text is then inserted as plain text. A null text or a plain-text box skips
				// this retry, and errors from the retry are discarded.
				try
				{
					if (dotNetTextBox != null && text != null && !dotNetTextBox.TextOnly)
					{
						dotNetTextBox.SelectedText = text;
					}
				}
				catch (Exception)
				{
				}
			}
		}
		finally
		{
			if (dotNetTextBox != null)
			{
				hglobal = ((Control)dotNetTextBox).Handle;
				SetFocus((HWND__*)hglobal.ToPointer());
			}
		}
	}

	/// <summary>
	/// Reads the whole file and inserts its contents through InsertDotNetTextBoxWithString. If
	/// opening or reading fails, the exception message is shown through reportCaution as a
	/// temporary ANSI copy, freed afterwards, and nothing is inserted.
	/// </summary>
	public static unsafe void InsertDotNetTextBoxWithFile(void* aTextBox, sbyte* fileName)
	{
		StreamReader streamReader = null;
		string text = null;
		try
		{
			streamReader = new StreamReader(new string(fileName));
			text = streamReader.ReadToEnd();
		}
		catch (Exception ex)
		{
			IntPtr hglobal = Marshal.StringToHGlobalAnsi(ex.Message);
			IntPtr intPtr = hglobal;
			hglobal = (IntPtr)0;
			// Only a non-zero HGlobal pointer is passed to reportCaution and then freed.
			if (intPtr != hglobal)
			{
				reportCaution((sbyte*)intPtr.ToPointer());
				Marshal.FreeHGlobal(intPtr);
			}
			return;
		}
		InsertDotNetTextBoxWithString(aTextBox, text);
		if (streamReader != null)
		{
			streamReader.Close();
		}
	}

	/// <summary>
	/// Inserts a null-terminated ANSI string at the selection through the same insert path.
	/// </summary>
	public static unsafe void InsertDotNetTextBox(void* aTextBox, sbyte* pszText)
	{
		InsertDotNetTextBoxWithString(aTextBox, new string(pszText));
	}

	/// <summary>
	/// Sets read-only state, border and both colours in one call. A read-only rich box loses its
	/// border; plain-text boxes and editable rich boxes get the 3-D border. Colour components must
	/// be 0 to 255, since Color.FromArgb throws outside that range and the exception is caught.
	/// With r = 300, the read-only state and border are applied but neither colour is.
	/// </summary>
	public static unsafe void SetDotNetTextBoxReadonly(
		void* aTextBox,
		[MarshalAs(UnmanagedType.U1)] bool readOnly,
		int r,
		int g,
		int b,
		int rText,
		int gText,
		int bText)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			DotNetTextBox dotNetTextBox = (DotNetTextBox)target;
			dotNetTextBox.ReadOnly = readOnly;
			if (readOnly && !dotNetTextBox.TextOnly)
			{
				dotNetTextBox.BorderStyle = BorderStyle.None;
			}
			else
			{
				dotNetTextBox.BorderStyle = BorderStyle.Fixed3D;
			}
			Color color = Color.FromArgb(r, g, b);
			dotNetTextBox.BackColor = color;
			Color color5 = Color.FromArgb(rText, gText, bText);
			dotNetTextBox.ForeColor = color5;
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Sets only the background colour, with the same 0 to 255 rule and the same discarded
	/// exceptions.
	/// </summary>
	public static unsafe void SetDotNetTextBoxBackgroundColor(void* aTextBox, int r, int g, int b)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			DotNetTextBox obj = (DotNetTextBox)target;
			Color color = Color.FromArgb(r, g, b);
			obj.BackColor = color;
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Calls UpdateVEEModel on the box; a null handle is ignored and exceptions are discarded.
	/// </summary>
	public static unsafe void DotNetTextBoxUpdateVEEModel(void* aTextBox)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			((DotNetTextBox)target).UpdateVEEModel();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Reports 1 when the box can undo and 0 otherwise, including for a null handle or any
	/// exception. GetDotNetWindowCanRedo below follows the same pattern for redo.
	/// </summary>
	public static unsafe int GetDotNetWindowCanUndo(void* aTextBox)
	{
		if (aTextBox == null)
		{
			return 0;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			return ((DotNetTextBox)target).CanUndo ? 1 : 0;
		}
		catch (Exception)
		{
			return 0;
		}
	}

	public static unsafe int GetDotNetWindowCanRedo(void* aTextBox)
	{
		if (aTextBox == null)
		{
			return 0;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			return ((DotNetTextBox)target).CanRedo ? 1 : 0;
		}
		catch (Exception)
		{
			return 0;
		}
	}

	/// <summary>
	/// Undo and redo are forwarded to the box; a null handle or an exception is silently ignored.
	/// </summary>
	public static unsafe void DotNetWindowUndo(void* aTextBox)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			((DotNetTextBox)target).Undo();
		}
		catch (Exception)
		{
		}
	}

	public static unsafe void DotNetWindowRedo(void* aTextBox)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			((DotNetTextBox)target).Redo();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Draws the box's entire content, from character 0 to TextLength, into the rectangle pRect on
	/// device context aDC through FormatRange, calling FormatRangeDone both before and after. pRect
	/// is read as a tagRECT without a null check, so it must point to a valid rectangle.
	/// </summary>
	public static unsafe void RenderDotNetTextBoxToDC(void* aTextBox, void* aDC, void* pRect)
	{
		if (aTextBox == null)
		{
			return;
		}
		IntPtr hglobal = new IntPtr(aTextBox);
		GCHandle d = (GCHandle)hglobal;
		object target = d.Target;
		try
		{
			DotNetTextBox obj = (DotNetTextBox)target;
			obj.FormatRangeDone();
			int start = 0;
			int stop = obj.TextLength;
			obj.FormatRange(*(tagRECT*)pRect, (HDC__*)aDC, start, stop);
			obj.FormatRangeDone();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Produces RTF for a piece of text. The input is loaded into a temporary RichTextBox as RTF
	/// when it parses and as plain text otherwise. The control's font and colour are then set from
	/// hFont and r, g, b, and the resulting Rtf comes back through pRTF as a caller-owned ANSI
	/// buffer. Nothing is written when text or pRTF is null.
	/// </summary>
	public static unsafe void ConvertTextToRTF(
		sbyte* text,
		void* hFont,
		int r,
		int g,
		int b,
		sbyte** pRTF)
	{
		if (text == null || pRTF == null)
		{
			return;
		}
		RichTextBox richTextBox = new RichTextBox();
		// Font.FromHfont and Color.FromArgb run outside the try, so an invalid font handle or a
		// component outside 0 to 255 throws to the caller.
		Font font = Font.FromHfont(new IntPtr(hFont));
		Color color = Color.FromArgb(r, g, b);
		try
		{
			richTextBox.Rtf = new string(text);
		}
		catch (ArgumentException)
		{
			richTextBox.Text = new string(text);
		}
		richTextBox.Font = font;
		richTextBox.ForeColor = color;
		string rtf = richTextBox.Rtf;
		*pRTF = MarshalAndCopyStringToAnsi(rtf);
	}

	/// <summary>
	/// Initialises a wrapper in place by nulling its three pointer-sized slots at offsets 0, 4 and
	/// 8.
	/// </summary>
	public static unsafe Vee2NetWrapper* ConstructVee2NetWrapper(Vee2NetWrapper* wrapper)
	{
		*(void**)wrapper = null;
		*(void**)((byte*)wrapper + 4) = null;
		*(void**)((byte*)wrapper + 8) = null;
		// wrapperBuffer and the three wrapperValue fields are static, so every wrapper shares
		// them, and constructing any wrapper clears them for all others.
		wrapperBuffer = null;
		wrapperValueA = 0;
		wrapperValueD = 0;
		wrapperValueC = 0;
		return wrapper;
	}

	/// <summary>
	/// Calls ReleaseVee2NetWrapper only when at least one of the three slots is non-null. Then it
	/// frees wrapperBuffer and resets the shared static fields to the state ConstructVee2NetWrapper
	/// leaves.
	/// </summary>
	public static unsafe void DestroyVee2NetWrapper(Vee2NetWrapper* wrapper)
	{
		if (*(void**)((byte*)wrapper + 8) != null || *(void**)((byte*)wrapper + 4) != null || *(void**)wrapper != null)
		{
			ReleaseVee2NetWrapper(wrapper);
		}
		if (wrapperBuffer != null)
		{
			sc_free(wrapperBuffer);
		}
		wrapperBuffer = null;
		wrapperValueA = 0;
		wrapperValueD = 0;
		wrapperValueC = 0;
	}

	/// <summary>
	/// Fills a DotNetEvent in place with the given pointers: name at offset 4, view at 8, type info
	/// at 16, IUnknown at 20, dispatch id at 24 and argument type names at 28. The pointers are
	/// stored as they are, so the caller's strings and objects must outlive the sink. Offset 0,
	/// which DisconnectDotNetEvent reads as the event's GCHandle, is not set here.
	/// </summary>
	public static unsafe DotNetEvent* ConstructDotNetEvent(
		DotNetEvent* eventSink,
		sbyte* pszName,
		void* viewId,
		tagASSEMTYPEINFO* pTypeInfo,
		IUnknown* pUnk,
		int dispId,
		sbyte** argTypes)
	{
		*(sbyte**)((byte*)eventSink + 4) = pszName;
		*(void**)((byte*)eventSink + 8) = viewId;
		*(tagASSEMTYPEINFO**)((byte*)eventSink + 16) = pTypeInfo;
		*(IUnknown**)((byte*)eventSink + 20) = pUnk;
		*(int*)((byte*)eventSink + 24) = dispId;
		*(sbyte***)((byte*)eventSink + 28) = argTypes;
		return eventSink;
	}

	/// <summary>
	/// With no GCHandle at offset 0 there is nothing to detach and the result is 1. Otherwise the
	/// Vee2NetEvent behind it is asked to remove itself from the IUnknown at offset 20, and an
	/// exception turns the result into 0.
	/// </summary>
	public static unsafe int DisconnectDotNetEvent(DotNetEvent* eventSink, sbyte* pszName)
	{
		int result = 1;
		IntPtr eventHandle = new IntPtr(*(void**)eventSink);
		if (eventHandle != IntPtr.Zero)
		{
			GCHandle handle = (GCHandle)eventHandle;
			Vee2NetEvent netEvent = (Vee2NetEvent)handle.Target;
			try
			{
				IntPtr unknown = new IntPtr(*(void**)((byte*)eventSink + 20));
				result = netEvent.RemoveFromEvent(unknown);
			}
			catch (Exception)
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Destroys the sink's contents, then frees the sink with delete; null is ignored.
	/// </summary>
	public static unsafe void dotNetEventDelete(DotNetEvent* pEventSink)
	{
		if (pEventSink != null)
		{
			DestroyDotNetEvent(pEventSink);
			delete(pEventSink);
		}
	}

	/// <summary>
	/// Always runs DestroyDotNetEvent, and frees the memory with delete only when bit 0 of flags is
	/// set. Flags 1 therefore destroys and frees, while flags 0 only destroys; the pointer is
	/// returned either way.
	/// </summary>
	public static unsafe void* DotNetEventDeletingDestructor(DotNetEvent* eventSink, uint flags)
	{
		DestroyDotNetEvent(eventSink);
		if ((flags & 1u) != 0u)
		{
			delete(eventSink);
		}
		return eventSink;
	}

	/// <summary>
	/// These three entry points only reorder their arguments for ConnectDotNetEvent,
	/// DisconnectDotNetEvent and AddDotNetEventHandlers and return those results unchanged.
	/// </summary>
	public static unsafe int dotNetEventConnect(void** pComObj, DotNetEvent* pEventSink)
	{
		return ConnectDotNetEvent(pEventSink, pComObj);
	}

	public static unsafe int dotNetEventDisconnect(sbyte* pszName, DotNetEvent* pEventSink)
	{
		return DisconnectDotNetEvent(pEventSink, pszName);
	}

	public static unsafe int dotNetEventAddEventHandlers(sbyte* pszName, DotNetEvent* pEventSink, int nEventHandlers, sbyte** eventHandlerNames)
	{
		return AddDotNetEventHandlers(pEventSink, pszName, nEventHandlers, eventHandlerNames);
	}

	/// <summary>
	/// Looks up XML file information for an identification string through the InstrSampleFinder
	/// behind a GCHandle pointer. A found result comes back as a new GCHandle pointer that
	/// ReleaseDotNetObject can free. A null finder, a null result or any exception gives null.
	/// </summary>
	public static unsafe void* InstrSampleFinderXmlFileInfoForIdn(void* instrSampleFinder, sbyte* idnString, HWND__* windowHandle)
	{
		if (instrSampleFinder == null)
		{
			return null;
		}
		InstrSampleXmlInfo xmlInfo = null;
		GCHandle finderHandle = (GCHandle)new IntPtr(instrSampleFinder);
		object target = finderHandle.Target;
		try
		{
			InstrSampleFinder finder = (InstrSampleFinder)target;
			if (finder != null)
			{
				xmlInfo = finder.InstrSampleFinderXmlFileInfoForIdn(new string(idnString));
			}
		}
		catch (Exception)
		{
		}
		if (xmlInfo != null)
		{
			GCHandle h = GCHandle.Alloc(xmlInfo);
			IntPtr result = (IntPtr)h;
			return result.ToPointer();
		}
		return null;
	}

	/// <summary>
	/// Splits input at '\n' and cuts each piece into chunks of at most lineLimit characters, each
	/// followed by "\r\n", then adds one more "\r\n" at the end. For "abcdefg" with lineLimit 3 the
	/// result is "abc\r\ndef\r\ng\r\n\r\n". Empty pieces add nothing, so "a\n\nb" loses its blank
	/// line. A '\r' before a '\n' stays in its piece and counts toward the limit.
	/// </summary>
	public static string WrapLines(string input, int lineLimit)
	{
		StringBuilder builder = new StringBuilder();
		// Only the first separator is set to '\n'; any further entries keep the default '\0' and
		// so also split the input.
		char[] separators = new char[(int)lineSeparatorCount];
		separators[0] = '\n';
		string[] lines = input.Split(separators);
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i];
			int start = 0;
			if (line.Length > 0)
			{
				do
				{
					int remaining = line.Length - start;
					// The last chunk takes only what remains. start still advances by the full
					// lineLimit, and the loop ends once start reaches the line length.
					int count = remaining >= lineLimit ? lineLimit : remaining;
					builder.Append(line, start, count);
					builder.Append("\r\n");
					start += lineLimit;
				}
				while (start < line.Length);
			}
		}
		builder.Append("\r\n");
		return builder.ToString();
	}
}

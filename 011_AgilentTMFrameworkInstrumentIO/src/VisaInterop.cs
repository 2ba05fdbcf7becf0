/*
 * Declares the visa32 entry points and status constants called through P/Invoke, plus a helper for
 * status codes. Callers open a resource manager with viOpenDefaultRM, open or parse resources
 * through it, and release each session with viClose. Each function returns a VISA status, which
 * VisaInteropUtil classifies by its sign.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Declarations of the VISA library (visa32) functions and constants called directly, without
	/// VISA COM. Part 013 (InteractiveIO) uses it through InternalsVisibleTo.
	/// </summary>
	internal sealed class VisaInterop
	{
		private const string VisaDll = "visa32";

		/// <summary>
		/// Used as the capacity of the StringBuilder outputs, because VISA writes into them without
		/// being told their length.
		/// </summary>
		public const int VI_FIND_BUFLEN = 256;
		/// <summary>
		/// Completion codes are positive, so Succeeded counts them as success; a read that ends on
		/// the termination character returns this code instead of 0.
		/// </summary>
		public const int VI_SUCCESS_TERM_CHAR = 0x3FFF0005;
		public const int VI_SUCCESS_MAX_CNT = 0x3FFF0006;
		/// <summary>
		/// The value is above int.MaxValue, so it needs unchecked and becomes negative as an int.
		/// </summary>
		public const int VI_ATTR_RSRC_CLASS = unchecked((int)0xBFFF0001);
		public const int VI_ATTR_TMO_VALUE = 0x3FFF001A;
		public const int VI_ATTR_TERMCHAR_EN = 0x3FFF0038;
		public const int VI_ATTR_INTF_TYPE = 0x3FFF0171;

		private VisaInterop()
		{
		}

		[DllImport(VisaDll)] public static extern int viOpenDefaultRM(ref int sesn);
		[DllImport(VisaDll)] public static extern int viFindRsrc(int sesn, string expr, ref int findList, ref int retCount, StringBuilder desc);
		[DllImport(VisaDll)] public static extern int viFindNext(int findList, StringBuilder desc);
		[DllImport(VisaDll)] public static extern int viParseRsrc(int sesn, string desc, ref short intfType, ref short intfNum);
		[DllImport(VisaDll)] public static extern int viParseRsrcEx(int sesn, string desc, ref short intfType, ref short intfNum, StringBuilder rsrcClass, StringBuilder expandedUnaliasedName, StringBuilder aliasIfExists);
		[DllImport(VisaDll)] public static extern int viOpen(int sesn, string name, int mode, int timeout, ref int vi);
		[DllImport(VisaDll)] public static extern int viClose(int vi);
		/// <summary>
		/// Each overload marshals a different attribute size; the caller must pick the one whose
		/// size matches the attribute being queried.
		/// </summary>
		[DllImport(VisaDll)] public static extern int viGetAttribute(int vi, int attribute, ref short attrState);
		[DllImport(VisaDll)] public static extern int viGetAttribute(int vi, int attribute, ref int attrState);
		[DllImport(VisaDll)] public static extern int viGetAttribute(int vi, int attribute, StringBuilder attrState);
		[DllImport(VisaDll)] public static extern int viSetAttribute(int vi, int attribute, int attrState);
		[DllImport(VisaDll)] public static extern int viBufWrite(int vi, byte[] buf, int count, ref int retCount);
		[DllImport(VisaDll)] public static extern int viWrite(int vi, byte[] buf, int count, ref int retCount);
		[DllImport(VisaDll)] public static extern int viRead(int vi, byte[] buf, int count, ref int retCount);
		[DllImport(VisaDll)] public static extern int viReadSTB(int vi, ref short status);
		[DllImport(VisaDll)] public static extern int viClear(int vi);
		[DllImport(VisaDll)] public static extern int viFlush(int vi, short mask);
		[DllImport(VisaDll)] public static extern int viStatusDesc(int vi, int status, StringBuilder desc);
	}

	internal sealed class VisaInteropUtil
	{
		private VisaInteropUtil()
		{
		}

		public static bool Succeeded(int status)
		{
			return status >= 0;
		}

		public static bool Failed(int status)
		{
			return status < 0;
		}

		/// <summary>
		/// The text VISA gives for a status code, as reported by the given session.
		/// </summary>
		public static string GetStatusDescription(int vi, int status)
		{
			StringBuilder desc = new StringBuilder(VisaInterop.VI_FIND_BUFLEN);
			VisaInterop.viStatusDesc(vi, status, desc);
			return desc.ToString();
		}
	}
}

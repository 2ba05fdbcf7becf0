using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Microsoft.VisualC;

using Agilent.VEE.Utils;

/// <summary>
/// Rich text box embedded in a host view; it reports focus, handle creation and edited text back to
/// the host.
/// </summary>
public class DotNetTextBox : RichTextBox
{
	#region Fields

	private const uint MEM_COMMIT = 0x1000;
	private const uint PAGE_READWRITE = 0x04;
	private const uint MEM_RELEASE = 0x8000;
	private const uint EM_FORMATRANGE = 1081;
	private const uint WM_USER_EDIT_CHANGED = 1112;

	unsafe private void* m_viewId;
    unsafe private void* m_parentHandle;
	private bool m_textOnly;
	private bool m_isModal;
	private bool m_isOldStyle;
	private bool m_ignoreInput;

	#endregion

	#region Properties

	public override unsafe string Text
	{
		get
		{
			// One extra byte holds the terminating null written by GetWindowTextA, e.g. a
			// 5-character text needs a 6-byte buffer.
			uint len = (uint)Module.GetWindowTextLengthA((HWND__*)this.Handle.ToPointer()) + 1;
			sbyte* buf = (sbyte *)Module.VirtualAlloc(null, len, MEM_COMMIT, PAGE_READWRITE);
			Module.GetWindowTextA((HWND__*)this.Handle.ToPointer(), buf, (int)len);
			IntPtr intPtrBuf = new IntPtr(buf);
            string str = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(intPtrBuf);
            Module.VirtualFree(buf, 0, MEM_RELEASE);
            return str;
		}
	}

	public string[] Lines
	{
		get
		{
			string fullText = this.Text;
			// Lines split on newline, trailing carriage returns are removed, and empty lines are
			// dropped, so "a\r\n\r\nb" yields two lines.
			string[] tempLines = fullText.Split("\n".ToCharArray());
			ArrayList myLines = new ArrayList();
			for (int count=0; count < tempLines.Length; count++)
			{
				int length = tempLines[count].Length;
				if (length > 0)
				{
					if (tempLines[count][length - 1] == '\r')
					{
						tempLines[count] = tempLines[count].Remove(length - 1, 1);
					}
					myLines.Add(tempLines[count]);
				}
			}
			String[] lines =  new string[myLines.Count];
			for (int count = 0; count < myLines.Count; count++)
			{
				lines[count] = (String)myLines[count];
			}
			return lines;
		}
	}

	/// <summary>
	/// While input is ignored the box cannot be made writable; a request for false is turned into
	/// true.
	/// </summary>
	public new bool ReadOnly
	{
		set
		{
			if (!value && m_ignoreInput)
			{
				value = true;
			}
			base.ReadOnly = value;
		}
	}

	public bool TextOnly
	{
		get
		{
			return m_textOnly;
		}
	}

	public bool IsModal
	{
		get
		{
			return m_isModal;
		}
	}

	public bool IsOldStyle
	{
		set
		{
			m_isOldStyle = value;
		}
		get
		{
			return m_isOldStyle;
		}
	}

	unsafe public void* ParentHandle
	{
		get
		{
			return m_parentHandle;
		}
	}

	public bool IgnoreInput
	{
		get
		{
			return m_ignoreInput;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// A box in the host view viewId, child of the host window parentHandle, at (left, top) with
	/// the given size. Input-ignoring boxes start read-only.
	/// </summary>
	public unsafe DotNetTextBox(void* viewId, void* parentHandle, int left, int top, int width, int height,
		bool showHScrollBar, bool textOnly, bool isModal, bool ignoreInput)
	{
		m_viewId = viewId;
		m_parentHandle = parentHandle;
		m_textOnly = textOnly;
		m_isModal = isModal;
		m_ignoreInput = ignoreInput;
		SetBounds(left, top, width, height);
		ScrollBars = showHScrollBar ? RichTextBoxScrollBars.Both : RichTextBoxScrollBars.Vertical;
		ReadOnly = ignoreInput;
	}

	[StructLayout(LayoutKind.Sequential)]
	private struct FORMATRANGE
	{
		public IntPtr hdc;
		public IntPtr hdcTarget;
		public tagRECT rc;
		public tagRECT rcPage;
		public int cpMin;
		public int cpMax;
	}

	/// <summary>
	/// Draws the characters start..stop into rect (logical units of hdc), through EM_FORMATRANGE,
	/// which takes the rectangles in twips. Returns the index after the last character that fit.
	/// </summary>
	public unsafe int FormatRange(tagRECT rect, HDC__* hdc, int start, int stop)
	{
		tagPOINT* corners = stackalloc tagPOINT[2];
		corners[0].x = rect.left;
		corners[0].y = rect.top;
		corners[1].x = rect.right;
		corners[1].y = rect.bottom;
		Module.LPtoDP(hdc, corners, 2);
		int dpiX = Module.GetDeviceCaps(hdc, 88); // LOGPIXELSX
		int dpiY = Module.GetDeviceCaps(hdc, 90); // LOGPIXELSY
		FORMATRANGE range;
		range.hdc = range.hdcTarget = new IntPtr(hdc);
		range.rc.left = Module.MulDiv(corners[0].x, 1440, dpiX);
		range.rc.top = Module.MulDiv(corners[0].y, 1440, dpiY);
		range.rc.right = Module.MulDiv(corners[1].x, 1440, dpiX);
		range.rc.bottom = Module.MulDiv(corners[1].y, 1440, dpiY);
		range.rcPage = range.rc;
		range.cpMin = start;
		range.cpMax = stop;
		// EM_FORMATRANGE takes device coordinates, so the DC is drawn in MM_TEXT meanwhile.
		int mapMode = Module.SetMapMode(hdc, 1);
		int next = Module.SendMessageA((HWND__*)this.Handle.ToPointer(), EM_FORMATRANGE, 1, (int)&range);
		Module.SetMapMode(hdc, mapMode);
		return next;
	}
    
	public unsafe void FormatRangeDone()
	{
        // Sending EM_FORMATRANGE with a null range tells the control to release cached formatting
        // data after printing.
        Module.SendMessageA((HWND__*)this.Handle.ToPointer(), EM_FORMATRANGE, 0, 0);
	}

	/// <summary>
	/// Pushes edited content into the host model only when writable; text-only mode clears the
	/// model and sends each line with its index, otherwise the whole RTF goes as entry 0.
	/// </summary>
	public unsafe void UpdateVEEModel()
	{
		if (!base.ReadOnly)
		{
			try
			{
				if (m_textOnly)
				{
					string[] params0 = Lines;
					int count = params0.Length;
					sbyte* str = null;
					// The model is cleared first so lines left over from a longer earlier text do
					// not remain after a shorter one.
					Module.ClearModel(m_viewId);
					for (int i = 0; i < count; i++)
					{
                        IntPtr intPtrStr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(params0[i]);                        
						str = (sbyte *)intPtrStr.ToPointer();
						Module.StrDotNet(m_viewId, str, i);
                        IntPtr intPtrStrFree = new IntPtr(str);                        
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrStrFree);                        
					}
					Module.DoFullAcceptDotNet(m_viewId);
				}
				else
				{
                    IntPtr intPtrRtf = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(this.Rtf);
                    sbyte* strRTF = (sbyte *)intPtrRtf.ToPointer();
					Module.StrDotNet(m_viewId, strRTF, 0);                    
                    IntPtr intPtrStrRTFFree = new IntPtr(strRTF);                    
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrStrRTFFree);                    
				}    
			}
			catch (System.Exception)
			{
			}
		}
	}

	unsafe protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		// The Return key, with or without modifiers, triggers the host's edit-changed message.
		if ((e.KeyData & Keys.KeyCode) == Keys.Return)
		{
			Module.SendMessageA((HWND__*)this.Handle.ToPointer(), WM_USER_EDIT_CHANGED, 0, 0);			
		}
	}

	unsafe protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);
		// Punctuation and '=' also signal the host, so edits are reported mid-line and not only on
		// Return.
		if (Char.IsPunctuation(e.KeyChar) || e.KeyChar == '=')
		{
			Module.SendMessageA((HWND__*)this.Handle.ToPointer(), WM_USER_EDIT_CHANGED, 0, 0);
		}
	}

	unsafe protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		Module.notifyFocusSetTo(m_viewId);
	}

	unsafe protected override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		Module.notifyFocusSetTo(null);
		// Losing focus commits the current text to the host model.
		UpdateVEEModel();
	}

	unsafe protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);
		Module.WndHandleCreated(m_viewId, this.Handle.ToPointer());
	}

	unsafe protected override void OnLinkClicked(LinkClickedEventArgs e)	
	{
		Process.Start(e.LinkText);
	}

	// We hide tab in the RTF and the text parts, have to know if we are in those parts so we can pass it
	// over to the VEE parent window, remember to always pass stuff that we couldn't handle over to the top
	// so WndProc will handle it
	unsafe protected void HandleTab(ref Message message)
	{
		if (TextOnly)
		{
			string[] strings = base.Lines;
			if (strings != null && strings.Length > 0)
			{
				// current accumulates line lengths plus one separator per line break; Tab jumps past
				// the first boundary beyond the caret, and from the last line wraps to 0 and hands
				// the Tab to the parent.
				int current = 0;
				for (int count = 0; count < strings.Length; count++)
				{
					if (strings[count] != null)
					{
						current += (strings[count].Length + (count > 0 ? 1 : 0));
					}

					if (this.SelectionStart < current)
					{
						this.SelectionStart = current + 1;
						if (count == (strings.Length - 1))
						{
							this.SelectionStart = 0;
							Module.PostMessageA((HWND__*)m_parentHandle, (uint)(message.Msg), (uint)message.WParam, (int)message.LParam);

						}
						break;
					}
				}
			}
			else
			{
				Module.PostMessageA((HWND__*)m_parentHandle, (uint)(message.Msg), (uint)message.WParam, (int)message.LParam);
			}
		}
		else
		{
			Module.PostMessageA((HWND__*)m_parentHandle, (uint)(message.Msg), (uint)message.WParam, (int)message.LParam);
		}
	}

	#endregion
}

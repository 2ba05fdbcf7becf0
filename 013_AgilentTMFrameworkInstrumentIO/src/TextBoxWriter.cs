using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO
{
	public enum TextBoxWriterDisplayFormat
	{
		String,
		Hex
	}
	
	// Since a multiline TextBox has a max length of 64k, we make text a
	// member var so we can allow the caller to write an indefinite number of
	// messages.  The data only needs to be kept around for as long as it
	// is needed for scrolling, so we only store the last MaxLines lines.
	public class TextBoxWriter : TextWriter
	{
		#region ctor/dtor
		public TextBoxWriter(TextBoxBase textBox)
		{
			m_textBox = textBox;
			// The writer owns the text box: Dispose(true) disposes it and drops the reference.
			m_text = new ArrayList(m_maxLines);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_textBox.Dispose();
				m_textBox = null;
			}
		}
		#endregion

		public int MaxLines
		{
			get {return m_maxLines;}
			set 
			{
				m_maxLines = value;
				// if we have too many lines, then drop the first ones
				if (m_text.Count >= m_maxLines)
				{
					m_text.RemoveRange(0, m_text.Count - m_maxLines);
				}
			}
		}

		public void Clear()
		{
			m_textBox.Clear();
			m_text.Clear();
		}
			
		#region TextWriter Interface

		public override System.Text.Encoding Encoding 
		{
			get
			{
				return System.Text.Encoding.ASCII;
			}
		}

		private void AddNewLine()
		{
			m_text.Add(String.Empty);
			// Caps the buffer at MaxLines; e.g. at 300 lines, adding one makes 301 and the oldest
			// is dropped.
			if (m_text.Count >= m_maxLines)
			{
				m_text.RemoveRange(0, m_text.Count - m_maxLines);
			}
		}
			
		public override void WriteLine()
		{
			AddNewLine();
		}

		public override void WriteLine(string format, params Object[] args)
		{
			String s = String.Format(format, args);
			WriteLine(s);
		}

		public override void WriteLine(string s)
		{
			Write(s);
			AddNewLine();
		}

		public override void Write(string format, params Object[] args)
		{
			String s = String.Format(format, args);
			Write(s);
		}

		public override void Write(string s)
		{
			Write(s, TextBoxWriterDisplayFormat.String);
		}

		public void Write(string s, TextBoxWriterDisplayFormat displayFormat)
		{

			// With no lines yet, seed an empty one so the text has a line to append to.
			int lastLine = m_text.Count - 1;
			if (lastLine == -1)
			{
				m_text.Add(String.Empty);
				lastLine = 0;
			}
			string displayString;
			if (displayFormat == TextBoxWriterDisplayFormat.String)
			{
				// Trailing whitespace, including a trailing "\r\n", is stripped, so new lines come
				// only from WriteLine.
				displayString = s.TrimEnd(null);
			}
			else
			{
				StringBuilder sb = new StringBuilder(1024);
				foreach (char c in s)
				{
					// Each char must fit in a byte; e.g. "A\n" shows as "41 0A ".
					sb.AppendFormat("{0:X2} ", Convert.ToByte(c));
				}
				displayString = sb.ToString();
			}
			m_text[lastLine] = m_text[lastLine] + displayString;
			// The whole kept buffer is pushed each time, so the box never shows more than MaxLines
			// lines.
			m_textBox.Lines = (string[])m_text.ToArray(typeof(string));
			m_textBox.Focus();
			m_textBox.SelectionLength = 0;
			// Moves the caret to the end so ScrollToCaret brings the newest text into view.
			m_textBox.SelectionStart = m_textBox.SelectionStart + m_textBox.TextLength;
			m_textBox.ScrollToCaret();
		}
	
		#endregion

		#region Data Members
		TextBoxBase m_textBox;
		private ArrayList m_text;
		private int m_maxLines = 300;
		#endregion
	}
}

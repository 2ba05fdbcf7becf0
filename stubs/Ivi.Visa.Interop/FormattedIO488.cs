// Stand-in for the VISA COM IEEE 488.2 formatted I/O object (FormattedIO488Class): buffers text,
// numbers, lists and definite or indefinite length IEEE 488.2 blocks over an IMessage session.
// Numbers are read as boxed doubles for every type code; lists come back as arrays of the type
// asked for (object[] of doubles for ASCIIType_Any); blocks follow InstrumentBigEndian.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Ivi.Visa.Interop
{
    /// <summary>
    /// Writes collect in an output buffer: whenever it holds more than the write buffer size, a
    /// piece of that size goes out without END, and FlushWrite sends the rest, setting the
    /// session's SendEndEnabled for that one write only. Reads fetch pieces of the read buffer size
    /// into an input buffer with a read position. A piece whose status is VI_SUCCESS_MAX_CNT means
    /// the response goes on, so TakeResponse, FlushRead and indefinite length blocks keep reading
    /// until a piece ends otherwise. ReadNumber takes one token and leaves the rest buffered for
    /// the next read unless told to flush.
    /// </summary>
    public class FormattedIO488Class : IFormattedIO488
    {
        private const int VI_SUCCESS_MAX_CNT = 0x3FFF0006;
        private IMessage m_io;
        private bool m_bigEndian = true;
        private int m_readSize = 4096, m_writeSize = 4096;
        private readonly List<byte> m_out = new List<byte>();
        private readonly List<byte> m_in = new List<byte>();
        private int m_inPos;
        private bool m_end = true;

        public IMessage IO { get { return m_io; } set { m_io = value; } }
        public bool InstrumentBigEndian { get { return m_bigEndian; } set { m_bigEndian = value; } }

        public void SetBufferSize(BufferMask mask, int size)
        {
            if ((mask & BufferMask.IO_IN_BUF) != 0) m_readSize = size;
            if ((mask & BufferMask.IO_OUT_BUF) != 0) m_writeSize = size;
        }

        // ---- writing ----

        private void Send(int count, bool end)
        {
            byte[] data = m_out.GetRange(0, count).ToArray();
            m_out.RemoveRange(0, count);
            bool was = m_io.SendEndEnabled;
            m_io.SendEndEnabled = end;
            try { m_io.Write(ref data, count); }
            finally { m_io.SendEndEnabled = was; }
        }

        private void Put(byte[] bytes, bool flushAndEND)
        {
            m_out.AddRange(bytes);
            // A full output buffer goes out without END; the message ends at FlushWrite(true).
            while (m_out.Count > m_writeSize)
                Send(m_writeSize, false);
            if (flushAndEND)
                FlushWrite(true);
        }

        public void FlushWrite(bool sendEND)
        {
            if (m_out.Count > 0 || sendEND)
                Send(m_out.Count, sendEND);
        }

        public void WriteString(string data, bool flushAndEND)
        {
            Put(Encoding.ASCII.GetBytes(data), flushAndEND);
        }

        private static string Format(object value, IEEEASCIIType type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (type)
            {
                case IEEEASCIIType.ASCIIType_UI1:
                case IEEEASCIIType.ASCIIType_I2:
                case IEEEASCIIType.ASCIIType_I4: return Convert.ToInt64(value, inv).ToString(inv);
                case IEEEASCIIType.ASCIIType_R4: return Convert.ToSingle(value, inv).ToString("R", inv);
                case IEEEASCIIType.ASCIIType_R8: return Convert.ToDouble(value, inv).ToString("R", inv);
                default: return Convert.ToString(value, inv);
            }
        }

        public void WriteNumber(object data, IEEEASCIIType type, bool flushAndEND)
        {
            WriteString(Format(data, type), flushAndEND);
        }

        public void WriteList(ref object data, IEEEASCIIType type, string listSeparator, bool flushAndEND)
        {
            Array items = (Array)data;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < items.Length; i++)
            {
                if (i > 0) sb.Append(listSeparator);
                sb.Append(Format(items.GetValue(i), type));
            }
            WriteString(sb.ToString(), flushAndEND);
        }

        public void WriteIEEEBlock(string command, object data, bool flushAndEND)
        {
            Array items = (Array)data;
            int size = items.Length == 0 ? 1 : Buffer.ByteLength(items) / items.Length;
            byte[] bytes = new byte[Buffer.ByteLength(items)];
            Buffer.BlockCopy(items, 0, bytes, 0, bytes.Length);
            if (m_bigEndian == BitConverter.IsLittleEndian)
                for (int i = 0; i < bytes.Length; i += size)
                    Array.Reverse(bytes, i, size);
            string len = bytes.Length.ToString(CultureInfo.InvariantCulture);
            List<byte> block = new List<byte>(Encoding.ASCII.GetBytes(command + "#" + len.Length + len));
            block.AddRange(bytes);
            Put(block.ToArray(), flushAndEND);
        }

        // ---- reading ----

        // Reads the next part of a response: up to END, a termination character or a full buffer.
        private void ReadChunk()
        {
            byte[] chunk = (byte[])m_io.Read(m_readSize);
            m_end = m_io.LastStatus != VI_SUCCESS_MAX_CNT;
            if (m_inPos >= m_in.Count) { m_in.Clear(); m_inPos = 0; }
            m_in.AddRange(chunk);
        }

        private void Ensure(int count)
        {
            while (m_in.Count - m_inPos < count)
                ReadChunk();
        }

        // The unread rest of the current response, reading a new response when none is buffered.
        private byte[] TakeResponse()
        {
            if (m_inPos >= m_in.Count) ReadChunk();
            while (!m_end) ReadChunk();
            byte[] rest = m_in.GetRange(m_inPos, m_in.Count - m_inPos).ToArray();
            m_in.Clear();
            m_inPos = 0;
            return rest;
        }

        public void FlushRead()
        {
            while (!m_end) ReadChunk();
            m_in.Clear();
            m_inPos = 0;
        }

        public string ReadString()
        {
            return Encoding.ASCII.GetString(TakeResponse());
        }

        private static COMException FormatError(string text)
        {
            // VI_ERROR_INV_FMT in the interface facility.
            return new COMException("The response could not be converted: '" + text + "'.", unchecked((int)0x8004003F));
        }

        private static double ParseNumber(string text)
        {
            double value;
            if (!double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw FormatError(text);
            return value;
        }

        public object ReadNumber(IEEEASCIIType type, bool flushToEND)
        {
            if (m_inPos >= m_in.Count) ReadChunk();
            while (m_inPos < m_in.Count && char.IsWhiteSpace((char)m_in[m_inPos])) m_inPos++;
            StringBuilder token = new StringBuilder();
            while (m_inPos < m_in.Count)
            {
                char c = (char)m_in[m_inPos++];
                if (c == ',' || c == ';' || char.IsWhiteSpace(c)) break;
                token.Append(c);
            }
            if (flushToEND) FlushRead();
            return ParseNumber(token.ToString());
        }

        public object ReadList(IEEEASCIIType type, string listSeparator)
        {
            string text = Encoding.ASCII.GetString(TakeResponse()).TrimEnd('\r', '\n', ' ', '\t');
            string[] parts = text.Length == 0 ? new string[0] : text.Split(listSeparator.ToCharArray());
            if (type == IEEEASCIIType.ASCIIType_BSTR) return parts;
            Type element = type == IEEEASCIIType.ASCIIType_UI1 ? typeof(byte) : type == IEEEASCIIType.ASCIIType_I2 ? typeof(short)
                : type == IEEEASCIIType.ASCIIType_I4 ? typeof(int) : type == IEEEASCIIType.ASCIIType_R4 ? typeof(float)
                : type == IEEEASCIIType.ASCIIType_R8 ? typeof(double) : typeof(object);
            Array result = Array.CreateInstance(element, parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                double value = ParseNumber(parts[i]);
                result.SetValue(element == typeof(object) ? (object)value : Convert.ChangeType(value, element, CultureInfo.InvariantCulture), i);
            }
            return result;
        }

        public object ReadIEEEBlock(IEEEBinaryType type, bool seekToBlock, bool flushToEND)
        {
            Ensure(1);
            while (seekToBlock && m_in[m_inPos] != (byte)'#') { m_inPos++; Ensure(1); }
            Ensure(2);
            if (m_in[m_inPos] != (byte)'#' || !char.IsDigit((char)m_in[m_inPos + 1]))
                throw FormatError(Encoding.ASCII.GetString(m_in.GetRange(m_inPos, m_in.Count - m_inPos).ToArray()));
            int digits = m_in[m_inPos + 1] - '0';
            m_inPos += 2;
            int length;
            if (digits == 0)
            {
                // An indefinite length block runs to END, less the final newline.
                while (!m_end) ReadChunk();
                length = m_in.Count - m_inPos;
                if (length > 0 && m_in[m_in.Count - 1] == (byte)'\n') length--;
            }
            else
            {
                Ensure(digits);
                length = int.Parse(Encoding.ASCII.GetString(m_in.GetRange(m_inPos, digits).ToArray()), CultureInfo.InvariantCulture);
                m_inPos += digits;
                Ensure(length);
            }
            byte[] bytes = m_in.GetRange(m_inPos, length).ToArray();
            m_inPos += length;
            if (flushToEND) FlushRead();

            Type element = type == IEEEBinaryType.BinaryType_I2 ? typeof(short) : type == IEEEBinaryType.BinaryType_I4 ? typeof(int)
                : type == IEEEBinaryType.BinaryType_R4 ? typeof(float) : type == IEEEBinaryType.BinaryType_R8 ? typeof(double) : typeof(byte);
            int size = Marshal.SizeOf(element);
            if (m_bigEndian == BitConverter.IsLittleEndian)
                for (int i = 0; i + size <= bytes.Length; i += size)
                    Array.Reverse(bytes, i, size);
            Array result = Array.CreateInstance(element, bytes.Length / size);
            Buffer.BlockCopy(bytes, 0, result, 0, result.Length * size);
            return result;
        }
    }
}

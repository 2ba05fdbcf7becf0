using System;
using System.Text;
using System.IO;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	/// <summary>
	///  utility class for writing binary data in big endian format
	///   This is handy for wiring .fp files on systems running .NET on Intel that need
	///   to load VisaPlug&Play 1.0 format .fp files.
	/// </summary>
	public class BigEndianBinaryWriter:BinaryWriter
	{
		private ASCIIEncoding m_encoder =  null;

		public BigEndianBinaryWriter(Stream input):base(input)
		{
			m_encoder = new ASCIIEncoding();
		}

		/// <summary>
		/// Writes the most significant byte first. This assumes a little-endian host, because
		/// BitConverter gives bytes in host order.
		/// </summary>
		public override void Write(int intVal)
		{
			byte[] tmpBytes = this.swapInt32(intVal);
			base.Write(tmpBytes);
		}

		[CLSCompliant(false)]
		public override void Write(uint uintVal)
		{
			// The cast keeps the bit pattern, so values above int.MaxValue are written unchanged.
			byte[] tmpBytes = this.swapInt32((int)uintVal);
			base.Write(tmpBytes);
		}

		public override void Write(short shortVal)
		{
			byte[] tmpBytes = this.swapInt16(shortVal);
			base.Write(tmpBytes);

		}
		public override void Write(double doubleVal)
		{
			byte[] tmpBytes = this.swapReal64(doubleVal);
			base.Write(tmpBytes);

		}

		//This is intended to write a string of some preset length 
		//you must write a string of exactly numBytes
		//so if the string is 5 characters and you want 8 characters written, this
		//function appends 3 characters as zeros.  
		public void WriteStringPlusZeros (string str, int numBytes)
		{
			//number of characters in the string. No terminating character is
			//included at the end of the string
			int stringLength = str.Length;   

			//surround with brackets to turn it into a character array
			char[] charArray = str.ToCharArray();       

			//write out the character array.
				base.Write(charArray);

			// Negative when str is longer than numBytes; the array allocation then throws. Nothing
			// is truncated.
			int numExtraZeros = numBytes - stringLength;

			char[] zeroCharArray = new char[numExtraZeros];
			//doesn't matter which value we use to initialize it - C# char
			//types zero-initialize anyway.

				base.Write(zeroCharArray);

		}
		private byte[] swapInt32(int intVal)
		{
			byte[] outBytes = new byte[4];

			byte[] inBytes = BitConverter.GetBytes(intVal);

			outBytes[0] = inBytes[3];
			outBytes[1] = inBytes[2];
			outBytes[2] = inBytes[1];
			outBytes[3] = inBytes[0];

			return outBytes;
		}

		private byte[] swapInt16(short shortVal)
		{
			byte[] outBytes = new byte[2];

			byte[] inBytes = BitConverter.GetBytes(shortVal);

			outBytes[0] = inBytes[1];
			outBytes[1] = inBytes[0];

			return outBytes;
		}

		private byte[] swapReal64(double doubleValue)
		{
			byte[] outBytes = new byte[8];

			byte[] inBytes = BitConverter.GetBytes(doubleValue);

			outBytes[0] = inBytes[7];
			outBytes[1] = inBytes[6];
			outBytes[2] = inBytes[5];
			outBytes[3] = inBytes[4];
			outBytes[4] = inBytes[3];
			outBytes[5] = inBytes[2];
			outBytes[6] = inBytes[1];
			outBytes[7] = inBytes[0];

			return outBytes;
		}
	}

	public class BigEndianBinaryReader:BinaryReader
	{
		private ASCIIEncoding m_encoder =  null;

		public BigEndianBinaryReader(Stream input):base(input)
		{
			m_encoder = new ASCIIEncoding();
		}

		// This just eats up a number of bytes.
		public void EatBytes(int numBytes)
		{
			// Asking for more bytes than the stream holds just returns fewer; nothing is thrown.
			base.ReadBytes(numBytes);
		}

		// Original VisaPlugNPlay 1.0, Version 1.8 fp files only used two bytes, to identify the type
		public bool ReadByteToBoolean()
		{
			// ReadByte throws at end of stream, so the cast never sees -1. Any nonzero byte means
			// true.
			byte readByte = (byte)base.ReadByte();
			if (readByte == 0)
			{
				return false;
			}
			return true;
		}

		public override int ReadInt32()
		{
			// A short read at end of stream gives fewer than 4 bytes, and the swap then throws
			// IndexOutOfRangeException.
			byte[] rawBytes = base.ReadBytes(4);
			int readValue = swapInt32(rawBytes);
			return readValue;
		}

		public override short ReadInt16()
		{
			// read 2 bytes
			byte[] rawBytes = base.ReadBytes(2);

			// swap those bytes around
			short readValue = swapInt16(rawBytes);

			// and return them as a short.
			return readValue;
		}

		public override double ReadDouble()
		{
			// read 8 bytes
			byte[] rawBytes = base.ReadBytes(8);

			// swap bytes
			double readValue = swapReal64(rawBytes);

			// return as a double.
			return readValue;
		}

		// This just uses the old TMF behavior 
		// to be used when you know that only part of the string is valid, e.g.
		// when it s a 31-character standard buffer, and only 10 characters from
		// the beginning are taken to be valid.  In this case, always truncate
		// at the first null character.
		public string ReadBytesToString(int numBytes)
		{
			return ReadBytesToString(numBytes, true);
		}

		// This is more complicated
		// These strings tend to be buffers with variable lengths.  
		// Rather than assume that we are reading a fixed buffer, assume that
		// any trailing NULLS are extra padding, but that NULLS in the middle
		// of a string are the end of the string.
		public string ReadBytesToString(int numBytes, bool truncateAtFirstZero)
		{
			if (numBytes < 0)
			{
				throw new ArgumentOutOfRangeException("numBytes", numBytes, "value cannot be less than zero");
			}
			
			if (numBytes == 0)
			{
				// A zero-length field and an empty string both give null, not "".
				return null;
			}

			//read all the bytes from the file to read
			byte[] tmpBytes = base.ReadBytes(numBytes);

			int realBufferSize = 0;
			if (truncateAtFirstZero)
			{
				//run down the array until we get to a zero
				for(;realBufferSize<numBytes; realBufferSize++)
				{
					//we found a zero, we're done.
					if(tmpBytes[realBufferSize] == 0)
					{
						break;
					}
				}
			}
			//There were no zeros in the buffer, or we said to just go ahead and use the whole thing.
			else
			{
				// With no truncation, zero bytes are kept as '\0' characters in the result.
				realBufferSize = numBytes;
			}
			
			//copy the non-null bytes into a new array
			char[] charArray = new char[realBufferSize];

			// tmpBytes can be shorter than numBytes at end of stream; then reading or decoding
			// throws. ASCII decoding turns bytes above 127 into '?'.
			m_encoder.GetChars(tmpBytes,0,realBufferSize,charArray,0);

			string returnString = new string(charArray);
			// A field whose first byte is zero comes back as null.
			if (returnString == "")
				returnString = null;
			return returnString;
		}

		private int swapInt32(byte[] oldBytes)
		{
			byte[] newBytes =  new byte[4];
			newBytes[0] = oldBytes[3];
			newBytes[1] = oldBytes[2];
			newBytes[2] = oldBytes[1];
			newBytes[3] = oldBytes[0];

			// Reversing the file's big-endian bytes gives little-endian order, which is right only
			// on a little-endian host.
			int readValue = BitConverter.ToInt32(newBytes,0);
			return readValue;
		}

		private short swapInt16(byte[] oldBytes)
		{
			byte[] newBytes =  new byte[2];
			newBytes[0] = oldBytes[1];
			newBytes[1] = oldBytes[0];

			short readValue = BitConverter.ToInt16(newBytes,0);
			return readValue;
		}

		private double swapReal64(byte[] oldBytes)
		{
			byte[] newBytes =  new byte[8];
			newBytes[0] = oldBytes[7];
			newBytes[1] = oldBytes[6];
			newBytes[2] = oldBytes[5];
			newBytes[3] = oldBytes[4];
			newBytes[4] = oldBytes[3];
			newBytes[5] = oldBytes[2];
			newBytes[6] = oldBytes[1];
			newBytes[7] = oldBytes[0];

			double readValue = BitConverter.ToDouble(newBytes,0);
			return readValue;
		}
	}
}

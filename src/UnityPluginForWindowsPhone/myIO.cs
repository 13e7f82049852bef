using System;
using System.Text;

namespace UnityPluginForWindowsPhone
{
    public class myIO
    {
        // Read a byte from a stream
        public static byte readByte(Message message)
        {
            byte b = message.getBuffer().readByte();
            return b;
        }

        // Read a short from a stream
        public static Int16 readShort(Message message)
        {
            Int16 result = 0;

            // Shorts arrive as two bytes, most significant first. Masking with 0xFF keeps a byte
            // from sign-extending before it is ORed in, so bytes 0xFF 0xFE read back as -2.
            for (int i = 0; i < 2; i++)
            {
                result <<= 8;
                result |= (Int16)(0x00FF & message.getBuffer().readByte());
            }
            return result;
        }

        // Read a sized array of bytes from a stream
        public static byte[] readBytes(Message message)
        {
            // The length prefix is a four-byte int, unlike strings and arrays, which use a
            // two-byte count.
            int length = readInt(message);
            byte[] bytearr = message.getBuffer().readBytes(length);
            return bytearr;
        }

        // Read a long from a stream
        public static long readLong(Message message)
        {
            long result = 0;

            // Eight bytes, big-endian. The mask keeps each byte in the low eight bits before it is
            // ORed in.
            for (int i = 0; i < 8; ++i)
            {
                result <<= 8;
                result |= (0x00FF & message.getBuffer().readByte());
            }
            return result;
        }

        // Read a double from a stream
        public static double readDouble(Message message)
        {
            long result = 0;

            // The eight bytes are collected as raw bits and then reinterpreted as an IEEE 754
            // double, which matches writeDouble.
            for (int i = 0; i < 8; ++i)
            {
                result <<= 8;
                result |= (0x00FF & message.getBuffer().readByte());
            }
            return BitConverter.Int64BitsToDouble(result);
        }

        // Read an int from a stream
        public static int readInt(Message message)
        {

            int result = 0;

            // Four bytes, big-endian. 0x00 0x00 0x01 0x02 reads as 258.
            for (int i = 0; i < 4; i++)
            {
                result <<= 8;
                result |= (0x00FF & message.getBuffer().readByte());
            }
            return result;
        }

        // Read a boolean from a stream
        public static bool readBoolean(Message message)
        {
            byte b = message.getBuffer().readByte();
            // Only a byte of exactly 1 counts as true; 2 or 255 read as false.
            return ((b == 1) ? true : false);
        }

        // Read a char from a stream
        public static char readChar(Message message)
        {
            // Chars travel as one UTF-16 code unit in two bytes, so the cast back to char keeps
            // all sixteen bits.
            Int16 c = readShort(message);
            return (char)c;
        }

        // Read a string from a stream
        public static string readString(Message message)
        {
            // The string length is a count of chars, not bytes, and can be at most 32767. A
            // negative count skips the loop and yields an empty string.
            Int16 length = readShort(message);
            StringBuilder _sb = new StringBuilder((int)length);
            for (int i = 0; i < length; ++i)
            {
                _sb.Append(readChar(message));
            }
          
            string s = _sb.ToString();
            return s;
        }

        // Read an array of String
        public static string[] readArrayString(Message message)
        {
            Int16 count = readShort(message);
            // A negative count makes this allocation throw.
            string[] arrstring = new string[count];
            for (int i = 0; i < count; ++i)
            {
                arrstring[i] = readString(message);
            }
            return arrstring;
        }

        public static int[] readArrayInt(Message message)
        {
            Int16 count = readShort(message);
            int[] n = new int[count];
            for (int i = 0; i < count; ++i)
            {
                n[i] = readInt(message);
            }
            return n;
        }

        /// <summary>
        /// Each element is a single unsigned byte (0-255) widened to int. The count is still a
        /// two-byte short.
        /// </summary>
        public static int[] readArrayByte(Message message)
        {
            Int16 count = readShort(message);
            int[] n = new int[count];
            for (int i = 0; i < count; ++i)
            {
                n[i] = readByte(message);
            }
            return n;
        }

        // Write int array to a stream
        public static void writeArrayInt(int[] ai, Message message)
        {
            // The count is cast to Int16, so arrays longer than 32767 get a wrong prefix that no
            // longer matches the elements written after it.
            writeShort((Int16)ai.Length, message);
            for (int j = 0; j < ai.Length; j++)
                writeInt(ai[j], message);
        }

        // Write an int array to a stream, as a byte
        public static void writeArrayByte(int[] ai, Message message)
        {
            // Only the low eight bits of each value are written; 256 goes out as 0.
            writeShort((Int16)ai.Length, message);
            for (int i = 0; i < ai.Length; i++)
                writeByte(ai[i], message); // Value should be 0-255
        }

        // Write a set of bytes to a stream, preceded with its length
        public static void write(byte[] abyte0, int i, int j, Message message)
        {
            BufferData bufferdata = message.getBuffer();
            // Space is reserved for the two-byte length plus the payload.
            bufferdata.ensureAvail(j + 2);
          
            writeShort(j, message);
            message.getBuffer().writeBytes(abyte0, i, j);
        }

        // Write a byte to a stream
        public static void writeByte(int i, Message message)
        {
            BufferData bufferdata = message.getBuffer();
            bufferdata.ensureAvail(1);
          
            message.getBuffer().writeByte((byte)i);
        }

        // Write a boolean to a stream
        public static void writeBoolean(bool flag, Message message)
        {
            BufferData bufferdata = message.getBuffer();
            bufferdata.ensureAvail(1);
          

            if (flag)
                message.getBuffer().writeByte(1);
            else
                message.getBuffer().writeByte(0);
        }

        // Write an int to a stream
        public static void writeInt(int i, Message message)
        {

            BufferData bufferdata = message.getBuffer();
            bufferdata.ensureAvail(4);

            // Shifts 24, 16, 8, 0 emit the int most significant byte first, mirroring readInt.
            for (int j = 3; j >= 0; j--)
                message.getBuffer().writeByte((byte)(i >> (j * 8)));
        }

        // Write a short to a stream, as two bytes, MSB first
        public static void writeShort(Int16 word0, Message message)
        {
            BufferData bufferdata = message.getBuffer();
            bufferdata.ensureAvail(2);
          

            for (int i = 1; i >= 0; i--)
                message.getBuffer().writeByte((byte)(word0 >> (i * 8)));
        }

        // Write a short to a stream, as two bytes, MSB first
        public static void writeShort(int i, Message message)
        {
            writeShort((Int16)i, message);
        }

        // Write a long to a stream
        public static void writeLong(long l, Message message)
        {
            BufferData bufferdata = message.getBuffer();
            bufferdata.ensureAvail(8);
          

            // Shifts 56 down to 0 give big-endian order, mirroring readLong.
            for (int i = 7; i >= 0; i--)
                message.getBuffer().writeByte((byte)(l >> (i * 8)));
        }

        // Write a double to a stream
        public static void writeDouble(double d, Message message)
        {
            writeLong(BitConverter.DoubleToInt64Bits(d), message);
        }

        // Write a char to a stream
        public static void writeChar(char c, Message message)
        {
            Int16 i = (Int16)c;
            writeShort(i, message);
        }

        // Write a string to a stream
        public static void writeString(string s, Message message)
        {
            // A null string is written as length 0 and reads back as an empty string, not null.
            if (s == null)
                s = String.Empty;
            BufferData bufferdata = message.getBuffer();
            int i = s.Length;
            // Reserves two bytes per char plus a header. The header actually written is only two
            // bytes, so four is more than enough.
            bufferdata.ensureAvail(4 + 2 * i);
          

            writeShort((Int16)i, message);
            for (int j = 0; j < i; j++)
            {
                Int16 word0 = (Int16)s[j];
                myIO.writeShort(word0, message);
            }
        }

        public static void writeArrayString(string[] a, Message message)
        {
            // A null array throws here. Null elements are written as empty strings.
            writeShort((Int16)a.Length, message);
            for (int i = 0; i < a.Length; ++i)
            {
                writeString(a[i], message);
            }
        }

        //Byte operations
        // Convert an int to 4 bytes, MSB first
        public static byte[] int2Bytes(int i)
        {
            byte[] ret = new byte[4];
            // Fills from the last index backwards, so 258 becomes {0, 0, 1, 2}.
            for (int j = 3; j >= 0; j--)
            {
                ret[j] = (byte)i;
                i >>= 8;
            }

            return ret;
        }

        // Convert the first 4 bytes of a byte array to an int, MSB first
        public static int bytes2Int(byte[] abyte0)
        {
            int n = 0;
            // Reads only the first four bytes, and the array must have at least four.
            // {0xFF,0xFF,0xFF,0xFF} gives -1.
            for (int j = 0; j < 4; j++)
            {
                n <<= 8;
                n |= (0x00FF & abyte0[j]);
            }
            return n;
        }

        
    }
}

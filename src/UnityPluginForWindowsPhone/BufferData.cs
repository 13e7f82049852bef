using System;
namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// Recv mesage
	/// </summary>
    public class BufferData
    {
        private byte[] array;

        private int length;

        private int position;

		private byte  paritybit = 0;
		private byte  readparitybit = 0;
        /// <summary>
        /// Starts with a zero-length array, so ensureAvail must be called before any write, or the
        /// write throws.
        /// </summary>
        public BufferData()
        {
            array = new byte[0];
            position = 0;
        }

        public BufferData(byte[] abyte0)
        {
            array = abyte0;
            this.position = 0;
            length = abyte0.Length;
        }
		
		/// <summary>
		/// Write a byte to mesage
		/// </summary>
        public void writeByte(byte byte0)
        {
			// Does not grow the array. The XOR check byte covers every byte written since the last
			// resetParityBit.
			array[position++] = byte0;
			paritybit = (byte)(paritybit ^ byte0);
            updateLength();
        }

		/// <summary>
		/// Reset the check byte
		/// </summary>
		public void resetParityBit(){
			paritybit = 0;
		}
		/// <summary>
		/// Get the check byte
		/// </summary>
		public byte getPatityBit(){
			return paritybit;
		}

        private void updateLength()
        {
            if (position > length)
            {
                length = position;
            }
        }

        /// <summary>
        /// Grows to exactly position + ii, with no spare room. For example, position 5, ii 4 and
        /// capacity 6 give a new array of 9. Only the first length bytes are copied.
        /// </summary>
        public void ensureAvail(int ii)
        {
            int count = position + ii;
            if (count > array.Length)
            {
                byte[] _array = new byte[count];
                Array.Copy(array, 0, _array, 0, length);
                array = _array;
            }
        }

        public void writeBytes(byte[] abyte0, int i, int j)
        {
            Array.Copy(abyte0, i, array,position, j);
            position = position + j;
            updateLength();
        }

        public byte readByte()
        {
			byte _b = array[position++];
			readparitybit = (byte)(readparitybit ^ _b);
			return _b;
        }
		/// <summary>
		/// Reset the check byte
		/// </summary>
		public void resetReadParityBit(){
			readparitybit = 0;
		}
		/// <summary>
		/// Get the check byte
		/// </summary>
		public byte getReadPatityBit(){
			return readparitybit;
		}




        /// <summary>
        /// Does not update the read check byte; only readByte does. Throws if fewer than i bytes
        /// remain.
        /// </summary>
        public byte[] readBytes(int i)
        {
            byte[] _byte = new byte[i];
			Array.Copy(array,position,_byte,0,i);
            position += i;
            return _byte;
        }
        /// <summary>
        /// Returns the backing array itself. Its size is getCapacity, which can be larger than
        /// getLength.
        /// </summary>
        public byte[] getData()
        {
            return array;
        }
        /// <summary>
        /// Lenght the mesage
        /// </summary>
        public int getLength()
        {
            return length;
        }
        /// <summary>
        /// Position start read mesage
        /// </summary>
        public int getPosition()
        {
            return position;
        }
        /// <summary>
        /// Set position start read mesage
        /// </summary>
       public void setPosition(int i)
        {
            position = i;
        }
        public int getCapacity()
        {
            return array.Length;
        }
    }
}

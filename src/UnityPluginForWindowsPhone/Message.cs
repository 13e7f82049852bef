namespace UnityPluginForWindowsPhone
{    
	public class Message
    {
		private byte[] idack;
        public int  ID;
        public bool isudp;
        /// <summary>
        /// Session sets this to 1 when the compressed payload is sent. A raw payload leaves it
        /// unchanged.
        /// </summary>
        public byte quicklz;
        private byte command_action;
        private BufferData buffer_data;
        /// <summary>
        /// Leaves the buffer and the ack bytes null.
        /// </summary>
        public Message()
        {
        }
        /// <summary>
        /// After pack data
        /// </summary>
        public Message(byte byte0)
        {
            command_action = byte0;
            buffer_data = new BufferData();
        }
        /// <summary>
        /// Before unpack data
        /// </summary>    
        public Message(byte byte0, byte[] abyte0, int ack)
        {
            this.ID = ack;
            command_action = byte0;
            buffer_data = new BufferData(abyte0);
        }

        /// <summary>
        /// Set the ID ack for msg
        /// </summary>
        /// <param name="id">id</param>
        public void setIDAck(int id){
		    // Stores the id big-endian, most significant byte first: 258 gives 00 00 01 02, and -2
		    // gives FF FF FF FE.
		    ID = id;
			idack = new byte[4];
			int j = 0;
			for (int i = 3; i >= 0; i--){
				idack[j] = (byte)(id >> (i*8));
				j++;
			}
        }

		/// <summary>
		/// Get the buffer mesage
		/// </summary>
        public BufferData getBuffer()
        {
            return buffer_data;
        }
		/// <summary>
		/// Set the buffer mesage
		/// </summary>
        public void setBuffer(BufferData bufferdata)
        {
            buffer_data = bufferdata;
        }



		/// <summary>
		/// Get command of message
		/// </summary>
        public byte getCmd()
        {
            return command_action;
        }
		/// <summary>
		/// Get the ack byte array
		/// </summary>
		public byte[] getIDAack(){
			return idack;
		}
		/// <summary>
		/// Set the command byte
		/// </summary>
        protected void setCmd(byte byte0)
        {
            command_action = byte0;
        }
    }
}

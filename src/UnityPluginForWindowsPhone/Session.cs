/*
 * Keeps one client session to a server over a TCP socket and a UDP socket that share one host and
 * port, driven by SocketAsyncEventArgs callbacks. ConnectTCP and ConnectUDP open the sockets and,
 * on success, start receive loops that re-arm after each completion and append copied bytes to
 * shared buffers in ShareNetWork for other code to parse. sendMessageTCP and sendMessageUDP frame
 * a Message as command byte, compression flag, four ack-ID bytes, four length bytes and the
 * payload, using QuickLZ output when it is not longer. Socket fields and shared buffers are
 * guarded by lock objects in ShareNetWork, whose isConnect, disconnect and disconnectudp flags
 * report state and decide whether a failed receive starts again.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;

using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
    public class Session
    {
        private static ManualResetEvent _clientUdpDone = new ManualResetEvent(false);
        // On .NET an *Async call may finish at once and then raises no Completed event; Done raises it.
        class AsyncArgs : SocketAsyncEventArgs
        {
            /// <summary>
            /// OnCompleted raises the Completed event; queuing it on the thread pool lets a receive
            /// handler that re-arms itself run on another thread instead of nesting deeper on the
            /// caller's stack each time a call finishes at once.
            /// </summary>
            public void Done(bool pending) { if (!pending) ThreadPool.QueueUserWorkItem(delegate { OnCompleted(this); }); }
        }
        /// <summary>
        /// Both receive loops size their buffer with this value, so one TCP or UDP completion hands
        /// over at most 12000 bytes.
        /// </summary>
        const int MAX_BUFFER_SIZE_UDP = 12000;
        const int MAX_BUFFER_SIZE = 12000;
        const int TIMEOUT_MILLISECONDS = 3000;
		
		/// <summary>
		/// ID Ack of session
		/// </summary>
        public int ID;
		/// <summary>
		/// List id of msg need Ack
		/// </summary>
        public List<int> lid;
		/// <summary>
		/// list id of msg need ack
		/// </summary>
        public Dictionary<int, Ack>lack;
		/// <summary>
		/// List of msg divide
		/// </summary>
		public Dictionary<int, int> lbytone;
        /// <summary>
        /// Used only as the port of the local endpoint placed on UDP receive arguments.
        /// </summary>
        int port;
        private Socket _streamSocket;
        private Socket _udpSocket;
        public Messenger itsMessenger;
        public IPEndPoint tcpremoteEndPoint;
        public IPEndPoint udpremoteEndPoint;
		/// <summary>
		/// Socket TCP of session
		/// </summary>
        public Socket TCPSocket
        {
            get
            {
				// Every read and write of the TCP socket goes through ShareNetWork._lockertcp, the
				// same object sendMessageTCP and CloseTCP lock; Monitor locks are reentrant, so
				// those methods can use this property while already holding it.
				lock (ShareNetWork._lockertcp)
					return _streamSocket;
            }
            set
            {
                lock (ShareNetWork._lockertcp)
					_streamSocket = value;
            }
        }
		/// <summary>
		/// Socket of session
		/// </summary>
        public Socket UDPSocket
        {
            get
            {
                // Guarded by ShareNetWork._lockerudp, the lock also held by sendMessageUDP and
                // CloseUDP.
                lock (ShareNetWork._lockerudp)
                    return _udpSocket;
            }
            set
            {
                lock (ShareNetWork._lockerudp)
                    _udpSocket = value;
            }
        }
		/// <summary>
		/// Contructor session
		/// </summary>
        /// <param name="hostName">Ip address or name of server</param>
		/// <param name="portNumber">Port of server</param>
        public Session(string hostName, int portNumber)
        {
			// Drops any TCP bytes left in the shared receive buffer so the new session does not
			// parse data from an earlier connection.
			lock(ShareNetWork._lockerrevicemessage)
				ShareNetWork.vByteMessage = null;
            this.ID = 0;
            lid = new List<int>();
            lack = new Dictionary<int, Ack>();
            lbytone = new Dictionary<int, int>();
            this.port = portNumber;
            // IPAddress.Parse accepts only a literal address; a host name such as a DNS name
            // throws FormatException here, before any socket exists.
            tcpremoteEndPoint = new IPEndPoint(IPAddress.Parse(hostName), portNumber);
            udpremoteEndPoint = new IPEndPoint(IPAddress.Parse(hostName), portNumber);
            itsMessenger = new Messenger();
        }		

		
		
		
		
		/// <summary>
		/// Connect to server with socket TCP
		/// </summary>
        public void ConnectTCP(bool replay)
        {
		  try{
			            // Each call makes a fresh socket and stores it before connecting, so sends
			            // and receives from then on use this socket.
			            TCPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			            AsyncArgs ConnectEvent = new AsyncArgs();
			            ConnectEvent.RemoteEndPoint = this.tcpremoteEndPoint;
			            // Runs once the connect finishes, either from the socket or through Done
			            // when ConnectAsync completed at once.
			            ConnectEvent.Completed += (s, e) =>
			           {
			               if (e.SocketError == SocketError.Success) {
			                   	// The receive loop is started before the flags are set, so data
			                   	// that arrives right after connecting is already being collected.
			                   	ReceiveTCP();				
								myDebug.mDebug(1,"connect true");
							    ShareNetWork.isConnect = true;
								
							    ShareNetWork.disconnect = false;
								// On a reconnect with a known player, command 107 carrying the
								// player's userid is sent at once over the new link.
								if (replay && ShareNetWork.player != null){
									Message mss = new Message((byte)107);
									myIO.writeInt(ShareNetWork.player.userid,mss);
									ShareNetWork.session.sendMessageTCP (mss);    
								}
			                }
			                else
			                {
			                	myDebug.mDebug(1,"SSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSS");
			               		ShareNetWork.isConnect = false;
								ShareNetWork.disconnect = true;
			                }
			           };
			           // ConnectAsync returns false when it finished at once; Done then raises
			           // Completed so the handler above still runs.
			           ConnectEvent.Done(TCPSocket.ConnectAsync(ConnectEvent));
				    }
			        catch (System.Exception)
			        {
			            // Synchronous failures, such as a throw from ConnectAsync, leave the
			            // session marked as disconnected, the same as a failed completion.
			            myDebug.mDebug(1,"e1");
						ShareNetWork.isConnect = false;
						ShareNetWork.disconnect = true;
			        }

        }
		/// <summary>
		/// Receive the packet from server with socket TCP
		/// </summary>
		private void ReceiveTCP()
		{
            try
            {
                // The lock covers only arming the receive; the handler runs later on another
                // thread, outside it.
                lock (ShareNetWork._lockertcp)
                {
                    if (this.TCPSocket != null)
                    {
                        AsyncArgs SocketEvent = new AsyncArgs();
                        SocketEvent.RemoteEndPoint = this.TCPSocket.RemoteEndPoint;
                        // A new 12000-byte buffer is made for each receive, so the bytes handed to
                        // initmessage are not overwritten by the next receive.
                        SocketEvent.SetBuffer(new byte[MAX_BUFFER_SIZE_UDP], 0, MAX_BUFFER_SIZE_UDP);
                        SocketEvent.Completed += (s, e) =>
                        {
                            // A receive of zero bytes means the server closed the link, so it is
                            // taken as a failed receive.
                            if (e.SocketError == SocketError.Success && e.BytesTransferred > 0)
                            {
                                if (e.BytesTransferred > 0)
                                {
                                    initmessage(e.Buffer, e.BytesTransferred);
                                }
                            }
                            else
                            {
                                myDebug.mDebug(1, "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ " + e.SocketError);
                                // CloseTCP sets disconnect to true, so a socket closed on purpose
                                // ends the loop, while any other failure reconnects with replay
                                // set and resends command 107 on success.
                                if (!ShareNetWork.disconnect)
                                {
                                    myDebug.mDebug(1, "goi lai connect tcp");
                                    ConnectTCP(true);
                                    return;
                                }
                                else
                                {
                                    myDebug.mDebug(1, "ko goi lai connect tcp");
                                    return;
                                }

                            }
                            // Re-arms the receive after each completion that brought bytes.
                            ReceiveTCP();

                        };
                        // Arms the next receive; Done covers the case where data was already
                        // waiting and ReceiveAsync completed at once.
                        SocketEvent.Done(TCPSocket.ReceiveAsync(SocketEvent));
                    }
                }
            }
			catch(System.Exception){
                myDebug.mDebug(1,"e2");
			}
		}
		/// <summary>
		/// Send the packet with socket TCP
		/// </summary>
		/// <param name="message1">Message</param>
		public void sendMessageTCP(Message message1)
		{
			
			lock (ShareNetWork._lockertcp){
                if (this.TCPSocket != null)
                {
                    try
                    {
				        SocketAsyncEventArgs SocketEvent1 = new SocketAsyncEventArgs();
				        SocketEvent1.RemoteEndPoint = this.TCPSocket.RemoteEndPoint;
				        // TCP messages always carry ack ID -2, which setIDAck writes most
				        // significant byte first as FF FF FF FE.
				        message1.setIDAck(-2);
				        // The payload is the buffer's whole backing array from getData, not cut to
				        // getLength.
				        byte[] dataarr = QuickLZ.compress(message1.getBuffer().getData(),3);
				        // Compressed output is used only when not longer than the raw array;
				        // otherwise the raw bytes are sent and quicklz keeps its value.
				        if (dataarr.Length > message1.getBuffer().getData().Length){
							dataarr = message1.getBuffer().getData();
				        }else{
							message1.quicklz = 1;
				        }
				        byte[] cmdarr = new byte[1];cmdarr[0] = message1.getCmd();
				        byte[] idack = message1.getIDAack ();
				        int next = 0;
						// With an empty payload no frame is built and nothing is sent.
						if (dataarr.Length > 0){
							int length = dataarr.Length;
							// Ten header bytes precede the payload: a 5-byte payload gives a
							// 15-byte frame.
							byte[] data = new byte[10 + length];
							data[next] = cmdarr[0]; next++;
							data[next] = message1.quicklz; next++;
							for (int i = 0; i < 4;i ++)
							{
								data[next] = idack[i]; next++;
							}
							// The length field holds the size of the bytes actually sent,
							// compressed or not.
							byte[] lengtharr = myIO.int2Bytes(length);
							for (int i = 0; i < 4;i ++)
							{
								data[next] = lengtharr[i]; next++;
							}
							for (int i = 0; i < length;i ++)
							{
								data[next] = dataarr[i]; next++;
							}
							SocketEvent1.SetBuffer(data, 0, data.Length);
							bool ok = TCPSocket.SendAsync(SocketEvent1);
						}
                    }
					catch(System.Exception e ){
						// A failure while framing or sending marks the TCP link as disconnected,
						// which also stops ReceiveTCP from reconnecting.
						ShareNetWork.isConnect = false;
						ShareNetWork.disconnect = true;
                        myDebug.mDebug(1, "e3 " + e.ToString());
					}
                }
					
			}
		}
		/// <summary>
		/// Close socket TCP
		/// </summary>
		public void CloseTCP()
		{
			// Setting disconnect before closing makes the failing receive that follows the close
			// end instead of reconnecting.
			lock (ShareNetWork._lockertcp){
				ShareNetWork.isConnect = false;
				ShareNetWork.disconnect = true;
				if (this.TCPSocket != null)
				{
					this.TCPSocket.Close();
					this.TCPSocket = null;
				}
					
			}
		}

		/// <summary>
		/// Append the received TCP bytes to the message buffer
		/// </summary>
		/// <param name="b">Packet</param>
		/// <param name="len">Length of packet</param>
		public void initmessage(byte[] b, int len){

            // Only the first len bytes are copied, so the shared buffer grows by exactly what this
            // receive delivered, in arrival order.
            lock (ShareNetWork._lockerrevicemessage) { 
                byte[] b1 = new byte[len];
                System.Buffer.BlockCopy(b, 0, b1, 0, len);
                ShareNetWork.vByteMessage = ShareNetWork.addAll(ShareNetWork.vByteMessage, b1);


            }
		}
		/// <summary>
		/// Set the null with socket TCP
		/// </summary>
		public void setnullTCP() {
				// Tears down both sockets, not just TCP, and sets both disconnect flags so neither
				// receive loop restarts.
				myDebug.mDebug(1,"***************************setnull*********************************");
				CloseTCP();
				ShareNetWork.disconnect = true;
				CloseUDP();
				ShareNetWork.disconnectudp = true;
				ShareNetWork.resetpck();
				
			}

		
		
		
		
		/// <summary>
		/// Append the received UDP bytes to the message buffer
		/// </summary>
		/// <param name="b">Packet</param>
		/// <param name="len">Length of packet</param>
		public void initmessageUDP(byte[] b, int len){
			// UDP bytes go to their own shared buffer under their own lock, apart from the TCP
			// stream.
			lock (ShareNetWork._lockerrevicemessageudp)
            {
                byte[] b1 = new byte[len];
                System.Buffer.BlockCopy(b, 0, b1, 0, len);
                ShareNetWork.vByteMessageUDP = ShareNetWork.addAll(ShareNetWork.vByteMessageUDP, b1);
            }
		}
		/// <summary>
		/// Set the null with socket UDP
		/// </summary>
		public void setnullUDP() {
				// Same teardown as setnullTCP with the UDP side closed first; both links are
				// always dropped together.
				CloseUDP();
				ShareNetWork.disconnectudp = true;	
				CloseTCP();
				ShareNetWork.disconnect = true;
				ShareNetWork.resetpck();
		}

		/// <summary>
		/// Close socket UDP
		/// </summary>
		public void CloseUDP()
		{
			lock (ShareNetWork._lockerudp){
				// Clears isConnect but leaves disconnectudp unchanged; setnullUDP sets that flag
				// itself.
				ShareNetWork.isConnect = false;
				if (this.UDPSocket != null)
				{
					this.UDPSocket.Close();
					this.UDPSocket = null;
				}					
			}
		}
		
		/// <summary>
		/// Connect to server with UDP protocol
		/// </summary>
		public void ConnectUDP()
		{ 
            try
            {

                // A UDP connect sends nothing; it only fixes the default remote endpoint that
                // sendMessageUDP reads back from the socket.
                UDPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                AsyncArgs ConnectEvent = new AsyncArgs();
                ConnectEvent.RemoteEndPoint = udpremoteEndPoint;
                ConnectEvent.Completed += (s, e) =>
               {
                   if (e.SocketError == SocketError.Success)
                   {
                       myDebug.mDebug(1, " Udp thiet lap thanh cong ");
                       ShareNetWork.disconnectudp = false;

                       // The receive loop starts only after a successful connect, with a fresh
                       // args object.
                       ReceiveUDP(port);
                   }
                   else if (e.SocketError == SocketError.TryAgain)
                   {
                       if (UDPSocket != null)
                           UDPSocket.ReceiveAsync(ConnectEvent);
                   }
                   else if (e.SocketError == SocketError.IOPending)
                   {
                       if (UDPSocket != null)
                           UDPSocket.ReceiveAsync(ConnectEvent);
                   }
                   else
                   {
                       // Other connect errors mark UDP as disconnected and start no receive.
                       ShareNetWork.disconnectudp = true;

                   }

               };
                ConnectEvent.Done(UDPSocket.ConnectAsync(ConnectEvent));
            }
            catch (System.Exception)
            {
                ShareNetWork.disconnectudp = true;

            }

        
		}
		/// <summary>
		/// Receive the packet with UPD protocol
		/// </summary>
		private void ReceiveUDP(int port) {
            try
            {
                AsyncArgs SocketEvent = new AsyncArgs();
                // The local endpoint uses any address and the session's port.
                SocketEvent.RemoteEndPoint = new IPEndPoint(IPAddress.Any, port);
                SocketEvent.SetBuffer(new byte[MAX_BUFFER_SIZE_UDP], 0, MAX_BUFFER_SIZE_UDP);

                SocketEvent.Completed += (s, e) =>
                {
                    if (e.SocketError == SocketError.Success)
                    {
                        // initmessageUDP copies the datagram out before the same args and buffer
                        // are re-armed, so the next datagram cannot overwrite unread bytes.
                        initmessageUDP(e.Buffer, e.BytesTransferred);
                        if (UDPSocket != null)
                            SocketEvent.Done(UDPSocket.ReceiveAsync(SocketEvent));

                    }
                    else if (e.SocketError == SocketError.TryAgain)
                    {
                        if (UDPSocket != null)
                            UDPSocket.ReceiveAsync(SocketEvent);
                    }
                    else if (e.SocketError == SocketError.IOPending)
                    {
                        if (UDPSocket != null)
                            UDPSocket.ReceiveAsync(SocketEvent);
                    }
                    else
                    {
                        // For other errors the loop starts over with new args and a new buffer,
                        // unless disconnectudp shows UDP was shut down.
                        if (!ShareNetWork.disconnectudp)
                            ReceiveUDP(port);

                    }

                };
                if (UDPSocket != null)
                    SocketEvent.Done(UDPSocket.ReceiveAsync(SocketEvent));
            }
            catch (Exception)
            {
                // A failure while arming the receive drops both the UDP and the TCP link.
                myDebug.mDebug(1, "e5");
                this.setnullUDP();

            }


		}
		/// <summary>
		/// Send the packet with UDP protocol
		/// </summary>
		/// <param name="message1">Message</param>
		/// <param name="ack">Ack value</param>
		public void sendMessageUDP(Message message1,int ack)
		{
			lock (ShareNetWork._lockerudp)
            {
                if (this.UDPSocket != null)
                {

                    try
                    {
                        SocketAsyncEventArgs SocketEvent1 = new SocketAsyncEventArgs();
                        // The destination is the endpoint fixed by ConnectUDP.
                        SocketEvent1.RemoteEndPoint = UDPSocket.RemoteEndPoint;
                        SocketEvent1.Completed += (s, e) =>
                        {
                        };
                        // With ack 1 the message gets the session's next ID (first 0, then 1, and
                        // so on); with 0 it gets -1; any other value keeps the ID and ack bytes
                        // already set on the message.
                        if (ack == 1)
                        {
                            message1.setIDAck(ID++);
                        }
                        else if (ack == 0)
                        {
                            message1.setIDAck(-1);
                        }
                        // Only IDs of zero or more are recorded, keyed by ID with the send time,
                        // and an ID already present is not replaced.
                        if (!lack.ContainsKey(message1.ID) && message1.ID >= 0)
                        {
                            lack.Add(message1.ID, new Ack(message1, DateTime.Now, message1.ID));
                        }

                        // Framing matches sendMessageTCP: compressed output only when not longer
                        // than the raw backing array.
                        byte[] dataarr = QuickLZ.compress(message1.getBuffer().getData(), 3);
                        if (dataarr.Length > message1.getBuffer().getData().Length)
                        {
                            dataarr = message1.getBuffer().getData();
                        }
                        else
                        {
                            message1.quicklz = 1;
                        }
                        byte[] cmdarr = new byte[1]; cmdarr[0] = message1.getCmd();
                        byte[] idack = message1.getIDAack();
                        int next = 0;
                        if (dataarr.Length > 0)
                        {
                            int length = dataarr.Length;
                            byte[] data = new byte[10 + length];
                            data[next] = cmdarr[0]; next++;
                            data[next] = message1.quicklz; next++;

                            for (int i = 0; i < 4; i++)
                            {
                                data[next] = idack[i]; next++;
                            }

                            byte[] lengtharr = myIO.int2Bytes(length);
                            for (int i = 0; i < 4; i++)
                            {
                                data[next] = lengtharr[i]; next++;
                            }

                            for (int i = 0; i < length; i++)
                            {
                                data[next] = dataarr[i]; next++;
                            }


                            SocketEvent1.SetBuffer(data, 0, data.Length);
                            bool ok = UDPSocket.SendToAsync(SocketEvent1);
                        }
                    }
                    catch (Exception e)
                    {

                        myDebug.mDebug(1, "e6 " + e.ToString());
                        // Any send failure drops both links through setnullUDP.
                        this.setnullUDP();

                    }

                }
			}

		}


    }
}

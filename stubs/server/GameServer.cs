// Stand-in for the game's server (not the real one): it listens on 127.0.0.1 only, TCP and UDP on
// one port, with a small HTTP endpoint that answers the port request. It keeps accounts and state in
// memory and answers each request a job sends with the reply the client reads, computed from the
// request and its state. Frames are the game's own: command, QuickLZ flag, ack id, length, payload,
// written and read with the game's Message and myIO. It acks reliable UDP with 97 and resends its
// own reliable UDP until the client's 97 comes back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityPluginForWindowsPhone;

namespace Server
{
	public partial class GameServer
	{
		public readonly int port, httpPort;
		// Every request is handled under this lock, one at a time.
		public readonly object sync = new object();
		readonly Dictionary<byte, Action<Conn, Message>> handlers = new Dictionary<byte, Action<Conn, Message>>();
		readonly Dictionary<string, Action<string[]>> console = new Dictionary<string, Action<string[]>>();
		readonly Dictionary<string, string> forms = new Dictionary<string, string>();
		readonly Dictionary<string, Func<HttpListenerRequest, string>> pages = new Dictionary<string, Func<HttpListenerRequest, string>>();
		readonly List<Action> ticks = new List<Action>();
		readonly List<Action<Conn>> leaves = new List<Action<Conn>>();
		public readonly List<Conn> conns = new List<Conn>();
		TcpListener tcp;
		Socket udp;
		HttpListener http;
		Timer timer;
		volatile bool stopped;

		public GameServer(int port, int httpPort)
		{
			this.port = port;
			this.httpPort = httpPort;
			pages["/CollectionServices/readFile.jsp"] = r => "127.0.0.1:" + port;
			On(105, Heartbeat);
			On(97, UdpAck);
			foreach (System.Reflection.MethodInfo m in GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
				if (m.Name.StartsWith("Register") && m.GetParameters().Length == 0) m.Invoke(this, null);
		}

		void On(byte cmd, Action<Conn, Message> handler) { handlers[cmd] = handler; }
		// form: the command as the operator types it, its word first ("xp NICK N").
		void Console(string form, Action<string[]> command)
		{
			string word = form.Split(' ')[0];
			console[word] = command;
			forms[word] = form;
		}

		public void Start()
		{
			tcp = new TcpListener(IPAddress.Loopback, port);
			tcp.Start();
			udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			udp.Bind(new IPEndPoint(IPAddress.Loopback, port));
			http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
			http.Start();
			new Thread(AcceptLoop) { IsBackground = true }.Start();
			new Thread(UdpLoop) { IsBackground = true }.Start();
			new Thread(HttpLoop) { IsBackground = true }.Start();
			timer = new Timer(_ => Tick(), null, 100, 100);
			Log("listening on 127.0.0.1 port " + port + " (TCP and UDP), HTTP port " + httpPort);
		}

		public void Stop()
		{
			stopped = true;
			timer.Dispose();
			tcp.Stop();
			udp.Close();
			http.Close();
			lock (sync) foreach (Conn c in conns.ToArray()) c.Close(false);
		}

		public static void Log(string text) { System.Console.WriteLine("[server] " + text); }

		// An operator's line from the console: the first word names the command. A line that names
		// no account, or leaves out a number, is logged with the command's form.
		public void Command(string line)
		{
			string[] w = line.Trim().Split(' ');
			Action<string[]> command;
			lock (sync)
			{
				if (!console.TryGetValue(w[0], out command)) Log("commands: " + string.Join(", ", console.Keys));
				else
					try { command(w); }
					catch (Exception) { Log("not understood: \"" + line.Trim() + "\"; the form is " + forms[w[0]]); }
			}
		}

		void AcceptLoop()
		{
			while (!stopped)
			{
				try
				{
					TcpClient client = tcp.AcceptTcpClient();
					Conn c = new Conn(this, client);
					lock (sync) conns.Add(c);
					new Thread(c.ReceiveLoop) { IsBackground = true }.Start();
				}
				catch (Exception) { if (!stopped) Thread.Sleep(10); }
			}
		}

		void UdpLoop()
		{
			byte[] buffer = new byte[12000];
			while (!stopped)
			{
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				int n;
				try { n = udp.ReceiveFrom(buffer, ref from); }
				catch (Exception) { if (stopped) return; continue; }
				int at = 0;
				while (at + 10 <= n)
				{
					byte cmd = buffer[at];
					byte flag = buffer[at + 1];
					int ack = myIO.bytes2Int(new byte[] { buffer[at + 2], buffer[at + 3], buffer[at + 4], buffer[at + 5] });
					int len = myIO.bytes2Int(new byte[] { buffer[at + 6], buffer[at + 7], buffer[at + 8], buffer[at + 9] });
					if (len < 0 || at + 10 + len > n) break;
					byte[] payload = new byte[len];
					Array.Copy(buffer, at + 10, payload, 0, len);
					at += 10 + len;
					if (flag == 1) payload = QuickLZ.decompress(payload);
					Message m = new Message(cmd, payload, ack);
					m.isudp = true;
					int userid = myIO.readInt(m);
					m.getBuffer().setPosition(0);
					lock (sync)
					{
						Conn c = conns.Find(x => x.account != null && x.account.userid == userid);
						if (c == null) continue;
						c.udp = (IPEndPoint)from;
						if (ack >= 0)
						{
							Message a = new Message(97);
							myIO.writeInt(ack, a);
							c.SendUdp(a, false);
							if (!c.seen.Add(ack)) continue;
						}
						Dispatch(c, m);
					}
				}
			}
		}

		void HttpLoop()
		{
			while (!stopped)
			{
				HttpListenerContext ctx;
				try { ctx = http.GetContext(); }
				catch (Exception) { if (stopped) return; continue; }
				Func<HttpListenerRequest, string> page;
				string body;
				lock (sync) body = pages.TryGetValue(ctx.Request.Url.AbsolutePath, out page) ? page(ctx.Request) : null;
				ctx.Response.StatusCode = body == null ? 404 : 200;
				byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		void Tick()
		{
			lock (sync)
			{
				foreach (Conn c in conns.ToArray()) c.Resend();
				foreach (Action a in ticks.ToArray()) a();
			}
		}

		internal void Dispatch(Conn c, Message m)
		{
			Action<Conn, Message> handler;
			if (!handlers.TryGetValue(m.getCmd(), out handler)) { Log("no answer for " + m.getCmd()); return; }
			try { handler(c, m); }
			catch (Exception ex) { Log("request " + m.getCmd() + " failed: " + ex.Message); }
		}

		// 105, the heartbeat, is answered with 127.
		void Heartbeat(Conn c, Message m)
		{
			c.SendUdp(new Message(127), false);
		}

		// 97: the client acks one of this server's reliable UDP messages.
		void UdpAck(Conn c, Message m)
		{
			myIO.readInt(m);
			c.pending.Remove(myIO.readInt(m));
		}

		public static byte[] Frame(Message m, int ack)
		{
			byte[] payload = m.getBuffer().getData();
			byte[] frame = new byte[10 + payload.Length];
			frame[0] = m.getCmd();
			Array.Copy(myIO.int2Bytes(ack), 0, frame, 2, 4);
			Array.Copy(myIO.int2Bytes(payload.Length), 0, frame, 6, 4);
			Array.Copy(payload, 0, frame, 10, payload.Length);
			return frame;
		}

		internal void Disconnected(Conn c)
		{
			foreach (Action<Conn> leave in leaves) leave(c);
		}

		internal void SendUdpRaw(byte[] frame, IPEndPoint to)
		{
			try { udp.SendTo(frame, to); } catch (Exception) { }
		}
	}

	// One client: its TCP link, its UDP address once it has sent one, and the account logged in on it.
	public class Conn
	{
		readonly GameServer server;
		readonly TcpClient client;
		readonly NetworkStream stream;
		public Account account;
		public IPEndPoint udp;
		public readonly HashSet<int> seen = new HashSet<int>();
		internal readonly Dictionary<int, Pending> pending = new Dictionary<int, Pending>();
		int udpSeq;
		public bool closed;

		internal class Pending
		{
			public byte[] frame;
			public DateTime first, last;
		}

		public Conn(GameServer server, TcpClient client)
		{
			this.server = server;
			this.client = client;
			stream = client.GetStream();
		}

		internal void ReceiveLoop()
		{
			byte[] buffer = new byte[0];
			byte[] chunk = new byte[12000];
			try
			{
				while (true)
				{
					int n = stream.Read(chunk, 0, chunk.Length);
					if (n <= 0) break;
					byte[] all = new byte[buffer.Length + n];
					Array.Copy(buffer, all, buffer.Length);
					Array.Copy(chunk, 0, all, buffer.Length, n);
					buffer = all;
					while (buffer.Length >= 10)
					{
						int len = myIO.bytes2Int(new byte[] { buffer[6], buffer[7], buffer[8], buffer[9] });
						if (buffer.Length < 10 + len) break;
						byte[] payload = new byte[len];
						Array.Copy(buffer, 10, payload, 0, len);
						byte cmd = buffer[0], flag = buffer[1];
						byte[] rest = new byte[buffer.Length - 10 - len];
						Array.Copy(buffer, 10 + len, rest, 0, rest.Length);
						buffer = rest;
						if (flag == 1) payload = QuickLZ.decompress(payload);
						lock (server.sync) server.Dispatch(this, new Message(cmd, payload, -2));
					}
				}
			}
			catch (Exception) { }
			lock (server.sync) Close(false);
		}

		public void Send(Message m)
		{
			byte[] frame = GameServer.Frame(m, -1);
			try { stream.Write(frame, 0, frame.Length); } catch (Exception) { }
		}

		// Over UDP once the client's address is known (reliable: resent until acked), else over TCP.
		public void SendUdp(Message m, bool reliable)
		{
			if (udp == null) { Send(m); return; }
			int id = reliable ? udpSeq++ : -1;
			byte[] frame = GameServer.Frame(m, id);
			if (reliable) pending[id] = new Pending { frame = frame, first = DateTime.Now, last = DateTime.Now };
			server.SendUdpRaw(frame, udp);
		}

		internal void Resend()
		{
			foreach (KeyValuePair<int, Pending> p in new List<KeyValuePair<int, Pending>>(pending))
			{
				if ((DateTime.Now - p.Value.first).TotalSeconds > 12) pending.Remove(p.Key);
				else if ((DateTime.Now - p.Value.last).TotalSeconds > 0.5 && udp != null)
				{
					p.Value.last = DateTime.Now;
					server.SendUdpRaw(p.Value.frame, udp);
				}
			}
		}

		// Closes the link; cut resets it (RST), as a dropped network does.
		public void Close(bool cut)
		{
			if (closed) return;
			closed = true;
			try
			{
				// Close(0) resets it even while the receive loop is blocked reading (a linger of 0
				// alone then ends in a FIN).
				if (cut) client.Client.Close(0);
				client.Close();
			}
			catch (Exception) { }
			server.conns.Remove(this);
			server.Disconnected(this);
		}
	}
}

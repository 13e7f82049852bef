// Stand-in for the Unity player's start and for what a person does with the screen: the program's
// entry point. It loads scene Game, runs frames by the clock and reads typed commands, one a line:
//   click Class.Method [arg]   a button: calls that method on the live instance
//   click object Class.Method [arg]  the button of that row (object on the screen): the instance
//                              on it or its parents, else the live one
//   type objectName text       sets that object's UIInput value
//   mouse down|move|up x y     the mouse at screen point (x, y); the screen is 1280 x 960 and
//                              world = (screen - (640, 480)) / 40 (under NGUI's UI root, a pixel
//                              offset is a screen pixel)
//   key escape                 the back key
//   pause true|false           the app sent to the background and back (OnApplicationPause)
//   wait seconds               lets the game run
//   show                       prints the screen as text
//   quit
// Tests give the same commands through Boot and Do.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityPluginForWindowsPhone;

namespace UnityEngine
{
	public static partial class UnityPlayer
	{
		public static int Main(string[] args)
		{
			// The server's address is always a setting, this machine unless told otherwise.
			string data = Environment.GetEnvironmentVariable("GAME_DATA");
			string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1";
			string portUrl = Environment.GetEnvironmentVariable("GAME_PORT_URL") ?? "http://127.0.0.1:8888/CollectionServices/readFile.jsp";
			string facebook = Environment.GetEnvironmentVariable("GAME_FACEBOOK");
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--server") server = args[i + 1];
				else if (args[i] == "--port-url") portUrl = args[i + 1];
				else if (args[i] == "--facebook") facebook = args[i + 1];
			}
			ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) typed.Enqueue(line);
				typed.Enqueue("quit");
			});
			reader.IsBackground = true;
			reader.Start();
			Boot(data, server, portUrl, facebook);
			float busyUntil = 0f;
			while (!quit)
			{
				Frame();
				string command;
				if (time >= busyUntil && typed.TryDequeue(out command))
				{
					string[] w = command.Trim().Split(' ');
					if (w[0] == "wait" && w.Length > 1) busyUntil = time + float.Parse(w[1]);
					else Execute(command);
				}
				Thread.Sleep(10);
			}
			return 0;
		}

		// Starts the player on scene Game with a profile folder (PlayerPrefs), the server setting and
		// the person who signs in to Facebook (ID:NAME[:FRIEND,FRIEND...], or null: they cancel).
		public static void Boot(string data, string server, string portUrl, string facebook = null)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			dataPath = data ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".eightball");
			Directory.CreateDirectory(dataPath);
			PlayerPrefs.Reload();
			quit = false;
			FB.Start(facebook);
			if (!string.IsNullOrEmpty(server)) ShareNetWork.serverhost = server;
			if (!string.IsNullOrEmpty(portUrl))
			{
				ShareNetWork.porturl = portUrl;
				// The feedback page is the CoThuPro page beside the port page.
				ShareNetWork.feedbackurl = new Uri(new Uri(portUrl), "CoThuPro").ToString();
			}
			Load("Game");
		}

		// A test's way to type a command: it runs, then one frame (a wait runs its frames).
		public static string Do(string command)
		{
			string[] w = command.Trim().Split(' ');
			if (w[0] == "wait")
			{
				Run(float.Parse(w[1]));
				return "";
			}
			string shown = Execute(command);
			Frame();
			return shown;
		}

		public static void Run(float seconds)
		{
			float until = time + seconds;
			do
			{
				Frame();
				Thread.Sleep(5);
			}
			while (time < until && !quit);
		}

		static string Execute(string command)
		{
			string[] w = command.Trim().Split(new[] { ' ' }, 3);
			try
			{
				switch (w[0])
				{
					case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
					case "type": named[w[1]].GetComponent<UIInput>().value = w.Length > 2 ? w[2] : ""; break;
					case "mouse":
						string[] xy = w[2].Split(' ');
						Input.mouse = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0f);
						if (w[1] == "down") Input.down = Input.button = true;
						else if (w[1] == "up") { Input.up = true; Input.button = false; }
						break;
					case "key": Input.escape = w[1] == "escape"; break;
					case "pause":
						foreach (MonoBehaviour m in Live()) Call(m, "OnApplicationPause", bool.Parse(w[1]));
						break;
					case "show":
						string screen = Show();
						Console.Write(screen);
						return screen;
					case "quit": quit = true; break;
					case "": break;
					default: Console.WriteLine("unknown command: " + command); break;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("command failed: " + command + ": " + ex.Message);
			}
			return "";
		}

		// A button press: the method on the live instance of the class, an active one first. With the
		// name of an object on the screen first (a row of a list, or its button), the instance on that
		// object or its nearest parent that has one, else the live one the row's button is wired to.
		static void Click(string target, string arg)
		{
			Transform row = null;
			if (target.IndexOf('.') < 0)
			{
				row = OnScreen(target, rootOrder.ConvertAll(g => g.transform));
				if (row == null) throw new InvalidOperationException("no " + target + " on the screen");
				string[] rest = arg.Split(new[] { ' ' }, 2);
				target = rest[0];
				arg = rest.Length > 1 ? rest[1] : null;
			}
			int dot = target.LastIndexOf('.');
			Type type = Type.GetType(target.Substring(0, dot), true);
			MonoBehaviour instance = null;
			foreach (MonoBehaviour m in behaviours)
				if (type.IsInstanceOfType(m) && (instance == null || m.gameObject.activeInHierarchy && !instance.gameObject.activeInHierarchy)) instance = m;
			for (Transform t = row; t != null; t = t.parent)
			{
				Component own = t.gameObject.components.Find(type.IsInstanceOfType);
				if (own != null) { instance = (MonoBehaviour)own; break; }
			}
			if (instance == null) throw new InvalidOperationException("no live " + type.Name + " in scene " + scene);
			MethodInfo mi = type.GetMethod(target.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			object[] args = mi.GetParameters().Length == 0 ? null : new object[] { Convert.ChangeType(arg, mi.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			try { mi.Invoke(mi.IsStatic ? null : instance, args); }
			catch (TargetInvocationException ex) { Report(instance, mi.Name, ex.InnerException); }
		}

		// The object of that name that `show` lists.
		static Transform OnScreen(string name, List<Transform> level)
		{
			foreach (Transform t in level)
			{
				if (!t.gameObject.activeInHierarchy || Math.Abs(t.position.x) > 16f || Math.Abs(t.position.y) > 12f) continue;
				Transform found = t.gameObject.name == name ? t : OnScreen(name, t.children);
				if (found != null) return found;
			}
			return null;
		}

		// The screen as text: each active object on the screen (but the invisible pivots that mark
		// positions), with its label text, input value, sprite name, bar fill, buttons and behaviours, and its
		// position, indented under its parent.
		public static string Show()
		{
			StringBuilder sb = new StringBuilder("scene " + scene + Environment.NewLine);
			foreach (GameObject go in rootOrder) Show(go, 0, sb);
			return sb.ToString();
		}

		static void Show(GameObject go, int depth, StringBuilder sb)
		{
			if (!go.activeInHierarchy) return;
			List<string> what = new List<string>();
			foreach (Component c in go.components)
			{
				if (c is UILabel && !string.IsNullOrEmpty(((UILabel)c).text)) what.Add("\"" + ((UILabel)c).text.Replace("\n", "\\n") + "\"");
				else if (c is UIInput) what.Add("input \"" + ((UIInput)c).value + "\"");
				else if (c is UISprite && !string.IsNullOrEmpty(((UISprite)c).spriteName)) what.Add("sprite " + ((UISprite)c).spriteName);
				else if (c is UI2DSprite && ((UI2DSprite)c).sprite2D != null) what.Add("sprite " + ((UI2DSprite)c).sprite2D.name);
				else if (c is TextMesh && !string.IsNullOrEmpty(((TextMesh)c).text)) what.Add("\"" + ((TextMesh)c).text + "\"");
				else if (c is SpriteRenderer && ((SpriteRenderer)c).enabled && ((SpriteRenderer)c).sprite != null && ((SpriteRenderer)c).sprite.name != null) what.Add("sprite " + ((SpriteRenderer)c).sprite.name);
				else if (c is Renderer && ((Renderer)c).enabled) what.Add("shown");
				else if (c is BoxCollider) what.Add(((BoxCollider)c).enabled ? "button" : "button (off)");
				else if (c is UIProgressBar) what.Add("bar " + ((UIProgressBar)c).value.ToString("0.00"));
				else if (c is MonoBehaviour && !(c is UIRect) && !(c is UIInput)) what.Add("[" + c.GetType().Name + "]");
			}
			Vector3 p = go.transform.position;
			if (Math.Abs(p.x) > 16f || Math.Abs(p.y) > 12f) return;
			if (!go.name.ToLowerInvariant().Contains("pivot"))
				sb.Append(new string(' ', 2 * depth)).Append(go.name).Append(what.Count > 0 ? ": " : "").Append(string.Join(" ", what))
					.Append(" at (").Append(go.transform.position.x.ToString("0.00")).Append(", ").Append(go.transform.position.y.ToString("0.00")).Append(")").Append(Environment.NewLine);
			foreach (Transform t in go.transform.children.ToArray()) Show(t.gameObject, depth + 1, sb);
		}
	}
}

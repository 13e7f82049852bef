// Stand-in for the Facebook SDK for Unity: a sign-in service, not rebuilt; no call goes out to
// Facebook. Init completes. The person who signs in is the player's start setting
// `--facebook ID:NAME[:FRIEND,FRIEND...]`: the login dialog answers logged in, /me answers that id
// and name, a post is answered as posted, and the invite dialog answers with those friends in `to`.
// Without the setting the person cancels the login, and nothing is posted or sent.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);

public class OGActionType { }

public class FBResult
{
	public FBResult(string text, string error) { Text = text; Error = error; }
	public string Error { get; private set; }
	public string Text { get; private set; }
	public Texture2D Texture { get { return null; } }
}

public class FBAppRequestsFilterGroup
{
	public FBAppRequestsFilterGroup(string name, List<string> ids) { }
}

public static class FB
{
	// The --facebook setting split: id, name and, if given, the friends; null: the person cancels.
	static string[] signedIn;
	static int posts;

	// The player's start: the setting, logged out.
	internal static void Start(string setting)
	{
		signedIn = setting == null ? null : setting.Split(':');
		IsLoggedIn = false;
	}

	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, string appId, bool cookie = true, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = false, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		IsLoggedIn = signedIn != null;
		if (callback != null) callback(new FBResult(IsLoggedIn ? "{\"is_logged_in\":true}" : "{\"is_logged_in\":false}", null));
	}

	public static void Logout() { IsLoggedIn = false; }

	// The game asks only for /me.
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		if (callback == null) return;
		if (!IsLoggedIn) callback(new FBResult("{}", "not logged in"));
		else callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "id", signedIn[0] }, { "name", signedIn[1] } }), null));
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		if (!IsLoggedIn) { if (callback != null) callback(new FBResult("", "not logged in")); return; }
		posts++;
		Debug.Log("Facebook: " + signedIn[1] + " posted \"" + linkCaption + "\": " + linkDescription);
		if (callback != null) callback(new FBResult("{\"id\":\"" + signedIn[0] + "_" + posts + "\"}", null));
	}

	public static void AppRequest(string message, OGActionType actionType = null, string objectId = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (callback == null) return;
		if (!IsLoggedIn) { callback(new FBResult("", "not logged in")); return; }
		string[] friends = signedIn.Length > 2 && signedIn[2] != "" ? signedIn[2].Split(',') : new string[0];
		callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "request", signedIn[0] + "_" + ++posts }, { "to", friends } }), null));
	}
}

namespace Facebook
{
	public enum HttpMethod { GET }
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// A JSON object becomes a Dictionary<string, object>, as the SDK's parser gives it.
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Convert(doc.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) l.Add(Convert(x));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}

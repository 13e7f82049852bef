using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UniWebView message which is passed from web page.
/// 
/// For some reasons, native UniWebView can not pass message to Unity3D via UnitySendMessage.
/// A compromise is using a self-defined scheme "uniwebview" to trigger it. Any javascript in
/// web page can send a self-defined URL like uniwebview://action/function?arg1=a&amp;arg2=b; to
/// invoke the listener.
/// </summary>
public struct UniWebViewMessage {
	
	public UniWebViewMessage(string rawMessage) : this() {
		this.rawMessage = rawMessage;
		
		string[] urlSplitByScheme = rawMessage.Split(new string[]{"://"}, System.StringSplitOptions.None);
		
		if (urlSplitByScheme.Length >= 2) {
			scheme = urlSplitByScheme[0];
			
			string allPathsString = string.Empty;
			
			for (int i = 1; i < urlSplitByScheme.Length; i++) {
				allPathsString += urlSplitByScheme[i];
			}
			
			// Only the text between the first and second '?' becomes args. Anything after a second
			// '?' is dropped.
			string[] functionPathAndArgumentStrings = allPathsString.Split(new char[]{'?'});
			
			path = functionPathAndArgumentStrings[0];
			
			args = new Dictionary<string, string>();
			
			if (functionPathAndArgumentStrings.Length > 1) {
				string[] sets = functionPathAndArgumentStrings[1].Split(new char[]{'&'});
				
				foreach (string set in sets) {
					// Pairs without '=' are skipped, and a duplicate key keeps its last value.
					// Text after a second '=' is dropped. Keys are not unescaped.
					string[] keyValue = set.Split(new char[]{'='});
					
					if (keyValue.Length > 1) {
						args[keyValue[0]] = WWW.UnEscapeURL(keyValue[1]);
					}
				}
			}
			
		} else {
			// Here scheme, path and args stay null.
			Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
		}
	}
	
	/// <summary>
	/// Gets the raw message. It is complete full message in the form of "uniwebview://yourpath?a=b&c=d" like URL.
	/// </summary>
	/// <value>The raw message.</value>
	public string rawMessage { get; private set; }
	
	/// <summary>
	/// Gets the scheme. Should be "uniwebview".
	/// </summary>
	/// <value>The scheme.</value>
	public string scheme { get; private set; }
	
	/// <summary>
	/// Gets the path. It can be slightly regarded as the function name.
	/// </summary>
	/// <value>The path.</value>
	public string path { get; private set; }
	
	/// <summary>
	/// Gets the arguments. These arguments are passed from a typical query string. The arguments will be
	/// placed in a dictionary with key and value pair. 
	/// </summary>
	/// <value>The arguments.</value>
	public Dictionary<string,string> args { get; private set; }
}

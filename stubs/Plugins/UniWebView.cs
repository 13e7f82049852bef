// Stand-in for the UniWebView plugin (a native web view) and its demo script UniWebDemo: no web
// view here, so it loads and shows nothing; a load ends at once with an error.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public event LoadCompleteDelegate OnLoadComplete;

	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	public void Load()
	{
		if (OnLoadComplete != null) OnLoadComplete(this, false, "no web view on this machine");
	}

	public void Show() { }

	public void Hide() { }
}

public class UniWebDemo : MonoBehaviour
{
	public void ShowAlertInWebview(float time, bool first) { }
}

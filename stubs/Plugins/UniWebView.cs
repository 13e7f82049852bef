// Stand-in for the UniWebView plugin (a native web view) and its demo script UniWebDemo: no web
// view here, so it loads and shows nothing.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	public void Load() { }

	public void Show() { }

	public void Hide() { }
}

public class UniWebDemo : MonoBehaviour
{
	public void ShowAlertInWebview(float time, bool first) { }
}

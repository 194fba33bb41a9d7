// Stand-in for UniWebView, the web-view plug-in (a renderer): it prints the page that it shows and closes.
using UnityEngine;

public struct UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

public class UniWebView : MonoBehaviour
{
	public UniWebViewEdgeInsets insets;
	public string url;

	// The page itself is the renderer's.
	public void Load() { }
	public void Show() { Engine.Report("page shown " + url); }
	void OnDestroy() { Engine.Report("page closed " + url); }
}

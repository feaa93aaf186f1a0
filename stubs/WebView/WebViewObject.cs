// Stand-in for the web view plug-in's WebViewObject: no web view here, so no page is shown; it keeps
// the page, margins and visibility the game sets.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string url { get; private set; }
	public Vector4 margins { get; private set; }
	public bool visibility { get; private set; }

	public void Init(Action<string> cb) { }
	public void SetMargins(int left, int top, int right, int bottom) { margins = new Vector4(left, top, right, bottom); }
	public void LoadURL(string url) { this.url = url; }
	public void SetVisibility(bool v) { visibility = v; }
}

// Stand-in for UniWebView (the native web view plug-in): keeps its url, fetches the page on Load and
// raises OnLoadComplete when the fetch ends; Show asks for the insets, shows and prints the url and the page's text,
// Hide hides.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public struct UniWebViewEdgeInsets
{
	public int top, left, bottom, right;
	public UniWebViewEdgeInsets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
}

public struct UniWebViewMessage
{
	public string path;
	public Dictionary<string, string> args;
}

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

	public string url;
	public bool mIsShowing;
	public UniWebViewEdgeInsets mInsets;
	WWW mLoading;
	string mPage = "";

	/// <summary>
	/// Both do nothing here, while UniWebView clears its cache and sets its loading spinner.
	/// </summary>
	public void CleanCache() { }
	public void SetShowSpinnerWhenLoading(bool show) { }

	public void Load() { mLoading = new WWW(url); }

	void Update()
	{
		if (mLoading == null || !mLoading.isDone) return;
		WWW done = mLoading;
		mLoading = null;
		mPage = done.text;
		if (OnLoadComplete != null) OnLoadComplete(this, done.error == null, done.error);
	}

	public void Show()
	{
		if (InsetsForScreenOreitation != null)
			mInsets = InsetsForScreenOreitation(this, Screen.width < Screen.height ? UniWebViewOrientation.Portrait : UniWebViewOrientation.LandScape);
		mIsShowing = true;
		// UniWebView shows a native web view; here the page's text only goes to the console, with
		// tags turned to spaces and whitespace collapsed.
		Console.WriteLine("web view " + url + ": " + Regex.Replace(Regex.Replace(mPage, "<[^>]*>", " "), @"\s+", " ").Trim());
	}

	public void Hide() { mIsShowing = false; }
}

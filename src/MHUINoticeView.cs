/*
 * Shows a notice page in a UniWebView loaded from MHConstant.mANDROID_NOTICE_URL. init clears the
 * cache, hooks the view's events and starts the load, and the page is only shown once loading
 * succeeds. "move" messages from the page become a direction vector kept in _moveVector, and
 * margins are scaled by MHSystem's screen factors. closeNotice hides, destroys and unhooks the
 * view, then hides the notice panel.
 */
using UnityEngine;

public class MHUINoticeView : MonoBehaviour
{
    public UniWebView mUniWebView;
    /// <summary>
    /// Holds the vector worked out from the most recent "move" message.
    /// </summary>
    private Vector3 _moveVector;

    void Update ()
	{
	
	}

    public void init()
    {
        // Does nothing when no view is assigned, which includes after closeNotice or
        // OnWebViewShouldClose has cleared the field.
        if (mUniWebView != null)
        {
            mUniWebView.CleanCache();
            mUniWebView.OnReceivedMessage += OnReceivedMessage;
            mUniWebView.OnLoadComplete += OnLoadComplete;
            mUniWebView.OnWebViewShouldClose += OnWebViewShouldClose;
            mUniWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            mUniWebView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            mUniWebView.SetShowSpinnerWhenLoading(false);
            mUniWebView.url = MHConstant.mANDROID_NOTICE_URL;
            mUniWebView.Load();
        }
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        // Example: direction "left" with distance "3" gives (-3, 0, 0). An unknown direction gives
        // zero, and a distance that does not parse leaves the unit vector.
        if (string.Equals(message.path, "move"))
        {
            Vector3 _direction = Vector3.zero;
            if (string.Equals(message.args["direction"], "up"))
            {
                _direction = new Vector3(0, 0, 1);
            }
            else if (string.Equals(message.args["direction"], "down"))
            {
                _direction = new Vector3(0, 0, -1);
            }
            else if (string.Equals(message.args["direction"], "left"))
            {
                _direction = new Vector3(-1, 0, 0);
            }
            else if (string.Equals(message.args["direction"], "right"))
            {
                _direction = new Vector3(1, 0, 0);
            }

            int _distance = 0;
            if (int.TryParse(message.args["distance"], out _distance))
            {
                _direction = _direction * _distance;
            }

            _moveVector = _direction;
        }
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show();
        }
        else
        {

        }
    }

    bool OnWebViewShouldClose(UniWebView webView)
    {
        // Only this component's own view may close; clearing the field makes a later closeNotice
        // skip the teardown.
        if (webView == mUniWebView)
        {
            mUniWebView = null;
            return true;
        }
        return false;
    }

    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        
    }

    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        // The 140 and 145 margins scale with the height factor and the 60 margins with the width
        // factor; for example, an HScale of 1.5 turns 140 into 210.
        return new UniWebViewEdgeInsets((int)(140*MHSystem.getHScale()), (int)(60*MHSystem.getWScale()),(int)(145*MHSystem.getHScale()), (int)(60*MHSystem.getWScale()));
    }

	public void closeNotice()
	{
        if (mUniWebView != null)
        {
            mUniWebView.Hide();
            Destroy(mUniWebView);
            mUniWebView.OnReceivedMessage -= OnReceivedMessage;
            mUniWebView.OnLoadComplete -= OnLoadComplete;
            mUniWebView.OnWebViewShouldClose -= OnWebViewShouldClose;
            mUniWebView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
            mUniWebView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
            mUniWebView = null;
        }
        // The panel is hidden even when the view was already gone.
        MHUIManager.mSharedInstance.showNoticeView(false);
	}
}

/*
 * Holds the failed request; on confirm it calls the request's sendEvent, then hides itself through
 * MHUIManager.
 */
using UnityEngine;

public class MHUINetWorkErrorView : MHGameObject
{
	public HttpRequest mHttpRequest;
	
	// 初始化
	public void init ( HttpRequest _httpRequest )
	{
		mHttpRequest = _httpRequest;
	}
	
	public void sendEvent ()
	{
		if ( mHttpRequest != null ) {
			mHttpRequest.sendEvent ();
		}
		closeDialog ();
	}
	
	public void closeDialog ()
	{
		MHUIManager.mSharedInstance.showNetWorkErrorView ( false, null );
	}
}

/*
 * Wraps the current Android activity and forwards each call to the Java method of the same name,
 * with the same arguments. The activity is fetched once, in the private constructor, on the first
 * getInstance call, so it must exist by then.
 */
using UnityEngine;

/// <summary>
/// 调用 Android 端：渠道号、音乐开关、支付、更多游戏、退出
/// </summary>
public class UnityCallAndroid
{
	private static UnityCallAndroid mInstance;
	private AndroidJavaObject mActivity;

	public static UnityCallAndroid getInstance()
	{
		if (mInstance == null)
			mInstance = new UnityCallAndroid();
		return mInstance;
	}

	private UnityCallAndroid()
	{
		AndroidJavaClass _unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity is cached here and used by every later call.
		mActivity = _unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public string getAppChannel()
	{
		return mActivity.Call<string>("getAppChannel");
	}

	public bool isMusicEnabled()
	{
		return mActivity.Call<bool>("isMusicEnabled");
	}

	// 支付成功后 Android 端用 UnitySendMessage 回调 _callbackObject 的 _callbackMethod
	public void pay(string _productId, string _callbackObject, string _callbackMethod)
	{
		mActivity.Call("pay", _productId, _callbackObject, _callbackMethod);
	}

	public void do360Pay(string _productName, string _productId, string _price, string _userId, string _userName, string _billNo)
	{
		// This only starts the payment; its result is obtained separately.
		mActivity.Call("do360Pay", _productName, _productId, _price, _userId, _userName, _billNo);
	}

	public void viewMoreGames()
	{
		mActivity.Call("viewMoreGames");
	}

	public void onExit()
	{
		mActivity.Call("onExit");
	}
}

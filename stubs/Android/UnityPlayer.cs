// Stand-in for the Android side of the app (the Java activity that UnityCallAndroid calls through
// AndroidJavaObject): channel and music settings, carrier/360 billing and the app's buttons.
// Billing answers unpaid: a payment stays pending until a test's own call marks it paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		/// <summary>Calls back into the game as Unity's UnitySendMessage does.</summary>
		public static void UnitySendMessage(string gameObject, string method, string arg)
		{
			GameObject go = GameObject.Find(gameObject);
			if (go == null) { Debug.LogError("UnitySendMessage: no object " + gameObject); return; }
			go.SendMessage(method, string.IsNullOrEmpty(arg) ? null : arg);
		}
	}

	public class UnityPlayerActivity
	{
		public class PayRequest { public string productId, callbackObject, callbackMethod, billNo; }
		/// <summary>Payments asked for and not answered, oldest first.</summary>
		public readonly List<PayRequest> mPending = new List<PayRequest>();

		/// <summary>The app's channel: the setting GAME_APP_CHANNEL, by default a carrier-billing channel; never "0", the free channel.</summary>
		public string getAppChannel()
		{
			string channel = Environment.GetEnvironmentVariable("GAME_APP_CHANNEL");
			return string.IsNullOrEmpty(channel) || channel.Trim() == "0" ? "1" : channel.Trim();
		}

		/// <summary>The device's music switch: the setting GAME_MUSIC_ENABLED, on unless it says false.</summary>
		public bool isMusicEnabled()
		{
			return !"false".Equals(Environment.GetEnvironmentVariable("GAME_MUSIC_ENABLED"), StringComparison.OrdinalIgnoreCase);
		}

		public void pay(string productId, string callbackObject, string callbackMethod)
		{
			Debug.Log("Android pay " + productId + ": waiting for payment");
			mPending.Add(new PayRequest { productId = productId, callbackObject = callbackObject, callbackMethod = callbackMethod });
		}

		public void do360Pay(string productName, string productId, string price, string userId, string userName, string billNo)
		{
			Debug.Log("Android 360 pay " + productName + " (" + productId + ", " + price + " yuan) bill " + billNo + ": waiting for payment");
			mPending.Add(new PayRequest { productId = productId, billNo = billNo });
		}

		/// <summary>For tests only: the oldest pending payment is paid, and its success method is called back.</summary>
		public void markPaid()
		{
			PayRequest p = mPending[0];
			mPending.RemoveAt(0);
			if (p.callbackObject != null) UnityPlayer.UnitySendMessage(p.callbackObject, p.callbackMethod, string.Empty);
		}

		/// <summary>Times the more-games page was opened.</summary>
		public int mMoreGamesShown;
		public void viewMoreGames() { mMoreGamesShown++; Debug.Log("Android: opens the more-games page"); }

		public void onExit() { Application.Quit(); }
	}
}

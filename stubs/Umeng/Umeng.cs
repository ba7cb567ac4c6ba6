// Stand-in for Umeng analytics (the statistics plug-in): takes the calls and logs them.
using UnityEngine;

namespace Umeng
{
	/// <summary>
	/// Every call in this namespace only writes its arguments to the log, while the Umeng SDK
	/// reports them to its analytics service.
	/// </summary>
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Debug.Log("Umeng start " + appKey + " " + channelId); }
		public static void EventEnd(string eventId) { Debug.Log("Umeng event end " + eventId); }
	}

	public static class GA
	{
		public enum BonusSource { 玩家赠送 = 1 }
		public static void Pay(double cash, int source, double coin) { Debug.Log("Umeng pay " + cash + " " + source + " " + coin); }
		public static void Pay(double cash, int source, string item, int amount, double price) { Debug.Log("Umeng pay " + cash + " " + source + " " + item + " x" + amount + " " + price); }
		public static void Buy(string item, int amount, double price) { Debug.Log("Umeng buy " + item + " x" + amount + " " + price); }
		public static void Use(string item, int amount) { Debug.Log("Umeng use " + item + " x" + amount); }
		public static void Use(string item, int amount, double price) { Debug.Log("Umeng use " + item + " x" + amount + " " + price); }
		public static void Bonus(string item, int amount, double price, BonusSource source) { Debug.Log("Umeng bonus " + item + " x" + amount + " " + price + " " + source); }
	}
}

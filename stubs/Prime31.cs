// Stand-in for the Prime31 Tapjoy plug-in: an offer wall whose currency balance is 0 unless a
// test's own call credits some. The Tapjoy service is not rebuilt.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class TapjoyManager
	{
		public static event Action<bool> tapjoyInitCompletedEvent;
		public static event Action<string, int> currencyRequestSucceededEvent;
		public static event Action spendCurrencySucceededEvent;
		public static event Action<int> currencyEarnedEvent;

		internal static void InitCompleted(bool didSucceed) { if (tapjoyInitCompletedEvent != null) tapjoyInitCompletedEvent(didSucceed); }
		internal static void CurrencyRequestSucceeded(string name, int amount) { if (currencyRequestSucceededEvent != null) currencyRequestSucceededEvent(name, amount); }
		internal static void SpendCurrencySucceeded() { if (spendCurrencySucceededEvent != null) spendCurrencySucceededEvent(); }
		internal static void CurrencyEarned(int amount) { if (currencyEarnedEvent != null) currencyEarnedEvent(amount); }
	}

	public static class Tapjoy
	{
		static int balance;
		static readonly HashSet<string> available = new HashSet<string>();

		public static void setDebugEnabled(bool enabled) { }

		public static void init(string sdkKey, bool autoSessionTracking, Dictionary<string, object> connectFlags)
		{
			// Init reports success at once in this stub, unlike Tapjoy, which first connects to
			// its service.
			TapjoyManager.InitCompleted(true);
		}

		/// <summary>
		/// A requested placement is available at once here, where Tapjoy fetches its content from
		/// the service.
		/// </summary>
		public static void requestPlacement(string placementName) { available.Add(placementName); }

		public static bool isPlacementContentAvailable(string placementName) { return available.Contains(placementName); }

		public static void showPlacementContent(string placementName)
		{
			available.Remove(placementName);
			UnityEngine.Debug.Log("[Tapjoy] " + placementName + " shown");
		}

		public static void getCurrencyBalance() { TapjoyManager.CurrencyRequestSucceeded("Coins", balance); }

		public static void spendCurrency(int amount)
		{
			if (amount > balance) return;
			balance -= amount;
			TapjoyManager.SpendCurrencySucceeded();
		}

		/// <summary>For tests only: the player earns this much currency on the wall.</summary>
		public static void Earn(int amount)
		{
			balance += amount;
			TapjoyManager.CurrencyEarned(amount);
		}
	}
}

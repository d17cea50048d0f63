// Stand-in for the Reign plug-in's services (ads, in-app purchases, scores, message boxes,
// marketing, screenshots and sharing). The stores, ad networks and sign-in services behind it
// are not rebuilt: the banner ad only keeps its state, billing answers unpaid, scores are kept
// for this run, and the rest prints what it would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Reign
{
	public enum AdAPIs { None, iAd_AdMob, iAdOnly, AdMobOnly }
	public enum AdGravity { BottomLeft, BottomRight, BottomCenter, TopLeft, TopRight, TopCenter, CenterScreen }
	public enum Android_AdMob_AdSize { Banner_320x50 }
	public enum AdEvents { Clicked, Refreshed, Error }

	public class AdDesc
	{
		public bool Testing, Visible;
		public Action<AdEvents, string> EventCallback;
		public AdAPIs Editor_AdAPI, iOS_AdAPI, Android_AdAPI;
		public AdGravity Editor_AdGravity, iOS_iAd_AdGravity, Android_AdMob_AdGravity;
		public string Android_AdMob_UnitID;
		public Android_AdMob_AdSize Android_AdMob_AdSize;
	}

	/// <summary>A banner that keeps whether it is shown.</summary>
	public class Ad
	{
		bool visible;

		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible != value) UnityEngine.Debug.Log(value ? "[Ads] banner shown" : "[Ads] banner hidden");
				visible = value;
			}
		}

		public void Refresh() { }
	}

	public static class AdManager
	{
		public static Ad CreateAd(AdDesc desc, Action<bool> createdCallback)
		{
			Ad ad = new Ad { Visible = desc.Visible };
			createdCallback(true);
			return ad;
		}
	}

	public enum InAppPurchaseTypes { NonConsumable, Consumable }
	public enum InAppPurchaseAPIs { None, AppleStore, GooglePlay }

	public class InAppPurchaseID
	{
		public string ID;
		public InAppPurchaseTypes Type;

		public InAppPurchaseID(string id, InAppPurchaseTypes type) { ID = id; Type = type; }
	}

	public class InAppPurchaseDesc
	{
		public bool Testing, ClearNativeCache;
		public InAppPurchaseID[] Editor_InAppIDs, iOS_AppleStore_InAppIDs, Android_GooglePlay_InAppIDs;
		public InAppPurchaseAPIs iOS_InAppPurchaseAPI, Android_InAppPurchaseAPI;
		public string iOS_AppleStore_SharedSecretKey, Android_GooglePlay_Base64Key;
	}

	/// <summary>
	/// A billing service that answers unpaid: nothing is bought unless a test's own call has
	/// marked the ID as paid with MarkPaid.
	/// </summary>
	public class InAppPurchaseAPI
	{
		internal InAppPurchaseID[] ids = new InAppPurchaseID[0];
		readonly HashSet<string> paid = new HashSet<string>(), owned = new HashSet<string>();

		/// <summary>For tests only: the store takes the next payment for this ID.</summary>
		public void MarkPaid(string inAppID) { paid.Add(inAppID); }

		public int GetAppIndexForAppID(string inAppID)
		{
			return Array.FindIndex(ids, id => id.ID == inAppID);
		}

		public void Buy(int appIndex, Action<string, string, bool> purchasedCallback)
		{
			InAppPurchaseID id = ids[appIndex];
			bool succeeded = paid.Remove(id.ID);
			if (succeeded && id.Type == InAppPurchaseTypes.NonConsumable) owned.Add(id.ID);
			UnityEngine.Debug.Log("[Store] " + id.ID + (succeeded ? ": paid" : ": payment refused"));
			purchasedCallback(id.ID, succeeded ? "receipt " + id.ID : null, succeeded);
		}

		public bool IsPurchased(int appIndex) { return owned.Contains(ids[appIndex].ID); }

		public void Restore(Action<string, bool> restoreCallback)
		{
			foreach (string id in owned) restoreCallback(id, true);
		}

		public void AwardInterruptedPurchases(Action<string, bool> awardCallback) { }
	}

	public static class InAppPurchaseManager
	{
		public static InAppPurchaseAPI MainInAppAPI { get; private set; } = new InAppPurchaseAPI();

		public static void Init(InAppPurchaseDesc desc, Action<bool> createdCallback)
		{
			MainInAppAPI.ids = desc.Editor_InAppIDs;
			createdCallback(true);
		}
	}

	public enum ScoreAPIs { None, GameCenter, GooglePlay }
	public enum LeaderbaordScoreFormats { Numerical, Time }

	public class LeaderboardDesc
	{
		public string ID, iOS_GameCenter_ID, Android_GooglePlay_ID;
		public LeaderbaordScoreFormats ScoreFormat;
		public int ScoreFormat_DecimalPlaces;
	}

	public class ScoreDesc
	{
		public LeaderboardDesc[] LeaderboardDescs;
		public ScoreAPIs Editor_ScoreAPI, iOS_ScoreAPI, Android_ScoreAPI;
	}

	/// <summary>Leaderboards for a local player, kept for this run.</summary>
	public static class ScoreManager
	{
		static readonly Dictionary<string, List<float>> boards = new Dictionary<string, List<float>>();

		public static void Init(ScoreDesc desc, Action<bool, string> createdCallback)
		{
			foreach (LeaderboardDesc board in desc.LeaderboardDescs) if (!boards.ContainsKey(board.ID)) boards[board.ID] = new List<float>();
			createdCallback(true, null);
		}

		public static void Authenticate(Action<bool, string> callback) { callback(true, null); }

		public static void ReportScore(string leaderboardID, float score, Action<bool, string> callback)
		{
			boards[leaderboardID].Add(score);
			callback(true, null);
		}

		public static void ShowNativeScoresPage(string leaderboardID, Action<bool, string> callback)
		{
			List<float> scores = boards[leaderboardID].OrderBy(s => s).ToList();
			UnityEngine.Debug.Log("[Leaderboard " + leaderboardID + "] " + (scores.Count == 0 ? "no times yet" : string.Join(", ", scores.Select((s, i) => (i + 1) + ". " + s.ToString("0.00") + " s"))));
			callback(true, null);
		}

		public static void ShowNativeAchievementsPage(Action<bool, string> callback)
		{
			UnityEngine.Debug.Log("[Achievements] none yet");
			callback(true, null);
		}
	}

	public enum MessageBoxTypes { Ok, OkCancel }
	public enum MessageBoxResult { Ok, Cancel }

	/// <summary>Prints the box and keeps its callback until the host answers it.</summary>
	public static class MessageBoxManager
	{
		static Action<MessageBoxResult> open;

		public static void Show(string title, string message, MessageBoxTypes type, Action<MessageBoxResult> callback)
		{
			UnityEngine.Debug.Log("[Message box] " + title + " " + message + (type == MessageBoxTypes.OkCancel ? " (OK / Cancel)" : " (OK)"));
			open = callback;
		}

		/// <summary>The player's answer; false when no box is open.</summary>
		public static bool Answer(MessageBoxResult result)
		{
			Action<MessageBoxResult> callback = open;
			open = null;
			if (callback != null) callback(result);
			return callback != null;
		}
	}

	public enum MarketingStores { GooglePlay, Amazon, Samsung }

	public class MarketingDesc
	{
		public string Editor_URL, iOS_AppID, Android_GooglePlay_BundleID;
		public MarketingStores Android_MarketingStore;
	}

	public static class MarketingManager
	{
		public static void OpenStoreForReview(MarketingDesc desc)
		{
			UnityEngine.Debug.Log("[Store page] review of " + desc.Android_GooglePlay_BundleID);
		}
	}

	public enum SocialShareDataTypes { Image_PNG, Data }

	public static class ReignServices
	{
		/// <summary>Hands over a blank screen-sized image, four bytes a pixel.</summary>
		public static void CaptureScreenShot(Action<byte[]> callback)
		{
			callback(new byte[Screen.width * Screen.height * 4]);
		}
	}

	public static class SocialManager
	{
		public static void Share(byte[] data, string dataFilename, string text, string title, string desc, SocialShareDataTypes type)
		{
			UnityEngine.Debug.Log("[Share] " + title + ": " + text + ", " + dataFilename + " (" + data.Length + " bytes)");
		}
	}
}

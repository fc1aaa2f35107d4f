// Stand-ins for the online services (social sign-in and reports, Google Play Games, Prime31 billing,
// AdMob and Facebook, Unity Ads): each prints one line of what the real service would show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		internal static ILocalUser user = new LocalUser();
		public static readonly List<string> reported_progress = new List<string>();
		public static readonly List<long> reported_scores = new List<long>();
		public static ILocalUser localUser { get { return user; } }
		/// <summary>
		/// The callback runs at once with true, even before any sign-in, while Unity's social API
		/// answers through the platform and can report false.
		/// </summary>
		public static void ReportProgress(string id, double progress, Action<bool> callback)
		{ reported_progress.Add(id); Console.WriteLine("[social] achievement " + id + " " + progress + "%"); callback(true); }
		public static void ReportScore(long score, string board, Action<bool> callback)
		{ reported_scores.Add(score); Console.WriteLine("[social] score " + score + " on " + board); callback(true); }
		public static void ShowAchievementsUI() { Console.WriteLine("[social] achievements: " + string.Join(", ", reported_progress)); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		/// <summary>
		/// Sign-in succeeds at once every time here, where the platform can refuse it.
		/// </summary>
		public void Authenticate(Action<bool> callback) { authenticated = true; Console.WriteLine("[social] signed in"); callback(true); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform { }
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		public static PlayGamesPlatform Instance { get { return instance; } }
		public static void Activate() { Console.WriteLine("[play games] activated"); }
		public void ShowLeaderboardUI(string id) { Console.WriteLine("[play games] leaderboard " + id + ": " + string.Join(", ", Social.reported_scores)); }
	}
}

namespace Prime31
{
	// Google Play billing that always answers unpaid: the store holds no purchase but a test's own.
	public static class GoogleIAB
	{
		internal static readonly List<GooglePurchase> held = new List<GooglePurchase>();
		public static void init(string key) { Console.WriteLine("[billing] init"); }
		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus) infos.Add(new GoogleSkuInfo { productId = sku });
			Console.WriteLine("[billing] inventory: " + held.Count + " purchase(s) for " + string.Join(", ", skus));
			GoogleIABManager.Raise_Query(new List<GooglePurchase>(held), infos);
		}
		public static void purchaseProduct(string sku) { Console.WriteLine("[billing] purchase of " + sku + " not made"); }
		// Only tests call this: it makes the store hold a purchase of productId.
		public static void Add_Test_Purchase(string productId)
		{ held.Add(new GooglePurchase { productId = productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased }); }
	}
	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		internal static void Raise_Query(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{ if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }
		internal static void Clear() { queryInventorySucceededEvent = null; purchaseSucceededEvent = null; }
	}
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }
		public string productId;
		public GooglePurchaseState purchaseState;
	}
	public class GoogleSkuInfo { public string productId; }
	public enum AdMobAndroidAd { SMART_BANNER }
	public enum AdMobAdPlacement { TOP_CENTER, BOTTOM_CENTER }
	public static class AdMobAndroid
	{
		internal static bool ready, banner;
		public static void requestInterstital(string id) { ready = true; Console.WriteLine("[ads] interstitial requested"); }
		public static bool isInterstitalReady() { return ready; }
		public static void displayInterstital() { Console.WriteLine("[ads] interstitial shown"); ready = false; }
		public static void createBanner(string id, AdMobAndroidAd type, AdMobAdPlacement placement)
		{ banner = true; Console.WriteLine("[ads] banner shown " + placement); }
		public static void destroyBanner() { if (banner) Console.WriteLine("[ads] banner hidden"); banner = false; }
	}
	public static class FacebookAndroid
	{
		public static void init(bool printDebug) { Console.WriteLine("[facebook] init"); }
		public static void loginWithReadPermissions(string[] permissions) { Console.WriteLine("[facebook] login asking " + string.Join(", ", permissions)); }
		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> p in parameters) parts.Add(p.Key + "=" + p.Value);
			Console.WriteLine("[facebook] share dialog: " + string.Join("; ", parts));
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public bool pause; public Action<ShowResult> resultCallback; }
	public static class Advertisement
	{
		internal static bool initialized;
		public static bool isInitialized { get { return initialized; } }
		/// <summary>
		/// This is always true here, while Unity Ads reports false on platforms it does not run on.
		/// </summary>
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }
		public static void Initialize(string appId, bool testMode) { initialized = true; Console.WriteLine("[unity ads] initialised"); }
		/// <summary>
		/// Any zone counts as ready as soon as Initialize has run, without waiting for an ad to
		/// load.
		/// </summary>
		public static bool isReady(string zone) { return initialized; }
		public static void Show(string zone, ShowOptions options)
		{
			Console.WriteLine("[unity ads] video shown in " + zone);
			if (options != null && options.resultCallback != null)
				new GameObject("unity_ads_result").AddComponent<Ad_Result>().callback = options.resultCallback;
		}
	}
	// Answers the shown ad on a later frame, then goes away.
	internal class Ad_Result : MonoBehaviour
	{
		internal Action<ShowResult> callback;
		void Update()
		{
			Action<ShowResult> call = callback;
			callback = null;
			if (call == null) return;
			Destroy(gameObject);
			// The result is always Finished here, while Unity Ads can also report Skipped or
			// Failed.
			call(ShowResult.Finished);
		}
	}
}

// Clears the services' static state; the engine calls it when a fresh scene is loaded.
public static class Stand_Ins
{
	public static void Reset()
	{
		Social.user = new LocalUser();
		Social.reported_progress.Clear();
		Social.reported_scores.Clear();
		Prime31.GoogleIAB.held.Clear();
		Prime31.GoogleIABManager.Clear();
		Prime31.AdMobAndroid.ready = Prime31.AdMobAndroid.banner = false;
		UnityEngine.Advertisements.Advertisement.initialized = false;
		UnityEngine.Advertisements.Advertisement.allowPrecache = false;
	}
}

// Stand-in for the maker's ad, in-app and device plug-ins (Day7SDK.Singleton, Day7ADLib,
// Day7InappManager, Day7OfferwallAds, Day7VideoAdManager, Day7AdPlugin.AndroidInterface). Nothing
// is shown or sold: the store answers unpaid, and a purchase, finished video or offerwall payout
// happens only when a test's own call raises it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Day7SDK
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

public class Day7ADLib : Day7SDK.Singleton<Day7ADLib>
{
	public enum Brand { _ALSAVIO }
	public enum Orientation { Portrait, Landscape }
	public enum AniType { none, scale }

	public bool isInitSuccess { get; private set; }
	public bool isAdFree { get; private set; }
	public List<string> shown = new List<string>();

	public void Init(Brand brand, Orientation orientation, Vector2 size, SystemLanguage language) { isInitSuccess = true; }
	public string GetLanguageCode(SystemLanguage language) { return language == SystemLanguage.Korean ? "ko" : "en"; }
	public void SetAdFree() { isAdFree = true; }
	public void ShowADEnd() { shown.Add("end"); }
	public void ShowADFront(AniType type) { shown.Add("front"); }
	public void ShowADMid(AniType type) { shown.Add("mid"); }
	public void ShowADMainIcon() { shown.Add("mainIcon"); }
	public void HideADMainIcon() { }
}

public class Day7InappManager : Day7SDK.Singleton<Day7InappManager>
{
	public class Product
	{
		public string product_id;
		public int product_give_cash;
		public int product_bonus;
	}

	public static event Action<Product> PurchaseSucceedEvent;

	public List<Product> ProductList = new List<Product>
	{
		new Product { product_id = "gold_1", product_give_cash = 10000, product_bonus = 0 },
		new Product { product_id = "gold_2", product_give_cash = 30000, product_bonus = 3000 },
		new Product { product_id = "gold_3", product_give_cash = 50000, product_bonus = 10000 },
	};
	public List<string> requested = new List<string>();

	public void Init() { }

	// Asks the store; the store answers unpaid, so nothing is granted here.
	public void InappPurchase(string productId) { requested.Add(productId); }

	// Test side: the store reports a purchase.
	public static void RaisePurchaseSucceed(Product product) { PurchaseSucceedEvent?.Invoke(product); }
}

public class Day7OfferwallAds : Day7SDK.Singleton<Day7OfferwallAds>
{
	public static event Action<int> Event_OfferwallSuccess;
	public int opened1, opened2;

	public void ShowOfferwall1() { opened1++; }
	public void ShowOfferwall2() { opened2++; }

	// Test side: the offerwall reports a payout.
	public static void RaiseOfferwallSuccess(int point) { Event_OfferwallSuccess?.Invoke(point); }
}

public class Day7VideoAdManager : Day7SDK.Singleton<Day7VideoAdManager>
{
	public event Action Day7VideoAdFinished;
	public int shown;

	public void ShowVideoAd() { shown++; }

	// Test side: a video ad was watched to the end.
	public void RaiseVideoAdFinished() { Day7VideoAdFinished?.Invoke(); }
}

namespace Day7AdPlugin
{
	public static class AndroidInterface
	{
		static bool granted;
		public static bool checkPermission() { return granted; }
		public static void requestPermission() { granted = true; }
		// Host side: a fresh device without the permission.
		public static void revokePermission() { granted = false; }
	}
}

// Stand-in for the Unibill store plug-in: a billing service that answers unpaid (no store here).
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public bool AvailableToPurchase { get { return true; } }
	public string isoCurrencySymbol { get { return "USD"; } }
	// No store price is known, so there is no localized price.
	public string localizedPriceString { get { return null; } }

	internal PurchasableItem(string id)
	{
		Id = id;
		name = id;
	}
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }

	internal PurchaseEvent(PurchasableItem item)
	{
		PurchasedItem = item;
	}
}

public static class Unibiller
{
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static bool Initialised { get; private set; }

	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning disable CS0414 // never raised: nothing fails here but the payment
	public static event Action<PurchasableItem> onPurchaseFailed;
#pragma warning restore CS0414
	public static event Action<PurchasableItem> onPurchaseCancelled;

	static Unibiller()
	{
		Engine.OnReset += () =>
		{
			Initialised = false;
			items.Clear();
			onPurchaseComplete = null;
			onPurchaseCompleteEvent = null;
			onPurchaseFailed = null;
			onPurchaseCancelled = null;
		};
	}

	public static void Initialise(object configuration)
	{
		Initialised = true;
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		if (!items.TryGetValue(id, out item))
		{
			item = new PurchasableItem(id);
			items[id] = item;
		}
		return item;
	}

	/// <summary>
	/// Nobody can pay here: every purchase is cancelled.
	/// </summary>
	public static void initiatePurchase(string id, string developerPayload)
	{
		Engine.Print("[store] purchase " + id + ": cancelled (no store)");
		onPurchaseCancelled?.Invoke(GetPurchasableItemById(id));
	}

	public static void restoreTransactions()
	{
		Engine.Print("[store] restore transactions: none found");
	}

	/// <summary>
	/// For tests only: completes a purchase as a paying store would. Nothing in the game, the
	/// host, a command or a setting calls it; only a test's own call does.
	/// </summary>
	public static void CompletePurchaseForTest(string id)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		Engine.Print("[store] purchase " + id + ": completed (test)");
		onPurchaseComplete?.Invoke(item);
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(item));
	}
}

// Stand-in for the Unibill billing service (not rebuilt): Initialise answers onBillerReady(SUCCESS)
// with the items of the game's own unibillInventory.json; nothing is ever paid here: a purchase
// answers onPurchaseFailed, a restore finds nothing bought. Only a test's own call to
// CompletePurchase may complete one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string name { get; internal set; }
	internal string id;
	internal bool consumable;
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; internal set; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;

	static PurchasableItem[] items = new PurchasableItem[0];
	static readonly Dictionary<string, int> bought = new Dictionary<string, int>();

	static Unibiller() => Engine.ResetRequested += () =>
	{
		onBillerReady = null; onTransactionsRestored = null; onPurchaseCompleteEvent = null;
		onPurchaseCancelled = null; onPurchaseFailed = null; items = new PurchasableItem[0]; bought.Clear();
	};

	public static PurchasableItem[] AllPurchasableItems => items;
	public static PurchasableItem[] AllNonConsumablePurchasableItems => items.Where(i => !i.consumable).ToArray();

	/// <summary>Reads the inventory: {"items": [{"id": ..., "name": ..., "consumable": false}, ...]}.</summary>
	public static void Initialise()
	{
		Engine.Print("[unibill] Initialise");
		var inventory = (TextAsset)Resources.Load("unibillInventory.json");
		using var doc = JsonDocument.Parse(inventory.text);
		items = doc.RootElement.GetProperty("items").EnumerateArray().Select(e => new PurchasableItem
		{
			id = e.GetProperty("id").GetString(),
			name = e.GetProperty("name").GetString(),
			consumable = e.TryGetProperty("consumable", out var c) && c.GetBoolean(),
		}).ToArray();
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static int GetPurchaseCount(PurchasableItem item) => bought.TryGetValue(item.id, out int n) ? n : 0;

	public static void initiatePurchase(PurchasableItem item)
	{
		Engine.Print($"[unibill] purchase {item.id}: not paid");
		onPurchaseFailed?.Invoke(item);
	}

	public static void restoreTransactions()
	{
		Engine.Print("[unibill] restore");
		onTransactionsRestored?.Invoke(true);
	}

	/// <summary>For a test's own call only: the store reports the item paid.</summary>
	public static void CompletePurchase(string id)
	{
		PurchasableItem item = items.First(i => i.id == id);
		bought[id] = GetPurchaseCount(item) + 1;
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item });
	}
}

// Stand-in for the Google Play billing service (the store): it lists the requested products with the
// titles and prices of catalogue.txt beside it, and answers a purchase a moment later. No payment can be
// made here, so every purchase is answered unpaid (the payment sheet closed: UserCancelled) unless a
// test's own call sets stubPaidForTests; a paid non-consumable stays owned until consumed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Stubs;

namespace Billing
{
	public enum StoreResponse { Ok, UserCancelled, ItemUnavailable, ItemAlreadyOwned, ItemNotOwned }

	public class StoreProduct
	{
		public string productId, title, price;
		public bool owned;
	}

	public class StorePurchase
	{
		public string orderId, productId;
	}

	public static class Store
	{
		/// <summary>Not in the service: set by a test to have purchases answered paid.</summary>
		public static bool stubPaidForTests;

		static readonly HashSet<string> owned = new HashSet<string>();
		static int lastOrder;

		/// <summary>Lines of "id TAB title TAB price" in Store/catalogue.txt of the output; # starts a comment.</summary>
		static Dictionary<string, StoreProduct> Catalogue()
		{
			var items = new Dictionary<string, StoreProduct>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Store", "catalogue.txt")))
			{
				string[] f = line.Split('\t');
				if (line.StartsWith("#") || f.Length < 3) continue;
				items[f[0]] = new StoreProduct { productId = f[0], title = f[1], price = f[2] };
			}
			return items;
		}

		/// <summary>The catalogue's products among those asked for (unknown ids are left out), on a later frame.</summary>
		public static void queryProducts(string[] productIds, Action<StoreResponse, List<StoreProduct>> onDone)
		{
			Debug.Log("[Store] queryProducts " + string.Join(", ", productIds));
			StubScheduler.AfterFrames(StubScheduler.Later, delegate
			{
				var catalogue = Catalogue();
				var found = new List<StoreProduct>();
				foreach (string id in productIds)
				{
					StoreProduct item;
					if (catalogue.TryGetValue(id, out item))
					{
						item.owned = owned.Contains(id);
						found.Add(item);
					}
				}
				Debug.Log("[Store] products " + found.Count + " of " + productIds.Length);
				onDone(StoreResponse.Ok, found);
			});
		}

		public static void purchase(string productId, Action<StoreResponse, StorePurchase> onDone)
		{
			Debug.Log("[Store] purchase " + productId);
			StubScheduler.AfterSeconds(StubScheduler.ShowSeconds, delegate
			{
				StoreResponse response = StoreResponse.Ok;
				if (!Catalogue().ContainsKey(productId)) response = StoreResponse.ItemUnavailable;
				else if (owned.Contains(productId)) response = StoreResponse.ItemAlreadyOwned;
				else if (!stubPaidForTests) response = StoreResponse.UserCancelled;

				StorePurchase bought = null;
				if (response == StoreResponse.Ok)
				{
					owned.Add(productId);
					bought = new StorePurchase { orderId = "stub." + (++lastOrder), productId = productId };
				}
				Debug.Log("[Store] purchase " + productId + ": " + response);
				onDone(response, bought);
			});
		}

		/// <summary>Uses up an owned product so that it can be bought again.</summary>
		public static StoreResponse consume(string productId)
		{
			StoreResponse response = owned.Remove(productId) ? StoreResponse.Ok : StoreResponse.ItemNotOwned;
			Debug.Log("[Store] consume " + productId + ": " + response);
			return response;
		}

		internal static void StubReset()
		{
			stubPaidForTests = false;
			owned.Clear();
			lastOrder = 0;
		}
	}
}

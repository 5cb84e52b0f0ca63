/*
 * Init asks AppStore only for the subscription ID, wraps each returned ID in a Product, then
 * raises ProductsFetched.
 */
using System.Collections.Generic;
using Core.Utils;
using EvrarioObjects;

namespace Evrario.Market
{
	/// <summary>
	/// The products the app store offers, fetched at start.
	/// </summary>
	public class ProductManager : MonoSingleton<ProductManager>
	{
		private const string SUBSCRIPTION_PRODUCT_ID = "vip_subscription";

		private readonly List<Product> m_products = new List<Product>();

		protected override void Init()
		{
			foreach (string id in AppStore.FetchProducts(new[] { SUBSCRIPTION_PRODUCT_ID }))
			{
				m_products.Add(new Product { id = id });
			}
			MarketEvents.SendProductsFetchedEvent();
		}

		public Product GetProduct(string id)
		{
			// Returns null when the store returned no product with that ID.
			return m_products.Find(product => product.id == id);
		}

		public string GetSubscriptionProductID()
		{
			return SUBSCRIPTION_PRODUCT_ID;
		}

		public bool HasProducts()
		{
			return m_products.Count > 0;
		}

		public bool HasPurchasedSubscription()
		{
			// A null product from GetProduct makes HasPurchasedProduct return false, so an
			// unfetched subscription counts as not bought.
			return InventoryItemManager.Instance.HasPurchasedProduct(GetProduct(SUBSCRIPTION_PRODUCT_ID));
		}
	}
}

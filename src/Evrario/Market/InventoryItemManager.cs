using Core.Utils;
using EvrarioObjects;

namespace Evrario.Market
{
	/// <summary>
	/// What the player owns, as the app store reports it.
	/// </summary>
	public class InventoryItemManager : MonoSingleton<InventoryItemManager>
	{
		private bool m_hasInventory = false;

		protected override void Init()
		{
			m_hasInventory = true;
		}

		public bool HasInventory()
		{
			return m_hasInventory;
		}

		public bool HasPurchasedProduct(Product product)
		{
			return product != null && AppStore.IsPurchased(product.id);
		}
	}
}

/*
 * Raises ProductsFetched; nothing happens when no handler is subscribed.
 */
using System;

namespace Evrario.Market
{
	public static class MarketEvents
	{
		public static event Action ProductsFetched;

		public static void SendProductsFetchedEvent()
		{
			ProductsFetched?.Invoke();
		}
	}
}

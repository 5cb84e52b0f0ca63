/*
 * Raises GameSettingsUpdated; without subscribers the call does nothing.
 */
using System;

namespace Evrario.Utils
{
	public static class EvrarioEvents
	{
		public static event Action GameSettingsUpdated;

		public static void SendGameSettingsUpdatedEvent()
		{
			GameSettingsUpdated?.Invoke();
		}
	}
}

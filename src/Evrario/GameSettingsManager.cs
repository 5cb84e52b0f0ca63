using System.Collections;
using Core.Utils;
using Evrario.Utils;
using EvrarioObjects;
using UnityEngine;

namespace Evrario
{
	/// <summary>
	/// Serves the game settings. The game's server is not here: the settings are read at start from
	/// the data file that ships in Resources, and GameSettingsUpdated is raised on the first frame,
	/// once the scene's objects have woken.
	/// </summary>
	public class GameSettingsManager : MonoSingleton<GameSettingsManager>
	{
		private const string SETTINGS_PATH = "GameSettings";

		private GameSettings m_gameSettings;

		protected override void Init()
		{
			m_gameSettings = ReadSettings(Resources.Load<TextAsset>(SETTINGS_PATH).text);
			StartCoroutine(SendSettingsUpdated());
		}

		protected virtual GameSettings ReadSettings(string json)
		{
			return JsonUtility.FromJson<GameSettings>(json);
		}

		private IEnumerator SendSettingsUpdated()
		{
			yield return null;
			EvrarioEvents.SendGameSettingsUpdatedEvent();
		}

		public GameSettings GetGameSettings()
		{
			return m_gameSettings;
		}
	}
}

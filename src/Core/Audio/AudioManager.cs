using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

namespace Core.Audio
{
	/// <summary>
	/// Plays sound effects by name, one audio source per channel. The clips are missing art: each is
	/// a blank clip of its name.
	/// </summary>
	public class AudioManager : MonoSingleton<AudioManager>
	{
		private readonly Dictionary<int, AudioSource> m_channels = new Dictionary<int, AudioSource>();

		public void PlayOneShot(string clip, int channel, float volume = 1f)
		{
			AudioSource source;
			if (!m_channels.TryGetValue(channel, out source))
			{
				source = gameObject.AddComponent<AudioSource>();
				m_channels[channel] = source;
			}
			source.PlayOneShot(AudioClip.Create(clip, 1, 1, 44100, false), volume);
		}
	}
}

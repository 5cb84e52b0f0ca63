namespace Core.Audio
{
	/// <summary>
	/// Names of the sound effects that AudioManager plays.
	/// </summary>
	public static class AudioClips
	{
		public const string CLICK_IN = "AUDIO_SFX_CLICK_IN";
		public const string BUTTON_POSITIVE = "AUDIO_SFX_BUTTON_POSITIVE";
		public const string PRIZE_WHEEL_SPIN = "AUDIO_SFX_PRIZE_WHEEL_SPIN";
	}
}

using Core.Utils;

namespace Core.GDPR
{
	/// <summary>
	/// The player's answer to the GDPR question, as the consent screen saves it.
	/// </summary>
	public class GDPRManager : MonoSingleton<GDPRManager>
	{
		public const string GDPR_ANSWERED = "gdpr_answered";

		public bool HasAnsweredGDPR()
		{
			return SaveDataManager.GetBool(GDPR_ANSWERED, false);
		}
	}
}

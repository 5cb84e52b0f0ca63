/*
 * Connects the Tenjin SDK at startup once the GDPR question has been answered, connects again
 * whenever the app resumes, and reports purchases as transactions; each method looks up the SDK
 * instance by the same key instead of storing it.
 */
using Core.GDPR;
using Core.Utils;
using UnityEngine;

namespace Core.Analytics
{
    public class TenjinSetup : MonoSingleton<TenjinSetup>
    {
        protected override void Init()
        {
            // Without a GDPR answer nothing connects here.
            if (GDPRManager.Instance.HasAnsweredGDPR())
            {
                InitialiseTenjin();
            }

        }
        public void InitialiseTenjin()
        {
            BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
            instance.Connect();
        }

        public void ProductPurchased(decimal price, string currencyCode, string productCode)
        {
            BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
            // Quantity is fixed at 1, so a 4.99m price is sent as 4.99 for one item.
            instance.Transaction(productCode, currencyCode, 1, decimal.ToDouble(price), null, null, null);
        }
        private void OnApplicationPause(bool pauseStatus)
        {
            // True means the app is going to the background, so it connects only on resume.
            if (pauseStatus)
                return;

            BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
            instance.Connect();
        }

    }
}

/*
 * Turns the conversion payload, a JSON string, into a player acquisition record and hands it to
 * PlayerHandler.Instance. The status decides whether the source and campaign are read. Every other
 * callback has an empty body, so its input is dropped.
 */
using UnityEngine;
using System.Collections;

public class AppsFlyerTrackerCallbacks : Core.Utils.MonoSingleton<AppsFlyerTrackerCallbacks>
{
	/// <summary>
	/// Keys looked up in the decoded conversion Hashtable.
	/// </summary>
	private static string CONVERSION_KEY_STATUS = "af_status";
	private static string CONVERSION_KEY_CAMPAIGN = "campaign";
	private static string CONVERSION_KEY_SOURCE = "media_source";

	/// <summary>
	/// The status is compared to these values with case-sensitive ==, so any other status leaves
	/// the campaign and source null.
	/// </summary>
	public static string CONVERSION_STATUS_ORGANIC = "Organic";
    public static string CONVERSION_STATUS_NONORGANIC = "Non-organic";

    protected override void Init()
    {
    }

	protected override void Update()
	{
	}

	// Mark: AppsFlyerTracker Callbacks

	public void didReceiveConversionData(string conversionData) 
	{
		// A null or empty payload ends here, and nothing is passed to PlayerHandler.
		if ( !string.IsNullOrEmpty(conversionData) )
        {
            Hashtable dicData = JSON.JsonDecode(conversionData) as Hashtable;
            string mediaSource = null;
            string campaign = null;
            string status = dicData[CONVERSION_KEY_STATUS] as string;
            if ( !string.IsNullOrEmpty(status) )
            {
                // For example, {"af_status":"Organic"} gives status "Organic" with a null campaign
                // and source.
                if ( status == CONVERSION_STATUS_ORGANIC )
                {
                    //organic user
                }
                else if ( status == CONVERSION_STATUS_NONORGANIC )
                {
                	//non-organic user
                    mediaSource = dicData[CONVERSION_KEY_SOURCE] as string;
                    // `as string` gives null when the key is absent or its value is not a string.
                    campaign = dicData[CONVERSION_KEY_CAMPAIGN] as string;
                }
            }

            EvrarioObjects.Player.Acquisition acquiData = new EvrarioObjects.Player.Acquisition()
            {
                status = status,
                campaign = campaign,
                source = mediaSource
            };

            // The record is sent even when the status is missing, with all three fields null.
            PlayerHandler.Instance.HandleConversionData(acquiData);
        }
	}

	public void didReceiveConversionDataWithError(string error) 
	{
	}

	public void didFinishValidateReceipt(string validateResult) 
	{
	}

	public void didFinishValidateReceiptWithError(string error) 
	{
	}

	public void onAppOpenAttribution(string validateResult)
	{
	}

	public void onAppOpenAttributionFailure(string error) 
	{
	}

	public void onInAppBillingSuccess() 
	{
	}

	public void onInAppBillingFailure(string error) 
	{
	}
}

/*
 * Holds build-time configuration strings for ads, attribution, sharing and store identity, split
 * by platform (Android, iOS) and, for ad units, into QA and LIVE sets. Every member is a public
 * const, so the compiler copies each value into any assembly that reads it, and changing a value
 * means rebuilding those assemblies as well. No code here chooses between the QA and LIVE sets or
 * between platforms.
 */
namespace Core.Utils
{
	
	public static class EmbededCoreConfig
	{
		/// <summary>
		/// Ad unit identifiers come in QA and LIVE pairs for each platform and format (banner,
		/// interstitial, reward), spread through the class rather than grouped in declaration
		/// order.
		/// </summary>
		public const string QA_ADMOB_AD_UNIT_REWARD_ANDROID                        							= "YOUR_QA_REWARD_AD_UNIT_ANDROID";
		public const string QA_ADMOB_AD_UNIT_REWARD_IOS                            							= "YOUR_QA_REWARD_AD_UNIT_IOS";
		public const string SUPERSONIC_APP_KEY_AMAZON                              							= "";
		/// <summary>
		/// Provider selectors name the ad network for each format, and reward, banner and playable
		/// follow further down; they are plain strings, so the compiler does not check them against
		/// any list of providers.
		/// </summary>
		public const string ADS_INTERSTITIAL_PROVIDER                              							= "IronSource";
		public const string ADS_ADMOB_APP_ID_IOS                                   							= "YOUR_ADMOB_APP_ID_IOS";
		public const string IOS_PACKAGE_NAME                                       							= "com.ellavio.gofish";
		public const string LIVE_ADMOB_AD_UNIT_BANNER_ANDROID                      							= "YOUR_LIVE_BANNER_AD_UNIT_ANDROID";
		public const string ANDROID_PACKAGE_NAME                                   							= "com.ellavio.gofish1";
		public const string LIVE_ADMOB_AD_UNIT_BANNER_IOS                          							= "YOUR_LIVE_BANNER_AD_UNIT_IOS";
		public const string SUPERSONIC_APP_KEY_ANDROID                             							= "YOUR_SUPERSONIC_APP_KEY_ANDROID";
		public const string QA_ADMOB_AD_UNIT_INTERSTITIAL_ANDROID                  							= "YOUR_QA_INTERSTITIAL_AD_UNIT_ANDROID";
		public const string QA_ADMOB_AD_UNIT_INTERSTITIAL_IOS                      							= "YOUR_QA_INTERSTITIAL_AD_UNIT_IOS";
		/// <summary>
		/// Holds a bare host name with no scheme, whereas NATIVE_SHARE_LINK below carries a full
		/// http URL.
		/// </summary>
		public const string CLOUDFRONT_URL                                         							= "content-cdn.example";
		public const string TENJIN_KEY                                             							= "YOUR_TENJIN_KEY";
		public const string ITUNES_APP_ID                                          							= "YOUR_ITUNES_APP_ID";
		public const string NATIVE_SHARE_LINK                                      							= "http://share.example/app";
		public const string QA_ADMOB_AD_UNIT_BANNER_IOS                            							= "YOUR_QA_BANNER_AD_UNIT_IOS";
		public const string QA_ADMOB_AD_UNIT_BANNER_ANDROID                        							= "YOUR_QA_BANNER_AD_UNIT_ANDROID";
		public const string LIVE_ADMOB_AD_UNIT_REWARD_ANDROID                      							= "YOUR_LIVE_REWARD_AD_UNIT_ANDROID";
		public const string ADS_PLAYABLE_PROVIDER                                  							= "AppOnBoard";
		public const string LIVE_ADMOB_AD_UNIT_REWARD_IOS                          							= "YOUR_LIVE_REWARD_AD_UNIT_IOS";
		public const string ADS_REWARD_PROVIDER                                    							= "IronSource";
		public const string LIVE_ADMOB_AD_UNIT_INTERSTITIAL_IOS                    							= "YOUR_LIVE_INTERSTITIAL_AD_UNIT_IOS";
		public const string SUPERSONIC_APP_KEY_IOS                                 							= "YOUR_SUPERSONIC_APP_KEY_IOS";
		public const string LIVE_ADMOB_AD_UNIT_INTERSTITIAL_ANDROID                							= "YOUR_LIVE_INTERSTITIAL_AD_UNIT_ANDROID";
		public const string ADS_BANNER_PROVIDER                                    							= "IronSource";
		public const string APPSFLYER_DEV_KEY                                      							= "YOUR_APPSFLYER_DEV_KEY";
	}
}

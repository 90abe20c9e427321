/*
 * Holds ad network, store link and ad placement settings as one ScriptableObject asset. The asset
 * is loaded lazily from Resources and shared through a static instance. The market field decides
 * which store links the properties return. The ads on/off switch is kept in PlayerPrefs instead of
 * the asset, so it persists per device apart from the asset data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEDEX
{
	public class AdsSettingsV2 : ScriptableObject
	{
        private const string RESOURCE_NAME = "AdsSettings";
        private const string ASSET_PATH = "Assets/Resources/AdsSettings.asset";

        public Market market;

        public List<AdShowingType> AdsShowOrder = new List<AdShowingType> {AdShowingType.UnityAds, AdShowingType.AdColony, AdShowingType.Chartboost};

        public string pubLinkGP;
        public string pubLinkAmazon;
        public string pubLinkAppStore;

        public string appLinkGP;
        public string appLinkAmazon;
        public string appLinkAppStore;

        /// <summary>
        /// When true, AppMarketURL rebuilds the Google Play or Amazon link from the app identifier
        /// on each read.
        /// </summary>
        public bool autoGPLink = true;
        public bool autoAmazonLink = true;
        public bool autoAppStoreLink = true;

        [Header("Unity")]
        public string unityAdsZone = "rewardedVideo";

        [Header("Adcolony")]
        public AdColonyConfig googlePlayConfig;
        public AdColonyConfig amazonConfig;
        public AdColonyConfig appStoreConfig;

        [Space(5)]
        public bool adsInMainMenu;
        public bool adsInGarage;
        public bool adsInLoading;
        public bool adsAtPause;
        public bool adsAtMissionEnd;
        public bool adsInGame;
        public float delayBetweenAds;

        public bool loggingEnabled;

        private static AdsSettingsV2 mInstance;
        public static AdsSettingsV2 Instance
        {
            get 
            {
                // The load is retried on the next access if no asset named by RESOURCE_NAME exists
                // in Resources, since a null result is not cached.
                if (mInstance == null)
                {
                    mInstance = Resources.Load<AdsSettingsV2>(RESOURCE_NAME);
                }
                return mInstance;
            }
        }

        public static bool AdsEnabled
        {
            get
            {
                // The key is the string form of the hash of "ads_enabled". The default of 1 means
                // ads count as enabled until something sets them off.
                return PlayerPrefs.GetInt("ads_enabled".GetHashCode().ToString(), 1) == 1;
            }

            set
            {
                PlayerPrefs.SetInt("ads_enabled".GetHashCode().ToString(), value ? 1 : 0);
            }
        }
        
        public bool IsMarketUsingUnityAds
        {
            get
            {
                // Only Google Play and App Store return true; Amazon and any other market return
                // false.
                if (market == Market.GooglePlay || market == Market.AppStore)
                    return true;
                return false;
            }
        }

        public string DeveloperURL
		{
			get
			{
				switch (market)
				{
					case Market.Amazon:
						return pubLinkAmazon;
					case Market.AppStore:
						return pubLinkAppStore;
					case Market.GooglePlay:
						return pubLinkGP;
					default:
						// Markets not listed here get an empty string.
						return string.Empty;
				}
			}
		}

		public string AppMarketURL
		{
			get
			{
				switch (market)
				{
					case Market.Amazon:
                        // This overwrites the stored appLinkAmazon on the loaded instance, so a
                        // hand-entered link is replaced while the flag is on.
                        if (autoAmazonLink)
                            appLinkAmazon = string.Format("https://www.amazon.com/gp/mas/dl/android?p={0}", Application.identifier);
						return appLinkAmazon;
					case Market.AppStore:
						// The App Store link is always returned exactly as stored.
						return appLinkAppStore;
					case Market.GooglePlay:
                        if (autoGPLink)
                            appLinkGP = string.Format("https://play.google.com/store/apps/details?id={0}", Application.identifier);
						return appLinkGP;
					default:
						return string.Empty;
				}
			}
		}

        /// <summary>
        /// Serializable so each config is saved inside the settings asset and editable in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class AdColonyConfig
        {
            public string appId;
            public string zone;
            public string zoneV4VC;
        }
	}
}

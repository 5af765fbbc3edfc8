// Stand-in for the Together ad network SDK (TGSDK). It serves the scene ids the host lists in
// ServedScenes, shows an ad at once and reports it watched to the end (award true); nothing goes over
// the network.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Together
{
    public enum TGPayingUser
    {
        TGNonPayingUser,
        TGSmallPaymentUser,
        TGMediumPaymentUser,
        TGBigPaymentUser,
    }

    public static class TGSDK
    {
        /// <summary>Scene ids the network serves, in order; empty serves no ad (stand-in only).</summary>
        public static List<string> ServedScenes = new List<string>();

        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> InterstitialLoadedCallback;
        public static Action<string> InterstitialVideoLoadedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        static string gdprConsent = "";
        static string ageRestricted = "";

        public static void Initialize(string appId)
        {
            Debug.Log("[TGSDK] Initialize " + appId);
            // Here the callback runs before Initialize returns; the Together SDK calls it later,
            // once its own setup is done.
            SDKInitFinishedCallback?.Invoke(appId);
        }

        public static void PreloadAd()
        {
            if (ServedScenes.Count == 0)
            {
                PreloadAdFailedCallback?.Invoke("no ad scene served");
            }
            else
            {
                PreloadAdSuccessCallback?.Invoke(string.Join(",", ServedScenes));
            }
        }

        public static bool CouldShowAd(string sceneId)
        {
            return ServedScenes.Contains(sceneId);
        }

        public static void ShowAd(string sceneId)
        {
            Debug.Log("[TGSDK] ShowAd " + sceneId);
            AdShowSuccessCallback?.Invoke(sceneId, "shown");
            AdCloseCallback?.Invoke(sceneId, "closed", true);
        }

        public static void CloseBanner(string sceneId)
        {
            // This stub only logs; the Together SDK removes the banner it shows for that scene.
            Debug.Log("[TGSDK] CloseBanner " + sceneId);
        }

        public static void ShowTestView(string sceneId)
        {
            Debug.Log("[TGSDK] ShowTestView " + sceneId);
        }

        public static string GetSceneNameById(string sceneId)
        {
            // This stub always returns an empty string, whereas the Together SDK returns the name
            // set for that scene id.
            return "";
        }

        public static void TagPayingUser(TGPayingUser user, string currency, float currentAmount, float totalAmount)
        {
            Debug.Log("[TGSDK] TagPayingUser " + user + " " + currency);
        }

        public static string GetUserGDPRConsentStatus()
        {
            return gdprConsent;
        }

        public static void SetUserGDPRConsentStatus(string status)
        {
            gdprConsent = status;
        }

        public static string GetIsAgeRestrictedUser()
        {
            return ageRestricted;
        }

        public static void SetIsAgeRestrictedUser(string status)
        {
            ageRestricted = status;
        }

        public static void SetBannerConfig(string sceneId, string type, float x, float y, float width, float height, int interval)
        {
            Debug.Log("[TGSDK] SetBannerConfig " + sceneId + " " + type + " " + x + "," + y + " " + width + "x" + height + " " + interval);
        }
    }
}

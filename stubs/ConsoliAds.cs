// Stand-in for the ConsoliAds SDK: there is no ad network here, so each call writes one console line and shows nothing.
using System;

namespace ConsoliDLL
{
    public class ConsoliAds
    {
        public static readonly ConsoliAds Instance = new ConsoliAds();

        public void initialize(bool userConsent) => Console.WriteLine($"Ads: initialize({userConsent})");
        public void ShowInterstitial(int sceneIndex) => Console.WriteLine($"Ads: ShowInterstitial({sceneIndex})");
        public void ShowBanner(int sceneIndex) => Console.WriteLine($"Ads: ShowBanner({sceneIndex})");
        public void HideBanner() => Console.WriteLine("Ads: HideBanner()");
    }
}

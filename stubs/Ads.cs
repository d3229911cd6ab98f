// Stand-in for the ad network's SDK, which is not here and is not rebuilt: it shows no ad and
// reports the interstitial closed at once.
namespace Ads;

public static class Interstitial {
    public static void Show(System.Action closed) {
        UnityEngine.Engine.Log("Interstitial: no ad, closed");
        closed();
    }
}

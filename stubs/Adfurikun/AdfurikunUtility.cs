// Stand-in for the Adfurikun ad SDK object: logs the calls; an interstitial closes at once and sends AdfurikunIntersAdClose(0) to its receiver.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
    void Awake() { DontDestroyOnLoad(gameObject); }

    public void showBannerAd() { System.Console.WriteLine("[Adfurikun] showBannerAd"); }
    public void hideBannerAd() { System.Console.WriteLine("[Adfurikun] hideBannerAd"); }

    public void showIntersAd(GameObject receiver)
    {
        System.Console.WriteLine("[Adfurikun] showIntersAd");
        if (receiver != null) receiver.SendMessage("AdfurikunIntersAdClose", 0);
    }
}

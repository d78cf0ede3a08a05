/*
 * Creates the ad objects on demand from prefabs under Resources/Advertise and forwards show, hide
 * and rotate requests to them. Each Init method builds its object once and caches the component.
 * Every forwarding method checks that cached reference first, so it does nothing until its Init
 * method has run. ManualInit builds the module and then hides its rectangle ad.
 */
using UnityEngine;

public class AdvertiseController:SingletonMonoBehaviour<AdvertiseController>
{
    AdfurikunUtility adfurikun;

    AdvertiseModule module;

    public void ManualInit()
    {
        InitAdvertiseModule();
        // Runs after InitAdvertiseModule, so the call reaches the module that was just created.
        module.showRectangle(false);
    }

    public void InitAdvertiseModule()
    {
        // Uses Unity's component null check, so a cached module that has since been destroyed also
        // counts as missing and a new one is instantiated.
        if (module)
            return;
        var prefab = Resources.Load("Advertise/AdvertiseModule") as GameObject;
        var go = Instantiate(prefab);
        go.name = "AdvertiseModule";
        module = go.GetComponent<AdvertiseModule>();
        module.StartModule();
    }

    public void ShowHouseBanner(bool show)
    {
        if (module)
        {
            module.showHouseBanner(show);
        }
    }
    public void ShowRectangle(bool show)
    {
        if (module)
        {
            module.showRectangle(show);
        }
    }
    public void RotateRectangle()
    {
        if (module)
        {
            module.rotateRectangle();
        }
    }




    public void InitAdfurikun()
    {
        if (adfurikun)
            return;
        var prefab = Resources.Load("Advertise/AdfurikunUtility") as GameObject;
        var go = Instantiate(prefab);
        go.name = "AdfurikunUtility";
        adfurikun = go.GetComponent<AdfurikunUtility>();
    }

    public void ShowAdfurikunIntersAd()
    {
        if (adfurikun)
        {
            adfurikun.showIntersAd(this.gameObject);
        }
    }

    public void ShowAdfurikunBannerAd(bool visible)
    {
        if (adfurikun)
        {
            if (visible)
                adfurikun.showBannerAd();
            else
                adfurikun.hideBannerAd();
        }
    }

    // Message from AdfurikunUtility　インタースティシャル広告を閉じ際に呼び出される
    void AdfurikunIntersAdCustomClose(int index)
    {
    }

    // インタースティシャル広告が閉じられた時に呼ばれる
    void AdfurikunIntersAdClose(int index)
    {
    }


    // インタースティシャル広告が表示できなかったとき
    void AdfurikunIntersAdNotDisplayed(int index)
    {
    }
}

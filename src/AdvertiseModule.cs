using UnityEngine;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Bridges to the native ad module: Android through a Java singleton, iOS through __Internal
/// functions. Both handles are static, so every instance shares them.
/// </summary>
public class AdvertiseModule : SingletonMonoBehaviour<AdvertiseModule>
{
    static AndroidJavaObject module;
    static IntPtr objcPtr;

    // iOS用 DLL Import
    [DllImport("__Internal")]
    private static extern IntPtr AdvertiseModule_Create();
    [DllImport("__Internal")]
    private static extern void AdvertiseModule_showHouseBanner(IntPtr module, bool show);
    [DllImport("__Internal")]
    private static extern void AdvertiseModule_showRectangle(IntPtr module, bool show);
    [DllImport("__Internal")]
    private static extern void AdvertiseModule_rotateRectangle(IntPtr module);

    AdvertiseModule()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Kept across scene loads so the ad calls keep a live target.
        DontDestroyOnLoad(gameObject);
    }

    public void StartModule()
    {
#if UNITY_IOS && !UNITY_EDITOR
        // The iOS handle is made once, like the Java object below.
        if (objcPtr == IntPtr.Zero)
        {
            objcPtr = AdvertiseModule_Create();
        }
#endif
        try
        {
            // Only the first successful call builds the Java object; later calls reuse the static
            // handle.
            if (module == null)
            {
                // The using blocks release the temporary Java references once the instance has
                // been fetched.
                using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaObject appContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                using (AndroidJavaClass adModuleClass = new AndroidJavaClass("com.meldalor.unity.AdvertiseModule_"))
                {
                    module = adModuleClass.CallStatic<AndroidJavaObject>("getInstance_", appContext);
                }
            }
        }
        catch (AndroidJavaException ae)
        {
            // The error is logged, not rethrown, so module stays null and every show call becomes
            // a no-op.
            Debug.LogError(ae.Message);
        }
    }

    public void showHouseBanner(bool show)
    {
        // Each native handle is checked on its own, and the call goes to whichever one is set.
        if (module != null)
        {
            module.Call("showHouseBanner", show);
        }
        if (objcPtr != IntPtr.Zero)
        {
            AdvertiseModule_showHouseBanner(objcPtr, show);
        }
    }
    public void showRectangle(bool show)
    {
        if (module != null)
        {
            module.Call("showRectangle", show);
        }
        if (objcPtr != IntPtr.Zero)
        {
            AdvertiseModule_showRectangle(objcPtr, show);
        }
    }
    public void rotateRectangle()
    {
        if (module != null)
        {
            module.Call("rotateRectangle");
        }
        if (objcPtr != IntPtr.Zero)
        {
            AdvertiseModule_rotateRectangle(objcPtr);
        }
    }
}

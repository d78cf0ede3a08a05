/*
 * Wraps the handheld activity spinner: Awake applies the Android style set in the inspector, Show
 * starts the spinner from a coroutine, and Hide stops it.
 */
using UnityEngine;
using System.Collections;

public class ActivityIndicator : SingletonMonoBehaviour<ActivityIndicator>
{
    [SerializeField]
    private AndroidActivityIndicatorStyle _androidStyle;

    protected override void Awake()
    {
        base.Awake();
        Handheld.SetActivityIndicatorStyle(_androidStyle);
    }

    public void Show()
    { 
        StartCoroutine(StartActivityIndicator());
    }

    private IEnumerator StartActivityIndicator()
    {
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }

    public void Hide()
    {
        Handheld.StopActivityIndicator();
    }
}

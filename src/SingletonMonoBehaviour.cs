using UnityEngine;

/// <summary>
/// Base of the one-copy components. Instance is the first live copy, or null when there is none.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get { return instance ? instance : null; }
    }

    /// <summary>
    /// Keeps the first live copy and returns true for it; a second copy removes itself and
    /// returns false.
    /// </summary>
    protected bool CheckInstance()
    {
        if (instance == null || instance == this)
        {
            instance = this as T;
            return true;
        }
        Destroy(this);
        return false;
    }

    protected virtual void Awake()
    {
        CheckInstance();
    }
}

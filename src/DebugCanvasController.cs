using UnityEngine;

/// <summary>
/// On the debug canvas. paramVisible is the debug panel's starting state (false: hidden).
/// </summary>
public class DebugCanvasController : MonoBehaviour
{
    public static bool paramVisible = false;
}

using UnityEngine;

/// <summary>
/// State and Phase with their timers. Setting State resets Phase and both timers, setting Phase
/// resets PhaseTime; subclasses add the time themselves.
/// </summary>
public class StatableMonoBehaviour : MonoBehaviour
{
    int state;
    int phase;

    public int State
    {
        get { return state; }
        set
        {
            state = value;
            phase = 0;
            StateTime = 0f;
            PhaseTime = 0f;
        }
    }

    public int Phase
    {
        get { return phase; }
        set
        {
            phase = value;
            PhaseTime = 0f;
        }
    }

    public float StateTime { get; set; }
    public float PhaseTime { get; set; }

    public void NextPhase()
    {
        Phase = phase + 1;
    }
}

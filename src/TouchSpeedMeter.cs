using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Average velocity of the current touch over the last BallController.RecordDuration seconds, in
/// screen pixels per second (+y is up the screen). A new touch starts afresh; after the release
/// the last value is kept.
/// </summary>
public class TouchSpeedMeter : MonoBehaviour
{
    List<Vector2> positions = new List<Vector2>();
    List<float> times = new List<float>();
    float time;

    public Vector2 AverageVelocity { get; private set; }

    public Vector2 AverageSpeed
    {
        get { return AverageVelocity; }
    }

    void Update()
    {
        time += Time.deltaTime;
        if (GameInput.IsBegan())
        {
            positions.Clear();
            times.Clear();
            AverageVelocity = Vector2.zero;
        }
        else if (!GameInput.IsTouching() && !GameInput.IsEnded())
        {
            return;
        }
        positions.Add(GameInput.TouchedPosition);
        times.Add(time);

        // Keep one sample at or before the window start, then cut it to the start.
        float start = time - BallController.RecordDuration;
        while (times.Count > 2 && times[1] <= start)
        {
            positions.RemoveAt(0);
            times.RemoveAt(0);
        }
        Vector2 from = positions[0];
        float fromTime = times[0];
        if (fromTime < start)
        {
            from += (positions[1] - from) * ((start - fromTime) / (times[1] - fromTime));
            fromTime = start;
        }
        if (time > fromTime)
        {
            AverageVelocity = (positions[positions.Count - 1] - from) / (time - fromTime);
        }
    }
}

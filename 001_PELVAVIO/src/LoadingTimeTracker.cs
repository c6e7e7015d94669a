/*
 * Measures a loading span from a start time given at construction to an end time set later;
 * float.MinValue marks a time as unset.
 */
using UnityEngine;


public class LoadingTimeTracker
{
    float m_startTime = float.MinValue;
    float m_endTime = float.MinValue;

    public LoadingTimeTracker(float time)
    {
        this.m_startTime = time;
    }

    public float GetDuration()
    {
        if (this.m_startTime == float.MinValue)
        {
            Debug.LogError("no start time set");
            return 0;
        }

        if (this.m_endTime == float.MinValue)
        {
            Debug.LogError("no end time set");
            return 0;
        }

        // A start of 2.5 and an end of 4.0 give a duration of 1.5.
        return this.m_endTime - this.m_startTime;
    }

    public void SetEndTime(float time)
    {
        this.m_endTime = time;
    }

}

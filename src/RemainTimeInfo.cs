/*
 * Holds a remaining duration split into day, hour, minute and second fields, all starting at zero.
 */
using UnityEngine;

public class RemainTimeInfo
{
    public int day;
    public int hour;
    public int min;
    public int sec;

    public RemainTimeInfo()
    {
        Reset();
    }

    public void Reset()
    {
        day = 0;
        hour = 0;
        min = 0;
        sec = 0;
    }
}

/*
 * Counts down for subclasses: startTimeCount restarts a frame-based coroutine that calls the
 * overridable timeUp once when the given seconds run out.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using static GlobalValues.GAME_PARAMETER;

public class TimeCount : MyMonoBehaviour
{
    public void startTimeCount(float seconds)
    {
        // The coroutine is started and stopped by name, because StopCoroutine with a string stops
        // only coroutines started with that string.
        StopCoroutine("countDown");
        StartCoroutine("countDown", seconds);
    }
    public IEnumerator countDown(float seconds)
    {
        while (true)
        {

            float deltaTime = Time.deltaTime;
            seconds -= deltaTime;
            if (seconds <= 0)
            {
                timeUp();
                break;
            }
            yield return null;
        }
    }
    protected virtual void timeUp()
    {

    }
}

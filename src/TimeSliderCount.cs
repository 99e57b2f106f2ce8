/*
 * Counts down the remaining time every frame and shows it on a Slider as nowTime divided by
 * countTimeMax. Start fills the bar to the maximum and begins the count, deltaTime adds or removes
 * time, and stopTimeSlider pauses the count. When the time reaches zero it calls timeUp, the hook
 * for subclasses.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.GAME_PARAMETER;

public class TimeSliderCount : MyMonoBehaviour
{
    /// <summary>
    /// Seconds that fill the whole bar; nowTime holds the seconds left.
    /// </summary>
    private float countTimeMax = 2;
    public float countSeconds = 1;
    private float nowTime = 2;
    public GameObject timeSlider;
    private bool isStop = false;
    protected void Start()
    {
        nowTime = countTimeMax;
        transTime(countTimeMax);
        startTimeSlider();
    }
    public void setCountTimeMax(float setTime)
    {
        countTimeMax = setTime;
        // Only rescales the bar: nowTime 1 with a new maximum of 4 shows 0.25, and nowTime itself
        // is not clamped.
        transTime(nowTime);
    }
    public void setNowTime(float setTime)
    {
        nowTime = setTime;
        transTime(nowTime);
    }
    public float getNowTime()
    {
        return nowTime;
    }
    protected void transTime(float time)
    {
        float tempNumber = time / countTimeMax;
        timeSlider.GetComponent<Slider>().normalizedValue = tempNumber;
    }
    /// <summary>
    /// Adds or removes time, clamped to 0 and countTimeMax, then restarts the countdown unless the
    /// time ran out.
    /// </summary>
    public void deltaTime(float seconds)
    {
        StopCoroutine("countDown");
        nowTime += seconds;
        if (nowTime < 0)
        {
            // Dropping below zero calls timeUp here and does not restart the countdown.
            timeUp();
            nowTime = 0;
            transTime(nowTime);
            return;
        }
        else if (nowTime >= countTimeMax)
        {
            nowTime = countTimeMax;
        }
        transTime(nowTime);
        StartCoroutine("countDown", countSeconds);
    }
    public void stopTimeSlider()
    {
        // Pausing keeps the coroutine alive; it only stops subtracting time.
        isStop = true;
    }
    public void startTimeSlider()
    {
        isStop = false;
        StopCoroutine("countDown");
        StartCoroutine("countDown");
    }
    public IEnumerator countDown()
    {
        while (true)
        {
            if (!isStop)
            {
                float deltaTime = Time.deltaTime;
                nowTime -= deltaTime;
            }
            // Clamping to zero before the check makes timeUp fire once, and the loop ends on the
            // frame the time runs out.
            if (nowTime < 0)
            {
                nowTime = 0;
            }
            if (nowTime >= 0)
            {
                transTime(nowTime);
            }
            if (nowTime <= 0)
            {
                timeUp();
                break;
            }
            yield return 0;
        }
    }
    protected virtual void timeUp()
    {

    }
}

/*
 * Moves this object horizontally toward a target value in about twenty steps, like a progress bar.
 * SetValue starts from the last value shown. If the object is inactive, the run is held back until
 * OnEnable starts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.GAME_PARAMETER;

public class MoveSliderControl : MyMonoBehaviour
{
    public int MaxValue;
    int goalValue, oValue, nowValue;
    public int indexUnit = 1;

    private float _Speed = 0.01f;
    private bool isEnabled = false;

    public float Speed
    {
        set
        {
            _Speed = value;
        }
        get
        { return _Speed; }
    }
    void Start()
    {
        // Replaces any value set for MaxValue in the inspector.
        MaxValue = GlobalValues.GAME_PARAMETER.ATTR_MOVE_SLIDER_VALUE_MAX;
    }
    public void SetValue(int newValue)
    {
        StopAllCoroutines();
        oValue = nowValue;
        goalValue = newValue;
        if (goalValue >= MaxValue)
        {
            goalValue = MaxValue;
        }
        if (CachedGameObject().activeInHierarchy)
        {
            StartCoroutine(RunSlider());
        }
        else
        {
            isEnabled = true;
        }

    }
    void OnEnable()
    {
        if (isEnabled)
        {
            isEnabled = false;
            StartCoroutine(RunSlider());
        }
    }
    IEnumerator RunSlider()
    {
        int count = goalValue - oValue;
        bool isAdd = true;
        if (count < 0)
        {
            isAdd = false;
        }
        count = System.Math.Abs(count);
        // The step size is a twentieth of the distance: from 0 to 100 it is 5, showing 1, 6, ...,
        // 91 and then the goal at i = 96.
        indexUnit = System.Math.Abs(goalValue - oValue) / 20;
        if (indexUnit <= 0)
        {
            indexUnit = 1;
        }
        // When the goal equals the start value, the loop does not run and the position stays as it
        // is.
        for (int i = 1; i <= count; i += indexUnit)
        {
            int tempIndex = i;
            if (!isAdd)
            {
                tempIndex = -i;
            }
            float tempNumber = oValue + tempIndex;
            nowValue = oValue + tempIndex;
            if (i + indexUnit >= count)
            {
                tempNumber = goalValue;
                nowValue = goalValue;
            }
            // x runs from -403 at value 0 to 0 at MaxValue.
            CachedTransform().localPosition = new Vector3(-403 + (403 * (tempNumber / MaxValue)), 0, 0);
            yield return new WaitForSeconds(Speed);
        }

    }
}

/*
 * Animates a TextMeshPro number from its current text toward a goal in about twenty steps, with
 * optional thousands separators. PlayText starts the animation, or stores the goal for OnEnable
 * while the object is inactive. The shown text is the only record of the current value, so it is
 * parsed again before each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GlobalValues.GAME_PARAMETER;
using System.Globalization;

public class UITextMeshProNumberChange : MyMonoBehaviour
{
    private TMPro.TextMeshProUGUI txt;
    string numberStr;
    private int thisGoalNumber = 0, nowNumber = 0;
    public int indexUnit = 1;
    public bool isMoney = false;
    private float _Speed = 0.01f; //文字動畫速度
    /// <summary>
    /// Set when PlayText is called while the object is inactive, so that OnEnable starts the run.
    /// </summary>
    private bool isEnabled = false;
    public string kind;
    public float Speed
    {
        set
        {
            _Speed = value;
        }
        get
        { return _Speed; }
    }
    void Awake()
    {
        txt = CachedGameObject().GetComponent<TMPro.TextMeshProUGUI>();
        numberStr = txt.text;
    }
    public void PlayText(int goalNumber)
    {
        // Stops any running count so that two animations never write the text at once.
        StopAllCoroutines();
        thisGoalNumber = goalNumber;

        if (CachedGameObject().activeInHierarchy)
        {
            ExecuteNumber(goalNumber);
        }
        else
        {
            isEnabled = true;
        }
    }
    private void ExecuteNumber(int goalNumber)
    {
        txt = CachedGameObject().GetComponent<TMPro.TextMeshProUGUI>();
        numberStr = txt.text;
        thisGoalNumber = goalNumber;
        // The text is parsed as en-US, so money text with thousands separators such as "1,200"
        // is accepted here.
        nowNumber = int.Parse(numberStr, NumberStyles.Number, new CultureInfo("en-US"));
        indexUnit = System.Math.Abs(thisGoalNumber - nowNumber) / 20;
        if (indexUnit <= 0)
        {
            indexUnit = 1;
        }
        StartCoroutine(RunText());
    }
    void OnEnable()
    {
        if (isEnabled)
        {
            isEnabled = false;
            ExecuteNumber(thisGoalNumber);
        }
    }
    public void StopMyCoroutine()
    {
        StopAllCoroutines();
    }
    IEnumerator RunText()
    {
        // The round trip through decimal turns a separated string such as "1,200" into "1200"
        // before int.Parse.
        numberStr = System.Convert.ToDecimal(txt.text, new CultureInfo("en-US")).ToString();
        nowNumber = int.Parse(numberStr);
        int count = thisGoalNumber - nowNumber;//之後指到和實際顯示數字之差距
        bool isAdd = true;
        if (count < 0)
        {
            isAdd = false;
        }
        count = System.Math.Abs(count);
        // From 1000 to 940 the step is 3: the text shows 999, 996, ... and then the goal 940 at i
        // = 58.
        for (int i = 1; i <= count; i += indexUnit)
        {
            int tempIndex = i;
            if (!isAdd)
            {
                tempIndex = -i;
            }
            string tempText = (nowNumber + tempIndex).ToString();
            if (isMoney)
            {
                // Group separators come from the current culture.
                tempText = string.Format("{0:0,0}", (nowNumber + tempIndex));
            }
            // The final step writes the exact goal, since the stride may skip over it.
            if (i + indexUnit >= count)
            {
                tempText = thisGoalNumber.ToString();
                if (isMoney)
                {
                    tempText = string.Format("{0:0,0}", (thisGoalNumber));
                }
            }
            txt.text = tempText;
            yield return new WaitForSeconds(Speed);
        }
    }
}

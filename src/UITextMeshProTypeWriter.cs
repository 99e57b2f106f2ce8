/*
 * Types text into a TextMeshPro label one step at a time. PlayText picks the font for the current
 * language and restarts the coroutine. Each step shows story.RichTextSubString(i), up to
 * RichTextLength, and the accumulated finished actions run at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using RichTextSubstringHelper;
using static GlobalValues.GAME_PARAMETER;

public class UITextMeshProTypeWriter : MyMonoBehaviour
{
    private TMPro.TextMeshProUGUI txt;
    string story;
    private Coroutine runTextRoutine;
    private UnityAction finishedAction = () => { return; };
    private float _speed = 0.05f; //文字動畫速度
    public float speed
    {
        set
        {
            _speed = value;
        }
        get
        { return _speed; }
    }
    void Awake()
    {
        txt = GetComponent<TMPro.TextMeshProUGUI>();
        story = txt.text;
        txt.text = ""; //字一開始先不顯示 故數字變為空字串
    }
    public void PlayText(string text)
    {
        txt.font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        txt.text = "";
        story = text;
        // An earlier run is stopped, so a second call restarts the typing.
        if (runTextRoutine != null)
        {
            StopCoroutine(runTextRoutine);
        }
        runTextRoutine = StartCoroutine(RunText());
    }
    public void AddFinishedFunc(UnityAction addFinishedAction)
    {
        // Actions accumulate across calls until clearAction resets them to the no-op.
        finishedAction += addFinishedAction;
    }
    public void clearAction()
    {
        finishedAction = () => { return; };
    }
    IEnumerator RunText()
    {
        int count = story.RichTextLength();
        for (int i = 1; i <= count; i++)
        {
            txt.text = story.RichTextSubString(i);
            yield return new WaitForSeconds(speed);
        }
        // A run that a new PlayText stops never reaches this call, so the finished actions fire
        // only for a completed run.
        finishedAction();
    }
}

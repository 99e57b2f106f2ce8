/*
 * Detects long presses. init adds pointer-down and pointer-up entries to the button's
 * EventTrigger. Pointer down starts a timer coroutine, and if the pointer is still held when it
 * ends, the long-press action runs. After a long press, pointer up detaches the click function and
 * turns off the inspector-set click listeners, so the click raised on release does nothing; the
 * next pointer down reattaches them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

//是個專門處理長壓function的panel，但是是以Mono繼承為主，有點意思

public class BtnLongPressMonoParent : MyMonoBehaviour {
    public LongPressValues long_press_values;
    /// <summary>
    /// func is the long-press action; onBtnFunc is the runtime click listener that pointerDown
    /// attaches and pointerUp detaches after a long press.
    /// </summary>
    protected UnityEngine.Events.UnityAction func, onBtnFunc; //onBtnFunc實際上就是使用者外部要的function, 只是包括額外動作
    protected GameObject btn_obj;
    /// <summary>
    /// is_set_long_press only gates running func; is_long_pressed is still set when it is false, so
    /// the click is still suppressed.
    /// </summary>
    bool is_long_pressed, is_pointer_up, is_set_long_press; 

    public void init(LongPressValues long_press_values, UnityAction func, UnityAction onBtnFunc)
    {
        this.long_press_values = long_press_values;
        this.func = func;
        this.onBtnFunc = onBtnFunc;
        btn_obj = long_press_values.btn_obj;

        if (btn_obj == null)
        {
            Debug.LogError("you must put a btn obj");
        }
        EventTrigger eventTrigger = btn_obj.GetComponent<EventTrigger>();
        // Creates an EventTrigger with an empty entry list when the object has none.
        if (eventTrigger == null)
        {
            btn_obj.gameObject.AddComponent<EventTrigger>();
            eventTrigger = btn_obj.GetComponent<EventTrigger>();
            eventTrigger.triggers = new List<EventTrigger.Entry>();
        }
        if (eventTrigger)
        {
            // Each init call appends new entries, so calling it twice on one object registers the
            // handlers twice.
            EventTrigger.Entry entry_PointerDown = new EventTrigger.Entry();
            entry_PointerDown.eventID = EventTriggerType.PointerDown;
            entry_PointerDown.callback = new EventTrigger.TriggerEvent();
            UnityAction <BaseEventData> callback_PointerDown = new UnityAction<BaseEventData>(pointerDown);
            entry_PointerDown.callback.AddListener(callback_PointerDown);
            eventTrigger.triggers.Add(entry_PointerDown);

            EventTrigger.Entry entry_PointerUp = new EventTrigger.Entry();
            entry_PointerUp.eventID = EventTriggerType.PointerUp;
            entry_PointerUp.callback = new EventTrigger.TriggerEvent();
            UnityAction <BaseEventData> callback_PointerUp = new UnityAction<BaseEventData>(pointerUp);
            entry_PointerUp.callback.AddListener(callback_PointerUp);
            eventTrigger.triggers.Add(entry_PointerUp);
        }
        else Debug.LogError("You must add the EventTrigger");
    }

    public void pointerDown(BaseEventData p)
    {
        // Removing before adding keeps onBtnFunc from piling up as a duplicate listener across
        // presses.
        btn_obj.GetComponent<Button>().onClick.RemoveListener(onBtnFunc);
        btn_obj.GetComponent<Button>().onClick.AddListener(onBtnFunc);
        is_pointer_up = false;
        // Re-enables inspector listeners that pointerUp may have turned off after a previous long
        // press.
        for (int i = 0, ilen = btn_obj.GetComponent<Button>().onClick.GetPersistentEventCount(); i < ilen; i++)
        {
            btn_obj.GetComponent<Button>().onClick.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }

        // Started by name so StopCoroutine("pressJudge") can cancel it; LONG_PRESSED_SECOND sets
        // the hold time.
        StartCoroutine("pressJudge", GlobalValues.BtnValues.LONG_PRESSED_SECOND);
    }

    public void pointerUp(BaseEventData p)
    {
        is_pointer_up = true;
        // Releasing before the wait ends cancels the timer, so a short press leaves
        // is_long_pressed false and the click runs normally.
        StopCoroutine("pressJudge");
        if (is_long_pressed)
        {
            is_long_pressed = false;
            // The standard input module raises the click after pointer up, so these listeners are
            // already gone when it fires.
            btn_obj.GetComponent<Button>().onClick.RemoveListener(onBtnFunc);
            for (int i = 0, ilen = btn_obj.GetComponent<Button>().onClick.GetPersistentEventCount(); i < ilen; i++)
            {
                btn_obj.GetComponent<Button>().onClick.SetPersistentListenerState(i, UnityEventCallState.Off);
            }
        }
    }

    IEnumerator pressJudge(float second)
    {
        // WaitForSeconds uses scaled time, so the wait does not finish while timeScale is 0.
        yield return new WaitForSeconds(second);
        afterPressJudge(second, func);
    }

    public void afterPressJudge(float second, UnityAction long_press_func)
    {
        StopCoroutine("pressJudge");

        // Only a pointer still held when the wait ends counts as a long press.
        if (is_pointer_up == false)
        {
            is_long_pressed = true;
            if (is_set_long_press)
            {
                long_press_func();
            }
        }
    }

    public void setLongPress(bool toogle)
    {
        is_set_long_press = toogle;
    }
}

/// <summary>
/// Serializable so the button reference can be set in the inspector.
/// </summary>
[System.Serializable]
public class LongPressValues
{
    public GameObject btn_obj;
}

/*
 * Demo subclass whose Awake enables long press, binds OnBtn to the click and registers pointer
 * handling on its own object. Both handlers only log.
 */
using UnityEngine;
using UnityEngine.Events;

public class BtnCtrlTest : BtnCtrlParent {

    private void Awake()
    {
        setLongPress(true);

        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnBtn);

        //按鈕長壓方法
        LongPressValues long_press_values = new LongPressValues();
        long_press_values.btn_obj = CachedGameObject();

        init(long_press_values, longPressFunc, OnBtn);
    }

    public override void OnBtn()
    {
        Debug.Log("OnBtn");
    }

    public override void longPressFunc()
    {
        Debug.Log("enter longPressFunc()");
    }
}

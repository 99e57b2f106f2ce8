/*
 * Base for click handlers, where subclasses supply OnBtn. addListener binds OnBtn to the Button's
 * click. If setAddLongPressFunc(true) was called first, it also registers long-press handling with
 * longPressFunc as the long-press action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class BtnCtrlParent : BtnLongPressMonoParent {
    protected bool is_add_long_press_func;

    public virtual void addListener(object[] ht)
    {
        GetComponent<Button>().onClick.AddListener(OnBtn);

        //按鈕長壓方法
        if (is_add_long_press_func)
        {
            LongPressValues long_press_values = new LongPressValues();
            long_press_values.btn_obj = gameObject;

            init(long_press_values, longPressFunc, OnBtn);
        }

    }

    public abstract void OnBtn();

    public void setAddLongPressFunc(bool is_add)
    {
        is_add_long_press_func = is_add;
    }

    /// <summary>
    /// Enables running longPressFunc; without it, a long press only suppresses the click.
    /// </summary>
    public virtual void sendSetLongPress()
    {
        setLongPress(true);
    }

    public virtual void longPressFunc()
    {
        //這裡是給繼承者有需要使用而編的，我只是要展示模板，which is not 應該是生活上真的需要的
        Debug.Log("longPress");
    }
}

/*
 * Switches which UI panels are visible when changePanel is called. checkState first sorts the hide
 * list panel_dis and the show list panel_act into a numbered state, based on their lengths and
 * null entries. changePanel then acts on that state: it hides the listed panels, hides every panel
 * recorded in the shared GlobalValues.PanelValues.DisplayPanelNow list, shows the listed panels,
 * or logs an error. Hiding and showing either toggle objects at once or fade a CanvasGroup alpha
 * with LeanTween over one second. Fading panels are tracked in animeDisPanel and animeActPanel
 * until their tween completes.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChangePanelCtrl
{
    public ChangePanelCtrlValues values;
    /// <summary>
    /// Result of the last checkState: 1 to 4 are error cases, 5 to 9 pick a hide/show combination,
    /// and 10 means a null inside a list of two or more.
    /// </summary>
    private int state;
    /// <summary>
    /// Panels currently fading; the tween callbacks apply each value to every panel in these lists,
    /// so panels fading together share one alpha.
    /// </summary>
    private List<GameObject> animeActPanel = new List<GameObject>();
    private List<GameObject> animeDisPanel = new List<GameObject>();
    private LeanTweenType animeType = LeanTweenType.easeInOutQuad;

    public ChangePanelCtrl(ChangePanelCtrlValues set_values)
    {
        values = set_values;
    }

    public void changePanel()
    {
        // Example: panel_dis [A] and panel_act [B, C] with no nulls give state 5, so A is hidden
        // and B and C are shown; panel_dis [null] with panel_act [B] gives state 6, so every panel
        // in DisplayPanelNow is hidden before B is shown.
        checkState();
        if (state == 1 || state == 2 || state == 3 || state == 4)
        {
            Debug.LogError("state " + state + ": error");
            return;
        }
        else if (state == 5)
        {
            disPanel("new");
            actPanel();
        }
        else if (state == 6)
        {
            disPanel("before");
            actPanel();
        }
        else if (state == 7 || state == 8)
        {
            disPanel("new");
        }
        else if (state == 9)
        {
            actPanel();
        }
    }

    private void disPanel(string method)
    {
        // "new" hides only panel_dis and drops those panels from DisplayPanelNow; "before" ignores
        // panel_dis and empties DisplayPanelNow, hiding each entry.
        if (method == "new")
        {
            for (int i = 0; i < values.panel_dis.Count; i++)
            {
                if (GlobalValues.PanelValues.DisplayPanelNow.Contains(values.panel_dis[i]))
                {
                    GlobalValues.PanelValues.DisplayPanelNow.Remove(values.panel_dis[i]);
                }
                dis_animation(values.panel_dis[i]);
            }
        }
        else if (method == "before")
        {
            while (GlobalValues.PanelValues.DisplayPanelNow.Count > 0)
            {
                dis_animation(GlobalValues.PanelValues.DisplayPanelNow[0]);
                GlobalValues.PanelValues.DisplayPanelNow.RemoveAt(0);
            }
        }
    }

    private void dis_animation(GameObject panel)
    {
        // Default mode fades alpha from 1 to 0 over one second and deactivates the panel on
        // completion, so the panel needs a CanvasGroup; Temp deactivates it immediately.
        if (values.change_method == ChangePanelCtrlValues.ChangeMethods.Default)
        {
            LeanTween.value(panel, DisUpdateValueExampleCallback, 1, 0, 1f).setEase(animeType).setOnComplete(DisOnCompleteFunc);
        }
        else
        {
            panel.SetActive(false);
        }
        animeDisPanel.Add(panel);
    }


    void DisUpdateValueExampleCallback(float val)
    {
        for (int i = 0; i < animeDisPanel.Count; i++)
        {
            animeDisPanel[i].GetComponent<CanvasGroup>().alpha = val;
        }
    }

    void DisOnCompleteFunc()
    {
        for (int i = 0; i < animeDisPanel.Count; i++)
        {
            LeanTween.cancel(animeDisPanel[i]);
            animeDisPanel[i].SetActive(false);
            animeDisPanel.RemoveAt(i);
        }
    }

    private void actPanel()
    {
        for (int i = 0; i < values.panel_act.Count; i++)
        {
            act_animation(values.panel_act[i]);
            // A panel is added to DisplayPanelNow at most once; when not_global has entries it is
            // read at the same index, and a true entry keeps the panel out of the list.
            if (!GlobalValues.PanelValues.DisplayPanelNow.Contains(values.panel_act[i]))
            {
                if (values.not_global.Count > 0)
                {
                    if (values.not_global[i] == false)
                    {
                        GlobalValues.PanelValues.DisplayPanelNow.Add(values.panel_act[i]);
                    }
                }
                else
                {
                    GlobalValues.PanelValues.DisplayPanelNow.Add(values.panel_act[i]);
                }
            }

            // want_data is indexed like panel_act, and checkState logs an error when the lengths
            // differ; panels without an updateNewData receiver ignore the message.
            if (values.want_data.Count != 0)
            {
                if (values.want_data[i] == true)
                {
                    string[] listkind1 = new string[] { values.want_data_kind };
                    values.panel_act[i].SendMessage("updateNewData", listkind1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    private void act_animation(GameObject panel)
    {
        if (values.change_method == ChangePanelCtrlValues.ChangeMethods.Default)
        {
            LeanTween.value(panel, ActUpdateValueExampleCallback, 0, 1, 1f).setEase(animeType).setOnComplete(ActOnCompleteFunc);
        }
        animeActPanel.Add(panel);
        // Activated right after any tween is started; in Temp mode this activation is the whole
        // change.
        panel.SetActive(true);
    }

    void ActUpdateValueExampleCallback(float val)
    {
        for (int i = 0; i < animeActPanel.Count; i++)
        {
            animeActPanel[i].GetComponent<CanvasGroup>().alpha = val;
        }
    }

    void ActOnCompleteFunc()
    {
        for (int i = 0; i < animeActPanel.Count; i++)
        {
            LeanTween.cancel(animeActPanel[i]);
            animeActPanel.RemoveAt(i);
        }
    }

    private void checkState()
    {
        bool null_dis = false;
        bool null_act = false;
        List<GameObject> dis = values.panel_dis;
        List<GameObject> act = values.panel_act;
        int dis_length = dis.Count;
        int act_length = act.Count;
        null_dis = checkNull(dis, "panel_dis");
        null_act = checkNull(act, "panel_act");

        // Lists of exactly one element are judged here by whether that element is null, because
        // checkNull only scans lists of two or more.
        if (dis_length == 0 && act_length == 0)
        {
            state = 1;
        }
        else if (dis_length == 1 && act_length == 1)
        {
            if (dis[0] == null && act[0] == null)
            {
                state = 2;
            }
            else if (dis[0] != null && act[0] != null)
            {
                state = 5;
            }
            else if (dis[0] == null && act[0] != null)
            {
                state = 6;
            }
            else if (dis[0] != null && act[0] == null)
            {
                state = 8;
            }
        }
        else if (dis_length == 0 && act_length == 1)
        {
            if (act[0] == null)
            {
                state = 3;
            }
            else
            {
                state = 9;
            }
        }
        else if (dis_length == 1 && act_length == 0)
        {
            if (dis[0] == null)
            {
                state = 4;
            }
            else
            {
                state = 7;
            }
        }
        else if (dis_length == 1 && null_act == false)
        {
            if (dis[0] == null)
            {
                state = 6;
            }
            else
            {
                state = 5;
            }
        }
        else if (null_dis == false && null_act == false)
        {
            state = 5;
        }
        else if (null_dis || null_act)
        {
            state = 10;
        }
        if (values.want_data.Count != 0 && values.want_data.Count != act_length)
        {
            Debug.LogError("want data length is not same with panel_act,from ");
        }
    }

    private bool checkNull(List<GameObject> check_arr, string kind)
    {
        bool null_arr = false;
        int i = 0;

        int l = check_arr.Count;
        // Logs and reports only the first null index; lists shorter than two always return false.
        if (l >= 2)
        {
            for (i = 0; i < l; i++)
            {
                if (check_arr[i] == null)
                {
                    null_arr = true;
                    Debug.LogError("state " + state + ": " + kind + " " + i + " can't be null");
                    break;
                }
            }
        }
        return null_arr;
    }
}


[System.Serializable]
public class ChangePanelCtrlValues
{
    /// <summary>
    /// Default fades panels over one second; Temp switches them instantly.
    /// </summary>
    public enum ChangeMethods
    {
        Default,
        Temp
    }
    public float speed;
    public List<GameObject> panel_dis = new List<GameObject>();
    public List<GameObject> panel_act = new List<GameObject>();
    /// <summary>
    /// want_data and not_global, when non-empty, pair with panel_act by index.
    /// </summary>
    public List<bool> want_data = new List<bool>();
    public string want_data_kind = "all";
    public List<bool> not_global = new List<bool>();
    public ChangeMethods change_method = ChangeMethods.Temp;
}

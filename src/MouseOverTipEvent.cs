/*
 * Shows and hides one shared tooltip panel. On mouse enter it writes content into the tip text,
 * converts the mouse position into reference-resolution coordinates to place the tip, and plays
 * the UIView show animation. On exit, the static CancleTip plays the hide animation and
 * deactivates the tip afterwards. TextTableMouseOverTipEvent fills content and DeltaPos before it
 * calls OnMouseEnter.
 */
using UnityEngine;

public class MouseOverTipEvent : MyMonoBehaviour
{
    protected Vector2 DeltaPos = new Vector2(0, 0);
    protected string content = "";
    private static Doozy.Engine.UI.UIView tipUIView;
    private TMPro.TextMeshProUGUI tipTextMesh;
    protected RectTransform tipRectTra;
    protected void Awake()
    {
        tipUIView = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<Doozy.Engine.UI.UIView>();
        tipTextMesh = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<TMPro.TextMeshProUGUI>();
        tipRectTra = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponent<RectTransform>();
    }
    public virtual void OnMouseEnter()
    {
        // Empty content means no tip is shown for this object.
        if (content != "")
        {
            GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].SetActive(true);
            GlobalFuncs.SetText(tipTextMesh.gameObject, content);

            float tempWide = GlobalValues.SETTING_PARAMETER.ResolutionList[0].Item1;
            float tempHeight = GlobalValues.SETTING_PARAMETER.ResolutionList[0].Item2;
            float WS = 0;
            float HS = 0;
            float WS2 = (float)Screen.width;
            float HS2 = (float)Screen.height;
            if (tempWide / tempHeight - Screen.width / Screen.height > 0)
            {
                float NowRatio;
                // For a 1920x1080 reference on a 1920x1200 screen, NowRatio is 1080 and HS is 60,
                // the height of the bar above and below the used area.
                NowRatio = tempHeight * ((float)Screen.width / tempWide);
                HS = (Screen.height - NowRatio) / 2;
                HS2 = NowRatio;
            }
            else if (tempWide / tempHeight - Screen.width / Screen.height < 0)
            {
                float NowRatio;
                NowRatio = tempWide * ((float)Screen.height / tempHeight);
                WS = (Screen.width - NowRatio) / 2;
                WS2 = NowRatio;
            }
            // Maps mouse pixels into reference units centred on zero; in that example, the screen
            // centre (960, 600) gives (0, 0).
            Vector3 pos1 = new Vector3((Input.mousePosition.x - WS) / WS2 * tempWide - (tempWide / 2), (Input.mousePosition.y - HS) / HS2 * tempHeight - (tempHeight / 2), 0);
            Vector2 pos2 = new Vector2(pos1.x, pos1.y);
            tipRectTra.anchoredPosition = pos2 + GlobalValues.TIP_PARAMETER.TIP_O_POSITION + DeltaPos;

            tipUIView.Show();

        }
    }

    public void OnMouseExit()
    {
        CancleTip();
    }

    public static void CancleTip() //防止tip pop up動畫未停止 外加關閉
    {
        if (tipUIView != null && tipUIView.gameObject.activeInHierarchy)
        {
            // Assignment replaces any earlier callback, so the tip object is deactivated once the
            // hide animation finishes.
            tipUIView.HideBehavior.OnFinished.Action = (obj) =>
            {
                GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].SetActive(false);
            };
            tipUIView.Hide();
        }
    }
}

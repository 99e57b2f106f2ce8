/*
 * Shows a tip for one job skill unit on pointer enter, taking the text from JobSkillDesList at
 * this object's sibling index; JobSkillPanel fills that list in display order. The pointer
 * interfaces forward to the enter and exit handlers of MouseOverTipEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JobSkillMouseOverEvent : MouseOverTipEvent, IPointerEnterHandler, IPointerExitHandler
{
    int index;
    Doozy.Engine.UI.UIView PanelUIView;

    void Start()
    {
        index = CachedTransform().GetSiblingIndex();
        PanelUIView = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel]
            .GetComponent<Doozy.Engine.UI.UIView>();
    }
    public override void OnMouseEnter()
    {
        // Tips appear only while the job panel's UIView is fully shown, not while it is hidden or
        // animating in or out.
        if (!PanelUIView.IsHiding && !PanelUIView.IsHidden && !PanelUIView.IsShowing)
        {
            // An index past the end of the list shows nothing.
            if (GlobalValues.GameValues.JobSkillDesList.Count > index)
            {
                content = GlobalValues.GameValues.JobSkillDesList[index];
                var content_rows = GlobalValues.GameValues.JobSkillDesList[index].Split('\n').Length;
                if (content_rows <= 10)
                {
                    DeltaPos = new Vector2(0f,0f);
                }
                else
                {
                    // Integer division: 25 rows give a y offset of 10 + 10 * 2 = 30, and 11 rows
                    // give 20.
                    DeltaPos = new Vector2(0f, 10f + 10 * (content_rows / 10));
                }
                base.OnMouseEnter();
            }
        }
    }
    
    #region UI interface for all:IPointerEnterHandler,IPointerExitHandler

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnMouseEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnMouseExit();
    }

    #endregion
}

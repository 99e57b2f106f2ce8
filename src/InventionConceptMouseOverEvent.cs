/*
 * Shows a tooltip for one concept slot using the description stored at the same index. The tip
 * appears only while the panel is neither showing, hiding nor hidden, and only when that index
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class InventionConceptMouseOverEvent : MouseOverTipEvent {
  private int index;
  private Doozy.Engine.UI.UIView PanelUIView;

  private void Start() {
    index = CachedTransform().GetSiblingIndex();
    PanelUIView = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel].GetComponent<Doozy.Engine.UI.UIView>();
  }

  public override void OnMouseEnter() {
    if (!PanelUIView.IsHiding && !PanelUIView.IsHidden && !PanelUIView.IsShowing && GlobalValues.GameValues.InventionConceptDesList.Count > index) {
      content = GlobalValues.GameValues.InventionConceptDesList[index];
      base.OnMouseEnter();
    }
  }
}

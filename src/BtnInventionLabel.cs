/*
 * Toggles this label's highlight among its sibling labels, then redraws the action-time marker.
 */
using UnityEngine;

public class BtnInventionLabel : BtnCtrlParent
{
	private BtnCommonFunc btnCommonFunc = new();

    public override void OnBtn()
    {
		int labelCount = CachedTransform().parent.childCount;//分類的群
		btnCommonFunc.Toggle(CachedGameObject(),CachedTransform());
		GlobalFuncs.RevertActionTimeImage();//重新顯示在時間裏面執行的位置。
    }
}

/*
 * Hides the shop description panel's UIView, looked up in the shared shop panel dictionary, when
 * the button is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Image = UnityEngine.UI.Image;

public class BtnCloseShop : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].GetComponent<Doozy.Engine.UI.UIView>().Hide();
    }

}

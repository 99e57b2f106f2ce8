/*
 * Opens the CG slideshow for the album entry behind the clicked button. The button works out its
 * absolute list index, stores that AlbumCGList entry in NowCGSliderShowData, then activates and
 * shows the slideshow panel, whose OnEnable reads that value.
 */
using UnityEngine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

public class BtnCGUnit : BtnCtrlParent
{
    public bool isFromStartMenu;

    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    private int thisBtnIndex;
    private int pageBtnIndex;
    private int onePageNumber = 1;//如果要多格要改！

    private AlbumCGPanel Panel;

    void Start(){//initAlbumPanel裡已經有調整content格數的程式碼，這裡要等它結束才能撈Panel.custom_create_units.Length
        Panel = GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelCG].GetComponent<AlbumCGPanel>();
        if(Panel.is_custom && Panel.is_page){//先判斷是否是有用到分頁(這樣才不用知道自訂unit各自用了幾次!)
            // Position of this button among the reusable page units, or -1 if it is not one of
            // them.
            pageBtnIndex = System.Array.IndexOf(Panel.custom_create_units, CachedGameObject());//因為所有自訂btn會有爭議，故用page btn
        }
    }

    public override void OnBtn () {//【注意】btn直接會有現實序號的問題，原本使用lists數據判斷，但找不到有相同功能的任意時間都可以使用方法，故直接用排順來做，仍然可用
        if(Panel.is_custom && Panel.is_page){//判斷是否是有用到分頁(這樣才不用知道自訂unit各自用了幾次!)
            // Absolute index is the slot on the page plus units per page times the pages before
            // this one; slot 2 with 6 units on page 3 gives 2 + 6 × 2 = 14.
            thisBtnIndex = pageBtnIndex+Panel.custom_create_units.Length*(Panel.GetNowPage()-1);//如果要自訂義格數才要改，但此段先保留KISS
        }else{
            thisBtnIndex = this.CachedTransform().GetSiblingIndex();
        }
        // This must be set before the panel is activated below, because CGSliderShowPanel.OnEnable
        // builds its image list from it.
        GlobalValues.GameValues.NowCGSliderShowData = GlobalValues.GameValues.AlbumCGList[thisBtnIndex];
        GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.Panel_SliderShow_CG].SetActive(true);
        GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.Panel_SliderShow_CG].GetComponent<UIView>().Show(false);//其實是awake activeselfue，只是要show所以弄成先無後有 幻影效果(可用set真的有點麻煩.....)
    }
}

/*
 * Replays a memory scene. The button computes its absolute index the same way as the CG album
 * buttons and takes that entry's AVGID. It then marks IsInAVG, starts the conversation mapped to
 * that ID in ConversationTileDict, and hides the start menu. BtnAlbumModeClose reverses the last
 * two steps.
 */
using UnityEngine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

public class BtnMemoryUnit : BtnCtrlParent
{
    public bool isFromStartMenu;

    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    private int thisBtnIndex;
    private int pageBtnIndex;
    private int onePageNumber = 1;//如果要多格要改！

    private AlbumMemoryPanel Panel;

    void Start(){//initAlbumPanel裡已經有調整content格數的程式碼，這裡要等它結束才能撈Panel.custom_create_units.Length
        Panel = GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelMemory].GetComponent<AlbumMemoryPanel>();
        if(Panel.is_custom && Panel.is_page){//先判斷是否是有用到分頁(這樣才不用知道自訂unit各自用了幾次!)
            pageBtnIndex = System.Array.IndexOf(Panel.custom_create_units, CachedGameObject());//因為所有自訂btn會有爭議，故用page btn
        }
    }

    public override void OnBtn () {//【注意】btn直接會有現實序號的問題，原本使用lists數據判斷，但找不到有相同功能的任意時間都可以使用方法，故直接用排順來做，仍然可用
        if(Panel.is_custom && Panel.is_page){//判斷是否是有用到分頁(這樣才不用知道自訂unit各自用了幾次!)
            // Uses the same paging formula as BtnCGUnit: slot 1 with 4 units on page 2 gives 1 + 4
            // × 1 = 5.
            thisBtnIndex = pageBtnIndex+Panel.custom_create_units.Length*(Panel.GetNowPage()-1);//如果要自訂義格數才要改，但此段先保留KISS
        }else{
            thisBtnIndex = this.CachedTransform().GetSiblingIndex();
        }
        // The numeric AVGID is turned into a string because ConversationTileDict is looked up with
        // that text.
        string AVGID = GlobalValues.GameValues.AlbumMemoryDataArr[thisBtnIndex].AVGID.ToString();
        GlobalValues.GameValues.IsInAVG = true;
        DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[AVGID]);//目前先以這樣聯想式數字為key吧，反正存在的時間大概就是場景中了，雖然可能會將來寫的更通用或是去背這些dialogue中
        
        GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);//目前固定起始畫面，之後如果有需要根據之前的畫面show可以考慮設為查詢object，檢查還有沒有view存在、active為何後根據結果show、或是做一個enum設為show哪一個等等
    }
}

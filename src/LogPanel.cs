/*
 * Shows the dialogue log as rows of name and line pairs taken from AVGLogList. Opening it turns
 * fast-forward and auto-play off with their toggles synced, sets IsAVGLog and rebuilds the rows,
 * and closing it clears IsAVGLog. Each rebuild ends with a short delayed scroll to the bottom so
 * the newest line is in view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class LogPanel : CreateListParent
{
    private ScrollRect scroll;
    CanvasGroup canvasGroup;
    public override void Awake(){
        base.Awake();
        // The ScrollRect is taken from scroll_rect_obj on this same LogPanel component.
        scroll = CachedGameObject().GetComponent<LogPanel>().scroll_rect_obj.GetComponent<ScrollRect>();
        canvasGroup = CachedGameObject().GetComponentInChildren<CanvasGroup>();
    }

    private void initData(){
        commonInitData(GlobalValues.GameValues.AVGLogList.Count);
    }
    protected override void commonDealDataInfor(int index){
        Hashtable hashtable = new Hashtable();

        // Item1 fills the speaker name and Item2 the dialogue text.
        hashtable.Add("TextMesh_name", GlobalValues.GameValues.AVGLogList[index].Item1);
        hashtable.Add("TextMesh_dialogue", GlobalValues.GameValues.AVGLogList[index].Item2);

        unit_lists_data.Add(hashtable);
    }
    protected override void OnEnable() {
        //有東西開啟就暫時取消右鍵(用這個判斷右鍵這件事是因為result panel等等不是都有叫叉叉+有簡單判斷是不是要關閉log panel等等這些事情(不然就要判斷更多，都用這個現成的判斷比較省事，同理也要一律都可以套用到關閉系統事物)
        GlobalValues.GameValues.isCouldRightClick = true;
                    //快轉
        GlobalValues.GameValues.BtnFastForwardOn = false;
        // Writing isOn back keeps each toggle showing the flag that was just cleared.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
        //auto設定
        GlobalValues.GameValues.IsAutoPlay = false;
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;
        //log
        GlobalValues.GameValues.IsAVGLog = true;
        updateNewData();
        base.OnEnable();
        
    }
    void OnDisable() {
        //有東西開啟就暫時取消右鍵
        GlobalValues.GameValues.isCouldRightClick = false;
        // ToggleAVGSetting reads IsAVGLog when settings close, so it must be cleared here;
        // otherwise that check would skip turning right click off after the log is gone.
        GlobalValues.GameValues.IsAVGLog = false;
    }
    
    public override void WhenPageChangeDo() {
        //我因為應特殊需求刪除最前面一部分，因此reset create unit lists後，需要reset數據
        updateNewData();
    }

    public void updateNewData(){
        initData();//此方法建議和setall分開以preset number較少時無須執行reset數值
        setAllData();
        UnityAction action = () =>{
            // verticalNormalizedPosition 0 is the bottom of the scroll view, where the latest log
            // entry sits.
            scroll.verticalNormalizedPosition = 0;
        };
        // StopMyAllCoroutine is called before scheduling so that repeated refreshes do not stack
        // several pending scrolls on this object.
        GlobalFuncs.StopMyAllCoroutine(this.CachedGameObject());
        GlobalFuncs.RunMyCoroutine(this.CachedGameObject(), action, 0.01f);//第一次執行時ugui尚未調整好，故整個對調至下一桢再執行，不然只會執行到倒數第二個數值
    }
}

/*
 * Slideshow over the unlocked images of one CG album entry. Each time it is enabled, it rebuilds
 * CGList from NowCGSliderShowData, keeping only the numbered images present in the achievement
 * list, and shows the first of them. The left and right buttons and left clicks then step through
 * that list, sharing nowListIndex as the cursor, and setPages shows the number at the end of the
 * current key. Right clicks are forwarded to rightClick.
 */
using UnityEngine;
using Doozy.Engine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class CGSliderShowPanel : MyMonoBehaviour, IPointerClickHandler
{    
    public Image CGImage;
    public Button BtnLeft;
    public Button BtnRight;
    public TextMeshProUGUI TextPageNow;
    public TextMeshProUGUI TextPageMax;
    /// <summary>
    /// Sprite keys of the unlocked images in ascending number order, e.g. "cg01_1", "cg01_3".
    /// </summary>
    List<string> CGList=new List<string>();//可能用screenshot比較好，因為process string還是很麻煩的
    int nowListIndex;
    public UIView thisPanelUIView;

    public UnityEvent leftClick;
    public UnityEvent rightClick;//先保留用處，現在是給點一下右鍵會關閉這個面板，主要是test during developing 但也可以是未來要修改非右鍵的左鍵右鍵的func
    // Only one time init,so not over-ride
    public void Awake(){

    }
    //重新掃描有哪些key哪些value
    public void OnEnable () {
        //有東西開啟就暫時取消右鍵
        GlobalValues.GameValues.isCouldRightClick = false;
        CGList=new List<string>();
        nowListIndex=0;
        var firstStartViewIndex=1;
        bool hadFindFirstUnlock=false;
        // Every number from 1 to Max is tested, so gaps are skipped. With Max 3 and only _1 and _3
        // unlocked, CGList gets two keys, the page text starts at 1, and the max text shows 3, not
        // 2.
        for(int i=1;i<=GlobalValues.GameValues.NowCGSliderShowData.Max;i++){//這樣處理以防後續數字有跳編號
            if(GlobalValues.GameValues.AchievementData.CGList.Contains((GlobalValues.GameValues.NowCGSliderShowData.Name+"_"+i).ToUpper())){
                if(!hadFindFirstUnlock){
                    firstStartViewIndex=i;
                    hadFindFirstUnlock=true;
                }
                CGList.Add(GlobalValues.GameValues.NowCGSliderShowData.Name+"_"+i.ToString());
            }
        }
        BtnLeft.interactable = false;
        // Right is usable only when there is a second image to move to.
        BtnRight.interactable = CGList.Count > 1;
        TextPageNow.text = firstStartViewIndex.ToString();
        TextPageMax.text = GlobalValues.GameValues.NowCGSliderShowData.Max.ToString();
        
        // The first image is loaded by its number, the same image CGList holds at index 0, so the
        // cursor and the picture start in step. If nothing is unlocked, firstStartViewIndex stays
        // 1.
        var imageName = GlobalValues.GameValues.NowCGSliderShowData.Name.ToLower() + "_" + firstStartViewIndex;
        setImage(imageName);
    }

    void OnDisable(){
        // Re-enables the right click that OnEnable turned off.
        GlobalValues.GameValues.isCouldRightClick = true;
    }

    public void OnBtnLeft () {
        nowListIndex--;
        //left
        if(nowListIndex<=0){
            nowListIndex=0;
            BtnLeft.interactable = false;
        }
        // Having stepped back means a later image exists, so right is always enabled again.
        BtnRight.interactable = true;//這裡有做 x的狀況下 x-1 - x的互動，故有上一項一定有下一項
        var imageName = CGList[nowListIndex];
        setImage(imageName);
        setPages(imageName);
        
    }
    public void OnBtnRight () {
        nowListIndex++;
        //right
        if(nowListIndex>=CGList.Count-1){
            nowListIndex=CGList.Count-1;
            BtnRight.interactable = false;
        }
        BtnLeft.interactable = true;
        var imageName = CGList[nowListIndex];
        setImage(imageName);
        setPages(imageName);
    }

    private void setImage(string sprName){
        try{
            CGImage.sprite = GlobalValues.GameObjs.SprResLoadDic[sprName];
        }catch(System.Exception e){
            string msg = e.ToString() + "no this image in Dict:" + sprName;
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
        }
    }
    private void setPages(string nowSprName){
        var tempStr = nowSprName.Split('_');
        // The page number is whatever follows the last underscore, so "cg01_3" shows 3.
        var pagesStr = tempStr[tempStr.Length-1];
        TextPageNow.text =  pagesStr;
    }

    
    public void MouseLeftClick(){
        nowListIndex++;
        // Stepping past the last image hides the panel through its UIView instead of wrapping
        // around.
        if(nowListIndex>=CGList.Count){
            thisPanelUIView.Hide(false);
        }else{
            var imageName = CGList[nowListIndex];
            setImage(imageName);
            setPages(imageName);
        }
    }
    /// <summary>
    /// Left and right clicks are routed to the two UnityEvents so their handlers can be assigned in
    /// the inspector. Other buttons do nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData){//滑鼠左右鍵會順到UI拍照下傳
        if (eventData.button == PointerEventData.InputButton.Left) {
            leftClick.Invoke();
        }else if (eventData.button == PointerEventData.InputButton.Right) {
            rightClick.Invoke();
        }
    }
}

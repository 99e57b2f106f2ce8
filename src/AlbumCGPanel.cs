/*
 * Fills a paged list with one row per AlbumCGList entry, marking a row interactable and giving it
 * a thumbnail only when at least one of that entry's numbered CGs is unlocked. updateNewData runs
 * on enable and on page change: initData sizes the list from the entry count through
 * commonInitData, then setAllData follows. commonDealDataInfor and dealMoreThanAllDataUnit each
 * append one Hashtable to unit_lists_data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlbumCGPanel : CreateListParent
{
    public override void Awake(){
        base.Awake();
    }
    private void initData(){
        commonInitData(GlobalValues.GameValues.AlbumCGList.Count);
    }
    
    protected override void commonDealDataInfor(int index){
        Hashtable hashtable = new Hashtable();

        bool isHaveAchievement = false;
        // Unlock test: for Name "cg01" and Max 2 this looks for "CG01_1" and then "CG01_2" in the
        // achievement list, stopping at the first hit.
        for(int i=1;i<=GlobalValues.GameValues.AlbumCGList[index].Max;i++){
            if(GlobalValues.GameValues.AchievementData.CGList.Contains((GlobalValues.GameValues.AlbumCGList[index].Name+"_"+i).ToUpper())){
                isHaveAchievement = true;
                break;
            }
        }
        if(isHaveAchievement){
            hashtable.Add("interactable", true);
            hashtable.Add("active_image_thumbnail", true);
            try{
                // The thumbnail is always the "_0" sprite, e.g. "cg01_0". When that key is
                // missing, the error is logged and reported, and the row is still added, only
                // without an image_thumbnail entry.
                hashtable.Add("image_thumbnail", GlobalValues.GameObjs.SprResLoadDic[GlobalValues.GameValues.AlbumCGList[index].Name+"_"+"0"]);
            }catch(System.Exception e){
                string msg = e.ToString() + "no this image in Dict:" + GlobalValues.GameValues.AlbumCGList[index].Name+"_"+"0";
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
            }
        }else{
            hashtable.Add("interactable", false);
            hashtable.Add("active_image_thumbnail", false);
        }
        
        unit_lists_data.Add(hashtable);
    }

    protected override void dealMoreThanAllDataUnit(){
		Hashtable hashtable = new Hashtable();
        // Slots past the real entries get activeAll false, unless is_show_the_no_data_unit is set,
        // in which case an empty table is added.
        if(!is_show_the_no_data_unit){
            hashtable.Add("activeAll", false);
        }
		unit_lists_data.Add(hashtable);
	}

    protected override void OnEnable() {
        // Rebuilt on every enable, so CGs unlocked since the last visit are picked up.
        updateNewData();
        base.OnEnable();
        
    }

    public override void WhenPageChangeDo() {
        //我因為應特殊需求刪除最前面一部分，因此reset create unit lists後，需要reset數據
        updateNewData();
    }

    public void updateNewData(){
        initData();//此方法建議和setall分開以preset number較少時無須執行reset數值
        setAllData();
    }

}

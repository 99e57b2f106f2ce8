/*
 * Fills a paged list with one row per AlbumMemoryDataArr entry. A row becomes interactable, with a
 * thumbnail, once that entry's AVGID is in the achievement AVG list. As in the CG album,
 * updateNewData sizes the list from the array length and then calls setAllData, and it runs on
 * enable and on page change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlbumMemoryPanel : CreateListParent
{
    public override void Awake(){
        base.Awake();
    }
    private void initData(){
        commonInitData(GlobalValues.GameValues.AlbumMemoryDataArr.Length);
    }
    protected override void commonDealDataInfor(int index){
        Hashtable hashtable = new Hashtable();

        bool isHaveAchievement = false;
        // Unlocking is a single lookup of the entry's AVGID, with no numbered variants as in the
        // CG album.
        if(GlobalValues.GameValues.AchievementData.AVGList.Contains(GlobalValues.GameValues.AlbumMemoryDataArr[index].AVGID)){
            isHaveAchievement = true;
        }
        if(isHaveAchievement){
            hashtable.Add("interactable", true);
            hashtable.Add("active_image_thumbnail", true);
            // 試圖好好找命名規則把應為需要ctrl shift F更改時才發現幾乎所有檔名包含大寫，最後保留typo，不修改專案專案大小命名的書面命名規則了
            hashtable.Add("image_thumbnail", GlobalValues.GameObjs.SprResLoadDic[GlobalValues.GameValues.AlbumMemoryDataArr[index].FileName.ToLower()]);
        }else{
            hashtable.Add("interactable", false);
            hashtable.Add("active_image_thumbnail", false);
        }
        
        unit_lists_data.Add(hashtable);
    }

    protected override void dealMoreThanAllDataUnit(){
		Hashtable hashtable = new Hashtable();
        // Padding rows beyond the array get activeAll false unless is_show_the_no_data_unit is
        // set.
        if(!is_show_the_no_data_unit){
            hashtable.Add("activeAll", false);
        }
		unit_lists_data.Add(hashtable);
	}

    protected override void OnEnable() {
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

/*
 * Grants an AVG entry to the player. It checks the ID against the loaded AVG table and records the
 * ID once in HasAVGList. It then unlocks any matching value panel, records achievement and Steam
 * progress, starts quests, and raises the shop tip when a shop's AVG condition names this ID. The
 * duplicate check reads GlobalValues.GameValues.PlayerData, while the write goes to the playerData
 * argument. An unknown ID is logged, shown as an error message and then thrown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AddPlayerAVG : AddItemInterface
{
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        //看有沒有該表，因為globalvalues在遊戲開始時已載玩並替換資料，所以直接使用即可
        AVGData T_Check_AVG_Data = System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == ID);

        if (T_Check_AVG_Data != null)
        {
            //沒有該ID 再進行新增
            if (GlobalValues.GameValues.PlayerData.HasAVGList.Find(x => x == ID) == 0)
            {
                //讀取確認無誤的情況 將該ID寫入清單
                //是新得的就一定要insert，比較新增來的 isFirst
                if (isFirst)
                {
                    // Find returns the matching element, or 0 when none matches, so this branch
                    // runs only for an ID not yet held. isFirst puts the ID at the front of the
                    // list; otherwise it is appended at the end.
                    playerData.HasAVGList.Insert(0, ID);
                }
                else
                {
                    playerData.HasAVGList.Add(ID);
                }

                //確認是否用到小遊戲的AVG，若有則補上小遊戲開啟的資訊
                if (ID == GlobalValues.AVG_PARAMETER.IDOL_SYNCH_AVG_ID)
                {
                    // The three ID checks are independent. Each unlock sets the persisted flag in
                    // SetActiveDict, keyed by the enum member's name, and also activates the live
                    // panel object so the change shows at once.
                    GlobalValues.GameValues.PlayerData.SetActiveDict[
                        System.Enum.GetName(
                            typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM),
                            GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Synchronize)] = true;
                    GlobalValues.GameObjs.SetActivePanelObjsDict[
                        GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Synchronize].SetActive(true);
                }
                if (ID == GlobalValues.AVG_PARAMETER.IDOL_POPULARITY_AVG_ID)
                {
                    GlobalValues.GameValues.PlayerData.SetActiveDict[
                        System.Enum.GetName(
                            typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM),
                            GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Popularity)] = true;
                    GlobalValues.GameObjs.SetActivePanelObjsDict[
                        GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Popularity].SetActive(true);
                }

                if (ID == GlobalValues.AVG_PARAMETER.WEAPON_AVG_ID)
                {
                    GlobalValues.GameValues.PlayerData.SetActiveDict[
                        System.Enum.GetName(
                            typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM),
                            GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Weapon)] = true;
                    GlobalValues.GameObjs.SetActivePanelObjsDict[
                        GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Weapon].SetActive(true);
                }

                //成就紀錄
                GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.AVGList, ID);

                //Steam Achievement
                List<string> T_Achievement_Name_List = new List<string>();
                // The Steam achievement name is the AVG kind prefix, an underscore and the ID; for
                // example, ID 12 gives prefix_12.
                T_Achievement_Name_List.Add(
                    GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND_AVG + "_" + ID
                    );
                GlobalFuncs.SteamAchievement(T_Achievement_Name_List);

                //任務尋找
                GlobalFuncs.NewQuest(ID);

                //商店尋找
                for (int t = 0; t < GlobalValues.GameValues.ShopDataArr.Length; t++)
                {
                    // The flag starts true once per shop and is not reset between that shop's
                    // conditions. So one AVG condition the new ID fails keeps the tip off for any
                    // later conditions of the same shop.
                    bool T_Enforce_Flag = true;
                    for (int i = 0; i < GlobalValues.GameValues.ShopDataArr[t].ConditionList.Count; i++)
                    {
                        // Conditions are strings such as 2_5&7or8. The text before the first
                        // underscore is the kind, and only kind 2, an AVG condition, is examined.
                        if (GlobalValues.GameValues.ShopDataArr[t].ConditionList[i].Split('_')[0] == 2.ToString())
                        {
                            //分隔出要的AVG條件
                            string[] T_SplitNeedIDArr = GlobalValues.GameValues.ShopDataArr[t].ConditionList[i].Split('_')[1].Split('&');
                            //用&分割字串，並且從裏面做or與數字分割出來
                            for (int j = 0, length = T_SplitNeedIDArr.Length; j < length; j++)
                            {
                                //分割出or
                                int[] itemOrID;
                                try
                                {
                                    // Each &-group is split on "or", ignoring case, and every part
                                    // is parsed as an int. An empty group or non-numeric text
                                    // makes int.Parse throw.
                                    itemOrID = System.Text.RegularExpressions.Regex.Split(
                                        T_SplitNeedIDArr[j], "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                                }
                                catch (System.Exception e)
                                {
                                    // On a parse failure the group is reported and skipped, and
                                    // the flag keeps its current value.
                                    itemOrID = new int[0];
                                    string T_Error_String = e.ToString() + "\n格式有誤，請檢查ShopData.xlsx,ID為[" + GlobalValues.GameValues.ShopDataArr[t].ID + "]的觸發條件參數有打錯[非中文字或多打&與or]";
                                    GlobalFuncs.SystemMsgAddWords(T_Error_String, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                    Debug.LogError(T_Error_String);
                                    continue;
                                }
                                int T_Length_2 = itemOrID.Length;
                                // A group passes if the new ID equals any of its alternatives;
                                // reaching the last alternative without a match clears the flag.
                                // Example: for 2_5&7or8 with ID 7, group 5 fails, so no tip is
                                // shown. For 2_5or6 with ID 5, the tip is shown. Only the ID being
                                // added is compared, not IDs the player already holds.
                                for (int k = 0; k < T_Length_2; k++)
                                {
                                    if (ID == itemOrID[k])
                                    {
                                        break;
                                    }
                                    else if (k == T_Length_2 - 1)
                                    {
                                        T_Enforce_Flag = false;
                                    }
                                }
                            }

                            if (T_Enforce_Flag)
                            {
                                // The tip is raised once for each passing AVG condition, using the
                                // same persisted-plus-live pattern as the panel unlocks.
                                GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Shop_Tip"] = true;
                                GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Shop_Tip].SetActive(true);
                            }
                        }
                    }
                }
            }
            else
            {

                //7.0.7 在日月巡遊事件avg中，最後總是跳得太快，不小心當掉又要重打非常的蛋疼，所以改要可以測試結尾的彩蛋，所以做betting特別測試；非必要請不要改到浪費麻煩
                //因為betting模式會導致就算沒開AlbumMood也會讀到此處，所以要特別過濾，排除正常可通過的情況(額外開啓的10002號;特定才能重複的類型)
                if (!GlobalValues.GameValues.IsAlbumMood && ID != 10002 && GlobalValues.AVG_PARAMETER.TYPE_IS_UNIQUE[T_Check_AVG_Data.Type])
                {
                    // This runs only when the ID is already held. Outside album mode, a repeat of
                    // a unique-type AVG other than 10002 is reported; every other repeat is
                    // ignored without a message.
                    string T_String = "你已經經歷過該AVG,且該AVG是不能重複的,此AVG ID:" + ID;
                    GlobalFuncs.SystemMsgAddWords(T_String, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(T_String);
                }

            }

        }
        else
        {
            Debug.LogError("AVGData沒有該ID的資料:" + ID);
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\nAVGData沒有該ID的資料:" + ID + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // A bare exception stops the caller after the log entry and the on-screen message.
            throw new System.Exception();
        }
    }
}

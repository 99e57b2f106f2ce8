/*
 * Grants a concept to the player. It unlocks the invention menu, refuses a concept the player
 * already holds unless album mode is on, stores the ID and applies its values through ItemSetAttr.
 * It then shows the invention tip when an invention needing this concept has all of its concepts
 * held and its GotID is not yet in HasEquipmentList. Unlike the other add handlers, it does not
 * look the ID up in a data table and never throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddPlayerConcept : AddItemInterface
{
    private ItemSetAttr itemSetAttr = new ItemSetAttr();
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        //發明存在且未開啟的時候 將其開啟
        string T_EnumName = System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnInventOpen);
        if (!GlobalValues.GameValues.PlayerData.SetActiveDict[T_EnumName])
        {
            GlobalValues.GameValues.PlayerData.SetActiveDict[T_EnumName] = true;
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
        }

        // A missing data argument is replaced with a new DataParent that carries the ID.
        if (data == null)
        {
            data = new DataParent();
            data.ID = ID;
        }

        bool T_SameConceptFlag = false;
        int T_Total = playerData.HasConceptList.Count;
        // The scan checks every entry instead of stopping at the first match, so a list holding
        // the ID twice logs twice. In album mode no match is flagged, and a held concept is added
        // again.
        for (int i = 0; i < T_Total; i++)
        {
            //看玩家是否已持有該概念
            if (ID == playerData.HasConceptList[i]&&!GlobalValues.GameValues.IsAlbumMood)
            {
                T_SameConceptFlag = true;
                Debug.LogError("你已經有該ID的概念資料囉:" + ID);
                GlobalFuncs.SystemMsgAddWords("你已經有該ID的概念資料囉:" + ID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }

        if (!T_SameConceptFlag)
        {
            //沒有該ID 再進行新增
            {
                //讀取確認無誤的情況 將該ID寫入清單
                if (isFirst)
                {
                    playerData.HasConceptList.Insert(0, ID);
                }
                else
                {
                    playerData.HasConceptList.Add(ID);
                }

                //將新獲得的能力值作加成
                itemSetAttr.SetItemAttr(
                    playerData,
                    GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM,
                    ID,
                    GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);


                //尋找目前已持有概念可以使用的發明品，可以使用於跑完Debuff劇情後
                for (int i = 0; i < GlobalValues.GameValues.InventionDataArr.Length; i++)
                {
                    // Only inventions that list the new concept are checked.
                    if (GlobalValues.GameValues.InventionDataArr[i].NeedConceptIDList.Contains(ID))
                    {
                        // The needed concepts are walked in order. The first missing one breaks
                        // out, and reaching a held last entry means all were held. Example: an
                        // invention needs [3,5], and the player holds 3 and gains 5. At j=0 the
                        // concept is held but not last; at j=1 it is held and last, so the tip is
                        // shown.
                        for (int j = 0; j < GlobalValues.GameValues.InventionDataArr[i].NeedConceptIDList.Count; j++)
                        {
                            //發明圖存在
                            if (playerData.HasEquipmentList.Find(x => x.ID == GlobalValues.GameValues.InventionDataArr[i].GotID) != null)
                            {
                                // An invention whose GotID is already in HasEquipmentList never
                                // raises the tip.
                                break;
                            }

                            if (playerData.HasConceptList.Contains(GlobalValues.GameValues.InventionDataArr[i].NeedConceptIDList[j]))
                            {
                                if (j == (GlobalValues.GameValues.InventionDataArr[i].NeedConceptIDList.Count - 1))
                                {
                                    GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Invent_Tip"] = true;
                                    GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Invent_Tip].SetActive(true);
                                }

                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                }
            }
        }
    }
}

/*
 * Adds a job entry to a player after checking that the ID exists in JobDataArr. The first add also
 * unlocks the job menu button. An unknown ID is logged, shown as a red system message and then
 * raises an exception, so callers must expect a throw.
 */
using System;
using UnityEngine;

public class AddPlayerJob : AddItemInterface
{
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        string key = System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen);
        // Runs once: after the flag is set to true, later adds skip re-enabling the button.
        if (GlobalValues.GameValues.PlayerData.SetActiveDict[key] != true)
        {
            GlobalValues.GameValues.PlayerData.SetActiveDict[key] = true;
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtn].GetComponent<UnityEngine.UI.Button>().interactable = true;
        }

        if(data == null)
        {
            data = new PlayerHasJobUnit();
            data.ID = ID;
        }
        
        bool exist = Array.Find(GlobalValues.GameValues.JobDataArr,(JobData x) => x.ID == ID) != null;
        if (exist)
        {
            // Ownership is checked on the global PlayerData, but the entry goes into the
            // playerData argument. The two agree only when the caller passes the global instance.
            bool have_this_job = GlobalValues.GameValues.PlayerData.HasJobList.Find((PlayerHasJobUnit x) => x.ID == ID) != null;
            if (!have_this_job && !GlobalValues.GameValues.IsAlbumMood)
            {
                PlayerHasJobUnit temp = new PlayerHasJobUnit();
                temp.ID = ID;
                if (isFirst)
                {
                    playerData.HasJobList.Insert(0, temp);
                }
                else
                {
                    playerData.HasJobList.Add(temp);
                }
            }
            else
            {
                // Reached both when the job is already owned and whenever IsAlbumMood is set, so
                // no job is added in album mode.
                GlobalFuncs.SystemMsgAddWords("你已經有該ID的工作資料囉:" + ID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }
        else
        {
            Debug.LogError("沒有該工作ID的資料:" + ID);
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n沒有該工作ID的資料:" + ID + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            throw new Exception();
        }
    }
}

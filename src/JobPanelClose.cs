/*
 * Restores the normal sprite on the job panel button at the player's current PlayerJobIndex.
 */
using UnityEngine;

public class JobPanelClose : MonoBehaviour {
    public void ResetBtnSprite()
    {
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[GlobalValues.GameValues.PlayerJobIndex].GetComponent<BtnJobUnitCtrl>().RestNormalSprite();
    }
}

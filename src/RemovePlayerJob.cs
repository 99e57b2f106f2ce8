/*
 * Removes a job from the global PlayerData's HasJobList, not from the ref argument. The ID must
 * exist in JobDataArr. Otherwise, or if the job is not owned, a system message is posted.
 */
using System;

public class RemovePlayerJob : RemoveItemInterface
{

    public void Remove(ref PlayerData playerData, int removeID) {
		var jd = Array.Find(GlobalValues.GameValues.JobDataArr, (JobData x) => x.ID == removeID);
		if(jd != null) {
			var temp = GlobalValues.GameValues.PlayerData.HasJobList.Find((PlayerHasJobUnit phj) => phj.ID == removeID);
			if(temp == null) {
				GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
				
				return;
			}
			GlobalValues.GameValues.PlayerData.HasJobList.Remove(temp);
		}
		else {
			GlobalFuncs.SystemMsgAddWords("沒有該ID的資料:" + removeID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
		}
	}
}

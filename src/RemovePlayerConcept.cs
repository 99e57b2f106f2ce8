/// <summary>
/// Removes one concept ID from the player's list and reverses its item attributes through
/// ItemSetAttr with MINUS. List.Remove drops only the first match, and the break stops after one
/// removal. If no entry matches, a system message is posted instead.
/// </summary>
public class RemovePlayerConcept : RemoveItemInterface
{

    ItemSetAttr itemSetAttr = new ItemSetAttr(); //生成ItemSetAttr的Class

	public void Remove(ref PlayerData playerData, int removeID)
    {
        var complete_remove = false;
        var playerHasConceptCount = playerData.HasConceptList.Count;
        for (int i = 0; i < playerHasConceptCount; ++i)
        {
            if (removeID == playerData.HasConceptList[i])
            {
                complete_remove = true;
                playerData.HasConceptList.Remove(removeID);
                //opreate attribute
                itemSetAttr.SetItemAttr(playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM, removeID, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
                break;
            }
        }
        if (!complete_remove)
            GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
    }

}

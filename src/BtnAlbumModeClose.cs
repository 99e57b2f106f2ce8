/*
 * Leaves album mode by showing the start menu view again and closing the running dialogue
 * conversation, which reverses the last steps of BtnMemoryUnit.OnBtn.
 */
using UnityEngine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

public class BtnAlbumModeClose : BtnCtrlParent
{

	public override void OnBtn(){
		GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Show(false);//目前固定起始畫面，之後如果有需要根據之前的畫面show可以考慮設為查詢object，檢查還有沒有view存在、active為何後根據結果show、或是做一個enum設為show哪一個等等
        DialogueManager.ConversationController.Close();

	}


}

/*
 * Advances the tutorial dialogue on click, but only when the running conversation's title ends in
 * an ID listed in TutorialIDArr.
 */
using PixelCrushers.DialogueSystem;
using System.Linq;
using UnityEngine.UI;

public class TutorialBtnContinue : MyMonoBehaviour
{
    public string[] TutorialIDArr;

    public void OnBtn()
    {
        //確認是否為加上點點的按鈕
        //1.取出對話標籤title(取最後一個斜線後面的文字)
        //2.比對是否與TutorialIDArr一樣
        if (DialogueManager.currentConversationState != null)
        {
            string title = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
            // Keeps the part after the last slash: "Tutorial/Intro/3" becomes "3"; a title without
            // slashes is used as it is.
            string[] titleArr = title.Split('/');
            title = titleArr[titleArr.Length - 1];
            if (TutorialIDArr.Contains(title))
            {
                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
            }
        }
    }
}

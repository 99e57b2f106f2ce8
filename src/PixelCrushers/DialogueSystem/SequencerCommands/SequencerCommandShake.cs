#if USE_ADDRESSABLES && ENABLE_ADDRESSABLES
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.ResourceProviders;
#endif
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Doozy.Engine.UI.Animation;

using Doozy.Engine.UI;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	using System.Text.RegularExpressions;

    using GlobalValues;

    /// <summary>
    /// Sequencer command: Shake(subject needMarkSubjectObject,[duration=0.3],[strength=15],[vibrato=50],[randomness=50],[fadeout=1]) (duration in seconds) strength is applied on x and y
    /// </summary>
    [AddComponentMenu("")]
	public class SequencerCommandShake : SequencerCommand
	{
		private const float SmoothMoveCutoff = 0.05f;

		private Transform target;
		private Transform subject;
		private Rigidbody subjectRigidbody;
		private float startTime;
		private float endTime;
		private Vector3 originalPosition;

		private Quaternion originalRotation;
        private string commandName;

        float duration;
        float strength;
        int vibrato;
        float randomness;
        bool fadeout;

        private Vector3 targetPos;
        private Quaternion targetRot;

		public void Start()
		{
            string[] words = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = words[words.Length - 1];

            subject = GetSubject(0);
            //robot自己操作時，因為創建了robotObj，所以會有2個相同機器人角色，如果調動作進行失敗，會是在Robot的子物件做動作
            if (GlobalValues.GameValues.IsInAinoTalk && (GetParameter(0).ToLower() == "tag=Robot".ToLower()))
            {
                subject = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot].transform;
            }

            if (subject != null)
            {
                UIView temp = subject.GetComponentInChildren<UIView>();
                if (temp != null)
                {
                    var markToGetGroupObj = temp.transform.GetComponentInChildren<MarkToGetGroupObj>();
                    if (markToGetGroupObj != null)
                    {
                        RectTransform rootCanvasRect = markToGetGroupObj.transform.GetComponent<RectTransform>();
                        rootCanvasRect.anchoredPosition3D = new Vector3(rootCanvasRect.anchoredPosition3D.x + temp.transform.GetComponent<RectTransform>().anchoredPosition3D.x, rootCanvasRect.anchoredPosition3D.y + temp.transform.GetComponent<RectTransform>().anchoredPosition3D.y, rootCanvasRect.anchoredPosition3D.z + temp.transform.GetComponent<RectTransform>().anchoredPosition3D.z);
                        temp.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                        subject = subject.GetComponentInChildren<MarkToGetGroupObj>().transform;
                    }
                    else
                    {
                        string msg = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(PixelCrushers.DialogueSystem.DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式,想要shake的子物件裡沒有MarkToGetGroupObj,你輸入的參數為:" + GetParameter(0);
                        GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(msg);
                    }
                }
                else
                {
                    string msg = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(PixelCrushers.DialogueSystem.DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式,想要shake的子物件裡沒有UIView,你輸入的參數為:" + GetParameter(0);
                    GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(msg);
                }
            }
            else
            {
                string msg = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(PixelCrushers.DialogueSystem.DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式,想要shake的物件不存在,你輸入的參數為:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
            }

            varDict.Add("duration", "0.3");
            varDict.Add("strength", "15");
            varDict.Add("vibrato", "50");
            varDict.Add("randomness", "50");
            varDict.Add("fadeout", "1");

            //--------讀取參數---------
            int parameterCount = GetParameters().Split(',').Length;
            for (int i = 1; i < parameterCount; i++)
            {
                string[] TempString = GetParameter(i).Split('=');
                string key = TempString[0].ToLower();
                if (varDict.ContainsKey(key))
                {
                    varDict[key] = TempString[1];
                }
            }

            try
            {
                duration = float.Parse(varDict["duration"], System.Globalization.CultureInfo.InvariantCulture);
                strength = float.Parse(varDict["strength"], System.Globalization.CultureInfo.InvariantCulture);
                vibrato = int.Parse(varDict["vibrato"]);
                randomness = float.Parse(varDict["randomness"], System.Globalization.CultureInfo.InvariantCulture);
                if (int.Parse(varDict["fadeout"]) == 0)
                {
                    fadeout = false;
                }
                else
                {
                    fadeout = true;
                }

                Tweener tweener1 = subject.GetComponent<RectTransform>().DOShakePosition(duration, new Vector3(strength, strength, 0), vibrato, randomness, false, fadeout);
                if (duration > 5)
                {
                    Stop();
                }
                tweener1.OnComplete(OnComplete);
            }
            catch (System.Exception ex)
            {

                string msg = ex.ToString() + "\nDialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(PixelCrushers.DialogueSystem.DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
                Stop();
            }
		}

        private Dictionary<string, string> varDict = new Dictionary<string, string>();

		private void OnComplete()
		{
			Stop();
		}
	}
}

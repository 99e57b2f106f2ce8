/*
 * Tweens a subject's marked group object to a local position, given either as coordinates or by
 * another object's marked group object, and ends the command when the tween completes. Start
 * resolves the subject and shifts its UIView's anchored offset onto the group object. It then
 * merges key=value parameters over defaults, parses them, and starts a DOTween DOLocalMove whose
 * completion calls Stop(). Parse errors, and any other exception while starting the tween, are
 * reported with the conversation title and entry id, and the command ends at once.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Globalization;
using DG.Tweening;
using System;
using System.Collections.Generic;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    /// <summary>
    /// Usage: Move(subject, moveXTo=x, moveYTo=y, moveZTo=z, moveDuration=seconds, tag=target)
    /// 
    /// Moves the subject's group object to the given position, or to the target's group object, over the specified duration.
    /// </summary>
    [AddComponentMenu("")]
    public class SequencerCommandMove : SequencerCommand
    {
        private const float SmoothMoveCutoff = 0.05f;

        private Transform target;
        private Transform subject;
        private Rigidbody subjectRigidbody;
        private float duration;
        private float startTime;
        private float endTime;
        private Vector3 originalPosition;
        private Quaternion originalRotation;
        private string commandName;
        private float x;
        private float y;
        private float z;

        private Vector3 targetPos;
        private Quaternion targetRot;

        /// <summary>
        /// Defaults for the accepted keys, stored in lowercase; tag has no default, and only its
        /// presence is used below.
        /// </summary>
        Dictionary<string, string> varDict = new Dictionary<string, string>();

        public void Start()
        {
            string[] nameStr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = nameStr[nameStr.Length - 1];

            subject = GetSubject(0); //get the subject
            if (subject != null) {
                // A subject must contain a UIView with a MarkToGetGroupObj child. As in Loop, the
                // view's anchored offset is added to that child and the view is set to zero.
                var theView = subject.GetComponentInChildren<Doozy.Engine.UI.UIView>();
                var theMarkObjRect = theView.transform.GetComponentInChildren<MarkToGetGroupObj>().transform.GetComponent<RectTransform>();
                theMarkObjRect.anchoredPosition3D = new Vector3(theMarkObjRect.anchoredPosition3D.x + theView.transform.GetComponent<RectTransform>().anchoredPosition3D.x,
                                    theMarkObjRect.anchoredPosition3D.y + theView.transform.GetComponent<RectTransform>().anchoredPosition3D.y,
                                    theMarkObjRect.anchoredPosition3D.z + theView.transform.GetComponent<RectTransform>().anchoredPosition3D.z);
                theView.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

                // From here on, subject is the marked group object, so the tween moves that child
                // and not the subject root.
                subject = subject.GetComponentInChildren<MarkToGetGroupObj>().transform;
            }

            varDict.Add("movexto", "0");
            varDict.Add("moveyto", "0");
            varDict.Add("movezto", "0");
            varDict.Add("moveduration", "0.2");
            varDict.Add("tag", null);

            // Skips parameter 0, the subject. For example, "moveXTo=120" sets varDict["movexto"]
            // to "120".
            for (int i = GetParameters().Split(',').Length, j = 1; j < i; ++j) {
                string[] args = GetParameter(j).Split('=');
                string argKey = args[0].ToLower();
                if (varDict.ContainsKey(argKey)) {
                    varDict[argKey] = args[1];
                }

                // For tag, the parameter at index j is resolved with GetSubject. If it has a
                // marked child, that child becomes the target. Otherwise an error is reported, and
                // the parsed coordinates are used instead.
                if (argKey == "tag") {
                    Transform tagSubject = GetSubject(j);
                    var theMarkObj = (tagSubject != null) ? tagSubject.GetComponentInChildren<MarkToGetGroupObj>() : null;
                    if (theMarkObj != null) {
                        target = theMarkObj.transform;
                    } else {
                        string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                        string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                        string showText = "Dialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用" + commandName + "函式所抓的物件:[" + GetParameter(j) + "]的孩子沒有MarkToGetGroupObj元件";
                        GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(showText);
                    }
                }
            }
            try {
                duration = float.Parse(varDict["moveduration"], System.Globalization.CultureInfo.InvariantCulture);
                x = float.Parse(varDict["movexto"], System.Globalization.CultureInfo.InvariantCulture);
                y = float.Parse(varDict["moveyto"], System.Globalization.CultureInfo.InvariantCulture);
                z = float.Parse(varDict["movezto"], System.Globalization.CultureInfo.InvariantCulture);
                // A target overrides any coordinates: its anchoredPosition3D becomes the
                // local-space destination, so a target at (300, -40, 0) sends the subject to (300,
                // -40, 0).
                if (target != null) {
                    x = target.GetComponent<RectTransform>().anchoredPosition3D.x;
                    y = target.GetComponent<RectTransform>().anchoredPosition3D.y;
                    z = target.GetComponent<RectTransform>().anchoredPosition3D.z;
                }

                // DOKill(true) completes any tween still running on the rect before the new move
                // starts, so repeated Move calls do not overlap.
                subject.GetComponent<RectTransform>().DOKill(true);
                subject.GetComponent<RectTransform>().DOLocalMove(new Vector3(x, y, z), duration).OnComplete(OnComplete);
            } catch (Exception ex) {
                // A null subject also ends up here, because the calls on it throw; Stop() ends the
                // command rather than waiting for a completion that never comes.
                string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                string showText = ex.ToString() + "\nDialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用"+ commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(showText);
                Stop();
            }

            if (DialogueDebug.logInfo)
            {
                Debug.Log(string.Format(CultureInfo.InvariantCulture, "{0}: Sequencer: MoveTo({1}, {2}, {3})", new System.Object[] { DialogueDebug.Prefix, target, subject, duration }));
            }
            if ((subject == null) && DialogueDebug.logWarnings)
            {
                Debug.LogWarning(string.Format("{0}: Sequencer: MoveTo() subject '{1}' wasn't found.", new System.Object[] { DialogueDebug.Prefix, GetParameter(0) }));
            }
        }

        /// <summary>
        /// Tween completion callback: the command stays active for the tween's duration and ends
        /// here.
        /// </summary>
        private void OnComplete()
        {
            Stop();
        }
    }
}

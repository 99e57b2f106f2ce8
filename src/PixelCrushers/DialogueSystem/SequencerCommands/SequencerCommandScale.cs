/*
 * Sets a subject's X and Y scale immediately from one or two numeric parameters and ends the
 * command within the same Awake. The change goes to the MarkToGetGroupObj child when one exists,
 * otherwise to the subject itself, and Z scale is left unchanged. A missing subject or an
 * unparsable first value is reported with the conversation title and entry id and changes nothing.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Usage:
    /// Scale(sourceTransform, toScale)
    /// Scale(sourceTransform, toScaleX, toScaleY)
    /// 
    /// Sets the scale of 'subject' (or of its group object, if it has one) at once.
    /// With a single value, Y uses the absolute value of X.
    /// </summary>
    public class SequencerCommandScale : SequencerCommand
    {
        /// <summary>
        /// Derived in Awake from the type name: "SequencerCommandScale" split on "SequencerCommand"
        /// leaves "Scale".
        /// </summary>
        protected string commandName = "";

        protected Transform setTra;

        protected virtual void Awake()
        {
            string[] nameStr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = nameStr[nameStr.Length - 1];

            if (GetSubject(0) != null)
            {
                setTra = GetSubject(0);

                string xScale = GetParameter(1);

                // These start at 1, but TryParse overwrites setX whether it succeeds or not.
                float setX = 1;
                float setY = 1;

                // TryParse uses the invariant culture, like the parsing in Loop and
                // Move.
                if (float.TryParse(xScale, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out setX))
                {
                    string yScale = GetParameter(2);
                    // With only one value, Y takes the absolute value of X: Scale(obj, -2) gives
                    // (-2, 2) and Scale(obj, 1.5) gives (1.5, 1.5).
                    if (yScale == null)
                    {
                        if (setX < 0)
                        {
                            setY = -setX;
                        }
                        else
                        {
                            setY = setX;
                        }
                    }
                    else
                    {
                        // On failure TryParse sets setY to 0; the error is reported, but the scale
                        // below is still applied with that Y.
                        if (!float.TryParse(yScale, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out setY))
                        {
                            string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                            string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                            string showText = "Dialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用" + commandName + "函式的第2個參數輸入錯:" + yScale + "[不是數字]";
                            GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(showText);
                        }
                    }

                    Transform changeObj;
                    // GetComponentInChildren includes the subject itself, so a marker on the
                    // subject selects the subject anyway.
                    if (setTra.GetComponentInChildren<MarkToGetGroupObj>() == null)
                    {
                        changeObj = setTra;
                    }
                    else
                    {
                        changeObj = setTra.GetComponentInChildren<MarkToGetGroupObj>().transform;
                    }

                    // Z is taken from the current scale, so only X and Y change. Example:
                    // Scale(obj, 1.5, 0.5) on a scale of (1, 1, 1) gives (1.5, 0.5, 1).
                    changeObj.localScale = new Vector3(setX, setY, changeObj.localScale.z);
                }
                else
                {
                    string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                    string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                    string showText = "Dialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用" + commandName + "函式的第2個參數輸入錯:" + xScale + "[不是數字]";
                    GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(showText);
                }
            }
            else
            {
                //FAILED: Invalid subject parameter
                string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                string showText = "Dialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(showText);
            }

            // Stop() runs on every path, so the command never lasts beyond Awake.
            Stop();
        }
    }
}

/*
 * Fires a named trigger on the Animator attached to the portrait image of the subtitle panel
 * showing the current line. Parameter 0 is the trigger name. The work happens in Awake, which ends
 * the command straight away.
 */
using UnityEngine.UI;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.EventSystems;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandAnimeTrigger : SequencerCommand
    {
        // Animation Control
        public void Awake() 
        {
            StandardDialogueUI dialogueUI = DialogueManager.dialogueUI as StandardDialogueUI;
            Subtitle subtitle = DialogueManager.currentConversationState.subtitle;
            DialogueActor dialogueActor;

            // The standard UI chooses the subtitle panel for this subtitle's speaker. The
            // dialogueActor output is not used afterwards.
            StandardUISubtitlePanel panel = dialogueUI.conversationUIElements.standardSubtitleControls.GetPanel(subtitle, out dialogueActor);
            string param = GetParameter(0);

            Animator anim = panel.portraitImage.GetComponent<Animator>();

            // The check looks for a trigger parameter with this name before firing; a name that
            // fails the check is only logged, not shown to the player.
            if (HasTrigger(anim, param))
            {
                anim.SetTrigger(param);
            }
            else
            {
                
                Debug.LogError("[" + speaker.name + "]沒有動畫Trigger[" + param + "]");
            }
            
            
            // Stop is reached whether the trigger fired or not.
            Stop();
        }

        /// <summary>
        /// A linear scan of the controller's parameters. A Bool, Float or Int parameter with the
        /// same name does not count.
        /// </summary>
        private static bool HasTrigger(Animator anim, string name)
        {
            foreach (AnimatorControllerParameter p in anim.parameters)
            {
                if (p.type == AnimatorControllerParameterType.Trigger && p.name == name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

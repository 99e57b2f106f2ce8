/*
 * Plays a named Animator state on the portrait image of one subtitle panel. The first parameter is
 * the state name. The optional second parameter picks the panel by index into the dialogue UI's
 * subtitle panels or by actor name; without it, the panel is the one that shows the current
 * subtitle. The state is played on every Animator layer that has it, and the command stops at the
 * end of Awake.
 */
using System;
using UnityEngine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// 档名需和类名同，範例：SequencerCommandTint.cs、SequencerCommandMyTintCommand.cs
    /// </summary>
    public class SequencerCommandDefaultAnime : SequencerCommand
    {
        public void Awake()
        {
            StandardDialogueUI dialogueUI = DialogueManager.dialogueUI as StandardDialogueUI;
            Subtitle subtitle = DialogueManager.currentConversationState.subtitle;
            StandardUISubtitlePanel panel = null;
            DialogueActor actor;
            string tag = (GetParameter(0));

            if (GetParameter(1) != null)
            {
                int panelRank;
                // A numeric second parameter is used as an index; a negative or too-large index
                // throws, and the catch logs it.
                if (Int32.TryParse(GetParameter(1), out panelRank)){
                    try
                    {
                        panel = DialogueManager.DisplaySettings.dialogueUI.GetComponent<StandardDialogueUI>().conversationUIElements.subtitlePanels[panelRank];
                    }catch(Exception e){
                        Debug.LogError(e.ToString() + "\nAninme第二參數輸入了不能讀取的數字,可能超過subtitle數量也可能負數");
                    }
                    
                }
                else
                {
                    // Any other second parameter is treated as an actor name, compared
                    // case-insensitively with the DialogueActor on each child of this object's
                    // first child.
                    Transform Canvas = this.transform.GetChild(0);
                    int SubtitlePanelCount = Canvas.childCount;
                    bool IsGet = false;
                    for (int i = 0; i < SubtitlePanelCount; i++)
                    {
                        if (Canvas.GetChild(i).GetComponent<DialogueActor>().actor.ToLower() == GetParameter(1).ToLower())
                        {
                            // The actor's panel setting becomes an index by splitting its text on
                            // "Panel" and parsing the last piece, so text ending in "Panel2" gives
                            // 2; a setting that does not parse lets the search continue.
                            string[] tempPaPa = System.Text.RegularExpressions.Regex.Split(Canvas.GetChild(i).GetComponent<DialogueActor>()
                                .standardDialogueUISettings.subtitlePanelNumber.ToString(), "Panel", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            IsGet = Int32.TryParse(tempPaPa[tempPaPa.Length - 1], out panelRank);
                            if (IsGet)
                            {
                                break;
                            }
                        }
                    }
                    if (IsGet)
                    {
                        panel = DialogueManager.DisplaySettings.dialogueUI.GetComponent<StandardDialogueUI>().conversationUIElements.subtitlePanels[panelRank];
                    }
                    else
                    {
                        Debug.LogError(GetParameter(1) + "不存在場上任一subtitle");
                    }
                    
                }
                
            }
            else
            {
                // Without a second parameter, the standard UI picks the panel for the current
                // subtitle's speaker.
                panel = dialogueUI.conversationUIElements.standardSubtitleControls.GetPanel(subtitle, out actor);
            }

            Animator layerAnime = panel.portraitImage.GetComponent<Animator>();//取得Speaker的Animator Component
            int layerCount = layerAnime.layerCount;
            bool IsOn = false;
            // Every layer that has the state plays it, so one name can drive several layers at
            // once.
            for (int i = 0; i < layerCount; i++)
            { 
                if (layerAnime.HasState(i, Animator.StringToHash(tag)))
                {
                    layerAnime.Play(tag,i);
                    IsOn = true;
                }

                // The error is logged on the last layer, and only if no layer had the state.
                if (i == layerCount - 1 && !IsOn)
                {
                    Debug.LogError("["+layerAnime.transform.parent.name+"]所有Layer都沒有動畫["+tag+"]");
                }
            }

            this.Stop();
        }

        
    }
}

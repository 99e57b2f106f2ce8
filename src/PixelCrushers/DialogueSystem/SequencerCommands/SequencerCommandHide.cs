/*
 * Hides a Doozy UIView found under the object named by the first parameter, after configuring its
 * hide animation from key=value parameters, and then destroys the view's parent object. A mode
 * parameter lists which of the Move, Rotate, Scale and Fade animations to enable, joined by '&'.
 * Other parameters set each animation's delay, duration and endpoints. Unlike the other commands
 * here, this one keeps running while the view hides. The hide-finished callback destroys the
 * parent and stops the command, Update stops it once the view no longer exists, and OnDestroy
 * hides the view instantly if the command goes away first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandHide : SequencerCommand
    {
		protected string commandName = "";
        protected GameObject setObj;
        /// <summary>
        /// Awake, Update and OnDestroy all use this field. It stays null when no UIView is found,
        /// which lets Update end the command on the next frame.
        /// </summary>
        UIView theUIView;
        
        protected void Awake()
        {
            // "SequencerCommandHide" splits into an empty string and "Hide", and the last piece
            // names the command in error messages.
            string[] typeNames = System.Text.RegularExpressions.Regex.Split(this.GetType().Name, "SequencerCommand", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			commandName = typeNames[typeNames.Length - 1];
            if (GetSubject(0) != null)
            {
                
                setObj = this.GetSubject(0).gameObject;
                // This takes the first UIView on the subject or on any of its descendants.
                UIView tmpUIView = setObj.GetComponentInChildren<UIView>();
                theUIView = tmpUIView;
                if (tmpUIView != null)
                {
                    string defaultAnimationName = GetParameter(2);//在clear Mof時會有兩個逗點所以第3個會null但[name]有預設所以會有default
                    // A null default means the value is derived later, from the view's current
                    // state or from a fixed fallback; non-null defaults apply as written when a
                    // key is omitted. Values stay strings until the chosen animation parses them.
                    Dictionary<string, string> packets = new Dictionary<string, string>()
                    {
                        {"movedelay", "0"},
                        {"moveduration", "0.2"},
                        {"moveto", "Left"},//Current,Left,Right,Top,Bottom,CurrentMinusLast
                        {"movexfrom", null},
                        {"moveyfrom", null},
                        {"movezfrom", null},
                        {"movexto", null},
                        {"moveyto", null},
                        {"movezto", null},
                        {"rotatedelay", "0"},
                        {"rotateduration", "0.2"},
                        {"rotatexfrom", null},
                        {"rotateyfrom", null},
                        {"rotatezfrom", null},
                        {"rotatexto", "0"},
                        {"rotateyto", "0"},
                        {"rotatezto", "90"},
                        {"scaledelay", "0"},
                        {"scaleduration", "0.2"},
                        {"scalexfrom", null},
                        {"scaleyfrom", null},
                        {"scalezfrom", null},
                        {"scalexto", "0"},
                        {"scaleyto", "0"},
                        {"scalezto", "0"},
                        {"fadedelay", "0"},
                        {"fadeduration", "0.2"},
                        {"fadefrom", null},
                        {"fadeto", "0"}
                    };
                    // Without a usable mode parameter, only the configured default hide mode is
                    // applied.
                    string[] partsOfAnimation = {GlobalValues.NilDialogueSequenceSetting.DoozySequenceHideModeDefault};//把輸入的Mode字串切開

                    // The first comma-separated parameter containing "mode=", in any case, is
                    // used; "mode=" with nothing after it counts as absent.
                    string tempPartOfModes = Array.Find(GetParameters().Split(','), x => x.ToLower().Contains("mode="));
                    if (tempPartOfModes != null && tempPartOfModes.Length > "mode=".Length)
                    {
                        tempPartOfModes = tempPartOfModes.Split('=')[1];

                        partsOfAnimation = tempPartOfModes.Split('&');
                        // The default mode is always kept: "mode=Fade&Scale" becomes the default
                        // mode followed by Fade and Scale, unless the default was already listed
                        // with exactly the same text.
                        if (!partsOfAnimation.Contains(GlobalValues.NilDialogueSequenceSetting.DoozySequenceHideModeDefault))
                        {
							
                            partsOfAnimation =( GlobalValues.NilDialogueSequenceSetting.DoozySequenceHideModeDefault + "&" + tempPartOfModes).Split('&');
                        }
                    }

                    // This is the same key=value pass as in the other commands. "mode" is not a
                    // key here, so that parameter is skipped, and a repeated key keeps its last
                    // value.
                    for (int i = 1, len = GetParameters().Split(',').Length; i < len; i++)//略過第一個參數，因為第一個是要載入的gameObject
                    {
                        string[] tempPaPaPa = GetParameter(i).Split('=');
                        string tempPaPa = tempPaPaPa[0].ToLower();
                        if (packets.ContainsKey(tempPaPa))
                        {
                            packets[tempPaPa] = tempPaPaPa[1];
                        }
                    }

                    try
                    {
                        
                        // Each part is matched case-insensitively against Move, Rotate, Scale and
                        // Fade; parts that match none of them change nothing.
                        foreach (string i in partsOfAnimation)
                        {
                            if (i.ToLower() == "Move".ToLower())
                            {
                                // All values here parse with the invariant culture, so a dot is
                                // the decimal separator.
                                tmpUIView.HideBehavior.Animation.Move.StartDelay = float.Parse(packets["movedelay"], CultureInfo.InvariantCulture);
                                tmpUIView.HideBehavior.Animation.Move.Duration = float.Parse(packets["moveduration"], CultureInfo.InvariantCulture);

                                // Custom endpoints are used when any of the six coordinates is
                                // missing; only when all six are given does the else branch switch
                                // to the preset direction named by moveto.
                                if (packets["movexto"] == null || packets["moveyto"] == null || packets["movezto"] == null
                                    || packets["movexfrom"] == null || packets["moveyfrom"] == null || packets["movezfrom"] == null)
                                {
                                    // A missing start coordinate is the view's anchored position
                                    // plus its MarkToGetGroupObj child's. For example, a view at
                                    // (100, 0, 0) and a child at (20, 50, 0) with no move values
                                    // give From (120, 50, 0) and To (0, 0, 0).
                                    RectTransform MainRect = tmpUIView.RectTransform;
                                    RectTransform RivalRect = tmpUIView.GetComponentInChildren<MarkToGetGroupObj>().GetComponent<RectTransform>();
                                    if (packets["movexfrom"] == null)
                                    {
                                        packets["movexfrom"] = (MainRect.anchoredPosition3D.x + RivalRect.anchoredPosition3D.x).ToString(CultureInfo.InvariantCulture);
                                    }
                                    if (packets["moveyfrom"] == null)
                                    {
                                        packets["moveyfrom"] = (MainRect.anchoredPosition3D.y + RivalRect.anchoredPosition3D.y).ToString(CultureInfo.InvariantCulture);
                                    }
                                    if (packets["movezfrom"] == null)
                                    {
                                        packets["movezfrom"] = (MainRect.anchoredPosition3D.z + RivalRect.anchoredPosition3D.z).ToString(CultureInfo.InvariantCulture);
                                    }
                                    if (packets["movexto"] == null)
                                    {
                                        packets["movexto"] = "0";
                                    }
                                    if (packets["moveyto"] == null)
                                    {
                                        packets["moveyto"] = "0";
                                    }
                                    if (packets["movezto"] == null)
                                    {
                                        packets["movezto"] = "0";
                                    }


                                    tmpUIView.HideBehavior.Animation.Move.UseCustomFromAndTo = true;
                                    tmpUIView.HideBehavior.Animation.Move.From = new Vector3(float.Parse(packets["movexfrom"], CultureInfo.InvariantCulture), float.Parse(packets["moveyfrom"], CultureInfo.InvariantCulture), float.Parse(packets["movezfrom"], CultureInfo.InvariantCulture));
                                    tmpUIView.HideBehavior.Animation.Move.To = new Vector3(float.Parse(packets["movexto"], CultureInfo.InvariantCulture), float.Parse(packets["moveyto"], CultureInfo.InvariantCulture), float.Parse(packets["movezto"], CultureInfo.InvariantCulture));

                                }
                                else
                                {
                                    tmpUIView.HideBehavior.Animation.Move.UseCustomFromAndTo = false;
                                    // The moveto text gets its first letter upper-cased and must
                                    // then name a Direction value, so "left" becomes Left; an
                                    // unknown name throws and is reported by the catch below.
                                    tmpUIView.HideBehavior.Animation.Move.Direction = (Doozy.Engine.UI.Animation.Direction)Enum.Parse(typeof(Doozy.Engine.UI.Animation.Direction), GlobalFuncs.FirstCharToUpper(packets["moveto"]));
                                }
                                tmpUIView.HideBehavior.Animation.Move.Enabled = true;
                            }
                            else if (i.ToLower() == "Rotate".ToLower())
                            {
                                tmpUIView.HideBehavior.Animation.Rotate.StartDelay = float.Parse(packets["rotatedelay"], CultureInfo.InvariantCulture);
                                tmpUIView.HideBehavior.Animation.Rotate.Duration = float.Parse(packets["rotateduration"], CultureInfo.InvariantCulture);

                                // The rotation target is always set from the parameters and
                                // defaults to a 90-degree turn about z.
                                tmpUIView.HideBehavior.Animation.Rotate.To = new Vector3(float.Parse(packets["rotatexto"], CultureInfo.InvariantCulture), float.Parse(packets["rotateyto"], CultureInfo.InvariantCulture), float.Parse(packets["rotatezto"], CultureInfo.InvariantCulture));

                                // Any missing start angle falls back to 0 and custom endpoints are
                                // enabled; when all three are given, the else branch turns custom
                                // endpoints off.
                                if (packets["rotatexfrom"] == null || packets["rotateyfrom"] == null || packets["rotatezfrom"] == null)
                                {
                                    if (packets["rotatexfrom"] == null)
                                    {
                                        packets["rotatexfrom"] = "0";
                                    }
                                    if (packets["rotateyfrom"] == null)
                                    {
                                        packets["rotateyfrom"] = "0";
                                    }
                                    if (packets["rotatezfrom"] == null)
                                    {
                                        packets["rotatezfrom"] = "0";
                                    }


                                    tmpUIView.HideBehavior.Animation.Rotate.UseCustomFromAndTo = true;
                                    tmpUIView.HideBehavior.Animation.Rotate.From = new Vector3(float.Parse(packets["rotatexfrom"], CultureInfo.InvariantCulture), float.Parse(packets["rotateyfrom"], CultureInfo.InvariantCulture), float.Parse(packets["rotatezfrom"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    tmpUIView.HideBehavior.Animation.Rotate.UseCustomFromAndTo = false;
                                }
                                tmpUIView.HideBehavior.Animation.Rotate.Enabled = true;
                            }
                            else if (i.ToLower() == "Scale".ToLower())
                            {
                                tmpUIView.HideBehavior.Animation.Scale.StartDelay = float.Parse(packets["scaledelay"], CultureInfo.InvariantCulture);
                                tmpUIView.HideBehavior.Animation.Scale.Duration = float.Parse(packets["scaleduration"], CultureInfo.InvariantCulture);

                                // Scale targets default to 0 on every axis, so by default the view
                                // shrinks to nothing.
                                tmpUIView.HideBehavior.Animation.Scale.To = new Vector3(float.Parse(packets["scalexto"], CultureInfo.InvariantCulture), float.Parse(packets["scaleyto"], CultureInfo.InvariantCulture), float.Parse(packets["scalezto"], CultureInfo.InvariantCulture));

                                if (packets["scalexfrom"] == null || packets["scaleyfrom"] == null || packets["scalezfrom"] == null)
                                {
                                    // Missing start scales are read from the view's current local
                                    // scale, before that scale is reset to 1 further below.
                                    Vector3 nowScale = tmpUIView.gameObject.GetComponent<RectTransform>().localScale;
                                    if (packets["scalexfrom"] == null)
                                    {
                                        packets["scalexfrom"] = nowScale.x.ToString(CultureInfo.InvariantCulture);
                                    }
                                    if (packets["scaleyfrom"] == null)
                                    {
                                        packets["scaleyfrom"] = nowScale.y.ToString(CultureInfo.InvariantCulture);
                                    }
                                    if (packets["scalezfrom"] == null)
                                    {
                                        packets["scalezfrom"] = nowScale.z.ToString(CultureInfo.InvariantCulture);
                                    }


                                    tmpUIView.HideBehavior.Animation.Scale.UseCustomFromAndTo = true;
                                    tmpUIView.HideBehavior.Animation.Scale.From = new Vector3(float.Parse(packets["scalexfrom"], CultureInfo.InvariantCulture), float.Parse(packets["scaleyfrom"], CultureInfo.InvariantCulture), float.Parse(packets["scalezfrom"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    tmpUIView.HideBehavior.Animation.Scale.UseCustomFromAndTo = false;
                                }
                                tmpUIView.HideBehavior.Animation.Scale.Enabled = true;
                            }
                            else if (i.ToLower() == "Fade".ToLower())
                            {
                                tmpUIView.HideBehavior.Animation.Fade.StartDelay = float.Parse(packets["fadedelay"], CultureInfo.InvariantCulture);
                                tmpUIView.HideBehavior.Animation.Fade.Duration = float.Parse(packets["fadeduration"], CultureInfo.InvariantCulture);

                                // Fade goes to 0 by default; a start value is applied only when
                                // fadefrom is given, and otherwise custom endpoints are off.
                                tmpUIView.HideBehavior.Animation.Fade.To = float.Parse(packets["fadeto"], CultureInfo.InvariantCulture);

                                if (packets["fadefrom"] != null)
                                {
                                    tmpUIView.HideBehavior.Animation.Fade.UseCustomFromAndTo = true;
                                    tmpUIView.HideBehavior.Animation.Fade.From = float.Parse(packets["fadefrom"], CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    tmpUIView.HideBehavior.Animation.Fade.UseCustomFromAndTo = false;
                                }
                                

                                tmpUIView.HideBehavior.Animation.Fade.Enabled = true;
                            }
                        }

                        
                        // This runs when the hide animation completes. It destroys the view's
                        // parent, not just the view, and ends the command, which keeps running
                        // until then.
                        tmpUIView.HideBehavior.OnFinished.Action = delegate(GameObject obj)
                        {
                            GameObject.Destroy(tmpUIView.transform.parent.gameObject);
                            this.Stop();
                        };
                        


                        tmpUIView.UseCustomStartAnchoredPosition = false;

                        // The next steps fold the MarkToGetGroupObj child's offset and scale into
                        // the view: the view takes the combined position, the child sits at zero
                        // with the product of both scales, and the view's own scale becomes 1.
                        MarkToGetGroupObj LittlePart = tmpUIView.transform.GetComponentInChildren<MarkToGetGroupObj>();
                        RectTransform BigPartRect = tmpUIView.transform.GetComponent<RectTransform>();
                        RectTransform LittlePartRect = LittlePart.transform.GetComponent<RectTransform >();

                        Vector3 BigPartScale = BigPartRect.localScale;
                        Vector3 LittlePartScale = LittlePartRect.localScale;

                        // Each axis is the view position times the view scale, plus the child
                        // position times the child scale times the view scale. A view at (100, 0,
                        // 0) with scale (2, 2, 1) and a child at (10, 5, 0) with scale 1 give
                        // (220, 10, 0).
                        BigPartRect.anchoredPosition3D = new Vector3(BigPartRect.anchoredPosition3D.x * BigPartScale.x + LittlePartRect.anchoredPosition3D.x * LittlePartScale.x * BigPartScale.x,
                                       BigPartRect.anchoredPosition3D.y * BigPartScale.y + LittlePartRect.anchoredPosition3D.y * LittlePartScale.y * BigPartScale.y,
                         BigPartRect.anchoredPosition3D.z * BigPartScale.z + LittlePartRect.anchoredPosition3D.z * LittlePartScale.z * BigPartScale.z);

                        LittlePartRect.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                        // The child's new scale is the per-axis product, (2, 2, 1) in the example
                        // above, so its overall scale is unchanged while the view returns to unit
                        // scale.
                        LittlePartRect.localScale = new Vector3(BigPartScale.x * LittlePartScale.x, BigPartScale.y * LittlePartScale.y, BigPartScale.z * LittlePartScale.z);
                        BigPartRect.localScale = new Vector3(1, 1, 1);

                        // A view already hiding is left alone; a hidden view's parent is removed
                        // at once; a view still showing is set to hide as soon as it has finished
                        // showing.
                        if (theUIView.IsShowing || theUIView.IsHiding || theUIView.IsHidden)
                        {
                            // Stop is called here directly because no hide animation will run to
                            // call it from the finished callback.
                            if (theUIView.IsHidden)
                            {
                                GameObject.Destroy(tmpUIView.transform.parent.gameObject);
                                this.Stop();
                            }
                            if (theUIView.IsShowing)
                            {
                                // A zero delay makes the view hide as soon as its show animation
                                // ends, and the finished callback set above then destroys the
                                // parent.
                                tmpUIView.AutoHideAfterShow = true;
                                tmpUIView.AutoHideAfterShowDelay = 0f;
                            }
                        }
                        else
                        {
                            // A view in none of those states starts its hide now; the argument
                            // false asks for the animated hide rather than an instant one.
                            tmpUIView.Hide(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch reports parse errors, a missing MarkToGetGroupObj child or an
                        // unknown direction name. Stop is not called on this path, so Update ends
                        // the command only once the view no longer exists.
                        string bugText = ex.ToString() +
                            "\nDialogue System的Conversation Title為["
                            + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                            + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";

                        GlobalFuncs.SystemMsgAddWords(bugText,
                            GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(bugText);
                    }
                }
                else
                {
                    string bugText = 
						"Dialogue System的Conversation Title為["
                        + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
						+ GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用"+commandName+"此命令需要[" + GetParameter(0) + "]有任何有UI View的子物件";

                    GlobalFuncs.SystemMsgAddWords(bugText,
                        GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(bugText);
                    // The command returns without calling Stop; theUIView is null here, so Update
                    // ends the command on the next frame.
                    return;
                }
                
            }
            else
            {
                // Update also ends the command in this case, because theUIView was never set.
                string bugText = 
					"Dialogue System的Conversation Title為["
                    + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
					+ GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用"+commandName+"函式未找到第1個參數所指定的物件:" + GetParameter(0);

                GlobalFuncs.SystemMsgAddWords(bugText,
                    GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(bugText);
            }
        }

        public void Update()
        {
            // Unity's null check is also true for a destroyed object, so this fires once the hide
            // callback or any other code has destroyed the view, as well as when no view was
            // found.
            if (theUIView == null)
            {
                this.Stop();
            }
            
        }

        public void OnDestroy(){
            // If the command is destroyed while the view still exists, the view is hidden at once;
            // the argument true skips the animation.
            if(theUIView!=null){
                theUIView.Hide(true);
            }
        }
    }
}

/*
 * Configures and starts a looping Doozy UIView animation on the object named by the first
 * sequencer parameter. Awake resolves the subject and finds a UIView among its children. It then
 * merges key=value parameters over built-in defaults and, for each requested mode (move, rotate,
 * scale or fade), copies the parsed values into a new Loop animation before starting it. Parse and
 * enum errors during that setup are caught and reported with the current conversation title and
 * dialogue entry id, and so are a missing subject or view. Every path ends with Stop() at the end
 * of Awake.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;


namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Parameters are the subject followed by key=value pairs, for example Loop(panel,
    /// mode=Move&amp;Fade, moveyby=20); keys are matched in any case.
    /// </summary>
    public class SequencerCommandLoop : SequencerCommand
    {
        /// <summary>
        /// Name used in error messages, derived in Awake: splitting "SequencerCommandLoop" on
        /// "SequencerCommand" gives ["", "Loop"], and the last element, "Loop", is kept.
        /// </summary>
        protected string commandName = "";

        /// <summary>
        /// Subject's GameObject; stays null when parameter 0 does not resolve.
        /// </summary>
        protected GameObject setObj;

        /// <summary>
        /// Set to true once a Fade mode has been applied.
        /// </summary>
        bool isFade;

        /// <summary>
        /// Parsed fadeto value from the Fade mode, 1 with the defaults.
        /// </summary>
        float fadeAlpha;

        /// <summary>
        /// UIView found under the subject, or null when there is none.
        /// </summary>
        Doozy.Engine.UI.UIView theUIView;

        /// <summary>
        /// All setup runs in Awake, so the loop is configured when the command component is
        /// created, and nothing waits for later frames.
        /// </summary>
        protected void Awake()
        {
            string[] nameStr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = nameStr[nameStr.Length - 1];

            // GetSubject(0) is called twice here; both calls resolve the first parameter.
            if (GetSubject(0) != null)
            {
                setObj = GetSubject(0).gameObject;

                // GetComponentInChildren also checks the subject itself, so a UIView on the
                // subject counts.
                var theView = setObj.GetComponentInChildren<Doozy.Engine.UI.UIView>();
                theUIView = theView;
                if (theView != null) {
                    // Defaults for any key that is not supplied. movetime defaults to 1, while the
                    // rotate, scale and fade loop counts default to -1. Values stay strings until
                    // the selected mode parses them, so a bad value only fails when its mode is
                    // chosen.
                    var allParameter = new Dictionary<string, string>();
                    allParameter.Add("movedelay", "0");
                    allParameter.Add("moveduration", "0.1");
                    allParameter.Add("movetime", "1");
                    allParameter.Add("movetype", "Yoyo");
                    allParameter.Add("movexby", "0");
                    allParameter.Add("moveyby", "10");
                    allParameter.Add("movezby", "0");

                    allParameter.Add("rotatedelay", "0");
                    allParameter.Add("rotateduration", "0.2");
                    allParameter.Add("rotatetime", "-1");
                    allParameter.Add("rotatetype", "Incremental");
                    allParameter.Add("rotatexby", "0");
                    allParameter.Add("rotateyby", "0");
                    allParameter.Add("rotatezby", "90");

                    allParameter.Add("scaledelay", "0");
                    allParameter.Add("scaleduration", "0.2");
                    allParameter.Add("scaletype", "Yoyo");
                    allParameter.Add("scaletime", "-1");
                    allParameter.Add("scalexfrom", "1");
                    allParameter.Add("scaleyfrom", "1");
                    allParameter.Add("scalezfrom", "1");
                    allParameter.Add("scalexto", "1.05");
                    allParameter.Add("scaleyto", "1.05");
                    allParameter.Add("scalezto", "1.05");

                    allParameter.Add("fadedelay", "0");
                    allParameter.Add("fadeduration", "0.2");
                    allParameter.Add("fadetype", "Yoyo");
                    allParameter.Add("fadetime", "-1");
                    allParameter.Add("fadefrom", "0");
                    allParameter.Add("fadeto", "1");

                    // Modes start from the project-wide setting; a mode= parameter replaces the
                    // whole list rather than adding to it.
                    string[] mode = { GlobalValues.NilDialogueSequenceSetting.DoozySequenceLoopModeDefault };
                    // Finds the first comma-separated part that contains "mode=" in any case. The
                    // key loop below ignores that part, because "mode" is not a default key.
                    string setValue = Array.Find(GetParameters().Split(','), (x) => x.ToLower().Contains("mode="));
                    // The length test rejects an empty value, so "mode=" on its own keeps the
                    // default. Example: "mode=Move&Scale" splits on '=' to "Move&Scale", then on
                    // '&' to ["Move", "Scale"].
                    if (setValue != null && setValue.Length > "mode=".Length) {
                        setValue = setValue.Split('=')[1];
                        mode = setValue.Split('&');
                    }

                    // i holds the part count and j starts at 1 to skip the subject. Each part is
                    // split on '=' and its key is lowercased. Only keys present in the defaults
                    // are overwritten; other keys are ignored. Example: "moveYBy=20" sets
                    // allParameter["moveyby"] to "20".
                    for (int i = GetParameters().Split(',').Length, j = 1; j < i; j++) {
                        string[] args = GetParameter(j).Split('=');
                        string argKey = args[0].ToLower();
                        if (allParameter.ContainsKey(argKey)) {
                            allParameter[argKey] = args[1];
                        }
                    }

                    try
                    {
                        int modeLength = mode.Length;

                        // Stops any running loop and replaces the loop animation with a new
                        // Loop-type UIAnimation, so settings from an earlier Loop call on this
                        // view are not carried over.
                        theView.StopLoopAnimation();
                        theView.LoopBehavior.Animation = new Doozy.Engine.UI.Animation.UIAnimation(Doozy.Engine.UI.Animation.AnimationType.Loop);

                        // Mode names are compared in lowercase. Names other than the four handled
                        // here are skipped, and a repeated name just applies the same values
                        // again.
                        for (int i = 0; i < modeLength; ++i) {
                            if (mode[i].ToLower() == "Move".ToLower()) {
                                // Floats are parsed with the invariant culture, so '.' is always
                                // the decimal mark; loop counts use Int32.Parse with the current
                                // culture.
                                theView.LoopBehavior.Animation.Move.StartDelay = float.Parse(allParameter["movedelay"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Move.Duration = float.Parse(allParameter["moveduration"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Move.NumberOfLoops = (Int32.Parse(allParameter["movetime"]));

                                // The type text goes through GlobalFuncs.FirstCharToUpper before
                                // Enum.Parse, which is case-sensitive in this overload. It must
                                // therefore match a DG.Tweening.LoopType name such as Yoyo or
                                // Incremental; any other name throws and is reported by the catch
                                // below.
                                theView.LoopBehavior.Animation.Move.LoopType = (DG.Tweening.LoopType)(Enum.Parse(typeof(DG.Tweening.LoopType), GlobalFuncs.FirstCharToUpper(allParameter["movetype"])));

                                // Moves the view's anchored offset onto its MarkToGetGroupObj
                                // child and sets the view to zero. Example: a view at (100, 50, 0)
                                // with its marked child at (10, 0, 0) ends at (0, 0, 0), and the
                                // child ends at (110, 50, 0). A missing marked child throws and is
                                // reported by the catch below.
                                RectTransform theMarkObjRect = theView.transform.GetComponentInChildren<MarkToGetGroupObj>().transform.GetComponent<RectTransform>();
                                theMarkObjRect.anchoredPosition3D = new Vector3(theMarkObjRect.anchoredPosition3D.x + theView.transform.GetComponent<RectTransform>().anchoredPosition3D.x,
                                    theMarkObjRect.anchoredPosition3D.y + theView.transform.GetComponent<RectTransform>().anchoredPosition3D.y,
                                    theMarkObjRect.anchoredPosition3D.z + theView.transform.GetComponent<RectTransform>().anchoredPosition3D.z);
                                theView.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0 ,0 ,0);

                                float theXBy = float.Parse(allParameter["movexby"], System.Globalization.CultureInfo.InvariantCulture);
                                float theYBy = float.Parse(allParameter["moveyby"], System.Globalization.CultureInfo.InvariantCulture);
                                float theZBy = float.Parse(allParameter["movezby"], System.Globalization.CultureInfo.InvariantCulture);

                                // The three by-values form the Move.By vector, which is (0, 10, 0)
                                // with the defaults.
                                theView.LoopBehavior.Animation.Move.By = new Vector3(theXBy, theYBy, theZBy);

                                theView.LoopBehavior.Animation.Move.Enabled = true;
                            } else if (mode[i].ToLower() == "Rotate".ToLower()) {
                                theView.LoopBehavior.Animation.Rotate.StartDelay = float.Parse(allParameter["rotatedelay"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Rotate.Duration = float.Parse(allParameter["rotateduration"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Rotate.NumberOfLoops = (Int32.Parse(allParameter["rotatetime"]));

                                theView.LoopBehavior.Animation.Rotate.LoopType = (DG.Tweening.LoopType)(Enum.Parse(typeof(DG.Tweening.LoopType), GlobalFuncs.FirstCharToUpper(allParameter["rotatetype"])));

                                float theXBy = float.Parse(allParameter["rotatexby"], System.Globalization.CultureInfo.InvariantCulture);
                                float theYBy = float.Parse(allParameter["rotateyby"], System.Globalization.CultureInfo.InvariantCulture);
                                float theZBy = float.Parse(allParameter["rotatezby"], System.Globalization.CultureInfo.InvariantCulture);

                                // With the defaults, Rotate.By is (0, 0, 90) and the loop type is
                                // Incremental.
                                theView.LoopBehavior.Animation.Rotate.By = new Vector3(theXBy, theYBy, theZBy);

                                theView.LoopBehavior.Animation.Rotate.Enabled = true;
                            } else if (mode[i].ToLower() == "Scale".ToLower()) {
                                theView.LoopBehavior.Animation.Scale.StartDelay = float.Parse(allParameter["scaledelay"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Scale.Duration = float.Parse(allParameter["scaleduration"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Scale.NumberOfLoops = (Int32.Parse(allParameter["scaletime"]));

                                theView.LoopBehavior.Animation.Scale.LoopType = (DG.Tweening.LoopType)(Enum.Parse(typeof(DG.Tweening.LoopType), GlobalFuncs.FirstCharToUpper(allParameter["scaletype"])));

                                float theXFrom = float.Parse(allParameter["scalexfrom"], System.Globalization.CultureInfo.InvariantCulture);
                                float theYFrom = float.Parse(allParameter["scaleyfrom"], System.Globalization.CultureInfo.InvariantCulture);
                                float theZFrom = float.Parse(allParameter["scalezfrom"], System.Globalization.CultureInfo.InvariantCulture);

                                // Scale takes explicit From and To vectors; the defaults go from
                                // (1, 1, 1) to (1.05, 1.05, 1.05).
                                theView.LoopBehavior.Animation.Scale.From = new Vector3(theXFrom, theYFrom, theZFrom);

                                float theXTo = float.Parse(allParameter["scalexto"], System.Globalization.CultureInfo.InvariantCulture);
                                float theYTo = float.Parse(allParameter["scaleyto"], System.Globalization.CultureInfo.InvariantCulture);
                                float theZTo = float.Parse(allParameter["scalezto"], System.Globalization.CultureInfo.InvariantCulture);

                                theView.LoopBehavior.Animation.Scale.To = new Vector3(theXTo, theYTo, theZTo);

                                theView.LoopBehavior.Animation.Scale.Enabled = true;
                            } else if (mode[i].ToLower() == "Fade".ToLower()) {
                                theView.LoopBehavior.Animation.Fade.StartDelay = float.Parse(allParameter["fadedelay"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Fade.Duration = float.Parse(allParameter["fadeduration"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Fade.NumberOfLoops = (Int32.Parse(allParameter["fadetime"]));

                                theView.LoopBehavior.Animation.Fade.LoopType = (DG.Tweening.LoopType)(Enum.Parse(typeof(DG.Tweening.LoopType), GlobalFuncs.FirstCharToUpper(allParameter["fadetype"])));

                                // Fade From and To are single alpha values, 0 and 1 with the
                                // defaults.
                                theView.LoopBehavior.Animation.Fade.From = float.Parse(allParameter["fadefrom"], System.Globalization.CultureInfo.InvariantCulture);
                                theView.LoopBehavior.Animation.Fade.To = float.Parse(allParameter["fadeto"], System.Globalization.CultureInfo.InvariantCulture);

                                theView.LoopBehavior.Animation.Fade.Enabled = true;

                                isFade = true;
                                fadeAlpha = float.Parse(allParameter["fadeto"], System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }

                        // Connects the end of the view's loop to Stop().
                        theView.LoopBehavior.OnFinished.Action = delegate (GameObject obj) { Stop(); };
                        // Set before the loop starts, after the Move mode may already have moved
                        // the view to zero.
                        theView.UseCustomStartAnchoredPosition = true;
                        theView.StartLoopAnimation();
                    }
                    catch (Exception ex)
                    {
                        // Errors go both to the in-game system message list and to the Unity
                        // console, with the exception text, the conversation title and the current
                        // entry id.
                        string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                        string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                        string showText = ex.ToString() + "\nDialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                        GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(showText);
                    }
                }
                else
                {
                    //FAILED: Invalid subject parameter
                    string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                    // Reached when the subject exists but neither it nor any child has a UIView;
                    // the message names parameter 0.
                    string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                    string showText = "Dialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用" + commandName + "出問題,此命令需要[" + GetParameter(0) + "]有任何有UI View的子物件";
                    GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(showText);
                }
            }
            else
            {
                // Reached when parameter 0 does not resolve to an object.
                string idNumb = GlobalValues.GameValues.NowDialogueEntry.id + "";
                string idTable = DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
                string showText = "Dialogue System的Conversation Title為[" + idTable + "]裡的ID為[" + idNumb + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(showText);
            }

            // Stop() runs on every path, including after the loop animation has been started.
            Stop();
        }
    }
}

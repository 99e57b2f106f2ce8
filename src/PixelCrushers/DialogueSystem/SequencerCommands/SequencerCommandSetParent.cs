/*
 * Replaces the children of a subject object with a new prefab instance and gives it a Doozy UIView
 * show animation set up from sequencer parameters. Awake works out the command name from the
 * concrete class name and picks a prefab dictionary with it. It then clears the subject's old
 * children, instantiates and centres the prefab, parses key=value parameters for animation,
 * position and scale, and records a Canvas sorting layer and order. Start launches a coroutine
 * that applies that sorting after the frame ends and stops the command, then calls the subclass
 * hook FinishAddFunc. Errors are logged with the current conversation title and entry id.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using GlobalValues;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// set參數分解
    /// </summary>
    public abstract class SequencerCommandSetParent : SequencerCommand
    {
        /// <summary>
        /// Subject resolved from parameter 0. Its current children are removed and the new prefab
        /// instance becomes its child. It stays null when parameter 0 cannot be resolved.
        /// </summary>
        protected GameObject setObj;

        /// <summary>
        /// Key into the chosen prefab dictionary, compared after ToLower. Awake reads it from
        /// parameter 1 only while it is still empty, so a value assigned before Awake runs wins.
        /// SetAnime and SetImage overwrite it with their own command name.
        /// </summary>
        protected string fileName = "";
        /// <summary>
        /// Suffix of the concrete class name after the last 'SequencerCommand' match, e.g.
        /// 'SequencerCommandSetRole' gives 'SetRole'. It selects the prefab dictionary and appears
        /// in every error message.
        /// </summary>
        protected string commandName = "";

        /// <summary>
        /// Instance created from the prefab in Awake and later re-sorted by SortLayer. It stays
        /// null when the prefab lookup fails and Awake returns early.
        /// </summary>
        protected GameObject createObj;
        /// <summary>
        /// Sorting layer handed to SortLayer. Awake copies it from the Canvas on the subject's
        /// parent, or sets the text 'null' when there is none, which makes SortLayer leave every
        /// Canvas untouched.
        /// </summary>
        protected string sortingLayerName = "UI";
        /// <summary>
        /// When true, Awake gives the new instance root a CanvasGroup with alpha 0, adding one if
        /// the root has none.
        /// </summary>
        protected bool isSetTransparentInCreate = false;
        /// <summary>
        /// Set true by an istimechange parameter whose value is anything but '0'. A later
        /// istimechange=0 does not set it back to false.
        /// </summary>
        protected bool isTimeChange = false;
        /// <summary>
        /// Sorting order (not a layer index) applied to the instance's canvases: the parent Canvas
        /// sortingOrder plus the subject's sibling index. For example, order 10 and sibling index 2
        /// give 12.
        /// </summary>
        protected int sortingLayer = 0;
        /// <summary>
        /// 是否根據語言來決定叫圖片
        /// </summary>
        protected bool IsLanguage = false;
        /// <summary>
        /// UIView found on the new instance or its children during Awake, kept for subclasses. It
        /// stays null if the try block fails before it is assigned.
        /// </summary>
        protected UIView theUiView;
        /// <summary>
        /// Subclass hook called from Start right after the sorting coroutine is started. Because
        /// that coroutine first yields to the end of the frame, the hook runs before canvas sorting
        /// is applied and before Stop.
        /// </summary>
        protected abstract void FinishAddFunc();

        /// <summary>
        /// 動畫,CreateRole這行名稱可以用決定
        /// </summary>
        protected string Anime = "";

        /// <summary>
        /// Does all of the building in one pass: resolve the subject, select the prefab, clear
        /// children, instantiate, parse parameters, configure the show animation, then place, scale
        /// and compute sorting. An unknown prefab makes it return early. Other failures are
        /// reported and skip only the affected step, so a bad position or scale value still leaves
        /// the instance created. It is virtual, so an override must call base.Awake to get
        /// createObj and the sorting values that Start relies on.
        /// </summary>
        protected virtual void Awake()
        {
            // The split ignores case and the last piece is taken, so a name with a prefix before
            // 'SequencerCommandSetImage' still yields 'SetImage'. A name without the marker is
            // used whole.
            string[] splitNameArray1 = Regex.Split(GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = splitNameArray1[splitNameArray1.Length - 1]; // 避免TimeLineCommand的影響

            // GetSubject(0) resolves the first parameter to a Transform. When it returns null,
            // only the final else branch runs and nothing is created.
            if (GetSubject(0) != null)
            {
                setObj = GetSubject(0).gameObject;

                if (fileName == "")
                {
                    // Parameter 1 names the prefab. If this yields null, the outer else branch
                    // reports that the parameter was not used.
                    fileName = GetParameter(1);
                }

                if (fileName != null)
                {
                    // A fresh empty dictionary is the fallback. A command name other than
                    // SetAnime, SetRole or SetImage leaves it empty, so the lookup below fails and
                    // Awake returns.
                    Dictionary<string, GameObject> ResLoadDic = new Dictionary<string, GameObject>();
                    if (commandName == "SetAnime")
                    {
                        // SetAnime and SetImage ignore parameter 1 for the lookup and load the
                        // prefab stored under their own command name, looked up as 'setanime' or
                        // 'setimage'.
                        ResLoadDic = GlobalValues.GameObjs.PrefabResLoadDic;
                        fileName = "SetAnime";
                    }
                    else if (commandName == "SetRole")
                    {
                        // Role names are compared with 'robot' regardless of case. Only that name
                        // bypasses the role dictionary and uses a one-entry dictionary built from
                        // the robot object, keyed 'robot' so the lowercased lookup below matches.
                        if (fileName.ToLower() != "Robot".ToLower())
                        {
                            ResLoadDic = GlobalValues.GameObjs.AVGRoleResLoadDic;
                        }
                        else
                        {
                            ResLoadDic.Add("Robot".ToLower(), GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot]);
                        }

                    }
                    else if (commandName == "SetImage")
                    {
                        ResLoadDic = GlobalValues.GameObjs.PrefabResLoadDic;
                        fileName = "SetImage";
                    }


                    // Every lookup uses the lowercased name, so dictionary keys must be lowercase:
                    // 'SetImage' is looked up as 'setimage'.
                    if (!ResLoadDic.ContainsKey(fileName.ToLower()))
                    {
                        Debug.Log(ResLoadDic);
                        // Builds the message from the current conversation's title, read through
                        // DialogueManager.CurrentConversationState, plus
                        // GameValues.NowDialogueEntry.id.
                        string str2 = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + fileName;
                        GlobalFuncs.SystemMsgAddWords(str2, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str2);

                        // Returning here leaves createObj null. Start still runs SortLayer, whose
                        // catch block reports the missing object before calling Stop.
                        return;
                    }
                    GameObject res = ResLoadDic[fileName.ToLower()];

                    // Iterates over a snapshot list because DestroyImmediate detaches children
                    // from the transform at once, which would disturb enumeration of the live
                    // transform.
                    foreach (Transform child in setObj.transform.Cast<Transform>().ToList())
                    {
                        // Inactive children are removed with deferred Destroy and skip the UIView
                        // check.
                        if (child.gameObject.activeSelf == false)
                        {
                            Destroy(child.gameObject);
                            continue;
                        }

                        // The UIView may sit anywhere under the child. Its state decides whether
                        // the child goes at once or after hiding.
                        var uiView = child.GetComponentInChildren<UIView>();
                        if (uiView != null)
                        {
                            // A view that is already hidden is removed in the same frame.
                            if (uiView.IsHidden)
                            {
                                DestroyImmediate(child.gameObject);
                            }
                            else
                            {
                                //因為UnityEvent在Inspector介面設定不了，所以在下面寫hide後執行的方法
                                uiView.HideBehavior.OnFinished.Action = (obj) => { Destroy(child.gameObject); };
                                // The hide-finished callback set just above destroys the child, so
                                // a visible view leaves only after Hide finishes. The foreach
                                // variable is fresh for each iteration, so each callback destroys
                                // its own child.
                                uiView.Hide(true);
                            }
                        }
                        else
                        {
                            // Children without a UIView are removed in the same frame, before the
                            // new instance is added.
                            DestroyImmediate(child.gameObject);
                        }
                    }


                    // The prefab must have a RectTransform at its root. Its anchors, pivot and
                    // anchored position are reset so it is centred on the parent.
                    createObj = Instantiate(res);
                    RectTransform rect = createObj.GetComponent<RectTransform>();
                    rect.anchorMin = new Vector2(0.5f, 0.5f);
                    rect.anchorMax = new Vector2(0.5f, 0.5f);
                    rect.pivot = new Vector2(0.5f, 0.5f);
                    rect.anchoredPosition = new Vector2(0, 0);


                    createObj.SetActive(true);
                    // worldPositionStays is false, so the centred anchored position set above is
                    // kept relative to the subject rather than converted from world space.
                    createObj.transform.SetParent(setObj.transform, false);

                    if (fileName.ToLower() == "Robot".ToLower())
                    {
                        // Robot instances get the 'Robot' tag, matching the case-insensitive name
                        // test used to pick the robot dictionary.
                        createObj.tag = "Robot";
                    }


                    // Known parameter keys, all lowercase, with their defaults. Null means 'not
                    // given', which lets later steps tell an omitted value from a supplied one.
                    // Show defaults are a 0.2 s duration, move in from Right, rotate from
                    // (0,0,90), scale from (0,0,0) and fade from 0. Keys absent from this table
                    // are ignored by the parsing loop.
                    Dictionary<string, string> theParameters = new Dictionary<string, string>();
                    theParameters.Add("movedelay", "0");
                    theParameters.Add("moveduration", "0.2");
                    theParameters.Add("movefrom", "Right");
                    theParameters.Add("movexfrom", null);
                    theParameters.Add("moveyfrom", null);
                    theParameters.Add("movezfrom", null);
                    theParameters.Add("movexto", null);
                    theParameters.Add("moveyto", null);
                    theParameters.Add("movezto", null);
                    theParameters.Add("rotatedelay", "0");
                    theParameters.Add("rotateduration", "0.2");
                    theParameters.Add("rotatexfrom", "0");
                    theParameters.Add("rotateyfrom", "0");
                    theParameters.Add("rotatezfrom", "90");
                    theParameters.Add("rotatexto", null);
                    theParameters.Add("rotateyto", null);
                    theParameters.Add("rotatezto", null);
                    theParameters.Add("scaledelay", "0");
                    theParameters.Add("scaleduration", "0.2");
                    theParameters.Add("scalexfrom", "0");
                    theParameters.Add("scaleyfrom", "0");
                    theParameters.Add("scalezfrom", "0");
                    theParameters.Add("scalexto", null);
                    theParameters.Add("scaleyto", null);
                    theParameters.Add("scalezto", null);
                    theParameters.Add("fadedelay", "0");
                    theParameters.Add("fadeduration", "0.2");
                    theParameters.Add("fadefrom", "0");
                    theParameters.Add("fadeto", null);
                    theParameters.Add("scale", null);
                    theParameters.Add("scalex", null);
                    theParameters.Add("scaley", null);
                    theParameters.Add("scalez", null);
                    theParameters.Add("tag", null);
                    theParameters.Add("posx", null);
                    theParameters.Add("posy", null);
                    theParameters.Add("posz", null);
                    theParameters.Add("istimechange", "0");
                    theParameters.Add("islanguage", "0");
                    theParameters.Add("anime", "0");
                    int loopInt = 2; //第0個參數是物件，第1個時fileName，所以要從第2個位置開始搜尋Parameter
                    // Show modes start as the configured default alone; a mode= parameter can add
                    // more.
                    string[] ModeArray = new string[] { NilDialogueSequenceSetting.DoozySequenceShowModeDefault };
                    string[] ParametersArray = GetParameters().Split(',');
                    //檢查參數中是否有Mode
                    string ModeParameter = System.Array.Find(ParametersArray, x => x.ToLower().Contains("mode="));
                    // Array.Find returns the first parameter whose lowercased text contains
                    // 'mode=' anywhere. A bare 'mode=' with nothing after it keeps the default.
                    if (ModeParameter != null && ModeParameter.Length > "mode=".Length)
                    {
                        // Only the text between the first and second '=' is used, and '&'
                        // separates the modes.
                        ModeParameter = ModeParameter.Split('=')[1];
                        ModeArray = ModeParameter.Split('&');
                        if (!ModeArray.Contains(NilDialogueSequenceSetting.DoozySequenceShowModeDefault))
                        {
                            // The default mode is prepended when missing, using a case-sensitive
                            // check. For example, 'mode=Fade&Scale' becomes [default, Fade,
                            // Scale], so the default always stays in the list.
                            ModeArray = (NilDialogueSequenceSetting.DoozySequenceShowModeDefault + "&" + ModeParameter).Split('&');
                        }
                    }

                    // The count comes from splitting the raw parameter string on commas, while
                    // each entry itself is read through GetParameter(i).
                    int length = ParametersArray.Length;

                    // Index of the tag= parameter, or -1. The position step resolves that same
                    // index with GetSubject.
                    int tagLoopInt = -1;
                    //設定所有參數
                    for (int i = loopInt; i < length; i++)
                    {
                        // Each parameter is split on '='. The key is lowercased but the value
                        // keeps its case, e.g. 'MoveFrom=left' stores 'left' under movefrom. A
                        // later duplicate key overwrites an earlier one.
                        string[] ParameterArray = GetParameter(i).Split('=');
                        string NowSetParameter = ParameterArray[0].ToLower();
                        if (theParameters.ContainsKey(NowSetParameter))
                        {
                            theParameters[NowSetParameter] = ParameterArray[1];
                        }

                        // If several tag parameters appear, the last one's index is kept, matching
                        // the value left in the table.
                        if (NowSetParameter == "tag") tagLoopInt = i;
                        // These flags only turn on: a value other than '0' sets them, and a later
                        // '0' does not reset them.
                        if (NowSetParameter == "istimechange" && theParameters[NowSetParameter] != "0") isTimeChange = true;
                        if (NowSetParameter == "islanguage" && theParameters[NowSetParameter] != "0") IsLanguage = true;
                        // Anime takes the raw value only when an anime parameter is given. The
                        // table default '0' is never copied into it.
                        if (NowSetParameter == "anime") Anime = theParameters[NowSetParameter];
                    }

                    // Wraps everything that can throw while configuring the show animation: a
                    // missing UIView, a value float.Parse cannot read, or an unknown movefrom
                    // direction. One failure abandons the remaining modes and is logged, but the
                    // rest of Awake continues.
                    try
                    {
                        int ModeArrayLength = ModeArray.Length;
                        UIView uiview = createObj.GetComponentInChildren<UIView>();
                        theUiView = uiview;
                        // Each instance gets its own random category text, a float in [0,1]
                        // written as a string.
                        uiview.ViewCategory = UnityEngine.Random.Range(0f, 1f) + "";
                        uiview.BehaviorAtStart = UIViewStartBehavior.PlayShowAnimation;
                        // Only modes named in ModeArray are enabled, compared case-insensitively.
                        // Unrecognised names are skipped.
                        for (int i = 0; i < ModeArrayLength; i++)
                        {
                            if (ModeArray[i].ToLower() == "Move".ToLower())
                            {
                                uiview.ShowBehavior.Animation.Move.StartDelay = float.Parse(theParameters["movedelay"], CultureInfo.InvariantCulture);
                                uiview.ShowBehavior.Animation.Move.Duration = float.Parse(theParameters["moveduration"], CultureInfo.InvariantCulture);
                                // Giving any of the six move from/to values switches to explicit
                                // coordinates, and the rest default to 0. For example,
                                // 'movexfrom=-500' yields From (-500,0,0) and To (0,0,0). Without
                                // them, the view enters from the movefrom direction.
                                if (theParameters["movexfrom"] != null ||
                                theParameters["moveyfrom"] != null ||
                                theParameters["movezfrom"] != null ||
                                theParameters["movexto"] != null ||
                                theParameters["moveyto"] != null ||
                                theParameters["movezto"] != null)
                                {
                                    if (theParameters["movexfrom"] == null) theParameters["movexfrom"] = "0";
                                    if (theParameters["moveyfrom"] == null) theParameters["moveyfrom"] = "0";
                                    if (theParameters["movezfrom"] == null) theParameters["movezfrom"] = "0";
                                    if (theParameters["movexto"] == null) theParameters["movexto"] = "0";
                                    if (theParameters["moveyto"] == null) theParameters["moveyto"] = "0";
                                    if (theParameters["movezto"] == null) theParameters["movezto"] = "0";
                                    //使用此條件時，Direction方向數值會無效
                                    uiview.ShowBehavior.Animation.Move.UseCustomFromAndTo = true;
                                    uiview.ShowBehavior.Animation.Move.From = new Vector3(
                                        float.Parse(theParameters["movexfrom"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["moveyfrom"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["movezfrom"], CultureInfo.InvariantCulture));
                                    uiview.ShowBehavior.Animation.Move.To = new Vector3(
                                        float.Parse(theParameters["movexto"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["moveyto"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["movezto"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    uiview.ShowBehavior.Animation.Move.UseCustomFromAndTo = false;
                                    // movefrom is capitalised before Enum.Parse, so 'left' becomes
                                    // 'Left'. A name that is not a Direction member throws and
                                    // lands in the catch below.
                                    uiview.ShowBehavior.Animation.Move.Direction = (Doozy.Engine.UI.Animation.Direction)Enum.Parse(typeof(Doozy.Engine.UI.Animation.Direction), GlobalFuncs.FirstCharToUpper(theParameters["movefrom"]));
                                }
                                uiview.ShowBehavior.Animation.Move.Enabled = true;

                            }
                            else if (ModeArray[i].ToLower() == "Rotate".ToLower())
                            {
                                uiview.ShowBehavior.Animation.Rotate.StartDelay = float.Parse(theParameters["rotatedelay"], CultureInfo.InvariantCulture);
                                uiview.ShowBehavior.Animation.Rotate.Duration = float.Parse(theParameters["rotateduration"], CultureInfo.InvariantCulture);
                                // Rotate From is always applied and defaults to (0,0,90). To
                                // becomes explicit only when at least one rotate 'to' value is
                                // given, with missing axes set to 0.
                                uiview.ShowBehavior.Animation.Rotate.From = new Vector3(
                                        float.Parse(theParameters["rotatexfrom"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["rotateyfrom"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["rotatezfrom"], CultureInfo.InvariantCulture));
                                //rotate的尾欄位都無填時，代表play的視角方式
                                if (theParameters["rotatexto"] != null ||
                                    theParameters["rotateyto"] != null ||
                                    theParameters["rotatezto"] != null)
                                {
                                    if (theParameters["rotatexto"] == null) theParameters["rotatexto"] = "0";
                                    if (theParameters["rotateyto"] == null) theParameters["rotateyto"] = "0";
                                    if (theParameters["rotatezto"] == null) theParameters["rotatezto"] = "0";
                                    uiview.ShowBehavior.Animation.Rotate.UseCustomFromAndTo = true;
                                    uiview.ShowBehavior.Animation.Rotate.To = new Vector3(
                                        float.Parse(theParameters["rotatexto"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["rotateyto"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["rotatezto"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    uiview.ShowBehavior.Animation.Rotate.UseCustomFromAndTo = false;
                                }

                                uiview.ShowBehavior.Animation.Rotate.Enabled = true;
                            }
                            else if (ModeArray[i].ToLower() == "Scale".ToLower())
                            {
                                uiview.ShowBehavior.Animation.Scale.StartDelay = float.Parse(theParameters["scaledelay"], CultureInfo.InvariantCulture);
                                uiview.ShowBehavior.Animation.Scale.Duration = float.Parse(theParameters["scaleduration"], CultureInfo.InvariantCulture);
                                uiview.ShowBehavior.Animation.Scale.From = new Vector3(
                                        float.Parse(theParameters["scalexfrom"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["scaleyfrom"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["scalezfrom"], CultureInfo.InvariantCulture));
                                // Missing scale 'to' components default to 1 rather than 0, e.g.
                                // 'scalexto=2' gives To (2,1,1).
                                if (theParameters["scalexto"] != null ||
                                    theParameters["scaleyto"] != null ||
                                    theParameters["scalezto"] != null)
                                {
                                    if (theParameters["scalexto"] == null) theParameters["scalexto"] = "1";
                                    if (theParameters["scaleyto"] == null) theParameters["scaleyto"] = "1";
                                    if (theParameters["scalezto"] == null) theParameters["scalezto"] = "1";
                                    uiview.ShowBehavior.Animation.Scale.UseCustomFromAndTo = true;
                                    uiview.ShowBehavior.Animation.Scale.To = new Vector3(
                                        float.Parse(theParameters["scalexto"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["scaleyto"], CultureInfo.InvariantCulture),
                                        float.Parse(theParameters["scalezto"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    uiview.ShowBehavior.Animation.Scale.UseCustomFromAndTo = false;
                                }
                                uiview.ShowBehavior.Animation.Scale.Enabled = true;
                            }
                            else if (ModeArray[i].ToLower() == "Fade".ToLower())
                            {
                                uiview.ShowBehavior.Animation.Fade.StartDelay = float.Parse(theParameters["fadedelay"], CultureInfo.InvariantCulture);
                                uiview.ShowBehavior.Animation.Fade.Duration = float.Parse(theParameters["fadeduration"], CultureInfo.InvariantCulture);
                                uiview.ShowBehavior.Animation.Fade.From = float.Parse(theParameters["fadefrom"], CultureInfo.InvariantCulture);
                                // Fade From always applies, defaulting to 0. A fadeto value
                                // switches to an explicit target.
                                if (theParameters["fadeto"] != null)
                                {
                                    uiview.ShowBehavior.Animation.Fade.UseCustomFromAndTo = true;
                                    uiview.ShowBehavior.Animation.Fade.To = float.Parse(theParameters["fadeto"], CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    uiview.ShowBehavior.Animation.Fade.UseCustomFromAndTo = false;
                                }
                                uiview.ShowBehavior.Animation.Fade.Enabled = true;
                            }
                        }


                        // Replaces the show-finished callback with one that does nothing.
                        uiview.ShowBehavior.OnFinished.Action = (go) =>
                        {
                        };

                    }
                    catch (System.Exception e)
                    {
                        // Logged together with the exception text; Awake then carries on with
                        // position and scale.
                        string str = e.ToString() + "\nDialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }


                    //設定位置
                    if (theParameters["tag"] != null && tagLoopInt != -1)
                    {
                        // A tag= parameter takes precedence over posx/posy/posz. GetSubject
                        // resolves the parameter at the recorded index, and that object's world
                        // position is copied.
                        Transform moveObj = GetSubject(tagLoopInt);
                        if (moveObj != null)
                        {
                            // The move targets the MarkToGetGroupObj child when one exists
                            // anywhere under the instance, otherwise the instance root. The same
                            // choice is made again for coordinates and for scale.
                            MarkToGetGroupObj markObj = createObj.transform.GetComponentInChildren<MarkToGetGroupObj>();
                            Transform createMarkObj = markObj != null ? markObj.transform : null;
                            if (createMarkObj == null)
                            {
                                createMarkObj = createObj.transform;
                            }
                            createMarkObj.transform.position = moveObj.position;
                        }
                        else
                        {
                            string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的第" + (tagLoopInt + 1) + "個參數輸入錯:" + theParameters["tag"] + "[tag找不到]";
                            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(str);
                        }
                    }
                    else if (theParameters["posx"] != null || theParameters["posy"] != null || theParameters["posz"] != null)
                    {
                        // Missing coordinates default to 0. The three values are parsed in order,
                        // and the first one that fails is reported, leaving the position
                        // unchanged.
                        if (theParameters["posx"] == null) theParameters["posx"] = "0";
                        if (theParameters["posy"] == null) theParameters["posy"] = "0";
                        if (theParameters["posz"] == null) theParameters["posz"] = "0";

                        float xpos = 0, ypos = 0, zpos = 0;
                        if (float.TryParse(theParameters["posx"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out xpos))
                        {
                            if (float.TryParse(theParameters["posy"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ypos))
                            {
                                if (float.TryParse(theParameters["posz"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out zpos))
                                {
                                    MarkToGetGroupObj markObj = createObj.transform.GetComponentInChildren<MarkToGetGroupObj>();
                                    Transform createMarkObj = markObj != null ? markObj.transform : null;
                                    if (createMarkObj == null)
                                    {
                                        createMarkObj = createObj.transform;
                                    }
                                    // The offset is read in the instance's local space, so the
                                    // instance's transform rotates and scales it. With a root
                                    // lossy scale of 1, posx=100 lands 100 units along its local
                                    // x. This runs before the scale step, so a scale parameter
                                    // does not change the offset.
                                    createMarkObj.transform.position = createObj.transform.TransformPoint(new Vector3(xpos, ypos, zpos));
                                }
                                else
                                {
                                    string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的PosZ坐標位置參數輸入錯:" + theParameters["posz"] + "[不是數字]";
                                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                    Debug.LogError(str);
                                }
                            }
                            else
                            {
                                string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的PosY坐標位置參數輸入錯:" + theParameters["posy"] + "[不是數字]";
                                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(str);
                            }
                        }
                        else
                        {
                            string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的PosX坐標位置參數輸入錯:" + theParameters["posx"] + "[不是數字]";
                            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(str);
                        }


                    }

                    //設定大小
                    if (theParameters["scale"] != null || theParameters["scalex"] != null | theParameters["scaley"] != null | theParameters["scalez"] != null)
                    {
                        // Scaling runs when scale or any single-axis value is given. A uniform
                        // scale overrides scalex, scaley and scalez.
                        float scaleF = 1;
                        if (theParameters["scale"] != null)
                        {
                            if (float.TryParse(theParameters["scale"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out scaleF))
                            {
                                // A negative uniform scale flips only x: 'scale=-1.5' gives (-1.5,
                                // 1.5, 1.5), while 'scale=2' gives (2, 2, 2).
                                if (scaleF < 0)
                                {
                                    theParameters["scalex"] = theParameters["scale"];
                                    // Invariant culture keeps the decimal point, so the TryParse
                                    // below reads the value back.
                                    theParameters["scaley"] = (scaleF * -1).ToString(CultureInfo.InvariantCulture);
                                    theParameters["scalez"] = (scaleF * -1).ToString(CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    theParameters["scalex"] = theParameters["scale"];
                                    theParameters["scaley"] = theParameters["scale"];
                                    theParameters["scalez"] = theParameters["scale"];
                                }
                            }
                            else
                            {
                                string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的Scale參數輸入錯:" + theParameters["scale"] + "[不是數字]";
                                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(str);
                            }
                        }
                        else
                        {
                            // Without a uniform scale, unspecified axes default to 1, so
                            // 'scaley=0.5' gives (1, 0.5, 1).
                            if (theParameters["scalex"] == null) theParameters["scalex"] = "1";
                            if (theParameters["scaley"] == null) theParameters["scaley"] = "1";
                            if (theParameters["scalez"] == null) theParameters["scalez"] = "1";
                        }


                        float xscale = 1, yscale = 1, zscale = 1;
                        // Axes are parsed in x, y, z order. The first failure is reported and
                        // localScale stays as it was.
                        if (float.TryParse(theParameters["scalex"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out xscale))
                        {
                            if (float.TryParse(theParameters["scaley"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out yscale))
                            {
                                if (float.TryParse(theParameters["scalez"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out zscale))
                                {
                                    MarkToGetGroupObj markObj = createObj.transform.GetComponentInChildren<MarkToGetGroupObj>();
                                    Transform createMarkObj = markObj != null ? markObj.transform : null;
                                    if (createMarkObj == null)
                                    {
                                        createMarkObj = createObj.transform;
                                    }
                                    // Sets localScale on the same target chosen for positioning:
                                    // the MarkToGetGroupObj child or the root.
                                    createMarkObj.localScale = new Vector3(xscale, yscale, zscale);
                                }
                                else
                                {
                                    string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的scaleZ參數輸入錯:" + theParameters["scalez"] + "[不是數字]";
                                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                    Debug.LogError(str);
                                }
                            }
                            else
                            {
                                string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的scaleY參數輸入錯:" + theParameters["scaley"] + "[不是數字]";
                                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(str);
                            }
                        }
                        else
                        {
                            string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的scaleX參數輸入錯:" + theParameters["scalex"] + "[不是數字]";
                            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(str);
                        }
                    }

                    // Transparency goes on the instance root, after position and scale have been
                    // applied.
                    if (isSetTransparentInCreate)
                    {
                        CanvasGroup tempCG = createObj.GetComponent<CanvasGroup>();
                        if (tempCG == null) tempCG = createObj.AddComponent<CanvasGroup>();
                        tempCG.alpha = 0;
                    }
                    // Sorting comes from a Canvas on the subject's parent. The subject's sibling
                    // index is added, so a subject later among its siblings gets a higher order.
                    Canvas tempSetObjCanvas = setObj.transform.parent.GetComponent<Canvas>();
                    if (tempSetObjCanvas != null)
                    {
                        sortingLayer = tempSetObjCanvas.sortingOrder + setObj.transform.GetSiblingIndex();
                        sortingLayerName = tempSetObjCanvas.sortingLayerName;
                    }
                    else
                    {
                        // The text 'null' is a marker that tells SortLayer to leave every Canvas
                        // as it is.
                        sortingLayerName = "null";

                    }

                }
                else
                {
                    // Reached when fileName is still null after reading parameter 1.
                    string str2 = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未使用第1個參數";
                    GlobalFuncs.SystemMsgAddWords(str2, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str2);

                }
            }
            else
            {
                // Reached when parameter 0 does not resolve to an object; nothing is created or
                // removed.
                string str = "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
            }
        }


        /// <summary>
        /// Coroutine started by Start with the values computed in Awake; its parameters shadow the
        /// fields of the same names. It activates the subject and waits for the end of the frame.
        /// Then it gives every Canvas under the instance the recorded sorting layer and order. Stop
        /// is called afterwards whether or not sorting succeeded.
        /// </summary>
        IEnumerator SortLayer(string sortingLayerName, int sortingLayer)
        {
            // Runs synchronously inside StartCoroutine, so the subject is active before
            // FinishAddFunc is called.
            setObj.SetActive(true);

            // Sorting is applied only after the rest of the frame has run, including
            // FinishAddFunc.
            yield return new WaitForEndOfFrame();
            try
            {
                // GetComponentsInChildren includes the root and, by default, only active objects.
                // When createObj is null this throws, and the catch reports it.
                Canvas[] childCanvasArray = createObj.GetComponentsInChildren<Canvas>();
                for (int i = 0; i < childCanvasArray.Length; i++)
                {
                    if (sortingLayerName != "null")
                    {
                        // Skipped entirely when Awake stored the 'null' marker, leaving each
                        // Canvas with its own settings.
                        childCanvasArray[i].overrideSorting = true; //Canvas使用設定的層數，接近變成不隸屬於RenderTexture Canvas，算是一種嵌入式Canvas之類的效果吧
                        childCanvasArray[i].sortingLayerName = sortingLayerName;
                        childCanvasArray[i].sortingOrder = sortingLayer;
                    }
                }

            }
            catch (Exception e)
            {
                // The report needs an active conversation for its title; without one the failure
                // is not logged.
                if (DialogueManager.CurrentConversationState != null)
                {
                    string str = e.ToString() + "\nDialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式時可能發生createObj不存在(原因未知)而要Set的物件為:" + GetParameter(1);
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);

                }
            }

            // Ends this sequencer command; it runs after the sorting attempt whether or not an
            // error occurred.
            Stop();
        }

        /// <summary>
        /// Unity calls Start after Awake, so createObj and the sorting values are already set.
        /// FinishAddFunc runs in this same call, after the coroutine's first yield.
        /// </summary>
        protected void Start()
        {
            StartCoroutine(SortLayer(sortingLayerName, sortingLayer));
            FinishAddFunc();
        }


    }
}

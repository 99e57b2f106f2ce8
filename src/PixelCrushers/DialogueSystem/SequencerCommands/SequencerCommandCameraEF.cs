/*
 * Switches one of several camera filter effects on the main camera on or off as a Dialogue System
 * sequencer command, mostly by fading a filter property with DOTween. Awake caches each filter
 * component from Camera.main, and Start merges the command's key=value parameters over built-in
 * defaults, parses the numeric ones and picks the effect by its name value. Opening sets the
 * effect's driving property to a start value, enables the component and tweens toward the open
 * value; closing tweens back, and an OnComplete handler disables the component. Stop is called at
 * the end of Start, so the command ends at once while the tweens keep running.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GlobalValues;
using System.Text.RegularExpressions;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    ///format: CameraEF(name=CEF_Digital_1,fadeduration=0.2);
    [AddComponentMenu("")] // Hides tihs component from the Component Menu in the Editor.
    public class SequencerCommandCameraEF : SequencerCommand
    {
        /// <summary>
        /// Class name with the "SequencerCommand" part split off, used only to identify the command
        /// in error messages.
        /// </summary>
        private string commandName;
        /// <summary>
        /// Parameter values keyed by lower-case name. Start seeds it with defaults, and the command
        /// can only overwrite keys already present.
        /// </summary>
        private Dictionary<string, string> varDict = new Dictionary<string, string>();
        /// <summary>
        /// Filter components cached from the main camera. Effect names that drive two filters, such
        /// as CEF_Digital_1 and CEF_Scan_1, use the _0 and _1 fields together.
        /// </summary>
        private CameraFilterPack_AAA_SuperComputer CEF_Digital_1_0;
        private CameraFilterPack_TV_Chromatical CEF_Digital_1_1;
        private CameraFilterPack_AAA_SuperHexagon CEF_Digital_2_0;
        private CameraFilterPack_FX_Screens CEF_Digital_3_0;
        private CameraFilterPack_Colors_Adjust_PreFilters CEF_Gray_1_0;
        private CameraFilterPack_Drawing_Paper3 CEF_Draw_1_0;
        private CameraFilterPack_Real_VHS CEF_Glitch_1_0;
        private CameraFilterPack_FX_Glitch1 CEF_Glitch_2_0;
        private CameraFilterPack_FX_Glitch3 CEF_Glitch_3_0;
        private CameraFilterPack_TV_WideScreenHorizontal CEF_WideScreen_1_0;
        private CameraFilterPack_FX_Spot CEF_Spot_1_0;
        private CameraFilterPack_NightVision_4 CEF_Scan_1_0;
        private CameraFilterPack_TV_ARCADE_2 CEF_Scan_1_1;
        private CameraFilterPack_FX_EarthQuake CEF_Shake_1_0;
        private CameraFilterPack_TV_Tiles CEF_Tile_1_0;

        /// <summary>
        /// Awake runs before Start, so these lookups are ready when the command is read. A filter
        /// missing from the main camera leaves its field null, and Start uses the fields without
        /// null checks.
        /// </summary>
        void Awake()
        {
            CEF_Digital_1_0 = Camera.main.GetComponent<CameraFilterPack_AAA_SuperComputer>();
            CEF_Digital_1_1 = Camera.main.GetComponent<CameraFilterPack_TV_Chromatical>();
            CEF_Digital_2_0 = Camera.main.GetComponent<CameraFilterPack_AAA_SuperHexagon>();
            CEF_Digital_3_0 = Camera.main.GetComponent<CameraFilterPack_FX_Screens>();
            CEF_Gray_1_0 = Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_PreFilters>();
            CEF_Glitch_1_0 = Camera.main.GetComponent<CameraFilterPack_Real_VHS>();
            CEF_Draw_1_0 = Camera.main.GetComponent<CameraFilterPack_Drawing_Paper3>();
            CEF_Glitch_2_0 = Camera.main.GetComponent<CameraFilterPack_FX_Glitch1>();
            CEF_Glitch_3_0 = Camera.main.GetComponent<CameraFilterPack_FX_Glitch3>();
            CEF_WideScreen_1_0 = Camera.main.GetComponent<CameraFilterPack_TV_WideScreenHorizontal>();
            CEF_Spot_1_0 = Camera.main.GetComponent<CameraFilterPack_FX_Spot>();
            CEF_Scan_1_0 = Camera.main.GetComponent<CameraFilterPack_NightVision_4>();
            CEF_Scan_1_1 = Camera.main.GetComponent<CameraFilterPack_TV_ARCADE_2>();
            CEF_Shake_1_0 = Camera.main.GetComponent<CameraFilterPack_FX_EarthQuake>();
            CEF_Tile_1_0 = Camera.main.GetComponent<CameraFilterPack_TV_Tiles>();
        }

        public void Start()
        {
            string[] Command_Splite;
            // For the class name SequencerCommandCameraEF the split yields an empty string and
            // "CameraEF", and the last element is taken.
            Command_Splite = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = Command_Splite[Command_Splite.Length - 1];

            // Defaults are added here rather than in the field initializer. Start runs once per
            // component, so Add never meets an existing key.
            varDict.Add("name", "");
            varDict.Add("close", "0");
            varDict.Add("fadeduration", "0.2");
            varDict.Add("widescreen_1_size", "0.53");
            varDict.Add("widescreen_1_smooth", "0.001");
            varDict.Add("spot_1_radius", "-0.2");
            varDict.Add("shake_1_x", "0.008");
            varDict.Add("shake_1_y", "0.008");
            varDict.Add("digital_3_tiles", "50");
            // The parameter count comes from splitting the raw parameter string on commas, and
            // each one is then read by index.
            int jmax = GetParameters().Split(',').Length;
            for (int j = 0; j < jmax; j++)
            {
                // Only the key is lower-cased, so values keep their case. For name=CEF_Spot_1 the
                // key is "name" and the value "CEF_Spot_1".
                string[] setVar = GetParameter(j).Split('=');
                string temp_varName = setVar[0].ToLower();
                if (varDict.ContainsKey(temp_varName))
                {
                    // Unknown keys are skipped. A repeated key keeps the last value given.
                    varDict[temp_varName] = setVar[1];
                }
            }
            try
            {
                // All seven numbers are parsed before the effect is chosen, so a malformed value
                // in any of them, even one the chosen effect ignores, sends control to the catch
                // block and no effect starts. The invariant culture makes "0.2" parse with a dot
                // on any system locale.
                float CEFTime = float.Parse(varDict["fadeduration"], CultureInfo.InvariantCulture);
                float CEFSize = float.Parse(varDict["widescreen_1_size"], CultureInfo.InvariantCulture);
                float CEFSmooth = float.Parse(varDict["widescreen_1_smooth"], CultureInfo.InvariantCulture);
                float CEFRadius = float.Parse(varDict["spot_1_radius"], CultureInfo.InvariantCulture);
                float CEFShakeX = float.Parse(varDict["shake_1_x"], CultureInfo.InvariantCulture);
                float CEFShakeY = float.Parse(varDict["shake_1_y"], CultureInfo.InvariantCulture);
                float CEFdigital_3Tiles = float.Parse(varDict["digital_3_tiles"], CultureInfo.InvariantCulture);
                // Names compare case-insensitively, so cef_digital_1 selects the same effect.
                if (varDict["name"].ToLower() == "CEF_Digital_1".ToLower())
                {
                    // Only the exact string "1" closes. Any other value, the default "0" included,
                    // opens.
                    if (varDict["close"] != "1")
                    {
                        // Each property is also set to its start value right away, so the filter
                        // is enabled at that value rather than whatever was left from an earlier
                        // use.
                        DOTween.To(x => CEF_Digital_1_0.Shape = x, 0.0f, 1f, CEFTime);
                        DOTween.To(x => CEF_Digital_1_1.Fade = x, 0.0f, 1f, CEFTime);
                        CEF_Digital_1_0.Shape = 0.0f;
                        CEF_Digital_1_1.Fade = 0.0f;
                        CEF_Digital_1_0.enabled = true;
                        CEF_Digital_1_1.enabled = true;
                    }
                    else
                    {
                        // Fading out runs from the open value 1 back to 0, and the handlers
                        // disable each filter only once its own tween finishes.
                        DOTween.To(x => CEF_Digital_1_0.Shape = x, 1f, 0.0f, CEFTime).OnComplete(CEF_Digital_1_0OnComplete);
                        DOTween.To(x => CEF_Digital_1_1.Fade = x, 1f, 0.0f, CEFTime).OnComplete(CEF_Digital_1_1OnComplete);
                    }

                }
                else if(varDict["name"].ToLower() == "CEF_Digital_2".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        DOTween.To(x => CEF_Digital_2_0._AlphaHexa = x, 0.0f, 1f, CEFTime);
                        CEF_Digital_2_0._AlphaHexa = 0.0f;
                        CEF_Digital_2_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Digital_2_0._AlphaHexa = x, 1f, 0.0f, CEFTime).OnComplete(CEF_Digital_2_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Digital_3".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        // This effect slides in by moving PosX from -1 to 0. Tiles comes from the
                        // digital_3_tiles parameter, 50 by default.
                        DOTween.To(x => CEF_Digital_3_0.PosX = x, -1f, 0.0f, CEFTime);
                        CEF_Digital_3_0.Tiles = CEFdigital_3Tiles;
                        CEF_Digital_3_0.PosX = -1f;
                        CEF_Digital_3_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Digital_3_0.PosX = x, 0.0f, -1f, CEFTime).OnComplete(CEF_Digital_3_0OnComplete);
                    }
                }
                else if (varDict["name"].ToLower() == "CEF_Gray_1".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        DOTween.To(x => CEF_Gray_1_0.FadeFX = x, 0.0f, 1f, CEFTime);
                        CEF_Gray_1_0.FadeFX = 0.0f;
                        CEF_Gray_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Gray_1_0.FadeFX = x, 1f, 0.0f, CEFTime).OnComplete(CEF_Gray_1_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Glitch_1".ToLower())
                {
                    // This effect is switched on or off directly with no tween, so fadeduration
                    // has no effect on it.
                    if (varDict["close"] != "1")
                    {
                        CEF_Glitch_1_0.enabled = true;
                    }
                    else
                    {
                        CEF_Glitch_1_0.enabled = false;
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Draw_1".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        DOTween.To(x => CEF_Draw_1_0.Fade_With_Original = x, 0.0f, 1f, CEFTime);
                        CEF_Draw_1_0.Fade_With_Original = 0.0f;
                        CEF_Draw_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Draw_1_0.Fade_With_Original = x, 1f, 0.0f, CEFTime).OnComplete(CEF_Draw_1_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Glitch_2".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        // The open level is fixed at 0.044 here and 0.061 for CEF_Glitch_3, and
                        // each close tween starts from that same constant.
                        DOTween.To(x => CEF_Glitch_2_0.Glitch = x, 0.0f, 0.044f, CEFTime);
                        CEF_Glitch_2_0.Glitch = 0.0f;
                        CEF_Glitch_2_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Glitch_2_0.Glitch = x, 0.044f, 0.0f, CEFTime).OnComplete(CEF_Glitch_2_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Glitch_3".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        DOTween.To(x => CEF_Glitch_3_0._Glitch = x, 0.0f, 0.061f, CEFTime);
                        CEF_Glitch_3_0._Glitch = 0.0f;
                        CEF_Glitch_3_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Glitch_3_0._Glitch = x, 0.061f, 0.0f, CEFTime).OnComplete(CEF_Glitch_3_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_WideScreen_1".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        // Size narrows from 0.8 to widescreen_1_size, 0.53 by default, while
                        // Smooth moves from 0.001 to widescreen_1_smooth.
                        DOTween.To(x => CEF_WideScreen_1_0.Size = x, 0.8f, CEFSize, CEFTime);
                        DOTween.To(x => CEF_WideScreen_1_0.Smooth = x, 0.001f, CEFSmooth, CEFTime);
                        CEF_WideScreen_1_0.Size = 0.8f;
                        CEF_WideScreen_1_0.enabled = true;
                    }
                    else
                    {
                        // Closing starts from the current Size, so it stays smooth even if the
                        // opening tween has not finished. Smooth is not tweened back.
                        DOTween.To(x => CEF_WideScreen_1_0.Size = x, CEF_WideScreen_1_0.Size, 0.8f, CEFTime).OnComplete(CEF_WideScreen_1_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Spot_1".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        // Radius shrinks from 0.8 to spot_1_radius, -0.2 by default, and closing
                        // returns it from its current value to 0.8.
                        DOTween.To(x => CEF_Spot_1_0.Radius = x, 0.8f, CEFRadius, CEFTime);
                        CEF_Spot_1_0.Radius = 0.8f;
                        CEF_Spot_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Spot_1_0.Radius = x, CEF_Spot_1_0.Radius, 0.8f, CEFTime).OnComplete(CEF_Spot_1_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Scan_1".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        // The two filters fade to different open levels, 0.135 and 0.5. The close
                        // branch and both handlers reuse those same numbers.
                        DOTween.To(x => CEF_Scan_1_0.FadeFX = x, 0.0f, 0.135f, CEFTime);
                        DOTween.To(x => CEF_Scan_1_1.Fade = x, 0.0f, 0.5f, CEFTime);
                        CEF_Scan_1_0.FadeFX = 0.0f;
                        CEF_Scan_1_1.Fade = 0.0f;
                        CEF_Scan_1_0.enabled = true;
                        CEF_Scan_1_1.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Scan_1_0.FadeFX = x, 0.135f, 0.0f, CEFTime).OnComplete(CEF_Scan_1_0OnComplete);
                        DOTween.To(x => CEF_Scan_1_1.Fade = x, 0.5f, 0.0f, CEFTime).OnComplete(CEF_Scan_1_1OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Shake_1".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        // Shake amplitude is set at once from shake_1_x and shake_1_y, 0.008 each
                        // by default, and only Speed is tweened, from 0 to 15.
                        DOTween.To(x => CEF_Shake_1_0.Speed = x, 0.0f, 15f, CEFTime);
                        CEF_Shake_1_0.X = CEFShakeX;
                        CEF_Shake_1_0.Y = CEFShakeY;
                        CEF_Shake_1_0.Speed = 0.0f;
                        CEF_Shake_1_0.enabled = true;
                    }
                    else
                    {
                        DOTween.To(x => CEF_Shake_1_0.Speed = x, 15f, 0.0f, CEFTime).OnComplete(CEF_Shake_1_0OnComplete);
                    }
                }
                else if(varDict["name"].ToLower() == "CEF_Tile_1".ToLower())
                {
                    if (varDict["close"] != "1")
                    {
                        DOTween.To(x => CEF_Tile_1_0.Fade = x, 0.0f, 1f, CEFTime);
                        CEF_Tile_1_0.Fade = 0.0f;
                        CEF_Tile_1_0.enabled = true;
                    }
                    else
                    {
                        // Closing fades from the current Fade value, unlike the opening tween,
                        // which always starts from 0.
                        DOTween.To(x => CEF_Tile_1_0.Fade = x, CEF_Tile_1_0.Fade, 0.0f, CEFTime).OnComplete(CEF_Tile_1_0OnComplete);
                    }

                }
                else
                {
                    // The message names the current conversation's title, the current entry ID,
                    // this command's name and the unknown effect name. It goes both to the in-game
                    // system messages and to the Unity log.
                    string errorStr = "\n" + "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "裡name=輸入不存在的特效名字:" + varDict["name"];
                    GlobalFuncs.SystemMsgAddWords(errorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(errorStr);
                }
            }
            catch (System.Exception e)
            {
                // Reached when any parse fails or any other step inside the try throws. The
                // exception text comes first, followed by the same conversation and entry details.
                string errorStr = e.ToString() + "\n" + "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                GlobalFuncs.SystemMsgAddWords(errorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(errorStr);
            }
            // Stop is called whether or not an effect started. The tweens are not linked to this
            // component, so they keep playing and run their OnComplete handlers after the command
            // has ended.
            Stop();
        }

        /// <summary>
        /// Runs when the fade-out tween ends. It disables the filter and puts Shape back to its
        /// open value of 1, so the filter is left at full strength while disabled.
        /// </summary>
        private void CEF_Digital_1_0OnComplete()
        {
            CEF_Digital_1_0.enabled = false;
            CEF_Digital_1_0.Shape = 1f;
        }
        private void CEF_Digital_1_1OnComplete()
        {
            CEF_Digital_1_1.enabled = false;
            CEF_Digital_1_1.Fade = 1f;
        }
        private void CEF_Digital_2_0OnComplete()
        {
            CEF_Digital_2_0.enabled = false;
            CEF_Digital_2_0._AlphaHexa = 1f;
        }
        /// <summary>
        /// Restores Tiles to its default of 50 and PosX to the open position 0, undoing what the
        /// open branch set.
        /// </summary>
        private void CEF_Digital_3_0OnComplete()
        {
            CEF_Digital_3_0.enabled = false;
            CEF_Digital_3_0.Tiles = 50f;
            CEF_Digital_3_0.PosX = 0f;
        }
        /// <summary>
        /// No value is reset here, because the open branch always sets FadeFX to 0 before enabling.
        /// </summary>
        private void CEF_Gray_1_0OnComplete()
        {
            CEF_Gray_1_0.enabled = false;
        }
        private void CEF_Draw_1_0OnComplete()
        {
            CEF_Draw_1_0.enabled = false;
        }
        private void CEF_Glitch_2_0OnComplete()
        {
            CEF_Glitch_2_0.enabled = false;
        }
        private void CEF_Glitch_3_0OnComplete()
        {
            CEF_Glitch_3_0.enabled = false;
        }
        private void CEF_WideScreen_1_0OnComplete()
        {
            CEF_WideScreen_1_0.enabled = false;
        }
        private void CEF_Spot_1_0OnComplete()
        {
            CEF_Spot_1_0.enabled = false;
        }
        /// <summary>
        /// Puts FadeFX back to 0.135, the same level the open tween reaches.
        /// </summary>
        private void CEF_Scan_1_0OnComplete()
        {
            CEF_Scan_1_0.enabled = false;
            CEF_Scan_1_0.FadeFX = 0.135f;
        }
        private void CEF_Scan_1_1OnComplete()
        {
            CEF_Scan_1_1.enabled = false;
            CEF_Scan_1_1.Fade = 0.5f;
        }
        /// <summary>
        /// Leaves Speed at 15, the open value. X and Y are kept until the next open sets them again
        /// from the parameters.
        /// </summary>
        private void CEF_Shake_1_0OnComplete()
        {
            CEF_Shake_1_0.enabled = false;
            CEF_Shake_1_0.Speed = 15f;
        }
        private void CEF_Tile_1_0OnComplete()
        {
            CEF_Tile_1_0.enabled = false;
            CEF_Tile_1_0.Fade = 1f;
        }
    }
}

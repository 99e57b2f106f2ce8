/*
 * Holds process-wide references to the game's UI objects and loaded assets as static members of
 * one class. The class has no methods. Plain string-keyed Dictionary caches hold loaded role,
 * animation, sprite, prefab, text-table, data, material, equipment and audio assets. Enum-keyed
 * SerializableDictionaryBase subclasses map each screen's fixed set of slots to objects, mostly
 * GameObjects. These screens include the start menu, main panel, job, equipment, invention, AVG
 * dialogue, tutorial and ending. Because every field is static, a value one component writes is
 * seen by every other, and no scene owns it. Only LoadTaskList, the string-keyed caches,
 * MsgBoxObjsDict and LoadPanelObjsDict start with an instance; every other reference is null until
 * assigned, so readers depend on that assignment running first.
 */
using PixelCrushers.DialogueSystem;
using RotaryHeart.Lib.SerializableDictionary;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.ResourceManagement.AsyncOperations;
using PixelCrushers;
using Doozy.Engine.Soundy;
using UnityEngine.AddressableAssets;


namespace GlobalValues
{
    /// <summary>
    /// Every member declared inside is static or a nested type, so an instance of the class would
    /// carry no state; everything is reached as GameObjs.Member. The nested types are used the same
    /// way, for example GameObjs.UITextObjsDict_ENUM.
    /// </summary>
    public class GameObjs
    {
        // For Addressables
        public static List<AsyncOperationHandle> LoadTaskList = new List<AsyncOperationHandle>();


        // 起動時Logoパネル
        public static GameObject LogoLoadPanelObj;

        // シーン遷移時のロードパネル
        public static GameObject AllSceneLoadingPanel;

        // シーンのローダー
        public static GameObject SceneLoaderObj;

        /// <summary>
        /// PixelCrushers TextTable for UI strings; it has no initializer, so any lookup before it
        /// is assigned dereferences null.
        /// </summary>
        public static TextTable UITextTable;

        // AVG用変数      
        public static Dictionary<string, GameObject> AVGRoleResLoadDic = new Dictionary<string, GameObject>();
        /// <summary>
        /// Kept separate from AVGRoleResLoadDic, so a key present in one dictionary is not
        /// guaranteed to exist in the other; check each before reading.
        /// </summary>
        public static Dictionary<string, GameObject> AVGRolePosDict = new Dictionary<string, GameObject>();


        // 折り紙アニメ用変数
        public static Dictionary<string, GameObject> AnimeResLoadDic = new Dictionary<string, GameObject>();

        /// <summary>
        /// Like the other string-keyed caches here, this is a plain Dictionary with the default
        /// ordinal, case-sensitive comparer. Reading a missing key through the indexer throws
        /// KeyNotFoundException. Calling Add with a key already present throws ArgumentException.
        /// TryGetValue or ContainsKey avoids both cases. Assigning through the indexer silently
        /// replaces an existing entry.
        /// </summary>
        public static Dictionary<string , Sprite > SprResLoadDic = new Dictionary<string , Sprite>();

        /// <summary>
        /// Stores prefab assets, not scene instances; a stored entry has to be instantiated before
        /// it appears in a scene.
        /// </summary>
        public static Dictionary<string , GameObject > PrefabResLoadDic = new Dictionary<string , GameObject>();

        public static Dictionary<string , TextTable > TextTableResLoadDic = new Dictionary<string , TextTable>();

        /// <summary>
        /// Stores the TextAsset itself, not parsed content, so each reader gets raw text or bytes
        /// from the asset and does its own parsing.
        /// </summary>
        public static Dictionary<string , TextAsset > DataResLoadDic = new Dictionary<string , TextAsset>();

        /// <summary>
        /// Material references held as assets are shared, so changing a property on one of these
        /// affects every renderer that uses the same material.
        /// </summary>
        public static Dictionary<string , Material > MaterialResLoadDic = new Dictionary<string , Material>();

        public static Dictionary<string, GameObject> EquipmentResLoadDic = new Dictionary<string, GameObject>();

        public static Dictionary<string, AudioClip> AudioResLoadDic = new Dictionary<string, AudioClip>();

        /// <summary>
        /// Explicitly null at start; any call through it needs a prior assignment or a null check.
        /// </summary>
        public static SoundyController AudioBGMCtrl = null;

        /// <summary>
        /// Also null at start; nothing in this class sets it.
        /// </summary>
        public static Canvas MainCanvas = null;
        






  #region 画面操作可能（menuから操作）

    #region ロゴ画面とスタート画面

        // ロゴ
        public static GameObject LogoObj;

        // スタート画面
        public static GameObject StartMenuObj;

        // スタート画面のロードパネル
        public static GameObject StartMenuLoadPanelObj;
        // スタート画面のロードパネル
        public static GameObject StartMenuLoadConfirmPanelObj;
        
        
        #region SerializableDictionaryBase用Enum宣言

        // statemenu UI Text対応enum 辞書型
        public enum StartMenuUITextObjsDict_ENUM
        {
            /// <summary>
            /// Same-named members of this enum and UITextObjsDict_ENUM are separate values of
            /// separate types. Setting_SliderText_TalkFrame_Alpha_1 is 0 here but 39 there, so a
            /// value cannot be cast from one enum to the other. Unity stores enum values as their
            /// underlying integers, so wherever one of these dictionary types is serialized,
            /// inserting or reordering members shifts existing keys. New members belong at the end.
            /// </summary>
            Setting_SliderText_TalkFrame_Alpha_1,
            Setting_SliderText_TalkFrame_Alpha_2,
            Setting_SliderText_TalkSpeed_1,
            Setting_SliderText_TalkSpeed_2,
            Text_Btn_Reset,
            Textmesh_LG,
            Textmesh_screen,
            Textmesh_dialogue,
            Textmesh_showSpeed,
            Textmesh_resolution,
            Textmesh_volume,
            Textmesh_BGM,
            Textmesh_sound,
            Textmesh_example,
            Textmesh_backtostart,
            Textmesh_end,
            Textmesh_set,
            Textmesh_save,
            Textmesh_load,
            Textmesh_setting_title,
            Text_Btn_GameStart,   
            Text_Btn_GameStartLoad,   
            Text_Btn_Memory,   
            Text_Btn_Members,   
            Text_Btn_GameStartExit,   
            Text_Btn_GameStartSetting,   
            Textmesh_confirm_ending_Game,
            Textmesh_ReturnStartMenu_Yes,   
            Textmesh_ReturnStartMenu_No,   
            StartMenu_Load_Title,
            StartMenu_Load_Return,
            Textmesh_Load_Yes,
            Textmesh_Load_No,
            Text_Btn_GameStart2,
            PassOnceStartMenuMessage,
            /// <summary>
            /// These three members are the last ones, with values 35, 36 and 37; appending them
            /// left every earlier value unchanged.
            /// </summary>
            Setting_SliderText_AutoWaitSpeed_1,
            Setting_SliderText_AutoWaitSpeed_2,
            Textmesh_dialogue_AutoWaitSpeed
        }
        
        
        /// <summary>
        /// Four slots with values 0 to 3. The trailing comma after Panel_SliderShow_CG is legal C#
        /// and adds no member.
        /// </summary>
        public enum AlbumObjsDict_ENUM
        {
            PanelAlbum,
            PanelMemory,
            PanelCG,
            Panel_SliderShow_CG,
        }
        #endregion
        
        
        #region SerializableDictionaryBase用 Dictクラス宣言

        // StartMenu_UITextの辞書型

        [Serializable]
        public class StartMenuUITextObjsDictClass : SerializableDictionaryBase<StartMenuUITextObjsDict_ENUM, GameObject>
        {
        }
        
        // Album各物objaの辞書型
        [Serializable]
        public class AlbumObjsDictClass : SerializableDictionaryBase<AlbumObjsDict_ENUM, GameObject>
        {
        }
        

        /// <summary>
        /// Uses TimeAnimeDict_ENUM, which is declared further down; C# member declaration order
        /// does not matter, so this compiles as written.
        /// </summary>
        [Serializable]
        public class TimeAnimeDictClass : SerializableDictionaryBase<TimeAnimeDict_ENUM, GameObject>
        {
        }

        #endregion

        // StartMenu_UITextの辞書型
        public static StartMenuUITextObjsDictClass StartMenuUITextObjsDict;
        
        // Album
        public static AlbumObjsDictClass AlbumObjsDict;
        
        
        /***
         * Debug オブジェクト
         */

        public static GameObject GodModeObj;

        /// <summary>
        /// Like every GameObject field in this class without an initializer, this stays null until
        /// some component assigns it.
        /// </summary>
        public static GameObject SystemMsgScrollViewObj;

        public static GameObject PlayerDataScrollViewObj;

        /**
         * システムメニューボタンの解禁
         */

        public static GameObject PlayerActionMenuBtnUnlockManagerObj;   // 件数取得用Managerオブジェクト

    #endregion



    #region メインゲーム用画面（menusから操作）
        // 上部上のミニアニメオブジェクトListの初期化。+ enum宣言
        public enum TimeAnimeDict_ENUM
        {
            /// <summary>
            /// Six slots, AudioObj = 0 through SoundObj = 5; AudioObj and SoundObj are distinct
            /// keys and need separate entries.
            /// </summary>
            AudioObj,
            Aino,
            Effect1,
            Effect2,
            Effect3,
            SoundObj
        }

        // 上部上のミニアニメオブジェクト

        public static TimeAnimeDictClass TimeAnimeDict;

        // 共通使用オブジェクトの初期化 + enum宣言
        
        [Serializable]
        public class ImageResourceDictClass : SerializableDictionaryBase<ImageResourceDict_ENUM, Sprite >
        {
        }

        /// <summary>
        /// Each empty subclass in this group fixes SerializableDictionaryBase to one enum key type
        /// and GameObject values, giving a concrete [Serializable] type that can be declared as a
        /// field. The enum types they name are declared below.
        /// </summary>
        [Serializable]
        public class UITextObjsDictClass : SerializableDictionaryBase<UITextObjsDict_ENUM, GameObject>
        {
        }

        [Serializable]
        public class MainPanelObjsDictClass : SerializableDictionaryBase<MainPanelObjsDict_ENUM, GameObject>
        {
        }

        [Serializable]
        public class RobotObjsDictClass : SerializableDictionaryBase<RobotObjsDict_ENUM, GameObject>
        {
        }

        [Serializable]
        public class SettingPanelObjsDictClass : SerializableDictionaryBase<SettingPanelObjsDict_ENUM, GameObject>
        {
        }

        [Serializable]
        public class SavePanelObjsDictClass : SerializableDictionaryBase<SavePanelObjsDict_ENUM, GameObject>
        {
        }

        [Serializable]
        public class MsgBoxObjsDictClass : SerializableDictionaryBase<MsgBoxObjsDict_ENUM, GameObject>
        {
        }
        
        /// <summary>
        /// The matching static field, LoadPanelObjsDict, is one of the two enum-keyed dictionaries
        /// created with an instance rather than left null.
        /// </summary>
        [Serializable]
        public class LoadPanelObjsDictClass : SerializableDictionaryBase<LoadPanelObjsDict_ENUM, GameObject>
        {
        }
        


        #region SerializableDictionaryBase用Enum宣言

        // ImageResource辞書型
        public enum ImageResourceDict_ENUM
        {
            /// <summary>
            /// Week1 to Week7 have values 0 to 6, so WeekN equals N - 1. For example, Week3 is 2,
            /// and casting the integer 3 would give Week4.
            /// </summary>
            Week1,
            Week2,
            Week3,
            Week4,
            Week5,
            Week6,
            Week7

        }
        

        // UIText対応enum 辞書型
        public enum UITextObjsDict_ENUM
        {
            /// <summary>
            /// 94 members with values 0 to 93. Job_Rate here is 25, while the member with the same
            /// name in JobPanelObjsDict_ENUM is 11.
            /// </summary>
            AssessmentDay1,
            AssessmentDay2,
            BugsTitle,
            BtnJob,
            BtnEquip,
            BtnBackpack,
            BtnSchedule,
            BtnAdventure,
            BtnInvent,
            InventCost,
            InventBtnExecute,
            InventEquipmentName,
            InventConceptNeed,
            Equipment_Title_Attr,
            Equipment_Title_Skill,
            Equipment_Title_Strength,
            Equipment_Title_Drive,
            Equipment_Title_Calculation,
            Equipment_Title_Performance,
            Equipment_Btn_Back,
            Equipment_Btn_Equip,
            Job_Name,
            Job_Advice,
            Job_Help_Skill,
            Job_Money,
            Job_Rate,
            Job_Btn_Execute,
            Job_Title,
            Job_SubTitle,
            Job_Tip,
            Shop_Btn_Buy,
            BackpackItem_Title,
            BackpackItem_Label_Concept,
            BackpackItem_Label_Item,
            ShopDescriptionTitle,
            BasckpackItemDescriptionTitle,
            BtnHolidayLock,
            Text_InputTitle,
            Placeholder_InputLimit,
            /// <summary>
            /// This run of Setting_ and Textmesh_ names repeats members of
            /// StartMenuUITextObjsDict_ENUM. They are separate keys, so the same on-screen text
            /// object has to be registered in each dictionary that needs it.
            /// </summary>
            Setting_SliderText_TalkFrame_Alpha_1,
            Setting_SliderText_TalkFrame_Alpha_2,
            Setting_SliderText_TalkSpeed_1,
            Setting_SliderText_TalkSpeed_2,
            Text_Btn_Reset,
            Textmesh_LG,
            Textmesh_screen,
            Textmesh_dialogue,
            Textmesh_showSpeed,
            Textmesh_resolution,
            Textmesh_volume,
            Textmesh_BGM,
            Textmesh_sound,
            Textmesh_example,
            Textmesh_backtostart,
            Textmesh_end,
            Textmesh_set,
            Textmesh_save,
            Textmesh_load,
            Textmesh_setting_title,
            AlbumBtnTextMemory,
            AlbumBtnTextCG,
            AlbumBtnTexBackStartMenu,
            AVG_Btn_OK_In_TextInput,
            Textmesh_Load_Yes,
            Textmesh_Load_No,
            Textmesh_confirm_ending_Game,
            Textmesh_ReturnStartMenu_Yes,   
            Textmesh_ReturnStartMenu_No,   
            Job_Bonus_Add_Multiple,
            TextTitle_AVG_Value_Pressure,
            TextTitle_AVG_Value_Synchronize,
            TextTitle_AVG_Value_Popularity,
            TextTitle_AVG_Value_JudgePoint,
            Panel_Schedule_Title,
            Text_InventionPanel_NoData,
            Text_Album_Title,
            QuestDescriptionTitle,
            Text_Assessment_Title,
            Text_Turn_Title,
            Text_Branch_Title,
            Text_Attr_Title,
            Text_ResultBonus_Title,
            Text_ResultAll_Title,
            Text_Click_Here,
            EndDay1,
            EndDay2,
            ReturnStartMenu,  
            Textmesh_EndGame_Yes,
            Textmesh_EndGame_No,
            Textmesh_PassOnceStartMenuMessage_Yes,   
            Textmesh_PassOnceStartMenuMessage_No,
            Setting_SliderText_AutoWaitSpeed_1,
            Setting_SliderText_AutoWaitSpeed_2,
            Textmesh_dialogue_AutoWaitSpeed
            

        
        }

        // MainPanel対応enum 辞書型
        public enum MainPanelObjsDict_ENUM
        {
            /// <summary>
            /// 40 members with values 0 to 39. BtnSetting also appears in
            /// SettingPanelObjsDict_ENUM, but the two are unrelated values.
            /// </summary>
            BtnSetting,
            BtnSettingAVG,
            Text_System_Message,
            Text_Bugs,
            Group_Images_Debuff,
            Group_Images_ActionTimeNow,
            Text_Week,
            Text_Turns_Month,
            Text_Turns_Day,
            Text_Player_Money,
            Text_Player_Strength,
            Text_Player_Drive,
            Text_Player_Calculation,
            Text_Player_Performance,
            Group_AssessmentDay,
            Text_AssessmentDay,
            /// <summary>
            /// ActionTime1 to ActionTime4 are consecutive values 16 to 19. Computing ActionTime1 +
            /// n for n from 0 to 3 gives the right slot only while no member is inserted between
            /// them.
            /// </summary>
            ActionTime1,
            ActionTime2,
            ActionTime3,
            ActionTime4,
            Group_Debuff,
            Group_BG_Main,
            Group_BG_Main_FX,
            Panel_Loading,
            VideoPlayer,
            OPBlock,
            Panel_Confirm_Ending_Game,
            NewQuestTip,
            Text_Player_Assessment,
            Text_Player_Popularity,
            Text_Player_IdolSync,
            Text_Player_PwrSave,
            Panel_MainMenu,
            Panel_Confirm_Save_And_Load,
            StartMenuPanelLoadGroup,
            Group_EndDay,
            Text_EndDay,
            StartMenuBtnStart1,
            StartMenuBtnStart2,
            StartAnimeObj


            
        }

        // RobotPanel対応enum
        public enum RobotObjsDict_ENUM
        {
            /// <summary>
            /// Four slots, Robot = 0 through AinoTalkTextMesh = 3.
            /// </summary>
            Robot,
            EquipmentRoot,
            AinoTalkDialogueUI,
            AinoTalkTextMesh,
            
        }

        // SettingPanel対応enum
        public enum SettingPanelObjsDict_ENUM
        {
            /// <summary>
            /// BtnSetting is 1 here and 0 in MainPanelObjsDict_ENUM; the enum type chosen decides
            /// which dictionary and slot a key reaches.
            /// </summary>
            SettingPanel,
            BtnSetting,
            BtnSave,
            BtnLoad,
            GroupPanelSetting
            
        }

        // SavePanel対応enum
        public enum SavePanelObjsDict_ENUM
        {

            /// <summary>
            /// Save and load slots line up by position for the first three members (0, 1, 2).
            /// LoadPanelObjsDict_ENUM adds LoadAnimation as 3, which has no save counterpart.
            /// </summary>
            SavePanel,
            SaveInfo,
            SaveBtnExecute,

        }

        // LoadPanel対応enum
        public enum LoadPanelObjsDict_ENUM
        {

            LoadPanel,
            LoadInfo,
            LoadBtnExecute,
            LoadAnimation,

        }
        
        // MsgBoxCtrl
        public enum MsgBoxObjsDict_ENUM
        {

            /// <summary>
            /// Two slots: SettingYesOrNo = 0, FullScreenYesOrNo = 1. The matching MsgBoxObjsDict
            /// starts as an empty instance, not null.
            /// </summary>
            SettingYesOrNo,  
            FullScreenYesOrNo,

        }

        // 左上ボタン群（セーブ・ロード・コンフィグ（設定クラスの代表の名前））

        /**
         * Dictionary用のBoolを管理するクラス
         */

        [Serializable]
        public class ActiveSettingObjsDictClass : SerializableDictionaryBase<GameObject, bool>
        {
        }

        /// <summary>
        /// Keyed by GameObject instances, so a lookup succeeds only with the same instance, never
        /// with another object that has the same name. A GameObject that has been destroyed stays a
        /// key until it is removed. This field has no initializer and starts null.
        /// </summary>
        public static ActiveSettingObjsDictClass ActiveSettingObjsDict;



        // セットアクティブのゲームオブジェクトの辞書型

        [Serializable]
        public class SetActivePanelObjsDictClass : SerializableDictionaryBase<SetActivePanelObjsDict_ENUM, GameObject>
        {
        }

        // SetActivePanel対応enum
        public enum SetActivePanelObjsDict_ENUM
        {

            /// <summary>
            /// Ten slots, BtnJobOpen = 0 through Btn_Job_Tip = 9.
            /// </summary>
            BtnJobOpen,
            BtnInventOpen,
            BtnEquipOpen,
            BtnAdventureOpen,
            AVGValue_Weapon,
            AVGValue_Idol_Popularity,
            AVGValue_Idol_Synchronize,
            Btn_Invent_Tip,
            Btn_Shop_Tip,
            Btn_Job_Tip
            
        }
        
        // セットアクティブのゲームオブジェクトの辞書型

        [Serializable]
        public class AchievementSetActivePanelObjsDictClass : SerializableDictionaryBase<AchievementSetActivePanelObjsDict_ENUM, GameObject>
        {
        }

        // SetActivePanel対応enum
        public enum AchievementSetActivePanelObjsDict_ENUM
        {

            /// <summary>
            /// The only member, so its value is 0 and the dictionary built on it holds at most one
            /// entry.
            /// </summary>
            Active_Btn_Members
            
        }

        #endregion


        // ImageResource辞書クラス
        public static ImageResourceDictClass ImageResourceDict;

        // UIText辞書クラス
        public static UITextObjsDictClass UITextObjsDict;

        // Mainパネル辞書クラス
        public static MainPanelObjsDictClass MainPanelObjsDict;

        // Robot辞書クラス
        public static RobotObjsDictClass RobotObjsDict;

        // MsgBox辞書クラス
        public static MsgBoxObjsDictClass MsgBoxObjsDict = new MsgBoxObjsDictClass();

        // SettingPanelオブジェ辞書クラス
        public static SettingPanelObjsDictClass SettingPanelObjsDict;
        
        // SavePanelオブジェ辞書クラス
        public static SavePanelObjsDictClass SavePanelObjsDict;

        // LoadPanelオブジェ辞書クラス
        public static LoadPanelObjsDictClass LoadPanelObjsDict = new LoadPanelObjsDictClass();

        // SetActivePanelオブジェクト辞書クラス
        public static SetActivePanelObjsDictClass SetActivePanelObjsDict;   

        // SetActivePanelオブジェクト辞書クラス
        public static AchievementSetActivePanelObjsDictClass AchievementSetActivePanelObjsDict;      


        #region 拡張パネル

        // JobPanel系インターフェース
        public enum JobPanelObjsDict_ENUM
        {
            
            /// <summary>
            /// Every extension-panel enum below starts with MenuBtn = 0. Each enum is its own type,
            /// so the same name reaches a different dictionary depending on which enum qualifies
            /// it.
            /// </summary>
            MenuBtn,
            JobInfo,
            JobBtnExecute,
            JobPanel,
            Job_Des_Title,
            Job_Des_NeedStrength,
            Job_Des_NeedDrive,
            Job_Des_NeedCalculation,
            Job_Des_NeedPerformance,
            Job_Description,
            Job_GiveMoney,
            /// <summary>
            /// Value 11 here and 25 in UITextObjsDict_ENUM; the two Job_Rate keys are independent.
            /// </summary>
            Job_Rate,
            Group_AdviceUp,
            MenuBtnHoloday,
            Job_Icon,
            JobSkillPanel,
            HelpSkillBonusMultiple,
            TitleUIViewObj,
            DescriptionUIViewObj
            

        }

        // EquipmentPanel系インターフェース
        public enum EquipmentPanelObjsDict_ENUM
        {
            
            /// <summary>
            /// 19 members with values 0 to 18. Group_EquipmentSkill is 18 here and 12 in
            /// InventionPanelObjsDict_ENUM.
            /// </summary>
            MenuBtn,
            EquipmentInfo,
            EquipmentRobotBody,
            EquipmentBtnExecute,
            EquipmentPanel,
            EquipmentListPanel,
            MoveSlider_Strength,
            MoveSlider_Drive,
            MoveSlider_Calculation,
            MoveSlider_Performance,
            Text_Player_Strength,
            Text_Player_Drive,
            Text_Player_Calculation,
            Text_Player_Performance,
            Text_Eq_Strength,
            Text_Eq_Drive,
            Text_Eq_Calculation,
            Text_Eq_Performance,
            Group_EquipmentSkill

        }

        // Invention系インターフェース
        public enum InventionPanelObjsDict_ENUM
        {
            
            /// <summary>
            /// 15 members with values 0 to 14. PageNoData marks a page slot separate from
            /// InventionListPanel.
            /// </summary>
            MenuBtn,
            InventionInfo,
            InventionBtnExecute,
            InventionPanel,
            InventionListPanel,
            PageNoData,
            Text_EquipmentName,
            Text_Strength,
            Text_Drive,
            Text_Calculation,
            Text_Performance,
            Text_NeedMoney,
            Group_EquipmentSkill,
            Group_InventionConcept,
            InventionBtnTypeList

        }

        // Adventure系インターフェース
        public enum AdventurePanelObjsDict_ENUM
        {
            
            /// <summary>
            /// The member named Time is scoped to this enum, so it must be written
            /// AdventurePanelObjsDict_ENUM.Time and does not clash with UnityEngine.Time.
            /// </summary>
            MenuBtn,
            AdventurePanel,
            Location,
            Time,
            BG,
            MenuBtnTip

        }        
        
        // Shop系インターフェース
        public enum ShopPanelObjsDict_ENUM
        {
            
            /// <summary>
            /// Six slots, MenuBtn = 0 through ShopDescriptionPanel = 5.
            /// </summary>
            MenuBtn,
            ShopPanel,
            ShopInfo,
            ShopBtnExecute,
            ShopBuyListPanel,
            ShopDescriptionPanel


        }


        // Backpac系インターフェース
        public enum BackpackPanelObjsDict_ENUM
        {
            
            /// <summary>
            /// DescriptionPanel is 4 here and 1 in QuestPanelObjsDict_ENUM; they are separate keys.
            /// </summary>
            MenuBtn,
            BackpackPanel,
            BackpackInfo,
            BackpackListPanel,
            DescriptionPanel


        }        
        
        // Quest系インターフェース
        public enum QuestPanelObjsDict_ENUM
        {
            /// <summary>
            /// Three slots. Unlike the other extension-panel enums, this one has no MenuBtn member.
            /// </summary>
            QuestPanel,      
            DescriptionPanel,
            DescriptionContent


        }        

        #region UI辞書型宣言

        // JobPanel　つまり進行状態拡張時に関連するパネル辞書宣言

        [Serializable]
        public class JobPanelObjsDictClass : SerializableDictionaryBase<JobPanelObjsDict_ENUM, GameObject>
        {
        }

        // EquipmentPanel　つまり装備拡張時に関連するパネル辞書宣言
        [Serializable]
        public class EquipmentPanelObjsDictClass : SerializableDictionaryBase<EquipmentPanelObjsDict_ENUM, GameObject>
        {
        }

        // InventionPanel　つまり発明拡張時に関連するパネル辞書宣言
        [Serializable]
        public class InventionPanelObjsDictClass : SerializableDictionaryBase<InventionPanelObjsDict_ENUM, GameObject>
        {
        }

        // AdventurePanel　つまりアドベンチャー拡張時に関連するパネル辞書宣言
        [Serializable]
        public class AdventurePanelObjsDictClass : SerializableDictionaryBase<AdventurePanelObjsDict_ENUM, GameObject>
        {
        }

        // ShopPanel　つまりお店拡張時に関連するパネル辞書宣言
        [Serializable]
        public class ShopPanelObjsDictClass : SerializableDictionaryBase<ShopPanelObjsDict_ENUM, GameObject>
        {
        }

        // BackpackPanel　つまりバックパック拡張時に関連するパネル辞書宣言
        [Serializable]
        public class BackpackPanelObjsDictClass : SerializableDictionaryBase<BackpackPanelObjsDict_ENUM, GameObject>
        {
        }

        /// QuestPanel　つまりクエスト拡張時に関連するパネル辞書宣言
        [Serializable]
        public class QuestPanelObjsDictClass : SerializableDictionaryBase<QuestPanelObjsDict_ENUM, GameObject>
        {
        }

        #endregion


        // 進行状態用オブジェ辞書クラス
        public static JobPanelObjsDictClass JobPanelObjsDict;

        // 装備状態用オブジェ辞書クラス
        public static EquipmentPanelObjsDictClass EquipmentPanelObjsDict;

        // 発明用オブジェ辞書クラス
        public static InventionPanelObjsDictClass InventionPanelObjsDict;

        // アドベンチャー用オブジェ辞書クラス
        public static AdventurePanelObjsDictClass AdventurePanelObjsDict;

        // ショップ用オブジェ辞書クラス
        public static ShopPanelObjsDictClass ShopPanelObjsDict;

        // バックパック用オブジェ辞書クラス
        public static BackpackPanelObjsDictClass BackpackPanelObjsDict;

        // オブジェ辞書クラス
        public static QuestPanelObjsDictClass QuestPanelObjsDict;

    #region 折り紙アニメパネル
        /**
         * AnimeEvent用Panelの宣言
         */
        public enum AnimePanelObjsDict_ENUM
        {

            /// <summary>
            /// Six slots with values 0 to 5. ChangeTurnMonth and ChangeTurnDay sit next to
            /// ChangeTurnPanel as separate keys, one per object.
            /// </summary>
            TimeActionPanel, // Panelタイムアクション
            TimeActionAnimeText, // Panelタイムアクションのアニメテキスト
            ChangeTurnPanel, // Panel日付変更
            ChangeTurnMonth, // Panel日付変更の月
            ChangeTurnDay ,// Panel日付変更の日
            BeforeAVGPanel // AVG前のPanel



        }

        // オブジェ辞書クラス
        [Serializable]
        public class AnimePanelObjsDictClass : SerializableDictionaryBase<AnimePanelObjsDict_ENUM, GameObject>
        {
        }

        // 折り紙アニメオブジェ辞書クラス
        public static AnimePanelObjsDictClass AnimePanelObjsDict;
        #endregion


    #endregion

        /**
         * AVG用
         * 1.　セリフ用パネル
         */
        public static GameObject DialogueSystemObj;  // ダイアロビューのオブジェクト


        /// <summary>
        /// 18 members with values 0 to 17. ActScene here is 9, while ActScene in
        /// TutorialObjsDict_ENUM is 2; these are unrelated keys.
        /// </summary>
        public enum AVGPanelObjsDict_ENUM
        {
            BtnClose, // 終了ボタン
            BtnLog,    // ログボタン
            ToggleFastForward,
            ToggleAuto,
            BtnContinue,
            StandStandardDialogueUI,
            MenuAndTalkFrame,
            BtnBtnAlbumModeClose,
            Talk_Frame,
            ActScene,
            Text_Name,
            Text_Talk,
            Panel_Dialogue,
            Text_Response,
            Panel_Log,
            Anime_Click,
            Group_Response,
            Group_Btns_MembersLink
        
            
        }

      // AVGオブジェ辞書クラス
        [Serializable]
        public class AVGPanelObjsDictClass : SerializableDictionaryBase<AVGPanelObjsDict_ENUM, GameObject>
        {
        }
        // AVGオブジェ辞書クラス
        public static AVGPanelObjsDictClass AVGPanelObjsDict;    // AVGパネルオブジェ辞書クラス
 


        #region 次の展開ボタンに配置するオブジェ

        // 次の展開用ボタンのオブジェ
        public static GameObject MsgCheckOKObj;



        #endregion

        #region 各テキスト画面オブジェ
        // メインテキストのオブジェクトenum
        public enum MainTextObjsDict_ENUM
        {
            /// <summary>
            /// Three slots: RobotMessage = 0, ResultMessage = 1, Tip = 2.
            /// </summary>
            RobotMessage,
            ResultMessage,
            Tip
        }

        // メインテキストオブジェ辞書クラス
        [Serializable]
        public class MainTextObjsDictClass : SerializableDictionaryBase<MainTextObjsDict_ENUM, GameObject>
        {
        }

        /// <summary>
        /// No initializer, so it is null until assigned, like most enum-keyed dictionary fields in
        /// this class.
        /// </summary>
        public static MainTextObjsDictClass MainTextObjsDict;    // メインテキストオブジェ辞書クラス

        #endregion

        #region 認知系オブジェクト


        #endregion

        #region 各タイプのオブジェ
        #endregion

        #region Info本体　ここに必要なUITextとインスペクタで取得
        #endregion






    #endregion

  #endregion

  #region 画面操作不可能
    #region ゲーム内設定画面
    // ゲーム内設定パネルオブジェ
    public enum InGameSettingObjsDict_ENUM
    {
        /// <summary>
        /// Still nested inside GameObjs despite the shallower indentation; the class closes only
        /// after the ending region. Nine members with values 0 to 8. BtnSave is 8 here and 2 in
        /// SettingPanelObjsDict_ENUM.
        /// </summary>
        Slider_Dialogue,
        Slider_Speed,
        Slider_Volume,
        Slider_BGM,                
        Slider_Sound,                
        Btn_Try_Volume,
        Btn_Try_BGM,
        Btn_Try_Sound,        
        BtnSave            
    }

    // ゲーム内設定辞書クラス
    [Serializable]
    public class InGameSettingObjsDictClass : SerializableDictionaryBase<InGameSettingObjsDict_ENUM, GameObject>
    {
    }
    
    // フォント管理辞書クラス
    [Serializable]
    public class FontDictClass : SerializableDictionaryBase<string, TMP_FontAsset>
    {
    }    
    
    
    // フォントサイズ管理辞書クラス
    [Serializable]
    public class FontSizeDictClass : SerializableDictionaryBase<string, int>
    {
    }

    /// <summary>
    /// Null until assigned, like the font dictionaries declared next to it.
    /// </summary>
    public static InGameSettingObjsDictClass InGameSettingObjsDict;    // ゲーム内設定辞書クラス
    /// <summary>
    /// Keyed by string rather than an enum, so the compiler does not check key names; a misspelled
    /// key only fails at lookup time.
    /// </summary>
    public static FontDictClass FontDict;    // フォント管理辞書クラス
    /// <summary>
    /// Stores sizes as int. Assigning one to a float property such as a TextMeshPro font size
    /// converts implicitly with no loss at typical sizes.
    /// </summary>
    public static FontSizeDictClass FontSizeDict;    // フォントサイズ管理辞書クラス

    #endregion
    
    #region チュートリアル画面
    
    // チュートリアルパネルオブジェ
    public enum TutorialObjsDict_ENUM
    {
    
        DialogueUI,
        TalkTextMesh,
        ActScene,
        TalkFrame,
        TalkGroup,
        BtnContinue,
        Panel_Tutorial,
        Tutorial_Block
    }

    // チュートリアル辞書クラス
    [Serializable]
    public class TutorialObjsDictClass : SerializableDictionaryBase<TutorialObjsDict_ENUM, GameObject>
    {
    }
    
    /// <summary>
    /// Null until assigned. Its keys come from TutorialObjsDict_ENUM, whose eight slots run from
    /// DialogueUI = 0 to Tutorial_Block = 7.
    /// </summary>
    public static TutorialObjsDictClass TutorialObjsDict;    // チュートリアル辞書クラス    

    #endregion


    #region エンディング画面
    
    // エンディングパネルオブジェ
    public enum EnddingObjsDict_ENUM
    {
    
        /// <summary>
        /// 14 members with values 0 to 13. The spellings Endding, Containter and Filished are the
        /// actual identifiers and must be used exactly as written.
        /// </summary>
        EnddingObj,      
        AinoContainter,      
        Text_PlayerName,      
        Text_Turns,      
        Text_TurnsMax,      
        Text_BranchFilished,      
        Text_BranchFilishedMax,      
        Text_Attr,      
        Text_ResultBuff,      
        Text_Result,      
        Image_Result_Level_Grade,      
        Image_Result_Level_Frame,      
        Text_ResultAssessment,      
        Group_Result
        

    }

    // エンディング辞書クラス
    [Serializable]
    public class EnddingObjsDictClass : SerializableDictionaryBase<EnddingObjsDict_ENUM, GameObject>
    {
    }

    /// <summary>
    /// Null until assigned. Like the other fields in this class, it is static and shared by every
    /// reader.
    /// </summary>
    public static EnddingObjsDictClass EnddingObjsDict;    // エンディング辞書クラス    

    #endregion

    #endregion
}

}

/*
 * Holds the game's shared mutable state as public static fields, grouped by feature. The groups
 * cover game and loading flags, player data and save-file nodes, dialogue and UI handles, the
 * loaded data arrays for each feature, per-panel selection memory, and audio, album, tutorial and
 * settings flags. Any class can read or write these fields, so each one holds whatever value was
 * last set. Data arrays without an initializer stay null until assigned. Static fields keep their
 * values across Unity scene loads, so any value that is not reset carries over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using Doozy.Engine;
using Doozy.Engine.Nody;
using Doozy.Engine.UI;
using SimpleJSON;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.ADVENTURE_PARAMETER;
using static GlobalValues.AVG_PARAMETER;
using static GlobalValues.INVENTION_PARAMETER;
using static GlobalValues.BACKPACKITEM_PARAMETER;

namespace GlobalValues
{
    public class GameValues
    {
        #region About Game State
        public static float AVGCharactersPerSecond = 15.0f;
        public static bool isGameStart = true;
        public static bool isGameOver = false;

        public static bool IsGoodEndAnimating = false;
        public static bool IsGoodEndAnimeEnd = false;

        public static bool IsInitFinish = false;
        public static bool IsSteamInitFinish = false;
        public static SteamData[] SteamDataArr;
        public static bool IsAlbumMood = false;

        public static float LoadingPercent1 = 0;
        public static float LoadingPercent2 = 0;
        /// <summary>
        /// Backing field for LoadingPercent. LoadingPercent1 and LoadingPercent2 are separate
        /// values that the setter does not touch.
        /// </summary>
        private static float _LoadingPercent = 0;
        public static float LoadingPercent
        {
            get
            {
                return _LoadingPercent;
            }
            set
            {
                _LoadingPercent = value;
                // Treats the value as a fraction, converts it to a percentage and rounds to one
                // decimal, with midpoints rounded away from zero. For example, 0.4567 becomes
                // 45.67 and then 45.7, shown as "45.7%". Concatenation formats the number with the
                // current culture, so the decimal separator may be a comma.
                double percent = Math.Round(_LoadingPercent * 100, 1, MidpointRounding.AwayFromZero);
                // Reaches the text through the loading panel, its LoadingPercent component and
                // NumberObj's TextMeshProUGUI. If any of these is missing, the setter throws after
                // the value has already been stored in the field.
                GameObjs.AllSceneLoadingPanel.GetComponent<LoadingPercent>().NumberObj.GetComponent<TextMeshProUGUI>().text = percent + "%";
            }
        }
        #endregion

        #region PlayerState
        public static bool isCouldRightClick = true;
        public static bool IsInPlayerStateSetting = false;
        public static int RightClickCounter = 0;
        public static StateController stateController;
        public static PlayerData PlayerData;
        public static int BtnSaveIndex = 0;
        public static int BtnLoadIndex = 0;
        /// <summary>
        /// Sized by the literal 100, which equals GAME_PARAMETER.SAVE_FILE_MAX. Each element starts
        /// as null.
        /// </summary>
        public static JSONNode[] SaveFileJSONNodeArr = new JSONNode[100];

        public static DataManager DataManager = null;

        #region ActionStates
        public static PlayerAction_ENUM PlayerActionNow = PlayerAction_ENUM.NOTHING;
        #endregion

        #endregion

        #region AVG And Dialogue
        public static Dictionary<string, string> ConversationTileDict = new Dictionary<string, string> { };
        /// <summary>
        /// Evaluated once by the static initializer when GameValues is first used. The result is
        /// stored at that point and never looked up again.
        /// </summary>
        public static GraphController DoozyMainGameCtrl = GraphController.Get("MainGameUI");

        public static UIView TimeAnimeUiview;
        public static Animator TimeAnimeAnime;
        public static TextMeshProUGUI Tip;
        public static UIView TipUIView;
        #endregion

        #region Job
        public static JobData[] JobDataArr;
        public static int PlayerJobIndex = 0;
        public static bool IsThisPlayerJobGood = false;
        public static bool PlayerJobAllBad = true;
        public static bool PlayerJobAllGood = true;
        public static int GotJobMoneyNow;
        public static int thisGotMoney;
        public static int AllBadMoney;
        public static int AllGoodBonusMoney;
        public static string[] JobAllGoodStrArr;
        public static string[] JobAllBadStrArr;
        #endregion

        #region Equipment
        public static EquipmentData[] EquipmentDataArr;

        public static HeadEquipment HeadEquipment = new HeadEquipment();
        public static BodyEquipment BodyEquipment = new BodyEquipment();
        public static LimbsEquipment LimbsEquipment = new LimbsEquipment();
        /// <summary>
        /// Built from the three equipment objects above, in Head, Body, Limbs order, which matches
        /// EquipmentType_ENUM's values 0–2. Static initializers run top to bottom, so those three
        /// fields must stay above this list; if they moved below it, the list would hold nulls.
        /// </summary>
        public static List<EquipmentParent> EquipmentsClassList = new List<EquipmentParent>() { HeadEquipment, BodyEquipment, LimbsEquipment };
        /// <summary>Has and Not Has[EquipmentTypeID][HasEquipmentID]</summary>
        public static List<List<int>> HasEquipmentWithTypeList = new List<List<int>>();

        public static List<int> EquipmentPanelLastChooseIDList = new List<int>();
        public static int EquipmentPanelLastChosenKind = 0;
        public static List<int> EquipmentNowNewList = new List<int>();
        public static int EquipDownBugs = 0;
        public static bool isFirstInEquipPanel = true;
        #endregion

        #region Invention
        public static List<string> JobSkillDesList = new List<string>();

        public static InventionData[] InventionDataArr;

        public static List<List<int>> HasConceptListWithTypeList = new List<List<int>>();
        public static bool ConceptIsChosenMAx = false;

        /// <summary>
        /// new List&lt;int&gt;[3] creates only the array, and each of its three elements stays null
        /// until a list is assigned. The size is read from EquipmentsClassList during
        /// initialization, so that list must be declared earlier; otherwise .Count would run on
        /// null and the type initializer would fail.
        /// </summary>
        public static List<int>[] HasInventionListWithTypeArr = new List<int>[EquipmentsClassList.Count];

        public static PlayerHasEquipItemUnit InventionResultEquipment = new PlayerHasEquipItemUnit();
        public static int InventionResultNeedMoney = 0;
        public static int InventionResultID = 0;

        public static List<string> InventionConceptDesList = new List<string>();
        /// <summary>
        /// InventionBtnLastChosenIndex, QuestBtnLastChosenIndex, ShopBtnLastChosenIndex and
        /// BackpackItemBtnLastChosenIndex all start at -1, which no array index can equal.
        /// </summary>
        public static int InventionBtnLastChosenIndex = -1;

        #endregion

        #region Shop
        public static ShopData[] ShopDataArr;
        /// <summary>
        /// Unlike most lists here, this one starts as null, as do thisShopData and
        /// thisShopBackPackData.
        /// </summary>
        public static List<ShopData> ShopBuyShowList = null;
        /// <summary>this choose data</summary>
        public static ShopData thisShopData = null;
        public static BackpackItemData thisShopBackPackData = null;
        public static string ShopBoughtMessage = "";
        public static int ShopBtnLastChosenIndex = -1;
        #endregion

        #region BackpackItem
        public static BackpackItemData[] BackpackItemDataArr;
        public static int BackpackItemBtnLastChosenIndex = -1;
        #endregion

        #region Adventure
        public static AdventureData[] AdventureDataArr;
        public static int AdventureBtnIndex = 0;
        #endregion

        #region Quest
        public static QuestData[] QuestDataArr;
        /// <summary>
        /// Each entry is an untyped Hashtable, so the compiler does not check its keys or value
        /// types.
        /// </summary>
        public static List<Hashtable> SortedQuestPanelDataList = new List<Hashtable>();
        public static int QuestBtnLastChosenIndex = -1;

        #endregion

        #region AVG
        public static AVGData[] AVGDataArr;
        public static AVGCloseData[] AVGCloseDataArr;
        public static AVGData NowExecuteAVGData;
        public static PixelCrushers.DialogueSystem.DialogueEntry NowDialogueEntry = null;
        public static List<int> resultAVGList = new List<int>();

        /// <summary> 當UI要關閉但還未關閉好時，在這裡存檔，讓AVG在會關起來前封死開啟 </summary>
        public static bool IsAVGScreenClose = false;
        public static bool IsAVGSetting = false;
        public static bool IsAVGLog = false;
        public static bool IsInAVG = false;
        public static bool IsInPlayerTypeNameMode = false;


        public static bool IsInAVGOP = false;

        public static List<AVGData> ThisCheckAVGList = new List<AVGData>();
        #endregion

        #region Skill
        public static SkillData[] SkillDataArr;
        #endregion

        #region Calendar
        /// <summary>calendar now month</summary>
        public static string Month = "06";
        /// <summary>
        /// Month and Day are two-digit strings ("06", "01"), not numbers. Comparing them as text
        /// gives the right order only while both stay zero-padded.
        /// </summary>
        public static string Day = "01";
        #endregion

        #region AVG Settings
        public static bool CouldFastForward = true;
        public static bool BtnFastForwardOn = false;
        public static bool KeyCtrlFastForwardOn = false;
        public static bool IsAutoPlay = false;

        public static bool PlayerHasThisAVG = false;
        public static List<Tuple<string, string>> AVGLogList = new List<Tuple<string, string>>();
        public static bool IsConversationTest = false;
        public static bool IsSkipOP = false;
        public static bool IsFastForward = false;
        #endregion

        #region Play Audio
        public static string NowBGMName = "InGame_BGM";
        public static bool isChangeBGMInDialogue = false;
        public static List<string> DialoguePlayedAudioList = new List<string>();
        #endregion

        #region DecorationActions
        public static bool IsInAinoTalk = false;
        public static RobotAction AinoAction = new RobotAction();
        #endregion

        #region AinoTalk
        public static AinoTalkData[] AinoTalkDataArr;
        #endregion

        #region Album Memory
        public static AlbumMemoryData[] AlbumMemoryDataArr;
        public static List<AlbumCGData> AlbumCGList = new List<AlbumCGData>();
        public static AlbumCGData NowCGSliderShowData = new AlbumCGData();
        public static bool IsR18 = true;
        #endregion

        #region Achievement
        public static AchievementData AchievementData;
        #endregion

        #region Easy Save3 File
        public static AVGRoleIDWithFileData[] AVGRoleIDWithFileDataArr;
        /// <summary>
        /// Built once at static initialization with AES encryption and a fixed password string.
        /// Anything saved with these settings must be loaded with the same settings.
        /// </summary>
        public static ES3Settings ESSettings = new ES3Settings(ES3.EncryptionType.AES, "ES3_PASSWORD_PLACEHOLDER");
        public static bool IsCheckFile = false;
        #endregion

        #region AVGTalkSizeDict
        /// <summary>
        /// This map and the two below start empty. Reading a missing key with the indexer throws
        /// KeyNotFoundException, while TryGetValue does not.
        /// </summary>
        public static Dictionary<string, int> AVGTalkSizeDict = new Dictionary<string, int>();
        #endregion

        #region AinoTalkSizeDict
        public static Dictionary<string, int> AinoTalkSizeDict = new Dictionary<string, int>();
        #endregion

        #region TutorialSizeDict
        public static Dictionary<string, int> TutorialSizeDict = new Dictionary<string, int>();
        #endregion

        #region NewGamePlus
        public static EquipBugData[] EquipBugDataArr;

        public static bool IsInTutorial = false;
        public static Tutorial TutorialObj = new Tutorial();
        public static bool isCouldBtnTutorialClick = true;
        public static int AVGConversationCounter = 0;
        public static bool IsGoodEndTest = false;
        public static int LastPassMoneyPart = 0;
        public static bool IsInherit = false;
        #endregion

        #region Language
        public static bool HadChangedLang = false;
        #endregion

        #region InventionPanel
        public static bool IsInitInventionPanel = true;
        #endregion

        #region IsLog
        public static bool IsLog = true;
        #endregion

    }

}

using System.Linq;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene held for new games, the story scenes and the day loop.
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// The Dialogue Manager, the dialogue UI, the AVG slots, the Animators' state machine behaviours and the start buttons.
    /// </summary>
    static partial void SetUpStory(GameInit gameInit)
    {
        // The Dialogue Manager object: its events component comes before the project's MyDialogueEvent.
        GameObject dialogueManager = gameInit.DialogueSystemObj;
        dialogueManager.AddComponent<DialogueSystemController>();
        dialogueManager.AddComponent<DialogueSystemEvents>();
        dialogueManager.AddComponent<MyDialogueEvent>();

        // The dialogue UI: one subtitle panel writing the speaker into Text_Name and the line into Text_Talk.
        var avg = gameInit.AVGPanelObjsDict;
        var subtitlePanel = avg[GameObjs.AVGPanelObjsDict_ENUM.Panel_Dialogue].AddComponent<SharedTextSubtitlePanel>();
        subtitlePanel.subtitleText.textMeshProUGUI = avg[GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProUGUI>();
        subtitlePanel.portraitName.textMeshProUGUI = avg[GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>();
        avg[GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().conversationUIElements.subtitlePanels = new StandardUISubtitlePanel[] { subtitlePanel };
        // The response menu: a button per answer, copied from the template button that holds Text_Response.
        GameObject responses = avg[GameObjs.AVGPanelObjsDict_ENUM.Group_Response];
        var responseButton = Child(responses, "ResponseButton").AddComponent<StandardUIResponseButton>();
        responseButton.button = responseButton.GetComponent<Button>();
        responseButton.label.textMeshProUGUI = Under(responseButton.gameObject, avg[GameObjs.AVGPanelObjsDict_ENUM.Text_Response]).GetComponent<TextMeshProUGUI>();
        responseButton.gameObject.SetActive(false);
        responses.AddComponent<StandardUIMenuPanel>().buttonTemplate = responseButton;
        responses.SetActive(false);
        avg[GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().conversationUIElements.menuPanels = new[] { responses.GetComponent<StandardUIMenuPanel>() };

        // The scene's stage stays active when hidden (the opening starts its next conversation from it), and the
        // before-scene, time and day-change panels wait hidden until the loop shows them.
        avg[GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<Doozy.Engine.UI.UIView>().DisableGameObjectWhenHidden = false;
        avg[GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<Doozy.Engine.UI.UIView>().Hide(true);
        var anime = gameInit.AnimePanelObjsDict;
        anime[GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].SetActive(false);
        anime[GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
        anime[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].SetActive(false);

        // The date display: a NumbersCtrl with two digit places and the ten digit sprites (blank placeholders).
        Sprite[] digitSprites = Enumerable.Range(0, 10).Select(i => new Sprite { name = "Number_" + i }).ToArray();
        foreach (GameObjs.MainPanelObjsDict_ENUM date in new[] { GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Month, GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Day })
        {
            NumbersCtrl digits = gameInit.MainPanelObjsDict[date].GetComponentInChildren<NumbersCtrl>();
            digits.numbers = digitSprites;
            digits.groupObj.transform.GetChild(1);
        }

        // The scene's stage: the background and two character slots in a group the end of a scene empties.
        var group = new GameObject("AVG_Group") { tag = "AVG_Group" };
        group.transform.SetParent(avg[GameObjs.AVGPanelObjsDict_ENUM.ActScene].transform, false);
        foreach (string slot in new[] { "AVG_POS_BG", "AVG_POS_CHA_1", "AVG_POS_CHA_2" })
        {
            new GameObject(slot) { tag = slot }.transform.SetParent(group.transform, false);
        }

        // What the Animator controllers held: their behaviours, and each state's clip (a short placeholder length, the
        // art is missing) with where it leads when the clip ends.
        Animator before = anime[GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<Animator>();
        before.AddBehaviour(new AVGAnimeStateMachine());
        foreach (string entry in new[] { "BeforeAVG_Entry_Nothing", "BeforeAVG_Entry_Special", "BeforeAVG_Entry_Normal" })
        {
            before.AddState(entry, 1f, "BeforeAVGExit");
        }
        // A job's clip leads to its row's all-good or all-bad clip when that trigger is set, else to ActionExit.
        Animator time = anime[GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].GetComponentInChildren<Animator>();
        time.AddBehaviour(new TimeAnimeStateMachine());
        SimpleJSON.JSONNode jobs = SimpleJSON.JSON.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Assets", "Data", "JobData.json")));
        for (int i = 0; i < jobs.Count; i++)
        {
            string allGood = "Job_" + (i + 1) + "_AllGood", allBad = "Job_" + (i + 1) + "_AllBad";
            foreach (string result in new[] { "_Good", "_Bad" })
            {
                time.AddState("Job_" + (int)jobs[i]["ID"] + result, 1.5f, "ActionExit", ("AllGood", allGood), ("AllBad", allBad), ("Nothing", "ActionExit"));
            }
            time.AddState(allGood, 1.5f, "ActionExit");
            time.AddState(allBad, 1.5f, "ActionExit");
        }
        time.AddState("Invention_Act", 1.5f, "ActionExit");
        // The day change shows the new date (set one second in) before it ends.
        Animator changeTurn = anime[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].GetComponentInChildren<Animator>();
        changeTurn.AddBehaviour(new TimeAnimeStateMachine());
        changeTurn.defaultState = "ChangeTurn";
        changeTurn.AddState("ChangeTurn", 2f, "ChangTurnExit");
        // The good ending waits in GoodEnddingEnd for its result button (FadeOut); the result screen (its clip shows the
        // result group) then returns to the title.
        Animator ending = gameInit.EnddingObjsDict[GameObjs.EnddingObjsDict_ENUM.EnddingObj].GetComponent<Animator>();
        ending.AddBehaviour(new EnddingAnimeStateMachine());
        ending.AddBehaviour(new ClipShows { State = "Result", Shown = gameInit.EnddingObjsDict[GameObjs.EnddingObjsDict_ENUM.Group_Result] });
        ending.defaultState = "Start";
        ending.AddState("Start", 2f, "GoodEnddingEnd");
        ending.AddState("FadeOut", 1f, "Result");
        ending.AddState("Result", 5f, "ReturnStartMenu");

        // New game: the first start button starts at once; the second (a finished run) first shows the
        // carry-over offer (hidden until then), whose two answers set whether the run carries over and then start.
        // Starting leaves the title.
        var main = gameInit.MainPanelObjsDict;
        var startMenu = GameObject.Find("StartMenuInit").GetComponent<StartMenuInit>();
        var title = startMenu.StartMenuObj.GetComponent<Doozy.Engine.UI.UIView>();
        main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].GetComponent<Button>().onClick.AddListener(gameInit.GameStart);
        main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].GetComponent<Button>().onClick.AddListener(() => title.Hide());
        GameObject start2 = main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2];
        start2.GetComponent<Button>().onClick.AddListener(start2.AddComponent<BtnStartMenu2>().OnBtn);
        GameObject[] offer = { startMenu.StartMenuUITextObjsDict[GameObjs.StartMenuUITextObjsDict_ENUM.PassOnceStartMenuMessage], start2.transform.GetChild(0).gameObject, start2.transform.GetChild(1).gameObject };
        System.Array.ForEach(offer, shown => shown.SetActive(false));
        start2.GetComponent<Button>().onClick.AddListener(() => System.Array.ForEach(offer, shown => shown.SetActive(true)));
        foreach (bool inherit in new[] { true, false })
        {
            GameObject answer = start2.transform.GetChild(inherit ? 0 : 1).gameObject;
            var withPassed = answer.AddComponent<BtnStartWithPassed>();
            withPassed.IsInherit = inherit;
            answer.GetComponent<Button>().onClick.AddListener(withPassed.OnBtn);
            answer.GetComponent<Button>().onClick.AddListener(gameInit.GameStart);
            answer.GetComponent<Button>().onClick.AddListener(() => title.Hide());
            answer.GetComponent<Button>().onClick.AddListener(() => System.Array.ForEach(offer, shown => shown.SetActive(false)));
        }
    }

    /// <summary>What a state's clip did to the scene: it shows the object when the state is entered.</summary>
    class ClipShows : StateMachineBehaviour
    {
        public string State;
        public GameObject Shown;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (stateInfo.IsName(State))
            {
                Shown.SetActive(true);
            }
        }
    }
}

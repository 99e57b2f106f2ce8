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

        // The scene's stage stays active when hidden (the opening starts its next conversation from it), and the
        // before-scene, time and day-change panels wait hidden until the loop shows them.
        avg[GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<Doozy.Engine.UI.UIView>().DisableGameObjectWhenHidden = false;
        var anime = gameInit.AnimePanelObjsDict;
        anime[GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].SetActive(false);
        anime[GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
        anime[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].SetActive(false);

        // The scene's stage: the background and two character slots in a group the end of a scene empties.
        var group = new GameObject("AVG_Group") { tag = "AVG_Group" };
        group.transform.SetParent(avg[GameObjs.AVGPanelObjsDict_ENUM.ActScene].transform, false);
        foreach (string slot in new[] { "AVG_POS_BG", "AVG_POS_CHA_1", "AVG_POS_CHA_2" })
        {
            new GameObject(slot) { tag = slot }.transform.SetParent(group.transform, false);
        }

        // The behaviours the Animator controllers carried.
        anime[GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<Animator>().AddBehaviour(new AVGAnimeStateMachine());
        anime[GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].GetComponentInChildren<Animator>().AddBehaviour(new TimeAnimeStateMachine());
        anime[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].GetComponentInChildren<Animator>().AddBehaviour(new TimeAnimeStateMachine());
        gameInit.EnddingObjsDict[GameObjs.EnddingObjsDict_ENUM.EnddingObj].GetComponent<Animator>().AddBehaviour(new EnddingAnimeStateMachine());

        // New game: the first start button starts at once; the second (a finished run) first shows the
        // carry-over offer, whose two answers set whether the run carries over and then start.
        var main = gameInit.MainPanelObjsDict;
        main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].GetComponent<Button>().onClick.AddListener(gameInit.GameStart);
        GameObject start2 = main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2];
        start2.GetComponent<Button>().onClick.AddListener(start2.AddComponent<BtnStartMenu2>().OnBtn);
        foreach (bool inherit in new[] { true, false })
        {
            GameObject answer = start2.transform.GetChild(inherit ? 0 : 1).gameObject;
            var withPassed = answer.AddComponent<BtnStartWithPassed>();
            withPassed.IsInherit = inherit;
            answer.GetComponent<Button>().onClick.AddListener(withPassed.OnBtn);
            answer.GetComponent<Button>().onClick.AddListener(gameInit.GameStart);
        }
    }
}

// Stands in for the Dialogue System's Standard Dialogue UI (IDialogueUI, AbstractDialogueUI, StandardDialogueUI,
// StandardUIDialogueControls, StandardUISubtitleControls, StandardUISubtitlePanel, DialogueActor, Tools) and
// PixelCrushers.UITextField. Working replacement, kept plain: a line goes to subtitle panel 0 (panel 1 for the
// player when there are two), which writes the speaker name and text into its UITextFields and plays the
// TextMeshProTypewriterEffect on the text's object. Scene wiring (the missing scene held it): the host fills
// StandardDialogueUI.conversationUIElements.subtitlePanels and each panel's subtitleText.textMeshProUGUI.
// The player's responses go to menu panel 0 (StandardUIMenuPanel), which shows a button per response, copied from its
// template, and hides them once one is chosen; the host wires the panel and its template.
// Public hooks beyond the calls in src: AbstractDialogueUI.OnClick(object response) chooses a response,
// UITextField.textMeshProUGUI is the wired text.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCrushers
{
    /// <summary>A text element of the UI (a TextMeshProUGUI).</summary>
    [Serializable]
    public class UITextField
    {
        /// <summary>The text component shown (may be null).</summary>
        public TextMeshProUGUI textMeshProUGUI;

        private string value = string.Empty;

        /// <summary>The text.</summary>
        public string text
        {
            get { return textMeshProUGUI != null ? textMeshProUGUI.text : value; }
            set
            {
                this.value = value;
                if (textMeshProUGUI != null)
                {
                    textMeshProUGUI.text = value;
                }
            }
        }

        /// <summary>Activates or deactivates the text's GameObject.</summary>
        public void SetActive(bool value)
        {
            if (textMeshProUGUI != null)
            {
                textMeshProUGUI.gameObject.SetActive(value);
            }
        }
    }
}

namespace PixelCrushers.DialogueSystem
{
    /// <summary>A dialogue UI that conversations show their lines in.</summary>
    public interface IDialogueUI
    {
    }

    /// <summary>Base of dialogue UIs: continue and response input.</summary>
    public abstract class AbstractDialogueUI : MonoBehaviour, IDialogueUI
    {
        /// <summary>Whether a line waits for a continue, else it ends after its time (the scene's UI setting; the host sets it).</summary>
        public bool waitForContinue = true;

        /// <summary>Ends the current line of the conversation shown in this UI (continue button).</summary>
        public virtual void OnContinueConversation()
        {
            var controller = DialogueManager.ConversationController;
            if (controller != null && (controller.ui == null || controller.ui == this))
            {
                controller.OnContinue();
            }
        }

        /// <summary>Chooses a response (data is one of currentConversationState.pcResponses).</summary>
        public virtual void OnClick(object data)
        {
            var controller = DialogueManager.ConversationController;
            if (controller != null && data is Response response)
            {
                controller.OnResponse(response);
            }
        }

        internal virtual void ShowSubtitle(Subtitle subtitle)
        {
        }

        internal virtual void ShowResponses(Subtitle subtitle, Response[] responses)
        {
        }

        internal virtual void HideResponses()
        {
        }

        internal virtual void Close()
        {
        }
    }

    /// <summary>The standard dialogue UI: subtitle panels.</summary>
    public class StandardDialogueUI : AbstractDialogueUI
    {
        /// <summary>The UI's panels.</summary>
        public StandardUIDialogueControls conversationUIElements = new StandardUIDialogueControls();

        internal override void ShowSubtitle(Subtitle subtitle)
        {
            var panel = conversationUIElements.standardSubtitleControls.GetPanel(subtitle, out var dialogueActor);
            if (panel != null)
            {
                panel.ShowSubtitle(subtitle);
            }
        }

        internal override void ShowResponses(Subtitle subtitle, Response[] responses)
        {
            if (conversationUIElements.menuPanels.Length > 0)
            {
                conversationUIElements.menuPanels[0].ShowResponses(responses, this);
            }
        }

        internal override void HideResponses()
        {
            foreach (var panel in conversationUIElements.menuPanels)
            {
                panel.HideResponses();
            }
        }

        internal override void Close()
        {
            HideResponses();
            foreach (var panel in conversationUIElements.subtitlePanels)
            {
                if (panel != null)
                {
                    panel.Close();
                }
            }
        }
    }

    /// <summary>The panels of a StandardDialogueUI.</summary>
    [Serializable]
    public class StandardUIDialogueControls
    {
        /// <summary>Subtitle panels: 0 for other actors, 1 (if present) for the player.</summary>
        public StandardUISubtitlePanel[] subtitlePanels = new StandardUISubtitlePanel[0];

        /// <summary>Menu panels: 0 shows the player's responses.</summary>
        public StandardUIMenuPanel[] menuPanels = new StandardUIMenuPanel[0];

        private StandardUISubtitleControls subtitleControls;

        /// <summary>Picks the panel of a line.</summary>
        public StandardUISubtitleControls standardSubtitleControls
        {
            get { return subtitleControls ?? (subtitleControls = new StandardUISubtitleControls(this)); }
        }
    }

    /// <summary>Picks the subtitle panel of a line.</summary>
    public class StandardUISubtitleControls
    {
        private readonly StandardUIDialogueControls controls;

        internal StandardUISubtitleControls(StandardUIDialogueControls controls)
        {
            this.controls = controls;
        }

        /// <summary>Panel 1 for the player when there are two panels, else panel 0 (null if none); dialogueActor is null.</summary>
        public StandardUISubtitlePanel GetPanel(Subtitle subtitle, out DialogueActor dialogueActor)
        {
            dialogueActor = null;
            var panels = controls.subtitlePanels;
            var index = subtitle != null && subtitle.speakerInfo != null && subtitle.speakerInfo.isPlayer && panels.Length > 1 ? 1 : 0;
            return index < panels.Length ? panels[index] : null;
        }
    }

    /// <summary>A panel that shows a line: portrait, speaker name and text.</summary>
    public class StandardUISubtitlePanel : MonoBehaviour
    {
        /// <summary>The panel's root.</summary>
        public RectTransform panel;

        /// <summary>The speaker's portrait.</summary>
        public Image portraitImage;

        /// <summary>The speaker's name.</summary>
        public PixelCrushers.UITextField portraitName = new PixelCrushers.UITextField();

        /// <summary>The line's text (its object carries the TextMeshProTypewriterEffect).</summary>
        public PixelCrushers.UITextField subtitleText = new PixelCrushers.UITextField();

        /// <summary>The text shown so far.</summary>
        public string accumulatedText { get; set; } = string.Empty;

        /// <summary>Shows the line and starts the typewriter on the text's object.</summary>
        public virtual void ShowSubtitle(Subtitle subtitle)
        {
            portraitName.text = subtitle.speakerInfo.Name;
            accumulatedText = subtitle.formattedText.text;
            subtitleText.text = accumulatedText;
            SetUIElementsActive(true);
            var typewriter = subtitleText.textMeshProUGUI != null ? subtitleText.textMeshProUGUI.GetComponent<TextMeshProTypewriterEffect>() : null;
            if (typewriter != null && typewriter.enabled)
            {
                typewriter.StartTyping(accumulatedText);
            }
        }

        /// <summary>Shows or hides the panel, portrait, name and text.</summary>
        protected virtual void SetUIElementsActive(bool value)
        {
            Tools.SetGameObjectActive(panel, value);
            Tools.SetGameObjectActive(portraitImage, value && portraitImage != null && portraitImage.sprite != null);
            portraitName.SetActive(value);
            subtitleText.SetActive(value);
        }

        /// <summary>Empties the text.</summary>
        public virtual void ClearText()
        {
            accumulatedText = string.Empty;
            subtitleText.text = string.Empty;
        }

        internal void Close()
        {
            SetUIElementsActive(false);
            ClearText();
        }
    }

    /// <summary>A panel that shows the player's responses as buttons copied from its template.</summary>
    public class StandardUIMenuPanel : MonoBehaviour
    {
        /// <summary>The button copied for each response, beside it (kept inactive).</summary>
        public StandardUIResponseButton buttonTemplate;

        private readonly System.Collections.Generic.List<StandardUIResponseButton> buttons = new System.Collections.Generic.List<StandardUIResponseButton>();

        /// <summary>Shows the panel with a button per response ("Response1", ...), labelled with its menu text.</summary>
        public virtual void ShowResponses(Response[] responses, AbstractDialogueUI ui)
        {
            HideResponses();
            gameObject.SetActive(true);
            for (int i = 0; i < responses.Length; i++)
            {
                var button = Instantiate(buttonTemplate.gameObject).GetComponent<StandardUIResponseButton>();
                button.name = "Response" + (i + 1);
                button.transform.SetParent(buttonTemplate.transform.parent, false);
                var entry = responses[i].destinationEntry;
                button.label.text = FormattedText.ParseCode(entry.currentMenuText != string.Empty ? entry.currentMenuText : entry.currentDialogueText);
                button.response = responses[i];
                button.target = ui;
                button.button.onClick.AddListener(button.OnClick);
                button.gameObject.SetActive(true);
                buttons.Add(button);
            }
        }

        /// <summary>Removes the response buttons and hides the panel.</summary>
        public virtual void HideResponses()
        {
            foreach (var button in buttons)
            {
                button.gameObject.SetActive(false);
                Destroy(button.gameObject);
            }
            buttons.Clear();
            gameObject.SetActive(false);
        }
    }

    /// <summary>A response button: a click chooses its response.</summary>
    public class StandardUIResponseButton : MonoBehaviour
    {
        /// <summary>The button.</summary>
        public Button button;

        /// <summary>The response's text.</summary>
        public PixelCrushers.UITextField label = new PixelCrushers.UITextField();

        /// <summary>The response this button chooses.</summary>
        public Response response;

        /// <summary>The dialogue UI that gets the choice.</summary>
        public AbstractDialogueUI target;

        /// <summary>Chooses the response.</summary>
        public void OnClick()
        {
            target.OnClick(response);
        }
    }

    /// <summary>Numbers of subtitle panels an actor may use.</summary>
    public enum SubtitlePanelNumber
    {
        Default,
        Panel0,
        Panel1
    }

    /// <summary>Marks a GameObject as an actor of the database.</summary>
    public class DialogueActor : MonoBehaviour
    {
        /// <summary>The actor's name in the database.</summary>
        public string actor;

        /// <summary>Which subtitle panel the actor uses.</summary>
        public StandardDialogueUISettings standardDialogueUISettings = new StandardDialogueUISettings();

        /// <summary>Which subtitle panel the actor uses.</summary>
        [Serializable]
        public class StandardDialogueUISettings
        {
            /// <summary>The panel number.</summary>
            public SubtitlePanelNumber subtitlePanelNumber;
        }
    }

    /// <summary>Helpers.</summary>
    public static class Tools
    {
        /// <summary>Activates or deactivates the component's GameObject (nothing if null).</summary>
        public static void SetGameObjectActive(Component component, bool value)
        {
            if (component != null)
            {
                component.gameObject.SetActive(value);
            }
        }

        /// <summary>The object's name, or "null".</summary>
        public static string GetGameObjectName(UnityEngine.Object o)
        {
            return o != null ? o.name : "null";
        }
    }
}

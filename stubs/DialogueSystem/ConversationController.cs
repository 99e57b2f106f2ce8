// Stands in for the Dialogue System's conversation run-time (ConversationController, ConversationModel,
// ConversationState, Subtitle, CharacterInfo, FormattedText, Response). Working replacement:
// START -> OnPrepareConversationLine -> (Script) -> OnConversationStart -> line shown, sequence played,
// OnConversationLine -> continue -> OnConversationLineEnd -> next entry ... -> OnConversationEnd.
// A line ends on continue (StandardDialogueUI.OnContinueConversation, or the Continue() sequencer command);
// in a UI that does not wait for continue, it ends by itself after its time (its length at subtitleCharsPerSecond,
// at least minSubtitleSeconds); a line with empty text also ends by itself once its sequence has finished.
// After a line, linked non-player entries come first (the first one is played); else the player's entries are
// offered as responses (pcResponses, chosen with StandardDialogueUI.OnClick(response)) when there are several or
// one has MenuText, a single one is played as a line. No links: the conversation ends. Conditions are ignored.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>A speaker or listener of a conversation.</summary>
    public class CharacterInfo
    {
        /// <summary>The actor's name in the database (e.g. "0").</summary>
        public string nameInDatabase;

        internal int id;
        internal bool isPlayer;
        internal Transform transform;

        /// <summary>The name shown for the actor.</summary>
        public string Name { get; set; }

        /// <summary>The actor's "Display Name &lt;language&gt;", else "Display Name", else its name.</summary>
        public static string GetLocalizedDisplayNameInDatabase(string nameInDatabase)
        {
            var localized = DialogueLua.GetActorField(nameInDatabase, "Display Name " + DialogueManager.language).luaValue.value;
            if (localized != null && localized.ToString() != string.Empty)
            {
                return localized.ToString();
            }
            var displayName = DialogueLua.GetActorField(nameInDatabase, "Display Name").luaValue.value;
            return displayName != null && displayName.ToString() != string.Empty ? displayName.ToString() : nameInDatabase;
        }
    }

    /// <summary>Text with its markup codes resolved.</summary>
    public class FormattedText
    {
        /// <summary>The text to show.</summary>
        public string text;

        /// <summary>Replaces each [var=Name] with the variable's value.</summary>
        public static string ParseCode(string s)
        {
            return s == null ? string.Empty : Regex.Replace(s, "\\[var=([^\\]]+)\\]", m => DialogueLua.GetVariable(m.Groups[1].Value).luaValue.ToString());
        }
    }

    /// <summary>A line: an entry with its speaker and text.</summary>
    public class Subtitle
    {
        /// <summary>The entry.</summary>
        public DialogueEntry dialogueEntry;

        /// <summary>The speaker.</summary>
        public CharacterInfo speakerInfo;

        /// <summary>The text to show.</summary>
        public FormattedText formattedText;

        internal CharacterInfo listenerInfo;
    }

    /// <summary>A choice that leads to an entry.</summary>
    public class Response
    {
        /// <summary>The entry the choice leads to.</summary>
        public DialogueEntry destinationEntry;
    }

    /// <summary>The current line and what may follow it.</summary>
    public class ConversationState
    {
        /// <summary>The current line.</summary>
        public Subtitle subtitle;

        /// <summary>The player's choices offered after the line (empty if none).</summary>
        public Response[] pcResponses = new Response[0];

        internal Response[] npcResponses = new Response[0];
    }

    /// <summary>The characters of the running conversation.</summary>
    public class ConversationModel
    {
        private readonly Dictionary<int, CharacterInfo> characters = new Dictionary<int, CharacterInfo>();

        /// <summary>The character for the actor id (made once per conversation; unknown ids get an empty name).</summary>
        public CharacterInfo GetCharacterInfo(int id)
        {
            if (!characters.TryGetValue(id, out var info))
            {
                var actor = DialogueManager.masterDatabase.GetActor(id);
                var actorName = actor != null ? actor.Name : string.Empty;
                var found = actorName != string.Empty ? GameObject.Find(actorName) : null;
                info = new CharacterInfo();
                info.id = id;
                info.nameInDatabase = actorName;
                info.isPlayer = actor != null && actor.IsPlayer;
                info.transform = found != null ? found.transform : DialogueManager.instance.transform;
                info.Name = actor != null ? CharacterInfo.GetLocalizedDisplayNameInDatabase(actorName) : string.Empty;
                characters[id] = info;
            }
            return info;
        }
    }

    /// <summary>Runs one conversation.</summary>
    public class ConversationController
    {
        internal readonly ConversationModel model = new ConversationModel();
        internal ConversationState currentState;
        internal AbstractDialogueUI ui;
        private Conversation conversation;
        private Sequencer sequencer;
        private bool isActive;
        private bool isEnding;
        private bool waitingForResponse;
        private bool continueRequested;
        private int busy;

        /// <summary>Ends the conversation (OnConversationEnd is sent).</summary>
        public void Close()
        {
            if (isActive && !isEnding)
            {
                End();
            }
        }

        internal void Begin(Conversation conversation)
        {
            this.conversation = conversation;
            isActive = true;
            ui = DialogueManager.dialogueUI as AbstractDialogueUI;
            var manager = DialogueManager.instance;
            sequencer = manager.GetComponent<Sequencer>();
            if (sequencer == null)
            {
                sequencer = manager.gameObject.AddComponent<Sequencer>();
            }
            var start = conversation.dialogueEntries.Find(e => e.Title == "START");
            if (start == null && conversation.dialogueEntries.Count > 0)
            {
                start = conversation.dialogueEntries[0];
            }
            if (start == null)
            {
                End();
                return;
            }
            Enter(start, true);
        }

        /// <summary>Ends the current line and goes on (see the file comment).</summary>
        internal void OnContinue()
        {
            if (!isActive || isEnding)
            {
                return;
            }
            if (busy > 0)
            {
                continueRequested = true;
                return;
            }
            if (waitingForResponse)
            {
                return;
            }
            var state = currentState;
            sequencer.Stop();
            DialogueManager.Send("OnConversationLineEnd", state.subtitle);
            if (!isActive || isEnding || currentState != state)
            {
                return;
            }
            if (state.pcResponses.Length > 0)
            {
                waitingForResponse = true;
                if (ui != null)
                {
                    ui.ShowResponses(state.subtitle, state.pcResponses);
                }
            }
            else if (state.npcResponses.Length > 0)
            {
                Enter(state.npcResponses[0].destinationEntry, false);
            }
            else
            {
                End();
            }
        }

        /// <summary>Plays the chosen response's entry.</summary>
        internal void OnResponse(Response response)
        {
            if (!isActive || isEnding || !waitingForResponse || System.Array.IndexOf(currentState.pcResponses, response) < 0)
            {
                return;
            }
            waitingForResponse = false;
            if (ui != null)
            {
                ui.HideResponses();
            }
            Enter(response.destinationEntry, false);
        }

        internal void UpdateResponses()
        {
            if (waitingForResponse && ui != null)
            {
                ui.ShowResponses(currentState.subtitle, currentState.pcResponses);
            }
        }

        /// <summary>Prepares the entry, runs its script, shows it and plays its sequence.</summary>
        private void Enter(DialogueEntry entry, bool first)
        {
            busy++;
            try
            {
                DialogueManager.Send("OnPrepareConversationLine", entry);
                if (!isActive || isEnding)
                {
                    return;
                }
                if (entry.conversationID != conversation.id)
                {
                    conversation = DialogueManager.masterDatabase.GetConversation(entry.conversationID);
                    DialogueManager.Send("OnLinkedConversationStart", DialogueManager.instance.transform);
                    if (!isActive || isEnding)
                    {
                        return;
                    }
                }
                if (entry.Field("Script") != string.Empty)
                {
                    Lua.Run(entry.Field("Script"));
                }
                var state = BuildState(entry);
                currentState = state;
                if (first)
                {
                    DialogueManager.Send("OnConversationStart", DialogueManager.instance.transform);
                    if (!isActive || isEnding)
                    {
                        return;
                    }
                }
                var subtitle = state.subtitle;
                if (subtitle.formattedText.text != string.Empty && ui != null)
                {
                    ui.ShowSubtitle(subtitle);
                    if (!ui.waitForContinue)
                    {
                        DialogueManager.instance.StartCoroutine(EndLineAfterItsTime(state));
                    }
                }
                sequencer.Play(entry.Sequence, subtitle.speakerInfo.transform, subtitle.listenerInfo.transform, () => OnSequenceEnd(state));
                DialogueManager.Send("OnConversationLine", subtitle);
            }
            finally
            {
                busy--;
            }
            if (continueRequested && busy == 0)
            {
                continueRequested = false;
                OnContinue();
            }
        }

        /// <summary>Ends the line after its time, in a UI that does not wait for continue.</summary>
        private System.Collections.IEnumerator EndLineAfterItsTime(ConversationState state)
        {
            var settings = DialogueManager.displaySettings.subtitleSettings;
            yield return new WaitForSeconds(Mathf.Max(settings.minSubtitleSeconds, state.subtitle.formattedText.text.Length / settings.subtitleCharsPerSecond));
            if (currentState == state && !waitingForResponse)
            {
                OnContinue();
            }
        }

        private void OnSequenceEnd(ConversationState state)
        {
            if (currentState == state && !waitingForResponse && state.subtitle.formattedText.text == string.Empty)
            {
                OnContinue();
            }
        }

        private ConversationState BuildState(DialogueEntry entry)
        {
            var state = new ConversationState();
            state.subtitle = new Subtitle();
            state.subtitle.dialogueEntry = entry;
            state.subtitle.speakerInfo = model.GetCharacterInfo(entry.ActorID);
            state.subtitle.listenerInfo = model.GetCharacterInfo(entry.ConversantID);
            state.subtitle.formattedText = new FormattedText();
            state.subtitle.formattedText.text = FormattedText.ParseCode(entry.currentDialogueText);
            var npc = new List<Response>();
            var pc = new List<Response>();
            foreach (var link in entry.outgoingLinks)
            {
                var destinationConversation = DialogueManager.masterDatabase.GetConversation(link.destinationConversationID);
                var destination = destinationConversation != null ? destinationConversation.GetEntry(link.destinationDialogueID) : null;
                if (destination != null)
                {
                    var response = new Response();
                    response.destinationEntry = destination;
                    (model.GetCharacterInfo(destination.ActorID).isPlayer ? pc : npc).Add(response);
                }
            }
            if (npc.Count > 0)
            {
                state.npcResponses = npc.ToArray();
            }
            else if (pc.Count > 1 || (pc.Count == 1 && pc[0].destinationEntry.currentMenuText != string.Empty))
            {
                state.pcResponses = pc.ToArray();
            }
            else
            {
                state.npcResponses = pc.ToArray();
            }
            return state;
        }

        /// <summary>Stops the sequence, closes the UI, sends OnConversationEnd (state still valid), then forgets the conversation.</summary>
        private void End()
        {
            isEnding = true;
            if (sequencer != null)
            {
                sequencer.Stop();
            }
            if (ui != null)
            {
                ui.Close();
            }
            DialogueManager.Send("OnConversationEnd", DialogueManager.instance.transform);
            isActive = false;
            DialogueManager.Ended(this);
        }
    }
}

// Stands in for the Dialogue System's Sequencer and SequencerCommand base class (plus the built-in commands
// None, Continue and TextInput). Working replacement: a sequence "Name(p0, p1, ...)@seconds; ..." is split into
// commands; each one makes the project's PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommand<Name> on
// the Dialogue Manager's GameObject, with parameters, speaker, listener and Sequencer set before its Awake; the
// engine then runs its Start and Update until it calls Stop(). Unknown commands are skipped with a warning.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using PixelCrushers.DialogueSystem.SequencerCommands;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>Plays the sequences of conversation lines.</summary>
    public class Sequencer : MonoBehaviour
    {
        private static readonly Dictionary<string, Type> commandTypes = new Dictionary<string, Type>();
        private readonly List<SequencerCommand> active = new List<SequencerCommand>();
        private readonly List<KeyValuePair<float, string[]>> pending = new List<KeyValuePair<float, string[]>>();
        private Transform speaker;
        private Transform listener;
        private Action onEnd;
        private int version;

        /// <summary>The camera that sequences use (Camera.main).</summary>
        public Camera SequencerCamera
        {
            get { return Camera.main; }
        }

        /// <summary>Lets sequences move the camera (nothing to do here).</summary>
        public void TakeCameraControl()
        {
        }

        /// <summary>Stops the previous sequence and plays this one; onEnd runs on the first frame all its commands are done.</summary>
        internal void Play(string sequence, Transform speaker, Transform listener, Action onEnd)
        {
            Stop();
            this.speaker = speaker;
            this.listener = listener;
            this.onEnd = onEnd;
            var playing = version;
            foreach (var command in Parse(sequence))
            {
                if (version != playing)
                {
                    return;
                }
                var delay = float.TryParse(command[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var t) ? t : 0f;
                if (delay > 0f)
                {
                    pending.Add(new KeyValuePair<float, string[]>(DialogueTime.time + delay, command));
                }
                else
                {
                    Run(command);
                }
            }
        }

        /// <summary>Stops every running command and drops the ones not yet started.</summary>
        internal void Stop()
        {
            version++;
            onEnd = null;
            pending.Clear();
            foreach (var command in active.ToArray())
            {
                command.StopCommand();
            }
            active.Clear();
        }

        internal void Remove(SequencerCommand command)
        {
            active.Remove(command);
        }

        private void Update()
        {
            var playing = version;
            var due = pending.FindAll(p => p.Key <= DialogueTime.time);
            pending.RemoveAll(p => p.Key <= DialogueTime.time);
            foreach (var command in due)
            {
                if (version != playing)
                {
                    return;
                }
                Run(command.Value);
            }
            if (onEnd != null && version == playing && active.Count == 0 && pending.Count == 0)
            {
                var end = onEnd;
                onEnd = null;
                end();
            }
        }

        /// <summary>Runs one command: {name, time, p0, p1, ...}.</summary>
        private void Run(string[] command)
        {
            var name = command[0];
            if (name == "None")
            {
                return;
            }
            if (name == "Continue")
            {
                if (DialogueManager.ConversationController != null)
                {
                    DialogueManager.ConversationController.OnContinue();
                }
                return;
            }
            var type = FindCommandType(name);
            if (type == null)
            {
                Debug.LogWarning(DialogueDebug.Prefix + ": sequencer command '" + name + "' not found; skipped");
                return;
            }
            var parameters = new string[command.Length - 2];
            Array.Copy(command, 2, parameters, 0, parameters.Length);
            SequencerCommand.next = new SequencerCommand.Setup { parameters = parameters, speaker = speaker, listener = listener, sequencer = this };
            SequencerCommand added;
            try
            {
                added = (SequencerCommand)gameObject.AddComponent(type);
            }
            finally
            {
                SequencerCommand.next = null;
            }
            if (added != null && !added.stopped)
            {
                active.Add(added);
            }
        }

        /// <summary>The command class in any loaded assembly or one the program references (misses are not kept).</summary>
        private static Type FindCommandType(string name)
        {
            if (commandTypes.TryGetValue(name, out var known))
            {
                return known;
            }
            var fullName = "PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommand" + name;
            var entry = System.Reflection.Assembly.GetEntryAssembly();
            if (entry != null)
            {
                foreach (var reference in entry.GetReferencedAssemblies())
                {
                    System.Reflection.Assembly.Load(reference);
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(fullName);
                if (type != null && typeof(SequencerCommand).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    return commandTypes[name] = type;
                }
            }
            return null;
        }

        /// <summary>Splits "A(x, y)@1; B()" into {"A", "1", "x", "y"}, {"B", "", }.</summary>
        private static List<string[]> Parse(string sequence)
        {
            var commands = new List<string[]>();
            foreach (var part in Regex.Split(sequence ?? string.Empty, ";(?![^(]*\\))"))
            {
                var text = part.Trim();
                if (text.StartsWith("required ", StringComparison.Ordinal))
                {
                    text = text.Substring(9).Trim();
                }
                if (text.Length == 0)
                {
                    continue;
                }
                var match = Regex.Match(text, "^(\\w+)\\s*\\((.*)\\)\\s*(?:@\\s*(.*))?$", RegexOptions.Singleline);
                if (!match.Success)
                {
                    Debug.LogWarning(DialogueDebug.Prefix + ": can't parse sequencer command '" + text + "'; skipped");
                    continue;
                }
                var command = new List<string> { match.Groups[1].Value, match.Groups[3].Value.Trim() };
                if (match.Groups[2].Value.Trim().Length > 0)
                {
                    foreach (var parameter in match.Groups[2].Value.Split(','))
                    {
                        command.Add(parameter.Trim());
                    }
                }
                commands.Add(command.ToArray());
            }
            return commands;
        }
    }
}

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>Base class of sequencer commands: parameters, subjects and Stop.</summary>
    public class SequencerCommand : MonoBehaviour
    {
        internal class Setup
        {
            internal string[] parameters;
            internal Transform speaker;
            internal Transform listener;
            internal Sequencer sequencer;
        }

        /// <summary>Set by the sequencer just before it adds a command, so the command has it in Awake.</summary>
        internal static Setup next;

        private readonly Setup setup;
        internal bool stopped;

        /// <summary>Takes the parameters, speaker, listener and sequencer given by the sequencer.</summary>
        public SequencerCommand()
        {
            setup = next ?? new Setup { parameters = new string[0] };
        }

        /// <summary>The sequencer that runs the command.</summary>
        protected Sequencer Sequencer
        {
            get { return setup.sequencer; }
        }

        /// <summary>The line's speaker.</summary>
        protected Transform speaker
        {
            get { return setup.speaker; }
        }

        /// <summary>Parameter i (trimmed), or defaultValue if there is none.</summary>
        protected string GetParameter(int i, string defaultValue = null)
        {
            return i >= 0 && i < setup.parameters.Length ? setup.parameters[i] : defaultValue;
        }

        /// <summary>All parameters, joined with ",".</summary>
        protected string GetParameters()
        {
            return string.Join(",", setup.parameters);
        }

        /// <summary>Parameter i as a number, or defaultValue.</summary>
        protected float GetParameterAsFloat(int i, float defaultValue = 0)
        {
            return float.TryParse(GetParameter(i), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        /// <summary>The object parameter i names: "speaker", "listener", "tag=Tag" or a GameObject name; else defaultSubject.</summary>
        protected Transform GetSubject(int i, Transform defaultSubject = null)
        {
            var name = GetParameter(i);
            GameObject found = null;
            if (string.IsNullOrEmpty(name))
            {
                return defaultSubject;
            }
            if (string.Equals(name, "speaker", StringComparison.OrdinalIgnoreCase))
            {
                return speaker != null ? speaker : defaultSubject;
            }
            if (string.Equals(name, "listener", StringComparison.OrdinalIgnoreCase))
            {
                return setup.listener != null ? setup.listener : defaultSubject;
            }
            found = name.StartsWith("tag=", StringComparison.OrdinalIgnoreCase) ? GameObject.FindGameObjectWithTag(name.Substring(4)) : GameObject.Find(name);
            return found != null ? found.transform : defaultSubject;
        }

        /// <summary>Ends the command: the sequencer forgets it and it is destroyed.</summary>
        protected void Stop()
        {
            StopCommand();
        }

        internal void StopCommand()
        {
            if (stopped)
            {
                return;
            }
            stopped = true;
            if (setup.sequencer != null)
            {
                setup.sequencer.Remove(this);
            }
            Destroy(this);
        }
    }

    /// <summary>
    /// Built-in TextInput(ui, label, variableName): shows the scene object named ui and waits until the host or a test
    /// calls Submit(text), which stores the text in the variable and ends the command (the object is hidden again, and
    /// a line with empty text then goes on by itself).
    /// </summary>
    public class SequencerCommandTextInput : SequencerCommand
    {
        private static SequencerCommandTextInput waiting;
        private GameObject ui;

        private void Awake()
        {
            waiting = this;
            ui = Lifecycle.objects.Find(g => g.name == GetParameter(0));
            if (ui != null)
            {
                ui.SetActive(true);
            }
        }

        private void OnDestroy()
        {
            if (waiting == this)
            {
                waiting = null;
            }
            if (ui != null)
            {
                ui.SetActive(false);
            }
        }

        /// <summary>Gives the text to the waiting TextInput command; false if none waits.</summary>
        public static bool Submit(string text)
        {
            var command = waiting;
            if (command == null || command.stopped)
            {
                return false;
            }
            waiting = null;
            DialogueLua.SetVariable(command.GetParameter(2), text);
            command.Stop();
            return true;
        }
    }
}

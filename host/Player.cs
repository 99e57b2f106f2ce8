using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's part of the Unity player: reads the player's actions, one a line, passes them to the game as mouse
/// and keyboard input, runs frames until the screen is still and prints the texts that changed on the screen.
/// </summary>
public static class Player
{
    /// <summary>At most this much game time passes after a line while the screen keeps changing.</summary>
    const float MaxSettleSeconds = 10f;

    /// <summary>The screen counts as still once nothing moved for this many frames.</summary>
    const int StillFrames = 30;

    /// <summary>How many changed rows alike (the same path) are printed after a line.</summary>
    const int RowsShown = 6;

    /// <summary>How many lines of a text a scroll view shows.</summary>
    const int ViewportLines = 12;

    /// <summary>A text shown this long counts as read, though it changes before the screen is still.</summary>
    const int ReadFrames = 20;

    /// <summary>The game time that a wait line lets pass (0: after other lines the screen settles).</summary>
    static float waitFor;

    /// <summary>
    /// What the scene draws over what (the host registers it): while a blocker is shown, the pointer cannot reach the
    /// objects in the panels it covers.
    /// </summary>
    public static readonly Dictionary<GameObject, GameObject[]> Blockers = new Dictionary<GameObject, GameObject[]>();

    /// <summary>The input field the player clicked last: typed text goes there.</summary>
    static InputField focused;

    /// <summary>The texts shown after the last line, by their text component.</summary>
    static Dictionary<Component, string> shown = new Dictionary<Component, string>();

    /// <summary>The texts that a typewriter typed during the last line (a text typed again shows though unchanged).</summary>
    static readonly HashSet<Component> typed = new HashSet<Component>();

    /// <summary>
    /// Reads and plays lines until the input ends or the game quits.
    /// </summary>
    public static void Play(TextReader input)
    {
        shown = Screen();
        string line;
        while (!Application.quitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            string opened = Application.lastOpenedURL;
            string error = Do(line);
            if (error != null)
            {
                Console.WriteLine(error);
                continue;
            }
            List<(Component graphic, string text)> passed = Run(waitFor > 0 ? waitFor : MaxSettleSeconds, waitFor == 0);
            if (Application.lastOpenedURL != opened)
            {
                Console.WriteLine("  (the game opened the link \"" + Application.lastOpenedURL + "\" in the browser)");
            }
            waitFor = 0;
            PrintChanges(passed, line == "look");
        }
        if (Application.quitRequested)
        {
            Console.WriteLine("The game quit.");
        }
    }

    /// <summary>Does what the line says; returns why it can't, or null.</summary>
    static string Do(string line)
    {
        int space = line.IndexOf(' ');
        string word = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        GameObject target;
        string error;
        switch (word)
        {
            case "click":
                if ((target = Find(rest, out error)) == null || (error = Behind(target)) != null)
                {
                    return error;
                }
                return Click(target);
            case "rightclick":
                target = null;
                if (rest != "" && (target = Find(rest, out error)) == null)
                {
                    return error;
                }
                Input.PressKeyForOneFrame(KeyCode.Mouse1);
                if (target != null)
                {
                    Array.ForEach(TakesClicks(target).GetComponents<IPointerClickHandler>(), handler => handler.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right }));
                }
                return null;
            case "key":
                if (!Enum.TryParse(rest, true, out KeyCode key) || !Enum.IsDefined(key))
                {
                    return "No key named \"" + rest + "\" (keys: " + string.Join(", ", Enum.GetNames<KeyCode>().Skip(1)) + ").";
                }
                Input.PressKeyForOneFrame(key);
                return null;
            case "hover":
            case "leave":
                if ((target = Find(rest, out error)) == null || (error = Behind(target)) != null)
                {
                    return error;
                }
                Hover(target, word == "hover");
                return null;
            case "slide":
                int last = rest.LastIndexOf(' ');
                if (last < 0 || !float.TryParse(rest.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                {
                    return "Say which slider and the value: slide NAME VALUE.";
                }
                if ((target = Find(rest.Substring(0, last), out error)) == null)
                {
                    return error;
                }
                Slider slider = Own<Slider>(target);
                if (slider == null)
                {
                    return target.name + " is not a slider.";
                }
                // A drag: the pointer goes down on the slider, moves it and is released.
                EventTrigger drag = Own<EventTrigger>(target);
                drag?.Fire(EventTriggerType.PointerDown, new PointerEventData());
                slider.value = value;
                drag?.Fire(EventTriggerType.PointerUp, new PointerEventData());
                return null;
            case "type":
                if (SequencerCommandTextInput.Submit(rest))
                {
                    return null;
                }
                InputField[] fields = UnityEngine.Object.FindObjectsOfType<InputField>();
                InputField field = focused != null && focused.isActiveAndEnabled ? focused : fields.Length == 1 ? fields[0] : null;
                if (field == null)
                {
                    return "No input field waits for text: click one first.";
                }
                field.text = rest;
                return null;
            case "wait":
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
                {
                    return "Say how many seconds: wait SECONDS.";
                }
                waitFor = Math.Max(seconds, 1f / 60f);
                return null;
            case "look":
                shown.Clear();
                return null;
            default:
                return "Unknown word \"" + word + "\" (click, rightclick, key, hover, leave, slide, type, wait, look).";
        }
    }

    /// <summary>
    /// A left click on the object: the mouse button as Input reports it, then what the click reaches: its
    /// EventTrigger, Button, Toggle, input field and pointer click handlers. Returns why not, for a disabled button.
    /// </summary>
    static string Click(GameObject target)
    {
        target = TakesClicks(target);
        Selectable disabled = Own<Selectable>(target);
        if (disabled != null && !disabled.interactable && Own<IPointerClickHandler>(target) == null && Own<EventTrigger>(target) == null)
        {
            return target.name + " can't be clicked now.";
        }
        Input.PressKeyForOneFrame(KeyCode.Mouse0);
        var data = new PointerEventData { button = PointerEventData.InputButton.Left };
        EventTrigger trigger = Own<EventTrigger>(target);
        if (trigger != null)
        {
            trigger.Fire(EventTriggerType.PointerDown, data);
            trigger.Fire(EventTriggerType.PointerUp, data);
        }
        Button button = Own<Button>(target);
        if (button != null && button.enabled && button.interactable)
        {
            button.onClick.Invoke();
        }
        Toggle toggle = Own<Toggle>(target);
        if (toggle != null && toggle.enabled && toggle.interactable)
        {
            toggle.isOn = !toggle.isOn;
        }
        InputField field = Own<InputField>(target);
        if (field != null && field.interactable)
        {
            focused = field;
        }
        foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(data);
        }
        return null;
    }

    /// <summary>As in Unity, the nearest object up the tree that takes clicks (a label's button), else the object itself.</summary>
    static GameObject TakesClicks(GameObject target)
    {
        Transform taker = SelfAndParents(target.transform).FirstOrDefault(t => Own<Selectable>(t.gameObject) != null || Own<IPointerClickHandler>(t.gameObject) != null || Own<EventTrigger>(t.gameObject) != null);
        return taker != null ? taker.gameObject : target;
    }

    /// <summary>The pointer enters or leaves the object: its event trigger and pointer handlers, else its OnMouseEnter/OnMouseExit (and OnMouseOver).</summary>
    static void Hover(GameObject target, bool enter)
    {
        var data = new PointerEventData();
        IPointerEnterHandler[] enterHandlers = target.GetComponents<IPointerEnterHandler>();
        IPointerExitHandler[] exitHandlers = target.GetComponents<IPointerExitHandler>();
        EventTrigger trigger = Own<EventTrigger>(target);
        if (trigger != null)
        {
            trigger.Fire(enter ? EventTriggerType.PointerEnter : EventTriggerType.PointerExit, data);
        }
        if (enter && enterHandlers.Length > 0)
        {
            Array.ForEach(enterHandlers, handler => handler.OnPointerEnter(data));
        }
        else if (!enter && exitHandlers.Length > 0)
        {
            Array.ForEach(exitHandlers, handler => handler.OnPointerExit(data));
        }
        else if (trigger == null)
        {
            target.SendMessage(enter ? "OnMouseEnter" : "OnMouseExit", SendMessageOptions.DontRequireReceiver);
            if (enter)
            {
                target.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// The one shown object of that name, or "Parent/Child" path end, or "NAME#N" (the N-th of several, in screen
    /// order); null with the reason if none or several.
    /// </summary>
    static GameObject Find(string name, out string error)
    {
        error = null;
        int hash = name.LastIndexOf('#');
        int number = 0;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out number))
        {
            name = name.Substring(0, hash);
        }
        List<GameObject> found = FindAll(name);
        if (number > 0 && number <= found.Count)
        {
            return found[number - 1];
        }
        if (found.Count == 0 || number > 0)
        {
            error = "Nothing named \"" + name + (number > 0 ? "#" + number : "") + "\" is shown.";
            return null;
        }
        if (found.Count > 1)
        {
            error = "\"" + name + "\" is not one object; say which: " + string.Join(", ", found.Select(g => ShortName(g.transform)));
            return null;
        }
        return found[0];
    }

    /// <summary>The shown objects whose name, or path end "Parent/Child", is that, in screen order.</summary>
    static List<GameObject> FindAll(string name)
    {
        string[] parts = name.Split('/');
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            Transform at = t;
            int i = parts.Length - 1;
            while (i >= 0 && at != null && at.name == parts[i])
            {
                at = at.parent;
                i--;
            }
            if (i < 0 && Visible(t))
            {
                found.Add(t.gameObject);
            }
        }
        return found;
    }

    /// <summary>
    /// Runs frames for that much game time, or (untilStill) until the screen is still before that: no typewriter, clip,
    /// tween or view animation running and no text changed for a while. Returns the texts that were shown long enough
    /// to be read and changed again before the end, in the order they went.
    /// </summary>
    static List<(Component graphic, string text)> Run(float seconds, bool untilStill)
    {
        var passed = new List<(Component graphic, string text)>();
        var since = new Dictionary<Component, int>();
        Dictionary<Component, string> before = Screen();
        int frame = 0, still = 0;
        typed.Clear();
        for (float time = 0; time < seconds && (!untilStill || still < StillFrames); time += 1f / 60f, frame++)
        {
            PlayerLoop.RunFrame();
            TextMeshProTypewriterEffect[] typing = UnityEngine.Object.FindObjectsOfType<TextMeshProTypewriterEffect>().Where(typewriter => typewriter.isPlaying).ToArray();
            typed.UnionWith(typing.Select(typewriter => (Component)Own<TMPro.TextMeshProUGUI>(typewriter.gameObject)));
            Dictionary<Component, string> now = Screen();
            bool same = now.Count == before.Count;
            foreach (KeyValuePair<Component, string> kvp in before)
            {
                if (!now.TryGetValue(kvp.Key, out string text) || text != kvp.Value)
                {
                    same = false;
                    if (frame - since.GetValueOrDefault(kvp.Key) >= ReadFrames && (!shown.TryGetValue(kvp.Key, out string old) || old != kvp.Value) && ScrollOf(kvp.Key.transform) == null)
                    {
                        passed.Add((kvp.Key, kvp.Value));
                    }
                    since[kvp.Key] = frame;
                }
            }
            foreach (Component graphic in now.Keys.Where(graphic => !before.ContainsKey(graphic)))
            {
                since[graphic] = frame;
            }
            still = same && typing.Length == 0 && !Busy() ? still + 1 : 0;
            before = now;
        }
        return passed;
    }

    /// <summary>True while a clip, view animation or tween still moves (Run checks the typewriters itself).</summary>
    static bool Busy()
    {
        return UnityEngine.Object.FindObjectsOfType<Animator>().Any(animator => animator.isActiveAndEnabled && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            || UnityEngine.Object.FindObjectsOfType<Doozy.Engine.UI.UIView>().Any(view => view.IsShowing || view.IsHiding)
            || DG.Tweening.DOTween.TotalPlayingTweens() > 0
            || LeanTween.tweensRunning > 0;
    }

    /// <summary>The shown texts that are not empty: text components and what was typed into input fields.</summary>
    static Dictionary<Component, string> Screen()
    {
        var texts = new Dictionary<Component, string>();
        foreach (Behaviour shown in UnityEngine.Object.FindObjectsOfType<Behaviour>())
        {
            string text = shown is TMPro.TMP_Text tmp ? tmp.text : shown is Text legacy ? legacy.text : shown is InputField field ? field.text : null;
            if (shown.enabled && !string.IsNullOrEmpty(text) && Visible(shown.transform) && !Transparent(shown.transform))
            {
                texts[shown] = InView(shown.transform, text);
            }
        }
        return texts;
    }

    /// <summary>The lines of a text in a scroll view that its viewport shows at its scroll position.</summary>
    static string InView(Transform t, string text)
    {
        ScrollRect scroll = ScrollOf(t);
        if (scroll == null)
        {
            return text;
        }
        string[] lines = text.Split('\n');
        int first = (int)Math.Round((1f - scroll.verticalNormalizedPosition) * Math.Max(0, lines.Length - ViewportLines));
        return string.Join("\n", lines.Skip(first).Take(ViewportLines));
    }

    /// <summary>The scroll view whose content holds the object, or null.</summary>
    static ScrollRect ScrollOf(Transform t)
    {
        return SelfAndParents(t).Select(at => Own<ScrollRect>(at.gameObject)).FirstOrDefault(scroll => scroll != null && scroll.content != null && Inside(t, scroll.content));
    }

    /// <summary>
    /// Prints the texts that passed, then each shown text that is new or changed since the last line (a text that grew
    /// prints what was added) and those no longer shown; with clickable, the whole screen and what can be clicked now.
    /// </summary>
    static void PrintChanges(List<(Component graphic, string text)> passed, bool clickable)
    {
        Dictionary<Component, string> now = Screen();
        int printed = 0;
        foreach ((Component graphic, string text) in passed)
        {
            Console.WriteLine("  " + Path(graphic.transform) + ": " + text.Replace("\n", "\n    ") + "  (then gone)");
            printed++;
        }
        string lastPath = null;
        int samePath = 0;
        foreach (KeyValuePair<Component, string> kvp in now)
        {
            bool same = shown.TryGetValue(kvp.Key, out string old) && old == kvp.Value;
            if (same && !typed.Contains(kvp.Key))
            {
                continue;
            }
            // A long list of rows alike (save slots...) shows its first rows and how many more there are; look shows all.
            string path = Path(kvp.Key.transform);
            samePath = path == lastPath ? samePath + 1 : 0;
            lastPath = path;
            if (samePath == RowsShown && !clickable)
            {
                Console.WriteLine("  ... and more rows like it (look shows all)");
            }
            if (samePath < RowsShown || clickable)
            {
                Console.WriteLine("  " + path + ": " + (ScrollOf(kvp.Key.transform) != null || same ? kvp.Value : Change(old, kvp.Value)).Replace("\n", "\n    ") + (same ? "  (typed again)" : ""));
            }
            printed++;
        }
        List<string> hidden = shown.Keys.Where(graphic => !now.ContainsKey(graphic) && graphic != null).Select(graphic => graphic.name).ToList();
        if (hidden.Count > 0 && !clickable)
        {
            Console.WriteLine("  (no longer shown: " + string.Join(", ", hidden.Take(8)) + (hidden.Count > 8 ? " and " + (hidden.Count - 8) + " more" : "") + ")");
        }
        else if (printed == 0)
        {
            Console.WriteLine("  (nothing on the screen changed)");
        }
        if (clickable)
        {
            var names = new List<string>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                Selectable selectable = Own<Selectable>(t.gameObject);
                if (Visible(t) && Behind(t.gameObject) == null && ((selectable != null && selectable.enabled && selectable.interactable) || Own<IPointerClickHandler>(t.gameObject) != null))
                {
                    names.Add(ShortName(t));
                }
            }
            Console.WriteLine("  Can be clicked: " + string.Join(", ", names));
            var pointed = new List<string>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (Visible(t) && Behind(t.gameObject) == null && (Own<IPointerEnterHandler>(t.gameObject) != null || Own<EventTrigger>(t.gameObject) != null || t.GetComponents<MonoBehaviour>().Any(mb => mb.GetType().GetMethod("OnMouseEnter") != null || mb.GetType().GetMethod("OnMouseOver") != null)))
                {
                    pointed.Add(ShortName(t));
                }
            }
            Console.WriteLine("  Can be pointed at (hover): " + string.Join(", ", pointed));
        }
        shown = now;
    }

    /// <summary>Why the pointer cannot reach the object (a shown blocker, which it is not in, lies over it), or null.</summary>
    static string Behind(GameObject target)
    {
        foreach (KeyValuePair<GameObject, GameObject[]> blocker in Blockers)
        {
            if (blocker.Key.activeInHierarchy && Visible(blocker.Key.transform) && !Inside(target.transform, blocker.Key.transform) && Array.Exists(blocker.Value, covered => Inside(target.transform, covered.transform)))
            {
                return target.name + " is behind " + blocker.Key.name + " and can't be reached now.";
            }
        }
        return null;
    }

    /// <summary>False for an object inside a hidden view (a view that stays active when hidden is not drawn).</summary>
    static bool Visible(Transform t)
    {
        return !SelfAndParents(t).Any(at => Own<Doozy.Engine.UI.UIView>(at.gameObject)?.IsHidden == true);
    }

    /// <summary>True for an object inside a canvas group faded out to nothing.</summary>
    static bool Transparent(Transform t)
    {
        return SelfAndParents(t).Any(at => Own<CanvasGroup>(at.gameObject)?.alpha == 0f);
    }

    /// <summary>True if t is the object or lies inside it.</summary>
    static bool Inside(Transform t, Transform obj)
    {
        return SelfAndParents(t).Contains(obj);
    }

    /// <summary>The object, then its parents up to the root.</summary>
    static IEnumerable<Transform> SelfAndParents(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            yield return t;
        }
    }

    /// <summary>The object's own component of that type, or null (a placeholder adds none).</summary>
    static T Own<T>(GameObject obj)
    {
        return obj.GetComponents<T>().FirstOrDefault();
    }

    /// <summary>What a text shows that it did not before: all of a new text, what was added to a text that grew, or the changed lines of a longer text.</summary>
    static string Change(string old, string now)
    {
        if (old == null || old.Length == 0)
        {
            return now;
        }
        if (now.StartsWith(old))
        {
            return "..." + now.Substring(old.Length);
        }
        string[] oldLines = old.Split('\n'), lines = now.Split('\n');
        if (lines.Length <= 3 || lines.Length != oldLines.Length)
        {
            return now;
        }
        return "(changed lines)\n" + string.Join("\n", lines.Where((line, i) => oldLines[i] != line));
    }

    /// <summary>The object's name, with as many parents as make it one shown object, or with its number among the same.</summary>
    static string ShortName(Transform t)
    {
        string name = t.name;
        for (Transform parent = t.parent; FindAll(name).Count > 1; parent = parent.parent)
        {
            if (parent == null)
            {
                return t.name + "#" + (FindAll(t.name).IndexOf(t.gameObject) + 1);
            }
            name = parent.name + "/" + name;
        }
        return name;
    }

    /// <summary>The object's path from its root.</summary>
    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}

// Stands in for the Dialogue System's AbstractTypewriterEffect and TextMeshProTypewriterEffect. Working
// replacement, kept plain: typing the text of the TextMeshProUGUI on the same GameObject takes
// length / charactersPerSecond seconds of frames (Time.deltaTime); onBegin fires when it starts and onEnd when
// it ends or is stopped. The whole text stays visible meanwhile (no per-character reveal).
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>Base of typewriter effects.</summary>
    public abstract class AbstractTypewriterEffect : MonoBehaviour
    {
        /// <summary>Typing speed (0 or less: at once).</summary>
        public float charactersPerSecond = 50f;

        /// <summary>Type the current text again whenever the component is enabled.</summary>
        public bool playOnEnable = true;

        /// <summary>Invoked when typing starts.</summary>
        public UnityEvent onBegin = new UnityEvent();

        /// <summary>Invoked when typing ends or is stopped.</summary>
        public UnityEvent onEnd = new UnityEvent();

        private bool hasStarted;

        /// <summary>True while typing.</summary>
        public bool isPlaying { get; protected set; }

        /// <summary>Types the current text if playOnEnable (also called by the engine before the first frame).</summary>
        public void Start()
        {
            hasStarted = true;
            if (playOnEnable)
            {
                StartTyping(null);
            }
        }

        /// <summary>Types the current text again if playOnEnable.</summary>
        protected void OnEnable()
        {
            if (hasStarted && playOnEnable)
            {
                StartTyping(null);
            }
        }

        /// <summary>Sets the text (if not null) and types it from the start.</summary>
        internal abstract void StartTyping(string text);
    }

    /// <summary>Typewriter effect for a TextMeshProUGUI.</summary>
    public class TextMeshProTypewriterEffect : AbstractTypewriterEffect
    {
        private IEnumerator typing;

        internal override void StartTyping(string text)
        {
            if (typing != null)
            {
                StopCoroutine(typing);
                typing = null;
            }
            isPlaying = false;
            var textComponent = GetComponent<TextMeshProUGUI>();
            if (text != null && textComponent != null)
            {
                textComponent.text = text;
            }
            if (enabled && gameObject.activeInHierarchy)
            {
                typing = Play(0);
                StartCoroutine(typing);
            }
        }

        /// <summary>Types the text from the character index on; run it as a coroutine.</summary>
        public IEnumerator Play(int fromIndex)
        {
            isPlaying = true;
            onBegin.Invoke();
            var textComponent = GetComponent<TextMeshProUGUI>();
            var length = textComponent != null && textComponent.text != null ? textComponent.text.Length : 0;
            float typed = fromIndex;
            while (typed < length && charactersPerSecond > 0f)
            {
                yield return null;
                typed += charactersPerSecond * Time.deltaTime;
            }
            isPlaying = false;
            typing = null;
            onEnd.Invoke();
        }

        /// <summary>Ends typing at once (onEnd fires if it was typing).</summary>
        public void Stop()
        {
            if (typing != null)
            {
                StopCoroutine(typing);
                typing = null;
            }
            if (isPlaying)
            {
                isPlaying = false;
                onEnd.Invoke();
            }
        }

        /// <summary>Ends typing at once.</summary>
        public void StopTyping()
        {
            Stop();
        }
    }
}

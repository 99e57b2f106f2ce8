// Stands in for DoozyUI 3 views (Doozy.Engine.UI: UIView, UIViewBehavior, UIAction, UIViewStartBehavior). Plain
// stand-in: Show activates the GameObject and Hide deactivates it (unless the scene cleared DisableGameObjectWhenHidden
// for that view); each runs its behaviour's OnStart action at once
// and its OnFinished action when the animation time (the longest enabled StartDelay + Duration) has passed in frames,
// or at once with instantAction. Nothing is animated; loop animations are not played.
using System.Collections.Generic;
using Doozy.Engine.UI.Animation;
using UnityEngine;
using UnityEngine.Events;

namespace Doozy.Engine.UI
{
    /// <summary>What a view does when it starts.</summary>
    public enum UIViewStartBehavior
    {
        DoNothing,
        PlayShowAnimation
    }

    /// <summary>A callback run with the view's GameObject.</summary>
    [System.Serializable]
    public class UIAction
    {
        /// <summary>The callback.</summary>
        public UnityAction<GameObject> Action;

        internal void Invoke(GameObject go)
        {
            Action?.Invoke(go);
        }
    }

    /// <summary>Show, hide or loop settings of a view: the animation and its start/finish actions.</summary>
    [System.Serializable]
    public class UIViewBehavior
    {
        /// <summary>The animation.</summary>
        public UIAnimation Animation;

        /// <summary>Run when the behaviour starts.</summary>
        public UIAction OnStart = new UIAction();

        /// <summary>Run when the behaviour finishes.</summary>
        public UIAction OnFinished = new UIAction();

        internal UIViewBehavior(AnimationType animationType)
        {
            Animation = new UIAnimation(animationType);
        }
    }

    /// <summary>A UI view that is shown and hidden.</summary>
    public class UIView : MonoBehaviour
    {
        /// <summary>Show settings.</summary>
        public UIViewBehavior ShowBehavior = new UIViewBehavior(AnimationType.Show);

        /// <summary>Hide settings.</summary>
        public UIViewBehavior HideBehavior = new UIViewBehavior(AnimationType.Hide);

        /// <summary>Loop settings.</summary>
        public UIViewBehavior LoopBehavior = new UIViewBehavior(AnimationType.Loop);

        /// <summary>What the view does in Start.</summary>
        public UIViewStartBehavior BehaviorAtStart;

        /// <summary>The view's category.</summary>
        public string ViewCategory;

        /// <summary>Whether animations start from a custom anchored position.</summary>
        public bool UseCustomStartAnchoredPosition;

        /// <summary>Hide by itself once shown.</summary>
        public bool AutoHideAfterShow;

        /// <summary>Seconds between the end of the show and the automatic hide.</summary>
        public float AutoHideAfterShowDelay;

        /// <summary>Deactivate the GameObject when a hide finishes (a scene setting of the view; here on unless the host clears it).</summary>
        public bool DisableGameObjectWhenHidden = true;

        private enum State
        {
            Visible,
            Showing,
            Hiding,
            Hidden,
            WaitingToHide
        }

        private static readonly List<UIView> running = new List<UIView>();
        private State state;
        private float timeLeft;

        static UIView()
        {
            UnityEngine.PlayerLoop.onFrame += Step;
        }

        /// <summary>The view's RectTransform.</summary>
        public RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        /// <summary>A show is running.</summary>
        public bool IsShowing
        {
            get { return state == State.Showing; }
        }

        /// <summary>A hide is running.</summary>
        public bool IsHiding
        {
            get { return state == State.Hiding; }
        }

        /// <summary>Hidden: a hide finished, or the view was never shown and its GameObject is inactive.</summary>
        public bool IsHidden
        {
            get { return state == State.Hidden || (state == State.Visible && !gameObject.activeSelf); }
        }

        /// <summary>Activates the view and runs the show behaviour (finished at once when instantAction).</summary>
        public void Show(bool instantAction = false)
        {
            if (state == State.Showing)
            {
                return;
            }
            state = State.Showing;
            gameObject.SetActive(true);
            ShowBehavior.OnStart.Invoke(gameObject);
            Wait(instantAction ? -1f : ShowBehavior.Animation.TotalDuration());
        }

        /// <summary>Runs the hide behaviour and then deactivates the view (at once when instantAction).</summary>
        public void Hide(bool instantAction = false)
        {
            if (state == State.Hiding || IsHidden)
            {
                return;
            }
            state = State.Hiding;
            HideBehavior.OnStart.Invoke(gameObject);
            Wait(instantAction ? -1f : HideBehavior.Animation.TotalDuration());
        }

        /// <summary>Makes the view visible at once, without running actions.</summary>
        public void InstantShow()
        {
            running.Remove(this);
            state = State.Visible;
            gameObject.SetActive(true);
        }

        /// <summary>Makes the view hidden at once, without running actions.</summary>
        public void InstantHide()
        {
            running.Remove(this);
            state = State.Hidden;
            gameObject.SetActive(false);
        }

        /// <summary>Starts the loop animation (nothing is animated here).</summary>
        public void StartLoopAnimation()
        {
        }

        /// <summary>Stops the loop animation (nothing is animated here).</summary>
        public void StopLoopAnimation()
        {
        }

        private void Start()
        {
            if (BehaviorAtStart == UIViewStartBehavior.PlayShowAnimation)
            {
                Show();
            }
        }

        /// <summary>Finishes the running show/hide after seconds of frames; a negative time finishes it now.</summary>
        private void Wait(float seconds)
        {
            running.Remove(this);
            if (seconds < 0f)
            {
                Finish();
                return;
            }
            timeLeft = seconds;
            running.Add(this);
        }

        private void Finish()
        {
            if (state == State.Showing)
            {
                state = State.Visible;
                ShowBehavior.OnFinished.Invoke(gameObject);
                if (AutoHideAfterShow && state == State.Visible)
                {
                    state = State.WaitingToHide;
                    Wait(AutoHideAfterShowDelay);
                }
            }
            else if (state == State.Hiding)
            {
                state = State.Hidden;
                if (DisableGameObjectWhenHidden)
                {
                    gameObject.SetActive(false);
                }
                HideBehavior.OnFinished.Invoke(gameObject);
            }
            else if (state == State.WaitingToHide)
            {
                state = State.Visible;
                Hide();
            }
        }

        private static void Step(float deltaTime)
        {
            foreach (UIView view in running.ToArray())
            {
                if (view == null)
                {
                    running.Remove(view);
                    continue;
                }
                view.timeLeft -= deltaTime;
                if (view.timeLeft <= 0f && running.Remove(view))
                {
                    view.Finish();
                }
            }
        }
    }
}

// Stands in for DoozyUI 3 animation settings (Doozy.Engine.UI.Animation: UIAnimation, Move, Rotate, Scale, Fade,
// AnimationType, Direction). Plain stand-in: the settings are kept; the stand-in UIView reads only how long the
// enabled parts take (StartDelay + Duration). Nothing is animated.
using UnityEngine;

namespace Doozy.Engine.UI.Animation
{
    /// <summary>What an animation is for.</summary>
    public enum AnimationType
    {
        Show,
        Hide,
        Loop
    }

    /// <summary>Where a move animation starts or ends.</summary>
    public enum Direction
    {
        Left,
        Right,
        Top,
        Bottom,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        CustomPosition
    }

    /// <summary>Settings shared by the Move, Rotate, Scale and Fade parts (stand-in base class).</summary>
    [System.Serializable]
    public abstract class BaseAnimation
    {
        /// <summary>Whether this part plays.</summary>
        public bool Enabled;

        /// <summary>Use From/To instead of the defaults.</summary>
        public bool UseCustomFromAndTo;

        /// <summary>Seconds before it starts.</summary>
        public float StartDelay;

        /// <summary>Seconds it lasts.</summary>
        public float Duration;

        /// <summary>Loop count (-1 for endless).</summary>
        public int NumberOfLoops;

        /// <summary>How a loop repeats.</summary>
        public DG.Tweening.LoopType LoopType;
    }

    /// <summary>Position animation.</summary>
    [System.Serializable]
    public class Move : BaseAnimation
    {
        /// <summary>Start position.</summary>
        public Vector3 From;

        /// <summary>End position.</summary>
        public Vector3 To;

        /// <summary>Offset for loops.</summary>
        public Vector3 By;

        /// <summary>Where the move comes from or goes to.</summary>
        public Direction Direction;
    }

    /// <summary>Rotation animation.</summary>
    [System.Serializable]
    public class Rotate : BaseAnimation
    {
        /// <summary>Start rotation.</summary>
        public Vector3 From;

        /// <summary>End rotation.</summary>
        public Vector3 To;

        /// <summary>Offset for loops.</summary>
        public Vector3 By;
    }

    /// <summary>Scale animation.</summary>
    [System.Serializable]
    public class Scale : BaseAnimation
    {
        /// <summary>Start scale.</summary>
        public Vector3 From;

        /// <summary>End scale.</summary>
        public Vector3 To;
    }

    /// <summary>Alpha animation.</summary>
    [System.Serializable]
    public class Fade : BaseAnimation
    {
        /// <summary>Start alpha.</summary>
        public float From;

        /// <summary>End alpha.</summary>
        public float To;
    }

    /// <summary>An animation made of move, rotate, scale and fade parts.</summary>
    [System.Serializable]
    public class UIAnimation
    {
        /// <summary>Move part.</summary>
        public Move Move = new Move();

        /// <summary>Rotate part.</summary>
        public Rotate Rotate = new Rotate();

        /// <summary>Scale part.</summary>
        public Scale Scale = new Scale();

        /// <summary>Fade part.</summary>
        public Fade Fade = new Fade();

        /// <summary>An animation of the given type with every part disabled.</summary>
        public UIAnimation(AnimationType animationType)
        {
        }

        /// <summary>Seconds until the last enabled part ends (0 when none is enabled).</summary>
        internal float TotalDuration()
        {
            float total = 0f;
            foreach (BaseAnimation part in new BaseAnimation[] { Move, Rotate, Scale, Fade })
            {
                if (part.Enabled)
                {
                    total = Mathf.Max(total, part.StartDelay + part.Duration);
                }
            }
            return total;
        }
    }
}

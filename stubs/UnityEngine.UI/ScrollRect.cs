// Stands in for UnityEngine.UI.ScrollRect. Plain stand-in: keeps its content and settings; nothing scrolls.
namespace UnityEngine.UI
{
    /// <summary>A scroll view.</summary>
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField]
        private RectTransform m_Content;

        /// <summary>The scrolled content.</summary>
        public RectTransform content
        {
            get
            {
                return m_Content;
            }
            set
            {
                m_Content = value;
            }
        }

        /// <summary>Whether it scrolls horizontally.</summary>
        public bool horizontal { get; set; } = true;

        /// <summary>Whether it scrolls vertically.</summary>
        public bool vertical { get; set; } = true;

        /// <summary>Vertical position, 0 = bottom, 1 = top (where a scroll view starts).</summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}

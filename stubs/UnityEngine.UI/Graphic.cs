// Stands in for UnityEngine.UI Graphic, Image and Text. Plain stand-in: the components keep the values set on them;
// nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>Base of the drawable UI components: colour and material.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        private static Material s_DefaultMaterial;
        private Material m_Material;

        /// <summary>Tint colour (white by default).</summary>
        public Color color { get; set; } = Color.white;

        /// <summary>The material set on this graphic, or the shared default UI material when none is set.</summary>
        public Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                if (s_DefaultMaterial == null)
                {
                    s_DefaultMaterial = new Material { name = "Default UI Material" };
                }
                return s_DefaultMaterial;
            }
            set
            {
                m_Material = value;
            }
        }
    }

    /// <summary>Shows a sprite.</summary>
    public class Image : Graphic
    {
        /// <summary>The sprite shown.</summary>
        public Sprite sprite { get; set; }

        /// <summary>Alpha below which clicks pass through.</summary>
        public float alphaHitTestMinimumThreshold { get; set; }

        /// <summary>Sizes the rect to the sprite; nothing to do here.</summary>
        public void SetNativeSize()
        {
        }
    }

    /// <summary>Legacy UI text.</summary>
    public class Text : Graphic
    {
        private string m_Text = "";

        /// <summary>The text shown (null is kept as "").</summary>
        public string text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value ?? "";
            }
        }
    }
}

// Stands in for TextMesh Pro's TMP_Text, TextMeshProUGUI and TMP_FontAsset. Plain stand-in: the text component keeps
// its text, font and sizes; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>A font asset.</summary>
    public class TMP_FontAsset : UnityEngine.Object
    {
    }

    /// <summary>Base of the TextMesh Pro text components.</summary>
    public abstract class TMP_Text : Graphic
    {
        /// <summary>The text shown.</summary>
        public string text { get; set; } = "";

        /// <summary>The font asset.</summary>
        public TMP_FontAsset font { get; set; }

        /// <summary>Point size.</summary>
        public float fontSize { get; set; }

        /// <summary>Largest size auto-sizing may use.</summary>
        public float fontSizeMax { get; set; }
    }

    /// <summary>TextMesh Pro text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}

/*
 * Lets several subtitle panels share one set of name and text elements, with a static owner
 * recording which panel showed a subtitle last.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using PixelCrushers.DialogueSystem;

public class SharedTextSubtitlePanel : PixelCrushers.DialogueSystem.StandardUISubtitlePanel
{
    /// <summary>
    /// Shared by all instances and reset by each ShowSubtitle.
    /// </summary>
    protected static SharedTextSubtitlePanel currentOwner { get; set; }

    public override void ShowSubtitle(Subtitle subtitle)
    {
        currentOwner = this;
        base.ShowSubtitle(subtitle);
    }

    protected override void SetUIElementsActive(bool value)
    {
        Tools.SetGameObjectActive(panel, value);
        Tools.SetGameObjectActive(portraitImage, value && (portraitImage != null) && (portraitImage.sprite != null));
        // Showing always applies, but only the owner may hide the shared name and text, so a panel
        // closing after another has taken over does not blank the other's line.
        if (value || (currentOwner == this))
        {
            portraitName.SetActive(value);
            subtitleText.SetActive(value);
        }
    }

    public override void ClearText()
    {
        accumulatedText = string.Empty;
        // accumulatedText is reset on every panel, while the shared text is wiped only by its
        // owner.
        if (currentOwner == this)
        {
            subtitleText.text = string.Empty;
        }
    }


}

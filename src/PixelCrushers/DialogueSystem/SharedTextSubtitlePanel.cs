/*
 * Lets several subtitle panels share one name element and one text element, with the last panel to
 * show a subtitle acting as owner. Each panel still shows and hides its own panel and portrait
 * image. Only the owner may hide the shared name and text or clear the text, so a panel that
 * closes after another panel took over leaves the newer text visible.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{

    /// <summary>
    /// Modifies StandardUISubtitlePanel to display a text displayed by only one instance at a time.
    /// </summary>
    public class SharedTextSubtitlePanel : StandardUISubtitlePanel
    {

        protected static SharedTextSubtitlePanel currentOwner { get; set; }

        public override void ShowSubtitle(Subtitle subtitle)
        {
            currentOwner = this;
            base.ShowSubtitle(subtitle);
        }

        protected override void SetUIElementsActive(bool value)
        {
            Tools.SetGameObjectActive(panel, value);
            Tools.SetGameObjectActive(portraitImage, value && portraitImage != null && portraitImage.sprite != null);
            if (value || (currentOwner == this))
            {
                portraitName.SetActive(value);
                subtitleText.SetActive(value);
            }
        }

        public override void ClearText()
        {
            // The accumulated text is reset on every instance, but the visible text is cleared
            // only by the owner.
            accumulatedText = string.Empty;
            if (currentOwner == this)
            {
                subtitleText.text = string.Empty;
            }
        }

    }

}

/*
 * Mute toggle button. Awake loads the saved choice from the PlayerPrefs key "IsAudioMute", where
 * "1" means muted and anything else means not. It then applies the choice through OnBtn, which
 * swaps the sprite, mutes or unmutes every AudioPlayer channel and saves the new choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnMute : MyMonoBehaviour {

    /// <summary>
    /// Index 0 is shown when sound is on, index 1 when muted.
    /// </summary>
    public Sprite[] btnImageArr;

    Button btn;
    bool on;

    void Awake()
    {
        btn = CachedGameObject().GetComponent<Button>();

        string store = PlayerPrefs.GetString("IsAudioMute");
        if (PlayerPrefs.HasKey("IsAudioMute"))
        {
            if (store == "1")
            {
                GlobalValues.AudioValues.IsAudioMute = true;
            }
            else
            {
                GlobalValues.AudioValues.IsAudioMute = false;
            }
        }
        else
        {
            // On first run, defaults to sound on and stores "0".
            GlobalValues.AudioValues.IsAudioMute = false;
            PlayerPrefs.SetString("IsAudioMute", "0");
            PlayerPrefs.Save();
        }

        // on is set to the opposite of the wanted state because OnBtn flips it. For example, a
        // saved mute gives on=false, then OnBtn sets it true, shows sprite 1 and mutes all
        // channels.
        if (GlobalValues.AudioValues.IsAudioMute)
        {
            on = false;
        }
        else
        {
            on = true;
        }

        OnBtn();
    }

    /**
     * <summary>切換Btn靜音開關背景圖片、更改實際音效</summary>*/
    public void OnBtn()
    {
        // After this method, on is true exactly when audio is muted.
        if (on == false)
        {
            on = true;
            btn.image.sprite = btnImageArr[1];
            //背景音樂
            GlobalValues.AudioValues.AudioPlayerObj.GetComponent<AudioPlayer>().setMuteAll(true);
            PlayerPrefs.SetString("IsAudioMute", "1");
        }
        else
        {
            on = false;
            btn.image.sprite = btnImageArr[0];
            //背景音樂
            GlobalValues.AudioValues.AudioPlayerObj.GetComponent<AudioPlayer>().setMuteAll(false);
            PlayerPrefs.SetString("IsAudioMute", "0");
        }
        PlayerPrefs.Save();
    }



}

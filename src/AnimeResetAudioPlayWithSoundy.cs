/*
 * Plays the configured sound each time the component is enabled, so re-activating the object
 * replays it.
 */
using UnityEngine;

public class AnimeResetAudioPlayWithSoundy : MonoBehaviour
{
    public string Kind, AudioName;
    protected void OnEnable()
    {
        if(Kind != "" && AudioName != ""){
            GlobalFuncs.PlayAudio(Kind, AudioName, 0.5f, 0.5f);
        }
    }
}

/*
 * Plays named clips on a fixed set of AudioSource channels. Awake turns the inspector clip array
 * into a name lookup. Callers then address a channel by its index into audioCtrl to play, stop,
 * set volume or pitch, or mute.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioPlayer : MyMonoBehaviour {

    private AudioPlayer instance;
    public AudioSource[] audioCtrl;
    public AudioClip[] tempPool;
    /// <summary>
    /// Keyed by clip asset name and filled once in Awake.
    /// </summary>
    private Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();

    void Awake() {
        for(int i = 0; i < tempPool.Length; i++) {
            // Dictionary.Add throws if two clips in tempPool share a name.
            audioClipDic.Add(tempPool[i].name, tempPool[i]);
        }
    }

	void Start () {
		if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
	}

    public void playAudio(int audioIndex, string audioStr, bool isLoop)
    {
        // Throws KeyNotFoundException when audioStr is not the name of a clip from tempPool.
        audioCtrl[audioIndex].clip = audioClipDic[audioStr];
        audioCtrl[audioIndex].loop = isLoop;
        audioCtrl[audioIndex].Play();
    }

    public void playAudio(int audioIndex)
    {
        audioCtrl[audioIndex].Play();
    }

    public void stopAudio(int audioIndex)
    {
        audioCtrl[audioIndex].Stop();
    }

    public void setVolume(int audioIndex, float volume)
    {
        audioCtrl[audioIndex].volume = volume;
    }

    public void setMuteAll(bool isMute)
    {
        for (int i = 0; i < audioCtrl.Length; i++)
        {
            audioCtrl[i].mute = isMute;
        }
    }

    public void setPitch(int audioIndex, float pitch)
    {
        audioCtrl[audioIndex].pitch = pitch;
    }
}

/*
 * Holds shared audio settings as mutable static fields: a mute flag, a click-sound key, the object
 * that plays sounds, and a background-music pitch multiplier.
 */
using UnityEngine;

namespace GlobalValues
{
    public class AudioValues
    {
        //是否靜音
        public static bool IsAudioMute = false;
        public static string AUDIO_SND_CLICK = "audioClick";

        //播放音效的物件 
        public static GameObject AudioPlayerObj = null;


        //播放bgm為0，播放音效為1
        public static int AUDIO_BGM_INDEX = 0;
        /// <summary>
        /// Sound-effect channels are numbered 1 to 3, after the background-music channel at index
        /// 0.
        /// </summary>
        public static int AUDIO_SND_INDEX1 = 1;
        public static int AUDIO_SND_INDEX2 = 2;
        public static int AUDIO_SND_INDEX3 = 3;

        //遊戲音樂速度倍
        public static float BGM_FEVER_PITCH = 1.5f;
    }
}

// Stands in for UnityEngine.Video.VideoPlayer. Plain stand-in: no video is played.
namespace UnityEngine.Video
{
    /// <summary>Video player component.</summary>
    public class VideoPlayer : Behaviour
    {
        /// <summary>Sets the volume of an audio track; there is no audio here.</summary>
        public void SetDirectAudioVolume(ushort trackIndex, float volume)
        {
        }
    }
}

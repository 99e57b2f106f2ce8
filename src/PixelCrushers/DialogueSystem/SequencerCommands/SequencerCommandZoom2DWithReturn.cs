#if USE_ADDRESSABLES && ENABLE_ADDRESSABLES
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.ResourceProviders;
#endif
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Sequencer Command: 
    /// Zoom2DWithReturn(target, [size], [duration])
    /// target: Transform.
    /// size: (optional) Orthographic camera zoom size. Default = 16.
    /// duration: (optional) Duration of each zoom phase. Default = no zoom.
    /// 
    /// This command smoothly zooms the camera toward a target, holds, then zooms back. The camera remains
    /// under sequencer control afterwards.
    /// </summary>
	public class SequencerCommandZoom2DWithReturn : SequencerCommand
	{
		private const float SmoothMoveCutoff = 0.05f;
		private Transform subject;
        private Vector3 targetPosition;
        private Vector3 originalPosition;
        private float targetSize;
		private float originalSize;
		private float duration;
		private float startTime;
		private float endTime;
        private ZoomDirection currentDirection;
        private bool canvasModeChanged;

        private enum ZoomDirection { Forward, Pause, Backward };

		public void Start()
		{
            subject = GetSubject(0);
            targetSize = GetParameterAsFloat(1, 16);
            duration = GetParameterAsFloat(2);
            if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: Sequencer: Zoom2D({1}, {2}, {3}s)", DialogueDebug.Prefix, Tools.GetGameObjectName(subject), targetSize, duration));
            if ((subject == null) && DialogueDebug.LogWarnings)
            {
                Debug.LogWarning(string.Format("{0}: Sequencer: Camera subject '{1}' wasn't found.", DialogueDebug.Prefix, GetParameter(0)));
            }
            Sequencer.TakeCameraControl();
            if (subject != null)
            {
                MarkToGetGroupObj temp = subject.GetComponentInChildren<MarkToGetGroupObj>();
                if (temp != null)
                {
                    subject = temp.transform;
                }
                targetPosition = new Vector3(subject.position.x, subject.position.y, Sequencer.SequencerCamera.transform.position.z);
                originalPosition = Sequencer.SequencerCamera.transform.position;
                originalSize = Sequencer.SequencerCamera.orthographicSize;
                currentDirection = ZoomDirection.Forward;
                if (duration > SmoothMoveCutoff)
                {
                    startTime = DialogueTime.time;
                    endTime = startTime + duration;

                    GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.WorldSpace;
                    canvasModeChanged = true;
                }
                else
                {
                    Stop();
                }
            }
            else
            {
                Stop();
            }
		}

		public void Update()
		{
            if (currentDirection == ZoomDirection.Forward)
            {
                if (DialogueTime.time < endTime)
                {
                    float fractionComplete = (DialogueTime.time - startTime) / duration;
                    Sequencer.SequencerCamera.transform.position = Vector3.Lerp(originalPosition, targetPosition, fractionComplete);
                    Sequencer.SequencerCamera.orthographicSize = Mathf.Lerp(originalSize, targetSize, fractionComplete);
                }
                else
                {
                    currentDirection = ZoomDirection.Pause;
                    startTime = DialogueTime.time;
                    endTime = startTime + duration;
                }
            }
            else if (currentDirection == ZoomDirection.Pause)
            {
                if (DialogueTime.time - startTime > duration)
                {
                    currentDirection = ZoomDirection.Backward;
                    startTime = DialogueTime.time;
                    endTime = startTime + duration;
                }
            }
            else
            {
                if (DialogueTime.time < endTime)
                {
                    float fractionComplete = (DialogueTime.time - startTime) / duration;
                    Sequencer.SequencerCamera.transform.position = Vector3.Lerp(targetPosition, originalPosition, fractionComplete);
                    Sequencer.SequencerCamera.orthographicSize = Mathf.Lerp(targetSize, originalSize, fractionComplete);
                }
                else
                {
                    GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                    GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceCamera;
                    canvasModeChanged = false;
                    Stop();
                }
            }
        }

        public void OnDestroy()
        {
            if (canvasModeChanged)
            {
                GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceCamera;
                canvasModeChanged = false;
            }
        }
	}
}

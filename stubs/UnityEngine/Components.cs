// Stand-in for Unity's engine core: the built-in components the game touches (Camera, Canvas, CanvasGroup,
// AudioSource, Renderer, Rigidbody). Plain stand-in: they keep their values; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A camera; Camera.main always exists here.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera". If there is none, a placeholder
        /// "Main Camera" (tagged MainCamera, with a Camera) is made in the active scene.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                GameObject made = new GameObject("Main Camera") { placeholder = true, tag = "MainCamera" };
                return made.AddComponent<Camera>();
            }
        }
    }

    /// <summary>How a canvas is drawn.</summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    /// <summary>A UI canvas; keeps its settings.</summary>
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public bool overrideSorting { get; set; }
    }

    /// <summary>Group alpha for UI; keeps its value.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    /// <summary>Plays nothing; keeps its settings.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public bool mute { get; set; }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    /// <summary>Draws nothing; keeps its sorting.</summary>
    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }
    }

    /// <summary>Particle renderer (sorting only).</summary>
    public class ParticleSystemRenderer : Renderer
    {
    }

    /// <summary>Physics body (no physics here).</summary>
    public class Rigidbody : Component
    {
    }
}

// Engine stand-in: the Unity engine's assets and render, light, physics and sound components that
// the scripts touch (Animation, Camera, Light, Material, SkinnedMeshRenderer, Texture, AudioClip,
// Collider) and Resources, which reads the blank placeholder files under Resources/ in the output
// folder. Nothing is drawn or heard: Unity is not on this machine and is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2
    }

    public class AnimationState
    {
        public string name;
        public WrapMode wrapMode = WrapMode.Default;
        public float time;
        public float length = 1f;

        public float normalizedTime
        {
            get { return time / length; }
        }
    }

    /// <summary>
    /// Any clip name plays, since the art is not here; a clip lasts 1 s of game time unless it
    /// loops.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationState playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    s = new AnimationState();
                    s.name = name;
                    states[name] = s;
                }
                return s;
            }
        }

        public void CrossFade(string name)
        {
            playing = this[name];
            playing.time = 0;
        }

        public bool IsPlaying(string name)
        {
            return playing != null && playing.name == name;
        }

        internal void Advance(float dt)
        {
            if (playing == null)
            {
                return;
            }
            playing.time += dt;
            if (playing.time >= playing.length && playing.wrapMode != WrapMode.Loop)
            {
                playing.time = playing.length;
                playing = null;
            }
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1f;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.active && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null)
                    {
                        return go.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Orthographic projection looking down +z: the camera's position is the screen centre
        /// and orthographicSize is half the screen height in world units.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = p - transform.position;
            float unit = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + v.x * unit, Screen.height / 2f + v.y * unit, v.z);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device: a clip that is played is written to the console.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class SkinnedMeshRenderer : Component
    {
        private Material mMaterial;

        /// <summary>
        /// The renderer's own instance, made on first use.
        /// </summary>
        public Material material
        {
            get
            {
                if (mMaterial == null)
                {
                    mMaterial = new Material();
                    mMaterial.name = gameObject.name + " (Instance)";
                }
                return mMaterial;
            }
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// Physics is not simulated: the host makes a collision when a body hits a collider.
    /// </summary>
    public class Collision
    {
        public Collider collider;

        public Collision(Collider collider)
        {
            this.collider = collider;
        }
    }

    public static class Resources
    {
        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        private static Object Read(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            Object o;
            switch (Path.GetExtension(file))
            {
                case ".png":
                    o = new Texture2D();
                    break;
                case ".wav":
                    o = new AudioClip();
                    break;
                default:
                    return null;
            }
            o.name = name;
            return o;
        }

        public static Object Load(string path)
        {
            foreach (string ext in new string[] { ".png", ".wav" })
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file))
                {
                    return Read(file);
                }
            }
            return null;
        }

        /// <summary>
        /// Every asset of the folder, in name order.
        /// </summary>
        public static Object[] LoadAll(string path)
        {
            List<Object> found = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    Object o = Read(file);
                    if (o != null)
                    {
                        found.Add(o);
                    }
                }
            }
            return found.ToArray();
        }
    }
}

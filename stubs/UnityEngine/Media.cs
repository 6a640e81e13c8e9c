// Stand-in for Unity's sound, animation, particle, camera, renderer, texture and GUI classes: plain
// objects that keep their state and draw nothing; a played sound prints a line, and a source that plays
// on awake plays when its object wakes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool playOnAwake;

		void Awake()
		{
			if (playOnAwake)
				Play();
		}

		public void Play()
		{
			Engine.Print("[sound] " + name + (mute || volume <= 0f ? " (silent)" : ""));
		}

		public void PlayDelayed(float delay)
		{
			Engine.Later(delay, () => { if (this) Play(); });
		}

		public void Stop()
		{
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public enum WrapMode
	{
		Loop = 2
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float speed = 1f;
		public int layer;
	}

	/// <summary>Clips by name; the indexer gives each clip's state. Play only records the clip.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					AnimationClip clip = clips.Find(c => c.name == name);
					if (clip == null)
						return null;
					state = new AnimationState { clip = clip };
					states[name] = state;
				}
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.Add(clip);
		}

		public bool Play(string animation)
		{
			if (this[animation] == null)
				return false;
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Camera : Behaviour
	{
		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.tag == "MainCamera" && c.enabled)
						return c;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }
	}

	public class Material : Object
	{
		public void SetFloat(string propertyName, float value) { }
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material { name = name }); }
			set { ownMaterial = value; }
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		/// <summary>Keeps the text for the host's `show`; nothing is drawn.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.GuiLabels.Add(text);
		}

	}
}

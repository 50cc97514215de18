// Stand-in for the engine's rendering, animation, sound and saves (not the engine): each keeps what
// it was asked for, so that a run can read it; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		// Seconds that one run of any state takes.
		public float length = 1;
		AnimatorStateInfo current;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		internal override Component Clone()
		{
			var a = (Animator)base.Clone();
			a.bools = new Dictionary<string, bool>(bools);
			return a;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			current.state = stateName;
			current.normalizedTime = normalizedTime;
		}

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => current;
		internal void Advance(float deltaTime) => current.normalizedTime += deltaTime * speed / length;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		// Every one-shot asked for, with its volume.
		public List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add((clip, volumeScale));
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Kept in memory for as long as the process runs, unless the host clears it.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
	}
}

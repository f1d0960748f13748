// Engine stand-in (UnityEngine): plain records of state for what Unity renders, animates, plays or
// navigates: cameras, lights, particles, renderers, animator, nav agents and audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		// Pinhole projection; z is the depth in front of the camera (z <= 0 is behind).
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (l.z <= 0) return new Vector3(pixelWidth / 2f, pixelHeight / 2f, l.z);
			float f = pixelHeight / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector3(pixelWidth / 2f + l.x * f / l.z, pixelHeight / 2f + l.y * f / l.z, l.z);
		}
	}

	public class Light : Behaviour { public float intensity = 1f; public Color color = Color.white; }

	public class ParticleSystem : Component
	{
		public float startRotation;
		public bool playOnAwake = true;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
	}
	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool instanced;
		// As in Unity, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = false; }
		}
	}
	public class SkinnedMeshRenderer : Renderer { }
	public class MeshRenderer : Renderer { }

	public static class RenderSettings { public static bool fog; }

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		HashSet<string> triggers = new HashSet<string>();
		public float speed = 1f;
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		// Readable back: a trigger stays set until it is reset.
		public bool GetTrigger(string name) { return triggers.Contains(name); }
	}

	public class NavMeshAgent : Behaviour
	{
		public float baseOffset;
		public float speed = 3.5f;
		public float acceleration = 8f;
	}
	public class NavMeshObstacle : Behaviour { }

	public class AudioClip : Object { public float length = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake;
		double until = -1;
		// Plays for the clip's length in real time; a looping clip plays until stopped.
		public bool isPlaying { get { return until >= 0 && (loop || Time.realNow < until); } }
		public void Play() { if (clip != null) until = Time.realNow + clip.length; }
		public void PlayOneShot(AudioClip c) { if (c != null) { until = Math.Max(until, Time.realNow + c.length); lastOneShot = c; } }
		public void Stop() { until = -1; }
		public AudioClip lastOneShot;
	}

	public class TextAsset : Object
	{
		public string text = "";
		public override string ToString() { return text; }
	}
}

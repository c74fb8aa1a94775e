// Stand-in for Unity's audio, animation, renderers, meshes, text meshes and particles: plain holders
// that record what was asked (clip played, animation state); art and sound are blank named objects.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Records what callers ask of audio, animation, renderers and meshes in plain fields; nothing
	/// plays, animates or draws.
	/// </summary>
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float time;
		public bool isPlaying;
		public AudioClip lastOneShot;

		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
	}

	public class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Behaviour {
		public string playing;
		public string queued;
		Dictionary<string, AnimationState> states;

		public AnimationState this[string name] {
			get {
				if (states == null) states = new Dictionary<string, AnimationState>();
				if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		public void CrossFade(string animation) { playing = animation; }

		public bool Play(string animation) {
			playing = animation;
			return true;
		}

		public AnimationState PlayQueued(string animation, QueueMode queue) {
			queued = animation;
			return this[animation];
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		/// <summary>
		/// The submesh argument is ignored here; Unity sets that submesh's triangles.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		/// <summary>
		/// Does nothing here, unlike Unity, which recomputes the mesh's bounding volume from its
		/// vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class ParticleSystem : Component {
		public bool isPlaying = true;

		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class GUIText : Behaviour {
		public string text = "";
	}
}

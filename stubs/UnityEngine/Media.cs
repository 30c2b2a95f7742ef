// Stand-in for the Unity engine's physics, rendering, audio and particle components: they hold what
// the game sets on them; a ray meets box colliders, and the speaker is the console.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	/// <summary>
	/// An axis-aligned box at its object's position plus center.
	/// </summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest box of an active object on a layer in the mask, within maxDistance of origin.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box == null)
				{
					continue;
				}
				// The box ignores its object's rotation and scale, unlike Unity, whose box
				// colliders turn and scale with their transform.
				Vector3 low = o.transform.position + box.center - box.size * 0.5f, high = low + box.size;
				// Near starts at 0, so a ray that begins inside a box hits it at the origin, where
				// Unity reports no hit.
				float near = 0f, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					if (direction[i] == 0f)
					{
						far = origin[i] < low[i] || origin[i] > high[i] ? -1f : far;
						continue;
					}
					float t1 = (low[i] - origin[i]) / direction[i], t2 = (high[i] - origin[i]) / direction[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far)
				{
					maxDistance = near;
					hitInfo.point = origin + direction * near;
					hitInfo.transform = o.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color color;
			return colors.TryGetValue(propertyName, out color) ? color : Color.white;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];

		public int vertexCount { get { return vertices.Length; } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Texture2D : Object
	{
		public readonly int width, height;
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		/// <summary>
		/// Coordinates outside the texture throw or read another row here, where Unity clamps or
		/// repeats them by wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
	}

	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public bool loop;
		public float minDistance, maxDistance, panStereo, spread, volume = 1f, spatialBlend;
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		/// <summary>
		/// The console is the speaker: the clip's name is written.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + clip.name); }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Color32 startColor;
			public float startSize;
		}

		List<Particle> live = new List<Particle>();

		public void Emit(int count) { live.AddRange(new Particle[count]); }

		public int GetParticles(Particle[] particles)
		{
			int count = System.Math.Min(particles.Length, live.Count);
			live.CopyTo(0, particles, 0, count);
			return count;
		}

		public void SetParticles(Particle[] particles, int size) { live = particles.Take(size).ToList(); }
	}
}

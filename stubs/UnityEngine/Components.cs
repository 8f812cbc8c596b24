// Stand-in for the Unity engine (not Unity itself): the components and assets the scripts touch.
// No physics, rendering or sound is done: each keeps the state the scripts set and read.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial;
		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class MeshFilter : Component
	{
		Mesh ownMesh;
		public Mesh mesh
		{
			get { return ownMesh ?? (ownMesh = new Mesh()); }
			set { ownMesh = value; }
		}
	}

	public class Mesh : Object
	{
		Color[] vertexColors = new Color[0];
		/// <summary>A copy each way, as in Unity.</summary>
		public Color[] colors
		{
			get { return (Color[])vertexColors.Clone(); }
			set { vertexColors = (Color[])value.Clone(); }
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip last played or faded to (the stand-in's record of what plays).</summary>
		public string currentClip { get; private set; }

		public void Play(string animationName) { currentClip = animationName; }
		public void CrossFade(string animationName) { currentClip = animationName; }
		public bool IsPlaying(string animationName) { return currentClip == animationName; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Debug.Log("audio source play " + name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("audio clip " + clip.name + " at " + position);
		}
	}
}

// Plain stand-in of the Unity engine: holders for art, audio, rendering and text assets, which only keep their data here.
namespace UnityEngine
{
	public enum TextureFormat { RGB24 }

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public void Apply() { }
	}
	public class Material : Object
	{
		public Texture mainTexture;
	}
	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public int sortingOrder;
	}
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
	public class Animator : Behaviour
	{
		/// <summary>
		/// SetBool does nothing here, unlike Unity, which sets the Animator parameter.
		/// </summary>
		public void SetBool(string name, bool value) { }
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		/// <summary>
		/// Play makes no sound here, unlike Unity.
		/// </summary>
		public void Play() { }
	}
}

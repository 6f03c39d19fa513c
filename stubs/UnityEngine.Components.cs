// Stand-in for UnityEngine's built-in components and assets (Camera, Canvas, CanvasRenderer, Animator, AudioSource, Rigidbody2D, AudioClip, Sprite, Texture2D, Resources, attributes): they keep their state; nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
		protected PropertyAttribute() { }
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
	}

	public sealed class Canvas : Behaviour { }

	/// <summary>The alpha a UI element is drawn with (Graphic.CrossFadeAlpha moves it).</summary>
	public sealed class CanvasRenderer : Component
	{
		float m_alpha = 1f;
		public void SetAlpha(float alpha) { m_alpha = alpha; }
		public float GetAlpha() => m_alpha;
	}

	/// <summary>Keeps its speed; no clip is played, so its parameters go nowhere.</summary>
	public sealed class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public void SetInteger(string name, int value) { }
	}

	/// <summary>Knows its clip and whether it plays; no sound is made.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}

	public sealed class AudioClip : Object { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	/// <summary>A blank image of its size: ReadPixels has nothing to read, EncodeToPNG gives a transparent PNG.</summary>
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true)) {
				var row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;   // bit depth
			header[9] = 6;   // RGBA
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Skip(4).Concat(data)) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var tail = new byte[4];
			BigEndian(tail, 0, ~crc);
			s.Write(tail, 0, 4);
		}

		static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}
	}

	public sealed class Sprite : Object
	{
		public Rect rect { get; }
	}

	/// <summary>
	/// Loading gives a blank placeholder prefab (not in the scene) named after the path's last part,
	/// carrying the script of that name when one exists, its editor fields filled with blank
	/// placeholders (StandIn.Fill); the same path gives the same object.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (s_loaded.TryGetValue(path, out var o) && o != null) return o;
			var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { m_inScene = false, m_placeholder = true };
			var script = StandIn.ScriptType(go.name);
			if (script != null) StandIn.Fill((MonoBehaviour)go.AddComponent(script), go.transform);
			return s_loaded[path] = go;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_done = true };
	}
}

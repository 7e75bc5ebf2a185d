// Stand-in of the Unity engine: assets, renderers, cameras, lights, animators and the web classes. There is
// no renderer: the screen reads blank, and art is a named placeholder. Own code written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name = "") { this.name = name; }
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		readonly byte[] pixels;
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base("Texture2D")
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Nothing renders here, so the screen's pixels read black.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }
		public void Apply() { }

		public byte[] EncodeToJPG()
		{
			using (var stream = new MemoryStream())
			{
				new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlue, stream, 75);
				return stream.ToArray();
			}
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name = "") { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(string name = "") { this.name = name; }
		public Material(Material source) { name = source.name + " (Instance)"; mainTexture = source.mainTexture; color = source.color; }
	}

	public class Renderer : Component
	{
		Material instance;
		public Material sharedMaterial;

		/// <summary>The first access gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get { return instance ?? (instance = new Material(sharedMaterial)); }
			set { instance = value; }
		}
		internal Material CurrentMaterial { get { return instance ?? sharedMaterial; } }
	}

	public class Camera : Behaviour { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public struct AnimatorStateInfo
	{
		public float length { get; internal set; }
	}

	/// <summary>Keeps its parameters; no clip plays, and every state lasts half a second.</summary>
	public class Animator : Behaviour
	{
		internal readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
		public void SetTrigger(string name) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { length = 0.5f }; }
	}

	/// <summary>An HTTP GET run in the background; usable as a yield instruction.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		string body;

		public WWW(string url) { request = client.GetAsync(url); }

		public override bool keepWaiting { get { return !request.IsCompleted; } }

		public string error
		{
			get
			{
				if (!request.IsCompleted) return null;
				if (request.IsFaulted || request.IsCanceled) return request.Exception?.GetBaseException().Message ?? "canceled";
				return request.Result.IsSuccessStatusCode ? null : ((int)request.Result.StatusCode).ToString();
			}
		}

		public string text
		{
			get
			{
				if (body == null && request.IsCompletedSuccessfully) body = request.Result.Content.ReadAsStringAsync().Result;
				return body ?? "";
			}
		}

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		internal readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { files[fileName] = contents; }
	}
}

// Stand-in for UnityEngine's platform side (Application, Screen, Input, PlayerPrefs, WWW/WWWForm, Network, GL): an Android device with settable input, prefs in a file, real HTTP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, Android = 11 }

	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Portuguese = 28, Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41 }

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary }

	/// <summary>The game runs its device (Android) paths.</summary>
	public static class Application
	{
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string persistentDataPath => StandIn.DataDir;
		public static string unityVersion => "stand-in";
		public static string temporaryCachePath
		{
			get { string d = Path.Combine(StandIn.DataDir, "cache"); Directory.CreateDirectory(d); return d; }
		}
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL(string url) => StandIn.Device("OpenURL " + url);
	}

	public static class Screen
	{
		public static int width { get; } = 640;
		public static int height { get; } = 1136;
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input as the host and the tests set it; a press is seen for one frame.</summary>
	public static class Input
	{
		static bool s_down;
		static int s_downFrame = -1;
		static Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		/// <summary>Lying flat, face up, by default.</summary>
		public static Vector3 acceleration { get; private set; } = new Vector3(0f, 0f, -1f);
		public static Touch[] touches => (Touch[])s_touches.Clone();
		public static int touchCount => s_touches.Length;
		public static Touch GetTouch(int index) => s_touches[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && s_down && Time.frameCount <= s_downFrame;
		/// <summary>No key is pressed on this device.</summary>
		public static bool GetKeyUp(KeyCode key) => false;

		// The frame a press made now is seen in: this one during a frame, else the next.
		static int PressFrame => Time.frameCount + (StandIn.s_inFrame ? 0 : 1);

		/// <summary>Left button state and pointer position; going down counts as a press.</summary>
		public static void SetMouse(bool down, Vector3 pos)
		{
			mousePosition = pos;
			if (down && !s_down) s_downFrame = PressFrame;
			s_down = down;
		}
		public static void SetTouches(params Touch[] touches) { s_touches = touches ?? new Touch[0]; }
		public static void SetAcceleration(Vector3 a) { acceleration = a; }
	}

	/// <summary>Kept in StandIn.DataDir/PlayerPrefs.json, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_data;
		static string s_file;

		static Dictionary<string, string> Data
		{
			get {
				string f = Path.Combine(StandIn.DataDir, "PlayerPrefs.json");
				if (s_data == null || f != s_file) {
					s_file = f;
					s_data = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
				}
				return s_data;
			}
		}

		static string Get(string key, char type) => Data.TryGetValue(key, out var v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
		static void Set(string key, char type, string value) { Data[key] = type + value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, 's', value);
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void Save() => File.WriteAllText(Path.Combine(StandIn.DataDir, "PlayerPrefs.json"), JsonSerializer.Serialize(Data));
	}

	public sealed class WWWForm
	{
		readonly List<string> m_fields = new List<string>();

		public void AddField(string fieldName, string value) => m_fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", m_fields));
		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}

	/// <summary>A real HTTP request (GET, or POST when there is data) with a 5 s timeout; any failure ends with error set.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		volatile bool m_done;
		string m_error;
		byte[] m_bytes = new byte[0];

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage req;
			try {
				req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (var h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
			} catch (Exception e) {
				m_error = e.Message;
				m_done = true;
				return;
			}
			Task.Run(async () => {
				try {
					using (var r = await s_http.SendAsync(req, m_cancel.Token)) {
						m_bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				} catch (Exception e) {
					m_error = e is TaskCanceledException ? "Request timeout" : e.Message;
				} finally {
					m_done = true;
				}
			});
		}

		public bool isDone => m_done;
		public string error => m_done ? m_error : null;
		public byte[] bytes => m_done ? m_bytes : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public void Dispose() => m_cancel.Cancel();
	}

	public struct NetworkPlayer
	{
		public string ipAddress { get; internal set; }
	}

	public static class Network
	{
		/// <summary>This machine as the console server sees it: it listens on 127.0.0.1 only.</summary>
		public static NetworkPlayer player
		{
			get { return new NetworkPlayer { ipAddress = "127.0.0.1" }; }
		}
	}

	/// <summary>Nothing is rendered, so plug-in render events go nowhere.</summary>
	public static class GL
	{
		public static void IssuePluginEvent(int eventID) { }
	}
}

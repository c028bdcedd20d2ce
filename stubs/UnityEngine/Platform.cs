// Stand-in for the Unity engine's platform services: Time, Application, Screen, Input,
// PlayerPrefs, Resources, WWW, audio, 2D physics bodies, scene management and Social. The game
// plays its Android build here; there is no art, sound, physics or network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Time {
		internal static double now;
		public static float deltaTime = 1f / 60f;
		public static float time { get { return (float)now; } }
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		/// <summary>
		/// Always Android here, whatever the host, unlike Unity, which reports the platform it runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate;
		/// <summary>
		/// Only prints the address, unlike Unity, which opens it with the system.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application: opens " + url); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void Quit() {
			Engine.Broadcast("OnApplicationQuit");
			Engine.HasQuit = true;
		}
	}

	public static class Screen {
		public static int width = 1080, height = 1920;
		public static float dpi = 420;
		public static bool fullScreen = true;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyUp(KeyCode key) { return Engine.releasedKey == key; }
	}

	/// <summary>In memory; with PLAYERPREFS_FILE set, read from that file first and written back on every change.</summary>
	public static class PlayerPrefs {
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values {
			get {
				if (values == null) {
					var file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
					values = !string.IsNullOrEmpty(file) && File.Exists(file)
						? File.ReadAllLines(file).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		private static void Save() {
			var file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (!string.IsNullOrEmpty(file)) File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return Values.ContainsKey(key) && int.TryParse(Values[key], out value) ? value : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") {
			return Values.ContainsKey(key) ? Values[key] : defaultValue;
		}
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value) {
			Values[key] = value;
			Save();
		}
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Sprite : Object {
		/// <summary>
		/// Keeps only the texture's name and ignores rect and pivot, unlike Unity, which cuts the
		/// sprite from that area of the texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>Text assets are Resources/PATH.json or .txt beside the program; sprites are blank placeholders named after the path.</summary>
	public static class Resources {
		public static Object Load(string path, Type type) {
			if (type == typeof(Sprite)) return new Sprite { name = path };
			foreach (var extension in new[] { ".json", ".txt" }) {
				var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
				if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			return null;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	/// <summary>No network here: done on the next frame with a blank 1x1 texture.</summary>
	public class WWW {
		private readonly int frame = Engine.frames;
		public readonly string url;
		public WWW(string url) { this.url = url; }
		public bool isDone { get { return Engine.frames > frame; } }
		public Texture2D texture { get { return new Texture2D(1, 1) { name = "blank" }; } }
	}

	public class AudioSource : MonoBehaviour {
		public void Play() { }
	}

	/// <summary>No physics runs.</summary>
	public class Rigidbody2D : Component {
		public float gravityScale;
		public void AddTorque(float torque) { }
	}

	public static class Social {
		/// <summary>
		/// Starts null here, so localUser and ReportScore throw until a platform is assigned,
		/// unlike Unity, which supplies a default one.
		/// </summary>
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string name) { Engine.pendingScene = name; }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}

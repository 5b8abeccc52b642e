// Stand-in for the rest of the Unity engine (UnityEngine) that the game calls: time, input, screen,
// application, settings, audio, the physics and rendering components as plain data, and asset
// bundles read from local files. Nothing is drawn, heard, simulated or downloaded: what plays, opens
// or fails is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double _time, _realtime;

		public static float timeScale = 1;

		public static float deltaTime { get; private set; }

		internal static float unscaledDeltaTime { get; private set; }

		public static float time
		{
			get { return (float) _time; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float) _realtime; }
		}

		public static int frameCount { get; private set; }

		internal static void Advance (float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			_time += deltaTime;
			_realtime += seconds;
		}

		internal static void Reset ()
		{
			_time = _realtime = 0;
			deltaTime = unscaledDeltaTime = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode
	{
		Escape,
		LeftShift,
		P
	}

	/// <summary>
	/// Set by the host: a pressed key is down for the next frame only.
	/// </summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode> (), Down = new HashSet<KeyCode> ();
		private static bool _leftButton;

		public static Vector3 mousePosition { get; set; }

		public static bool GetKeyDown (KeyCode key)
		{
			return Down.Contains (key);
		}

		public static bool GetMouseButton (int button)
		{
			return button == 0 && _leftButton;
		}

		public static void PressKey (KeyCode key)
		{
			Pressed.Add (key);
		}

		public static void SetLeftButton (bool held)
		{
			_leftButton = held;
		}

		internal static void NextFrame ()
		{
			Down.Clear ();
			Down.UnionWith (Pressed);
			Pressed.Clear ();
		}

		internal static void Reset ()
		{
			Pressed.Clear ();
			Down.Clear ();
			_leftButton = false;
			mousePosition = new Vector3 (480, 300, 0);
		}
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	/// <summary>
	/// A 960×600 window on a 1920×1080 desktop.
	/// </summary>
	public static class Screen
	{
		public static int width { get; private set; } = 960;

		public static int height { get; private set; } = 600;

		public static bool fullScreen { get; private set; }

		public static Resolution currentResolution
		{
			get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; }
		}

		public static void SetResolution (int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Application
	{
		internal static readonly string DefaultDataPath = Path.Combine (Directory.GetCurrentDirectory (), "Data");
		private static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action> ();

		public static int targetFrameRate;

		public static string dataPath = DefaultDataPath;

		/// <summary>
		/// The host registers a level by the code that builds it.
		/// </summary>
		public static void RegisterLevel (string name, Action build)
		{
			Levels[name] = build;
		}

		public static float GetStreamProgressForLevel (string levelName)
		{
			return Levels.ContainsKey (levelName) ? 1 : 0;
		}

		public static void LoadLevelAdditive (string levelName)
		{
			Levels[levelName] ();
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Open URL: " + url);
		}
	}

	public static class QualitySettings
	{
		private static int _level;

		public static int GetQualityLevel ()
		{
			return _level;
		}

		public static void SetQualityLevel (int index)
		{
			_level = index;
		}
	}

	/// <summary>
	/// Kept in a text file, one "key=value" a line, so a second start reads the values back.
	/// </summary>
	public static class PlayerPrefs
	{
		private static string _filePath = "PlayerPrefs.txt";
		private static Dictionary<string, float> _values;

		// Setting the path drops what was read, so the file is read again.
		public static string FilePath
		{
			get { return _filePath; }
			set
			{
				_filePath = value;
				_values = null;
			}
		}

		private static Dictionary<string, float> Values
		{
			get
			{
				return _values ?? (_values = File.Exists (_filePath)
					? File.ReadAllLines (_filePath).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => float.Parse (p[1], CultureInfo.InvariantCulture))
					: new Dictionary<string, float> ());
			}
		}

		public static float GetFloat (string key, float defaultValue)
		{
			float value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetFloat (string key, float value)
		{
			Values[key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}

		private static void Save ()
		{
			File.WriteAllLines (_filePath, Values.Select (p => p.Key + "=" + p.Value.ToString (CultureInfo.InvariantCulture)));
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}

		public static void LogException (Exception exception)
		{
			Console.WriteLine ("Exception: " + exception.Message);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;

		public void Play ()
		{
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "Sound: {0} (volume {1:0.##}, pitch {2:0.##})",
				clip == null ? "nothing" : clip.name, volume * AudioListener.volume, pitch));
		}
	}

	public class Texture : Object
	{
		public Texture (string name)
		{
			this.name = name;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material () };

		public Material material
		{
			get { return materials[0]; }
		}
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;

		// An impulse changes the velocity at once (a mass of 1); nothing moves the body afterwards.
		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity += force;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public Collision (Collider collider, Vector3 relativeVelocity)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; private set; }

		public Vector3 relativeVelocity { get; private set; }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool enableEmission = true;
	}

	/// <summary>
	/// A path to an existing file loads it at once as a bundle; any other address fails, as with
	/// no network.
	/// </summary>
	public class WWW
	{
		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1; }
		}

		public string error { get; private set; }

		public AssetBundle assetBundle { get; private set; }

		public static WWW LoadFromCacheOrDownload (string url, int version)
		{
			var www = new WWW ();
			if (File.Exists (url)) www.assetBundle = new AssetBundle (File.ReadLines (url).FirstOrDefault () ?? "");
			else www.error = "Cannot load " + url + ": offline";
			return www;
		}
	}

	/// <summary>
	/// Its main asset is an inactive GameObject named by the file's first line.
	/// </summary>
	public class AssetBundle : Object
	{
		internal AssetBundle (string mainAssetName)
		{
			var asset = new GameObject (mainAssetName);
			asset.SetActive (false);
			mainAsset = asset;
		}

		public Object mainAsset { get; private set; }

		public AssetBundleRequest LoadAsync (string name, Type type)
		{
			return new AssetBundleRequest { asset = mainAsset.name == name && type.IsInstanceOfType (mainAsset) ? mainAsset : null };
		}
	}

	public class AssetBundleRequest
	{
		public Object asset { get; internal set; }

		public bool isDone
		{
			get { return true; }
		}
	}
}

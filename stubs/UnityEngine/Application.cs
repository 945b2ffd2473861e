// Stand-in for the Unity engine, not the engine itself: the application, screen, time and input,
// set by the host (the start or a test), and the small services that the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public enum SystemLanguage { English, Spanish, Unknown }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int tapCount;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public static class Time
	{
		public static float time { get { return (float)(Host.frame * (double)Physics.step); } }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int levelCount;
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = "save";
		// There is no browser: each URL is written out and kept.
		public static readonly List<string> openedURLs = new List<string>();

		// The machine's language.
		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
					case "es": return SystemLanguage.Spanish;
					case "en": return SystemLanguage.English;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		// The scene is loaded at the end of the frame.
		public static void LoadLevel (int index) { Host.levelToLoad = index; }

		public static void OpenURL (string url)
		{
			Console.WriteLine("OpenURL " + url);
			openedURLs.Add(url);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Resources
	{
		// The file Resources/<path>.* beside the build: a sound as an AudioClip, else a Texture.
		public static Object Load (string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder, name + ".*")) {
				if (Path.GetExtension(file) == ".wav")
					// 44 bytes of header, then 16-bit mono samples at 44100 Hz.
					return new AudioClip(name, (new FileInfo(file).Length - 44) / 88200f);
				return new Texture { name = name };
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class WWW
	{
		public static string EscapeURL (string s) { return WebUtility.UrlEncode(s); }
	}
}

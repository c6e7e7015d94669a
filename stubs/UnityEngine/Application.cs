// Stands in for the game engine: the running application (Application), the screen (Screen), device
// facts (SystemInfo) and input (Input: no touches, no mouse buttons, no keys).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		// A player by default; a host standing in for the editor (not in play mode) sets them.
		public static bool isEditor { get; set; }
		public static bool isPlaying { get; set; } = true;
		// The project's assets folder; a host may set it (the editor tools write under it).
		public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		// No browser is opened; the address is logged.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// The host sees EngineHost.QuitRequested and ends its frame loop.
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get; set; } = 96f;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			SetResolution(width, height, fullscreen);
		}
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static bool supportsImageEffects { get { return true; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int processorFrequency { get { return 0; } }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32
	}

	public static class Input
	{
		private static readonly Touch[] s_noTouches = new Touch[0];

		// The one finger the host holds down (EngineHost.Drag), or none.
		internal static Vector2? s_pointer;

		public static Vector3 mousePosition { get { return s_pointer ?? Vector2.zero; } }
		// The device lies still, face up: only gravity along -z.
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
		public static int touchCount { get { return s_pointer.HasValue ? 1 : 0; } }
		public static Touch[] touches { get { return s_pointer.HasValue ? new[] { new Touch { position = s_pointer.Value, phase = TouchPhase.Moved } } : s_noTouches; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch GetTouch(int index) { if (index < touchCount) return touches[index]; throw new ArgumentException("Index out of bounds."); }
		public static bool GetMouseButton(int button) { return button == 0 && s_pointer.HasValue; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress
	}

	// No on-screen keyboard appears: an opened keyboard keeps its text until the host types into the
	// last one opened (EngineHost.Type), which then holds that text and is done.
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard s_last;

		public string text { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public bool active { get; set; }
		public static bool hideInput { get; set; }
		public static bool visible { get { return false; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection)
		{
			return s_last = new TouchScreenKeyboard { text = text, active = true };
		}

		internal void Type(string typed)
		{
			text = typed;
			active = false;
			done = true;
		}
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline)
		{
			return Open(text, keyboardType, autocorrection);
		}
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			return Open(text, keyboardType, autocorrection);
		}
	}
}

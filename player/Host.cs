// The player's frame loop and input: runs frames of the engine stand-in and feeds it touches as a finger would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Host
	{
		/// <summary>
		/// Null means no finger is on the screen; Frames then feeds no touches.
		/// </summary>
		static Vector2? finger;
		static TouchPhase phase;

		/// <summary>Starts the game afresh at the given level.</summary>
		public static void Start(string level)
		{
			Engine.Reset();
			ResetStatics();
			finger = null;
			Levels.RegisterAll();
			Engine.LoadLevelNow(level, false);
		}

		// A new start of the player is a new process: the game's static fields start from their initial values.
		static void ResetStatics()
		{
			foreach (Type t in typeof(fc_mainloop).Assembly.GetTypes())
			{
				// A generic type definition's static fields cannot be set without type arguments.
				if (t.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				// This runs after the fields are zeroed, so fields with declared initial values
				// get them back.
				if (t.TypeInitializer != null) RunInitializer(t);
			}
		}

		// Runs a type's static initializer again (ConstructorInfo.Invoke on it only runs it the first time).
		static void RunInitializer(Type t)
		{
			// Owned by the type's module and skipping visibility checks, so it may call the
			// private type initializer.
			var run = new System.Reflection.Emit.DynamicMethod("cctor_" + t.Name, null, Type.EmptyTypes, t.Module, true);
			var il = run.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			run.Invoke(null, null);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				// One touch per frame while the finger is down. It reports Began or Moved once,
				// then Stationary.
				Input.touches = finger is Vector2 p ? new[] { new Touch { fingerId = 0, position = p, phase = phase, tapCount = 1, deltaTime = Engine.FrameTime } } : new Touch[0];
				Engine.Step();
				// The finger is cleared only after the frame that reports Ended.
				if (phase == TouchPhase.Ended) finger = null;
				else phase = TouchPhase.Stationary;
			}
		}

		/// <summary>
		/// Always at least one frame. For example, at a frame time of 1/30 s, 0.5 s runs 15 frames.
		/// </summary>
		public static void Wait(float seconds) => Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime)));

		public static void Hold(Vector2 p) { finger = p; phase = TouchPhase.Began; Frames(1); }
		/// <summary>
		/// Moving with no finger down starts a hold instead.
		/// </summary>
		public static void Move(Vector2 p) { if (finger == null) { Hold(p); return; } finger = p; phase = TouchPhase.Moved; Frames(1); }
		/// <summary>
		/// Releasing with no finger down does nothing and runs no frame.
		/// </summary>
		public static void Release() { if (finger == null) return; phase = TouchPhase.Ended; Frames(1); }
		public static void Tap(Vector2 p) { Hold(p); Release(); }

		/// <summary>Where a scene object is on the screen, seen by the main camera.</summary>
		public static Vector2? ScreenOf(string name)
		{
			GameObject go = GameObject.Find(name);
			Camera cam = Camera.main;
			if (go == null || cam == null) { Debug.LogError("Nothing to touch named " + name); return null; }
			return cam.WorldToScreenPoint(go.transform.position);
		}

		/// <summary>Presses the EZ GUI button on the named object; it calls the method as the scene's wiring would.
		/// While the scene's UIManager is off, no touch reaches a button.</summary>
		public static void Press(string name, string method)
		{
			GameObject go = GameObject.Find(name);
			UIButton button = go ? go.GetComponent(typeof(UIButton)) as UIButton : null;
			if (button == null) { Debug.LogError("No button named " + name); return; }
			UIManager manager = Engine.All<UIManager>().FirstOrDefault();
			// A frame still runs, so the script's timing is the same whether or not the press
			// lands.
			if (manager && !manager.gameObject.activeSelf) { Debug.Log("[button] " + name + ": the UI takes no touch"); Frames(1); return; }
			MonoBehaviour wiredScript = button.scriptWithMethodToInvoke;
			string wiredMethod = button.methodToInvoke;
			// A null method presses the button as the level wired it. A failed Wire skips the
			// press.
			if (method == null || Wire(button, method)) button.Press();
			// The level's wiring is restored, so a one-off method does not stay on the button.
			button.scriptWithMethodToInvoke = wiredScript;
			button.methodToInvoke = wiredMethod;
			Frames(1);
		}

		/// <summary>Drops the control being dragged (a press that began a drag, e.g. a store icon) on the named object.</summary>
		public static void DropOn(string name)
		{
			UIButton dragged = UIManager.instance.PointerTarget as UIButton;
			if (dragged == null) { Debug.LogError("Nothing is being dragged"); return; }
			UIManager.instance.PointerTarget = null;
			dragged.DropOn(GameObject.Find(name));
			Frames(1);
		}

		// The scene's wiring: what the level wired the button to, or else a script on the button's own object
		// (a control such as a draggable icon acts through the scripts beside it). Nothing else is reached.
		static bool Wire(UIButton button, string method)
		{
			if (button.methodToInvoke == method && button.scriptWithMethodToInvoke) return true;
			button.methodToInvoke = method;
			foreach (MonoBehaviour mb in button.GetComponents(typeof(MonoBehaviour)))
				if (HasMethod(mb, method)) { button.scriptWithMethodToInvoke = mb; return true; }
			Debug.LogError(button.name + " is not wired to " + method);
			return false;
		}

		static bool HasMethod(MonoBehaviour mb, string method) =>
			mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;

		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		/// <summary>Runs one command line; false on quit.</summary>
		public static bool Command(string line)
		{
			// A null separator splits on any whitespace, and empty pieces are dropped.
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			try
			{
				switch (w[0])
				{
					case "quit": return false;
					case "wait": Wait(F(w[1])); break;
					case "frames": Frames(int.Parse(w[1])); break;
					case "tap": Tap(new Vector2(F(w[1]), F(w[2]))); break;
					case "hold": Hold(new Vector2(F(w[1]), F(w[2]))); break;
					case "move": Move(new Vector2(F(w[1]), F(w[2]))); break;
					case "tapon": if (ScreenOf(w[1]) is Vector2 a) Tap(a); break;
					case "holdon": if (ScreenOf(w[1]) is Vector2 b) Hold(b); break;
					case "moveon": if (ScreenOf(w[1]) is Vector2 c) Move(c); break;
					case "release": Release(); break;
					case "press": Press(w[1], w.Length > 2 ? w[2] : null); break;
					case "dropon": DropOn(w[1]); break;
					case "prefs":
						// Tried as string, then float, then int. A key whose string is empty and
						// whose float is 0 prints as its int.
						Debug.Log("[prefs] " + w[1] + " = " + (PlayerPrefs.GetString(w[1]) != "" ? PlayerPrefs.GetString(w[1])
							: PlayerPrefs.GetFloat(w[1]) != 0 ? PlayerPrefs.GetFloat(w[1]).ToString(CultureInfo.InvariantCulture)
							: PlayerPrefs.GetInt(w[1]).ToString(CultureInfo.InvariantCulture)));
						break;
					default: Debug.LogError("Unknown command: " + line); break;
				}
			}
			catch (IndexOutOfRangeException) { Debug.LogError("Missing argument: " + line); }
			catch (FormatException) { Debug.LogError("Not a number: " + line); }
			return true;
		}
	}
}

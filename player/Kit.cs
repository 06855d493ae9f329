// The player's scene building: makes the objects a level holds, and blank placeholders, named after the field,
// for the art and UI controls a component's fields would have held in the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Kit
	{
		/// <summary>
		/// Every object made here gets a blank MeshRenderer. The position is local to the parent,
		/// or a world position when there is no parent.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, string tag = null, int layer = 0)
		{
			GameObject go = new GameObject(name);
			// Because of this renderer, callers that want another renderer destroy this one first,
			// since an object holds only one renderer.
			go.AddComponent(typeof(MeshRenderer));
			// The rotation is reset only under a parent. The position is set after parenting so
			// that it stays relative to the parent.
			if (parent) { go.transform.parent = parent.transform; go.transform.localRotation = Quaternion.identity; }
			go.transform.localPosition = position;
			if (tag != null) go.tag = tag;
			go.layer = layer;
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component => (T)go.AddComponent(typeof(T));

		/// <summary>An object with a component of type T (and a blank renderer), as a child of parent.</summary>
		public static T Make<T>(string name, GameObject parent = null, Vector3 position = default) where T : Component
		{
			GameObject go = Obj(name, parent, position);
			// DestroyImmediate is used so the blank renderer is gone before Add<T> puts the
			// requested renderer on the same object.
			if (typeof(Renderer).IsAssignableFrom(typeof(T))) UnityEngine.Object.DestroyImmediate(go.renderer);
			// Every object already has its Transform, and a second one cannot be added, so the
			// existing one is returned.
			return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : Add<T>(go);
		}

		public static UIButton Button(string name, GameObject parent, MonoBehaviour script, string method)
		{
			UIButton b = Make<UIButton>(name, parent);
			b.scriptWithMethodToInvoke = script;
			b.methodToInvoke = method;
			return b;
		}

		/// <summary>A button whose press calls the method of a script T of its own object; the script is returned.</summary>
		public static T Button<T>(string name, GameObject parent, string method) where T : MonoBehaviour
		{
			// The script does not exist until it is added to the button's object, so it is wired
			// in afterwards.
			UIButton b = Button(name, parent, null, method);
			T script = Add<T>(b.gameObject);
			b.scriptWithMethodToInvoke = script;
			return script;
		}

		public static Camera Camera(string name, Vector3 position, Quaternion rotation, string tag = null, bool orthographic = false)
		{
			GameObject go = Obj(name, null, position, tag);
			go.transform.rotation = rotation;
			Camera c = Add<Camera>(go);
			c.orthographic = orthographic;
			return c;
		}

		/// <summary>
		/// Only public fields without [NonSerialized] are filled.
		/// </summary>
		static bool Serialized(FieldInfo f) => f.IsPublic && !f.IsNotSerialized;

		/// <summary>
		/// Fills what the scene would have set on a component: engine and UI objects left empty get a blank placeholder
		/// (an object with a renderer, and an animation with no clips) named after the field, as a child of the
		/// component's object; sounds get an fc_audioclip with one clip; arrays are empty and strings "", as Unity
		/// serializes them. Fields of the game's own types stay as the level set them.
		/// </summary>
		public static T Fill<T>(T c) where T : Component
		{
			FillFields(c, c.gameObject, 0);
			return c;
		}

		static void FillFields(object c, GameObject owner, int depth)
		{
			// Walks from the component's type up its base types and stops at the first UnityEngine
			// type, so fields of MonoBehaviour and Component are never touched. DeclaredOnly
			// visits each field once.
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(UnityEngine.Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					object v = f.GetValue(c);
					// A destroyed Unity object compares false, so it counts as empty, the same as
					// null.
					if (v == null || v is UnityEngine.Object o && !o)
					{
						v = Placeholder(f.FieldType, f.Name, owner);
						// When no placeholder is made, the field keeps its value.
						if (v != null) f.SetValue(c, v);
					}
					// Nested serializable classes of the game are filled too, with the same owner.
					// The depth check stops after four levels, so a class that holds its own type
					// cannot recurse without end.
					if (v != null && depth < 3 && f.FieldType.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)
						&& f.FieldType.IsDefined(typeof(SerializableAttribute), false) && IsGameType(f.FieldType))
						FillFields(v, owner, depth + 1);
				}
		}

		/// <summary>A sound of the scene: an fc_audioclip whose slots are clips with these names (one named after it if none).</summary>
		public static fc_audioclip Sound(string name, GameObject parent, params string[] clips)
		{
			fc_audioclip s = Make<fc_audioclip>(name, parent);
			// Sound("door", p) gets one clip named "door". Sound("door", p, "a", "b") gets clips
			// "a" and "b".
			s.clips = (clips.Length > 0 ? clips : new[] { name }).Select(c => new AudioClip { name = c }).ToArray();
			return s;
		}

		static object Placeholder(Type type, string name, GameObject parent)
		{
			// Strings and arrays are checked first, since neither is a Unity type.
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type == typeof(GameObject)) return Make<Animation>(name, parent).gameObject;
			if (type == typeof(fc_audioclip)) return Sound(name, parent);
			if (type == typeof(fc_ui_sprite_control)) return Fill(Make<fc_ui_sprite_control>(name, parent));
			if (type == typeof(Transform)) return Make<Transform>(name, parent);
			if (typeof(Component).IsAssignableFrom(type))
			{
				// Components of the game's own types stay empty for the level to set.
				if (type.Assembly == typeof(Kit).Assembly || IsGameType(type)) return null;
				if (type == typeof(Renderer)) return Make<MeshRenderer>(name, parent);
				// Abstract and base component types cannot be added, so these fields stay empty.
				if (type.IsAbstract || type == typeof(Component) || type == typeof(MonoBehaviour)) return null;
				// An object with only its blank renderer, ready to take the component below.
				GameObject placeholder = Make<Transform>(name, parent).gameObject;
				if (typeof(Renderer).IsAssignableFrom(type)) UnityEngine.Object.DestroyImmediate(placeholder.renderer);	// one renderer an object
				return placeholder.AddComponent(type);
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			// A plain serializable class with a parameterless constructor is created empty.
			// Collections such as List are left null.
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null
				&& !typeof(System.Collections.IEnumerable).IsAssignableFrom(type))
				return Activator.CreateInstance(type);
			return null;
		}

		/// <summary>The game's own scripts are in the assembly Unity names Assembly-CSharp.</summary>
		public static bool IsGameType(Type t) => t.Assembly.GetName().Name == "Assembly-CSharp";
	}
}

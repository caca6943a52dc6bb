// A plain stand-in for the Unity engine and its Android JNI bridge, which these machines don't run.
// It holds only the members that GSDK calls: game objects and their components live in static
// lists, Application.platform can be set by the example or a test, and AndroidJavaClass stands in
// for the device by recording each call and returning what the code playing the Java side put in.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		// There are no scenes to unload here, so every object lives on already.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in GameObject.live) {
				var found = go.components.Find(c => c is T);
				if (found != null)
					return found as T;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private readonly string name;

		public GameObject(string name)
		{
			this.name = name;
			live.Add(this);
		}

		public static GameObject Find(string name)
		{
			return live.Find(go => go.name == name);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
	}

	public class MonoBehaviour : Component
	{
	}

	public enum RuntimePlatform
	{
		WindowsPlayer, WindowsEditor, Android
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public class AndroidJavaClass : IDisposable
	{
		// Every static call made through the bridge, in order, as it was made.
		public static readonly List<(string ClassName, string MethodName, object[] Args)> Calls = new List<(string, string, object[])>();
		// What the Java side returns, by method name; a method without an entry returns default(T).
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

		private readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Calls.Add((className, methodName, args));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			object answer;
			return Answers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
		}

		// There is no Java reference to release here.
		public void Dispose()
		{
		}
	}
}

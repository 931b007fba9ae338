// Stand-in for the Unity engine (UnityEngine with its Events, UI, SceneManagement and
// SocialPlatforms parts), a host these machines lack: only the members the game's scripts call,
// doing what Unity does with them, plus Engine, the stand-in's own frame loop and build settings.
// Nothing is drawn: Animator and AudioSource log what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object is false and equals null.
		public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = a, aliveB = b;
			return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static T FindObjectOfType<T>() where T : Object
			=> Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

		// Destroyed at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);

		/// <summary>
		/// No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on each destroyed
		/// script after OnDisable.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (!obj)
				return;
			GameObject gameObject = obj as GameObject;
			foreach (Component component in gameObject ? gameObject.components.ToArray() : new[] { (Component)obj })
			{
				(component as MonoBehaviour)?.Enable(false);
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			if (gameObject)
			{
				gameObject.destroyed = true;
				Engine.objects.Remove(gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new();
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; }

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				behaviour.Enable(value);
		}

		// At run time Awake comes at once; while a scene loads, once the whole scene is built.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				// Awake is sent even when the object is inactive, unlike Unity, which holds Awake
				// back until the object is activated.
				if (Engine.loading != null)
					Engine.loading.Add(behaviour);
				else
					behaviour.Wake();
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				behaviour.Send(methodName, value);
		}

		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		internal bool enabled, started;

		internal void Wake()
		{
			Send("Awake");
			if (this && gameObject.activeSelf)
				Enable(true);
		}

		internal void Enable(bool value)
		{
			if (enabled == value)
				return;
			enabled = value;
			Send(value ? "OnEnable" : "OnDisable");
		}

		// Messages are the script's own methods, private ones too, found by name.
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		/// <summary>
		/// Whatever the routine yields is ignored and it resumes once every frame, unlike Unity,
		/// which honours yields such as WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add((this, routine));
		}

		// Only a coroutine started by name stops by name, and none is started that way here.
		public void StopCoroutine(string methodName)
		{
		}

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>
	/// The stand-in's own part of the engine: the build settings, the frame loop and a reset.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new();
		internal static readonly List<Object> doomed = new();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();
		internal static List<MonoBehaviour> loading;

		// Scenes[i] builds the scene with build index i.
		public static Action[] Scenes;

		/// <summary>
		/// Only Start and Update are sent each frame; Unity would also send FixedUpdate and
		/// LateUpdate.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			MonoBehaviour[] behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
				behaviour.Send("Update");
			foreach (var call in invokes.Where(c => c.due <= Time.time).ToArray())
			{
				invokes.Remove(call);
				if (call.owner)
					call.owner.Send(call.method);
			}
			foreach (var coroutine in coroutines.ToArray())
				if (!coroutine.owner.enabled || !coroutine.routine.MoveNext())
					coroutines.Remove(coroutine);
			foreach (Object obj in doomed.ToArray())
				Object.DestroyImmediate(obj);
			doomed.Clear();
		}

		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds * 10); frame > 0; frame--)
				Frame(0.1f);
		}

		// For tests: every object is gone, without messages, and time starts again.
		public static void Reset()
		{
			foreach (GameObject gameObject in objects)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			doomed.Clear();
			invokes.Clear();
			coroutines.Clear();
			Time.time = Time.deltaTime = Time.frameCount = 0;
			SceneManagement.SceneManager.sceneLoaded = null;
			Application.logMessageReceived = null;
			Social.Active = null;
			Advertisement.initialized = false;
		}

		internal static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
	}

	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum LogType { Error, Warning, Log }

	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	public static class Debug
	{
		public static void Log(object message) => Application.Report(message, LogType.Log);
		public static void LogWarning(object message) => Application.Report(message, LogType.Warning);
		public static void LogError(object message) => Application.Report(message, LogType.Error);
	}

	public static class Application
	{
		public static LogCallback logMessageReceived;

		internal static void Report(object message, LogType type)
		{
			string condition = message + "";
			Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition);
			logMessageReceived?.Invoke(condition, Environment.StackTrace, type);
		}

		// No browser here: the address is logged.
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		/// <summary>
		/// The program goes on running after Quit here, unlike a Unity player, which closes after
		/// sending OnApplicationQuit.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Engine.Behaviours())
				behaviour.Send("OnApplicationQuit");
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which writes them to disk;
		/// Engine.Reset leaves them in place.
		/// </summary>
		static readonly Dictionary<string, object> values = new();

		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Random
	{
		static readonly System.Random random = new();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Collider2D : Component { }

	public class Texture2D : Object { }

	public class Sprite : Object { }

	public class Animator : Component
	{
		public void SetInteger(string name, int value) => Debug.Log(this.name + " Animator: " + name + " = " + value);
		public void SetTrigger(string name) => Debug.Log(this.name + " Animator: trigger " + name);
	}

	public class AudioSource : Component
	{
		public void Play() => Debug.Log(name + " plays");
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute { }

	public static class Social
	{
		static ISocialPlatform active;

		// Until Play Games is activated, nobody is signed in.
		public static ISocialPlatform Active { get => active ??= new NobodySignedIn(); set => active = value; }
		public static ILocalUser localUser => Active.localUser;

		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);

		class NobodySignedIn : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser => this;
			public bool authenticated => false;
			public string userName => "";
			public Texture2D image => null;

			public void Authenticate(Action<bool> callback) => callback(false);
			public void ShowAchievementsUI() { }
			public void ShowLeaderboardUI() { }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
			public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
			public void LoadAchievements(Action<IAchievement[]> callback) => callback(new IAchievement[0]);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public UnityEvent onClick = new();
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// The scene is swapped at once, unlike Unity, whose LoadScene completes in the next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			foreach (GameObject gameObject in Engine.objects.Where(o => !o.kept).Reverse().ToArray())
				Object.DestroyImmediate(gameObject);
			Engine.loading = new List<MonoBehaviour>();
			Engine.Scenes[sceneBuildIndex]();
			List<MonoBehaviour> loaded = Engine.loading;
			Engine.loading = null;
			loaded.ForEach(b => b.Wake());
			sceneLoaded?.Invoke(new Scene { buildIndex = sceneBuildIndex }, LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		Texture2D image { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		void LoadScores(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		bool completed { get; }
	}
}

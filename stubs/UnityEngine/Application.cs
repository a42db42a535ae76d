// Stands in for the Unity engine: the scenes in build order, their loading, and the frames that run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		public static (string name, Action build)[] BuildSettings;		//the scenes in build order, each built by the host
		public static event Action quitting;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName => BuildSettings[loadedLevel].name;

		internal static List<(Object target, float time)> Doomed = new List<(Object, float)>();
		private static List<Routine> Routines = new List<Routine>();
		private static AsyncOperation Loading;
		private static int PendingLevel = -1;

		private class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public float Due;		//the game time it goes on at
		}

		//a load asked for during a frame takes place after that frame
		public static void LoadLevel (string name) => LoadLevel(Index(name));

		public static void LoadLevel (int index)
		{
			PendingLevel = index;
			Loading = null;
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			Loading = new AsyncOperation { level = Index(name) };
			return Loading;
		}

		private static int Index (string name) => Array.FindIndex(BuildSettings, scene => scene.name == name);

		public static void OpenURL (string url) => Console.WriteLine("Opens " + url);

		public static void Quit ()
		{
			Console.WriteLine("The game quits");
			quitting?.Invoke();
		}

		public static void RunFrame ()
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!behaviour.Started && behaviour.isActiveAndEnabled)
				{
					behaviour.Started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (Routine routine in Routines.ToArray())
			{
				if (!routine.Owner || (routine.Due <= Time.time && !Resume(routine)))
				{
					Routines.Remove(routine);
				}
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour.Started && behaviour.isActiveAndEnabled)
				{
					Send(behaviour, "Update");
				}
			}

			//end of the frame: the objects due go, the loading goes on, game time passes
			foreach (var doomed in Doomed.FindAll(doomed => doomed.time <= Time.time))
			{
				doomed.target.Destroyed = true;
			}
			Doomed.RemoveAll(doomed => doomed.time <= Time.time);
			GameObject.SceneObjects.RemoveAll(obj => !obj);
			if (Loading != null)
			{
				Loading.progress += 0.25f;
				if (Loading.progress >= 1f)
				{
					Loading.isDone = true;
					PendingLevel = Loading.level;
				}
			}
			if (PendingLevel >= 0)
			{
				Load();
			}
			Time.time += Time.unscaledDeltaTime * Time.timeScale;
		}

		//the old scene's objects go, the new ones are built and awoken
		private static void Load ()
		{
			foreach (GameObject obj in GameObject.SceneObjects)
			{
				obj.Destroyed = true;
			}
			GameObject.SceneObjects.Clear();
			loadedLevel = PendingLevel;
			PendingLevel = -1;
			Loading = null;
			BuildSettings[loadedLevel].build();
			Awaken();
		}

		internal static void Awaken ()
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!behaviour.Awoken)
				{
					behaviour.Awoken = true;
					Send(behaviour, "Awake");
				}
			}
		}

		//a behaviour's exception is logged and the frame goes on
		private static void Send (MonoBehaviour behaviour, string message)
		{
			try
			{
				behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(behaviour.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { Owner = owner, Body = body };
			if (Resume(routine))
			{
				Routines.Add(routine);
			}
		}

		//runs the coroutine up to its next yield: null waits a frame, WaitForSeconds that much game time; false once it ends
		private static bool Resume (Routine routine)
		{
			try
			{
				if (!routine.Body.MoveNext())
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Debug.Log(routine.Owner.GetType().Name + ": " + e.Message);
				return false;
			}
			WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
			routine.Due = Time.time + (wait == null ? 0f : wait.seconds);
			return true;
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
		internal int level;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; internal set; }		//game time: it stands still while timeScale is 0
		public static float unscaledDeltaTime => 0.125f;	//each frame is an eighth of a second
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode HeldKey;		//the key the host holds down

		public static bool GetKey (KeyCode key) => key == HeldKey;
	}
}

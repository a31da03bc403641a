// Stand-in for the engine's frame loop and device state: plain and static, so that a program can
// act as the device (screen, clock, mouse) and run frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Frame
	{
		/// <summary>
		/// One frame: Start once on each new behaviour, Update on all, then OnGUI on all once per
		/// given event and once more for a repaint.
		/// </summary>
		public static void Run(float deltaTime, params Event[] events)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.m_started)
				{
					behaviour.m_started = true;
					SendMessage(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				SendMessage(behaviour, "Update");
			}
			List<Event> guiEvents = new List<Event>(events);
			guiEvents.Add(new Event { type = EventType.Repaint });
			foreach (Event guiEvent in guiEvents)
			{
				Event.current = guiEvent;
				foreach (MonoBehaviour behaviour in Behaviours())
				{
					SendMessage(behaviour, "OnGUI");
				}
			}
		}

		/// <summary>
		/// Empties the scene and resets the clock, as loading a new scene does.
		/// </summary>
		public static void Clear()
		{
			GameObject.ms_objects.Clear();
			Time.time = 0f;
			GUI.ms_focusedControl = string.Empty;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in GameObject.ms_objects.ToArray())
			{
				foreach (Component component in gameObject.m_components)
				{
					if (component is MonoBehaviour)
					{
						behaviours.Add((MonoBehaviour)component);
					}
				}
			}
			return behaviours;
		}

		internal static void SendMessage(Component target, string methodName)
		{
			MethodInfo method = null;
			for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
			{
				method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			try
			{
				if (method != null)
				{
					method.Invoke(target, null);
				}
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Input
	{
		/// <summary>
		/// In pixels from the bottom-left corner of the screen.
		/// </summary>
		public static Vector3 mousePosition;
		public static bool leftButtonHeld;
		public static float scrollWheel;

		public static bool GetMouseButton(int button)
		{
			return button == 0 && leftButtonHeld;
		}

		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse ScrollWheel" ? scrollWheel : 0f;
		}
	}

	public static class TouchScreenKeyboard
	{
		public static bool visible;
		public static Rect area;
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}

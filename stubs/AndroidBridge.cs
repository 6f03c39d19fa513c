// Stand-in for the Android device bridge (UnityEngine.AndroidJavaObject, AndroidJavaProxy) and the Java classes the game names: a plain device with no ad fill.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A Java object on the device: the Java classes the game uses answer as a plain device would
	/// (see AndroidBridge).
	/// </summary>
	public class AndroidJavaObject
	{
		readonly string m_className;
		AndroidJavaProxy m_listener;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			args = args ?? new object[0];
			object result = AndroidBridge.Handle(m_className, methodName, args, ref m_listener);
			return result is ReturnType ? (ReturnType)result : default(ReturnType);
		}
	}

	/// <summary>
	/// A C# object standing for a Java interface; Java calls its methods by name through Invoke.
	/// </summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterfaceName;

		public AndroidJavaProxy(string javaInterface)
		{
			javaInterfaceName = javaInterface;
		}

		/// <summary>Calls the method of that name (private ones too) with the given arguments.</summary>
		public virtual object Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null)
				throw new MissingMethodException(javaInterfaceName, methodName);
			return method.Invoke(this, args);
		}
	}

	/// <summary>
	/// The device side of the Java classes: com.rentelor.OGNativeHelper shows alerts, opens games and
	/// shares (written through StandIn.Device); no other game is installed; the AdMob bridge answers
	/// every Load with a no-fill failure through its listener on the next frame; Chartboost never
	/// has an ad. Calls with results nobody models answer the type's default (false for bool).
	/// </summary>
	public static class AndroidBridge
	{
		public class Alert
		{
			public string title, message;
			/// <summary>Indexed as the device answers: [0] the negative button, [1] the positive one; null where absent.</summary>
			public string[] buttons;
			/// <summary>The GameObject and method the answer is sent to.</summary>
			public string gameObjectName, method;
		}

		static readonly List<Alert> s_alerts = new List<Alert>();
		static readonly Queue<Action> s_pending = new Queue<Action>();
		static Looper s_looper;

		/// <summary>The alert on top of the screen, or null.</summary>
		public static Alert CurrentAlert
		{
			get { return s_alerts.Count > 0 ? s_alerts[s_alerts.Count - 1] : null; }
		}

		/// <summary>
		/// Presses button n of the current alert: the alert goes away and its index is sent, as text,
		/// to the waiting GameObject's method. False when there is no alert or no such button.
		/// </summary>
		public static bool AnswerAlert(int n)
		{
			Alert alert = CurrentAlert;
			if (alert == null || n < 0 || n >= alert.buttons.Length || alert.buttons[n] == null)
				return false;
			s_alerts.Remove(alert);
			GameObject target = GameObject.Find(alert.gameObjectName);
			if (target == null)
				Debug.LogWarning("SendMessage: object " + alert.gameObjectName + " not found!");
			else
				target.SendMessage(alert.method, n.ToString());
			return true;
		}

		internal static object Handle(string className, string method, object[] args, ref AndroidJavaProxy listener)
		{
			if (className == "com.rentelor.OGNativeHelper")
			{
				switch (method)
				{
					case "ShowAlert":
						ShowAlert((string)args[0], (string)args[1], (string)args[2], (string)args[3]);
						break;
					case "OpenGame":
						StandIn.Device("open game " + args[0] + " (not installed)");
						break;
					case "ShareCustomImage":
						StandIn.Device("share \"" + args[0] + "\" " + args[1] + " with image " + args[2]);
						break;
				}
			}
			else if (className.StartsWith("com.rentelor.ads.admob."))
			{
				if (method == "SetCallbacks")
					listener = (AndroidJavaProxy)args[0];
				else if (method == "Load" && listener != null)
				{
					AndroidJavaProxy l = listener;
					Later(() => l.Invoke("AdFailedToLoadCallback", new object[] { "No fill" }));
				}
			}
			return null;
		}

		static void ShowAlert(string title, string message, string negative, string positive)
		{
			Alert alert = new Alert
			{
				title = title, message = message, gameObjectName = "OGNativeHelper", method = "OnAlertDismissed",
				buttons = new[] { string.IsNullOrEmpty(negative) ? null : negative, string.IsNullOrEmpty(positive) ? null : positive }
			};
			s_alerts.Add(alert);
			string buttons = string.Concat(alert.buttons.Select((b, i) => b == null ? "" : " [" + i + "] " + b));
			StandIn.Device("alert \"" + title + "\": " + message + " |" + buttons);
		}

		/// <summary>Runs the action on the main thread at the next frame, as Java callbacks arrive.</summary>
		static void Later(Action action)
		{
			if (s_looper == null)
			{
				GameObject go = new GameObject("~AndroidLooper");
				Object.DontDestroyOnLoad(go);
				s_looper = go.AddComponent<Looper>();
			}
			s_pending.Enqueue(action);
		}

		internal class Looper : MonoBehaviour
		{
			void Update()
			{
				for (int n = s_pending.Count; n > 0; n--)
					s_pending.Dequeue()();
			}
		}
	}
}

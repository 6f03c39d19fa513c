using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Helpers around the build constants of OGKey and OGKeyTech.
/// </summary>
public static class OGKeyUtil
{
	private const string PlaceholderPrefix = "YOUR_";

	/// <summary>
	/// Reads every constant once, which runs the static initialisers of OGKey and OGKeyTech before
	/// any plug-in looks at a flag, and warns (with tech logs on) about keys still holding a
	/// "YOUR_..." placeholder.
	/// </summary>
	public static void Init()
	{
		foreach (FieldInfo field in Constants())
		{
			string value = field.GetValue(null) as string;
			if (OGKey.EnableTechLogs && value != null && value.StartsWith(PlaceholderPrefix))
			{
				Debug.LogWarning("[ OGKeyUtil ] " + field.DeclaringType.Name + "." + field.Name + " is not set: " + value);
			}
		}
	}

	public static void _PrintOGConstant()
	{
		StringBuilder sb = new StringBuilder("[ OGKeyUtil ] OG constants\n");
		foreach (FieldInfo field in Constants())
		{
			object value = field.GetValue(null);
			IEnumerable list = value as IEnumerable;
			if (list != null && !(value is string))
			{
				List<string> items = new List<string>();
				foreach (object item in list)
				{
					items.Add(item.ToString());
				}
				value = "{" + string.Join(",", items.ToArray()) + "}";
			}
			sb.AppendFormat("{0}.{1} = {2}\n", field.DeclaringType.Name, field.Name, value);
		}

		Debug.Log(sb.ToString());
		OGUtil.SendStatusToBackdoor("OG constants printed to log");
	}

	/// <summary>
	/// Logs each GameObject holding a component whose script is missing (a null component).
	/// </summary>
	public static void FindMissingScriptInAllGameObjects()
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
		{
			foreach (Component component in go.GetComponents<Component>())
			{
				if (component == null)
				{
					Debug.LogWarning("[ OGKeyUtil ] Missing script on GameObject: " + go.name);
				}
			}
		}
	}

	private static FieldInfo[] Constants()
	{
		return typeof(OGKey).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
	}
}

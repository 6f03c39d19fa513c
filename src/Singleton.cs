using UnityEngine;

/// <summary>
/// Base of the OG modules. Instance hands back the one T: an object of T already in the scene, or
/// else a new GameObject named after T (so GameObject.Find(typeof(T).Name) finds it) that carries
/// T and survives scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_instance;

	public static T Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<T>();

				if (s_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					s_instance = go.AddComponent<T>();
				}
			}

			return s_instance;
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps GameDb and the modules' models as XML, one file per model type, under
/// Application.persistentDataPath/OGDatastore. A type is read from disk once; GetModel then hands
/// back that same object, which SaveModelToDisk writes back. A type with no file starts as new T().
/// </summary>
public class OGDatastore : Singleton<OGDatastore>, IOGDatastore
{
	private const string FolderName = "OGDatastore";

	private readonly Dictionary<Type, object> m_models = new Dictionary<Type, object>();

	public bool LogEnabled { get; set; }

	public GameDb GameDb
	{
		get { return GetModel<GameDb>(); }
	}

	private string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, FolderName); }
	}

	public void Init()
	{
		Directory.CreateDirectory(Folder);

		if (LogEnabled)
		{
			Debug.Log("[OGDatastore] Init: " + Folder + ", new player = " + GameDb.isVirginDb);
		}
	}

	public void SaveGameDbToDisk()
	{
		SaveModelToDisk<GameDb>();
	}

	public T GetModel<T>() where T : class, new()
	{
		object model;
		if (!m_models.TryGetValue(typeof(T), out model))
		{
			model = ReadModel(typeof(T)) ?? new T();
			m_models[typeof(T)] = model;
		}

		return (T)model;
	}

	/// <summary>
	/// Writes the object GetModel handed out; a type never asked for has nothing to write.
	/// </summary>
	public void SaveModelToDisk<T>()
	{
		object model;
		if (m_models.TryGetValue(typeof(T), out model))
		{
			WriteModel(typeof(T), model);
		}
	}

	public void SaveAllModelsToDisk()
	{
		foreach (KeyValuePair<Type, object> pair in m_models)
		{
			WriteModel(pair.Key, pair.Value);
		}
	}

	public string __ReadModelFromDiskAsXmlString<T>() where T : class
	{
		string path = PathOf(typeof(T));
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}

	public string _ReadAllModelsFromDiskAsXmlString()
	{
		StringBuilder sb = new StringBuilder();
		foreach (string path in ModelFiles())
		{
			sb.AppendLine("[ " + Path.GetFileNameWithoutExtension(path) + " ]");
			sb.AppendLine(File.ReadAllText(path));
		}

		return sb.ToString();
	}

	/// <summary>
	/// Also forgets the objects handed out, so the next GetModel starts from new ones.
	/// </summary>
	public void __DeleteAllModelsFromDisk()
	{
		m_models.Clear();
		foreach (string path in ModelFiles())
		{
			File.Delete(path);
		}
	}

	public void __DeleteModelFromDisk<T>() where T : class
	{
		m_models.Remove(typeof(T));
		string path = PathOf(typeof(T));
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}

	/// <summary>
	/// Going to the background writes everything, since the app may be closed there.
	/// </summary>
	public void _OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			SaveAllModelsToDisk();
		}
	}

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle("[ OGDatastore ]");
		OG.Backdoor.AddButton("Enable/Disable Logs", () =>
		{
			LogEnabled = !LogEnabled;
			OGUtil.SendStatusToBackdoor("OGDatastore Log Enabled = " + LogEnabled);
		});
		OG.Backdoor.AddButton("Print All Models", () =>
		{
			Debug.Log("[OGDatastore] Models on disk\n" + _ReadAllModelsFromDiskAsXmlString());
			OGUtil.SendStatusToBackdoor("Models printed to log");
		});
		OG.Backdoor.AddButton("Save All Models", () =>
		{
			SaveAllModelsToDisk();
			OGUtil.SendStatusToBackdoor(m_models.Count + " models saved");
		});
	}

	// Private

	private string PathOf(Type type)
	{
		return Path.Combine(Folder, type.FullName.Replace('+', '.') + ".xml");
	}

	private string[] ModelFiles()
	{
		return Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.xml") : new string[0];
	}

	/// <summary>
	/// Null when there is no file, or when it cannot be read (logged); the caller then starts anew.
	/// </summary>
	private object ReadModel(Type type)
	{
		string path = PathOf(type);
		if (!File.Exists(path))
		{
			return null;
		}

		try
		{
			using (StreamReader reader = new StreamReader(path))
			{
				return new XmlSerializer(type).Deserialize(reader);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("[OGDatastore] Cannot read " + path + ": " + e.Message);
			return null;
		}
	}

	private void WriteModel(Type type, object model)
	{
		Directory.CreateDirectory(Folder);
		using (StreamWriter writer = new StreamWriter(PathOf(type)))
		{
			new XmlSerializer(type).Serialize(writer, model);
		}

		if (LogEnabled)
		{
			Debug.Log("[OGDatastore] Saved " + type.Name);
		}
	}
}

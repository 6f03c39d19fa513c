/// <summary>
/// Persists a GameDb and typed models: get a model by type, save one or all, and read or delete
/// stored data. A model type needs a public parameterless constructor because of the new()
/// constraint.
/// </summary>
public interface IOGDatastore
{
	bool LogEnabled {get; set;}

	void Init();

	GameDb GameDb {get;}
	void SaveGameDbToDisk();
	
	T GetModel<T>() where T : class, new();
	void SaveModelToDisk<T>();
	void SaveAllModelsToDisk();
	string __ReadModelFromDiskAsXmlString<T>() where T : class;
	string _ReadAllModelsFromDiskAsXmlString();
	void __DeleteAllModelsFromDisk();
	void __DeleteModelFromDisk<T>() where T : class;
}

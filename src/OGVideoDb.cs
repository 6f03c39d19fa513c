/// <summary>
/// Persisted sampling state: schema version, virgin flag, draw done and sample membership.
/// </summary>
[System.Serializable]
public class OGVideoDb
{
  public int dbSchemaVersion;
  public bool isVirginDb = true;
  public bool hadDrawLots;
  public bool isSample;
}

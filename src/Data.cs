/// <summary>
/// Static shortcut that returns the datastore's GameDb on each access.
/// </summary>
public static class Data
{
  public static GameDb GameDb
  {
    get
    {
      return OG.Datastore.GameDb;
    }
  }
}

/// <summary>
/// Persisted backdoor state (OGBackdoor.Db). Once the knob's drag has opened the panel on a
/// device, any later move of the knob opens it at once.
/// </summary>
[System.Serializable]
public class OGBackdoorDb
{
	public bool backdoorAllowed = false;
}

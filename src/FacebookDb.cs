/// <summary>
/// Persisted Facebook state (OGFacebook.Db): the signed-in user's id, empty while no one is signed in.
/// </summary>
[System.Serializable]
public class FacebookDb
{
	public string facebookId = string.Empty;
}

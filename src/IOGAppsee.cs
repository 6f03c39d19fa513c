/// <summary>
/// Two-call contract: initialise with an API key, then report screens by name.
/// </summary>
public interface IOGAppsee {
    void Init(string apiKey);
    void StartScreen(string screenName);
}

// File name: og.cs would clash with OG.cs on case-insensitive file systems and in MSBuild.
/// <summary>
/// The game's own managers of the loaded scene. GameMgr.Init fills both before anything reads them;
/// OG holds the plug-in modules.
/// </summary>
public static class og
{
	public static GameMgr GameMgr;
	public static OGSceneMgr SceneMgr;
}

/// <summary>
/// A character of the starter kit's character shop (GameScene.SetInUseCharacter); this game has no
/// characters, so nothing reads its contents.
/// </summary>
public class CharacterDb
{
}

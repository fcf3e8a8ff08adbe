/// <summary>
/// The same blinking for the big rainbow bar of the level's HUD.
/// </summary>
public class changeSpriteBig : changeSprite
{
}

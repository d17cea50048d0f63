/// <summary>
/// Level indexes for FadeManager.SwitchLevel and Application.LoadLevel; the menu is level 0.
/// </summary>
public static class Scenes
{
	public const int Race = 1;
}

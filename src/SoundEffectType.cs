/// <summary>
/// Indexes into SoundManager.soundEffectClips; the other callers pass 0 to 5 directly.
/// </summary>
public static class SoundEffectType
{
	public const int EngineRunning = 6;
}

/*
 * Flips the sound manager's effects flag on each click, and shows the tick texture only while
 * effects are enabled.
 */
using UnityEngine;

public class OptionsMenuToggleSoundFx : MonoBehaviour 
{
	public UITexture tickBoxTexture;

	/// <summary>
	/// Matches the tick to the stored flag before any click.
	/// </summary>
	private void Awake()
	{
		ApplySpriteChange();
	}
	
	private void OnClick()
	{
		SoundManager.instance.soundFxEnabled = !SoundManager.instance.soundFxEnabled;

		ApplySpriteChange();
	}

	private void ApplySpriteChange()
	{
        tickBoxTexture.gameObject.SetActive(SoundManager.instance.soundFxEnabled);
	}
}

/*
 * Flips the sound manager's music flag on each click, and shows the tick texture only while music
 * is enabled.
 */
using UnityEngine;

public class OptionsMenuToggleMusic : MonoBehaviour 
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
		SoundManager.instance.musicEnabled = !SoundManager.instance.musicEnabled;

		ApplySpriteChange();
	}

	private void ApplySpriteChange()
	{
        tickBoxTexture.gameObject.SetActive(SoundManager.instance.musicEnabled);
	}
}

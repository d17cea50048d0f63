/*
 * Shows the post-race results. Awake hides every element and deactivates the object until
 * RaceController calls ExecuteRaceEndSequence. That call fades out the in-race controls while
 * fading in an overlay, then reveals time, speed, result and reward one by one with sounds, and
 * last the navigation and leaderboard buttons. The text depends on AwardCredits running first,
 * because it sets reachedTarget.
 */
using UnityEngine;
using System.Collections;

public class RaceEndScreen : MonoBehaviour
{
	public static RaceEndScreen instance;
	
	public GameObject navigationControlsObject;
	public GameObject gameControlsObject;	
	public GameObject leaderboardButtonObject;
	public UISprite backgroundOverlaySprite;
	public UISprite backgroundSprite;
	public UILabel timeDisplayLabel;
	public UILabel mphDisplayLabel;
	public UILabel awardDisplayLabel;
	public UILabel winLoseLabel;
	
	/// <summary>
	/// Set by RaceController before the sequence starts, in scaled race seconds.
	/// </summary>
	public float raceDuration;
	public AnimationCurve fadeCurve = new AnimationCurve(
		new Keyframe(0.0f, 0.0f),
		new Keyframe(1.0f, 1.0f)
	);
	
	/// <summary>
	/// True during the fade; RaceEndScreenNavigationButton ignores clicks while it is set.
	/// </summary>
	public bool fadingOutGameControls;
	/// <summary>
	/// Guards against running the reveal twice at once.
	/// </summary>
	bool isAnimatingTextElements;
	
	void Awake()
	{
		instance = this;
		navigationControlsObject.SetActive(false);
		leaderboardButtonObject.SetActive(false);
		backgroundSprite.enabled = false;
		timeDisplayLabel.enabled = false;
		mphDisplayLabel.enabled = false;
		awardDisplayLabel.enabled = false;
		winLoseLabel.enabled = false;
		backgroundOverlaySprite.alpha = 0.0f;
		gameObject.SetActive(false);
	}
	
	public void ExecuteRaceEndSequence()
	{
		// The object starts inactive after Awake, and it must be active before it can run
		// coroutines.
		gameObject.SetActive(true);
		StartCoroutine("DoFadeOutGameControls");	
		
		if(AdvertsManager.instance!=null){
			AdvertsManager.instance.ShowAdvert();	
		}
	}
	
	IEnumerator DoFadeOutGameControls()
	{
		fadingOutGameControls = true;
		
		UIPanel gameControlsPanel = gameControlsObject.GetComponent<UIPanel>();
		
		// Waits two seconds, then fades over about a third of a second, since time drops by 3 per
		// second.
		yield return new WaitForSeconds(2.0f);
		
		float timeCount = 1.0f;
		while(timeCount>0.0f){
			gameControlsPanel.alpha = fadeCurve.Evaluate(timeCount);
			backgroundOverlaySprite.alpha = 1.0f - gameControlsPanel.alpha;
			timeCount -= Time.deltaTime * 3.0f;
			yield return new WaitForEndOfFrame();
		}
		// The loop exits before drawing its last step, so the final alphas are set exactly here.
		gameControlsPanel.alpha = 0.0f;
		backgroundOverlaySprite.alpha = 1.0f - gameControlsPanel.alpha;
		gameControlsObject.SetActive(false);
		fadingOutGameControls = false;
		
		StartCoroutine("DoAnimateTextElements");
		
		yield break;
	}
	
	IEnumerator DoAnimateTextElements()
	{	
		if(isAnimatingTextElements){
			yield break;
		}
		
		isAnimatingTextElements = true;
		
		// make sure that credits are awarded		
		RaceController.instance.AwardCredits();	
		// set the text elements right away
		timeDisplayLabel.text = "Time : " + raceDuration.ToString("0.00") + " s";
		// reachedTarget is only valid because AwardCredits ran just above.
		if(RaceController.instance.reachedTarget)
			awardDisplayLabel.text = "Reward : " + RaceController.currentRacePayout.ToString() + " Pts";
		else
			awardDisplayLabel.text = "Reward : 5 Pts";
		// A 15 s duration gives 0.25/15*3600 = 60.
		mphDisplayLabel.text = "Speed: " + Mathf.RoundToInt((0.25f / raceDuration) * 60 * 60) + " mph";
		
		// Each later element appears about one second after the one before it.
		yield return new WaitForSeconds(0.5f);
		backgroundSprite.enabled = true;
		yield return new WaitForSeconds(1.0f);
		timeDisplayLabel.enabled = true;
		SoundManager.instance.PlaySoundEffect(1);
		yield return new WaitForSeconds(1.0f);
		mphDisplayLabel.enabled = true;
		SoundManager.instance.PlaySoundEffect(1);
		yield return new WaitForSeconds(1.0f);
		if(RaceController.instance.reachedTarget){
			winLoseLabel.text = "YOU WON!";
			SoundManager.instance.PlaySoundEffect(5);
		}
		else{
			winLoseLabel.text = "YOU LOST";
			SoundManager.instance.PlaySoundEffect(1);
		}
		winLoseLabel.enabled = true;
		awardDisplayLabel.enabled = true;
		yield return new WaitForSeconds(1.0f);
		ReviewManager.instance.GameFinished();
		navigationControlsObject.SetActive(true);
		SoundManager.instance.PlaySoundEffect(1);
		yield return new WaitForSeconds(1.0f);
		leaderboardButtonObject.SetActive(true);
		SoundManager.instance.PlaySoundEffect(1);
		
		yield return new WaitForSeconds(1.0f);	
		
		// Cleared after the final pause, so a new reveal can start only after this one ends.
		isAnimatingTextElements = false;
		
		yield break;
	}
}

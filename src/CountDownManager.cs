/*
 * Shows a 3-2-1 countdown that grows and fades in each number, plays a tick, and fades it out.
 * After the last number it plays a go sound, speeds up game time, and tells RaceController the
 * race may begin. The label is cleared in Awake so nothing shows before StartCountDown is called.
 */
using UnityEngine;
using System.Collections;

public class CountDownManager : MonoBehaviour
{
	public static CountDownManager instance;
	/// <summary>
	/// Game time runs at this multiple during the race. RaceController multiplies real elapsed time
	/// by it to report the duration.
	/// </summary>
	public const float timeScaleModifier = 1.5f;
	
	public float scaleSpeed = 2.0f;
	public float countdownMaxScale = 2.0f;
	/// <summary>
	/// Maps progress 0..1 to both the label's alpha and its scale factor.
	/// </summary>
	public AnimationCurve scaleAndFadeCurve = new AnimationCurve(
		new Keyframe(0.0f, 0.0f),
		new Keyframe(1.0f, 1.0f)
	);
	public AudioClip countdownSound;
	public AudioClip goSound;
	
	UILabel countdownLabel;
	AudioSource ownSource;
	
	void Awake()
	{
		instance = this;
		countdownLabel = GetComponentInChildren<UILabel>();
		countdownLabel.text = string.Empty;
		ownSource = GetComponent<AudioSource>();
		// Starts on the tick clip; the coroutine switches it to goSound only after the last
		// number.
		ownSource.clip = countdownSound;
	}
	
	public void StartCountDown()
	{
		StartCoroutine("DoCountDown");	
	}
	
	void PerformPostCountDownActions()
	{
		Time.timeScale = CountDownManager.timeScaleModifier;
		RaceController.instance.CountDownFinished();
	}
	
	IEnumerator DoCountDown()
	{
		float timeCount = 0.0f;
		Transform countdownTransform = countdownLabel.transform;
		Vector3 minimumScale = new Vector3(0.001f, 0.001f, 0.001f);
		// need to do 100.0f here because this is a uiwidget
		Vector3 maximumScale = Vector3.one * 100.0f * countdownMaxScale;
		
		// Each number takes 1/scaleSpeed seconds to grow in and the same to fade out, so 0.5 s
		// each way at speed 2.
		for(int i=3; i>0; i--){
			
			countdownLabel.text = i.ToString();
			timeCount = 0.0f;
			// reset the label here
			countdownTransform.localScale = minimumScale;
			
			while(timeCount<1.0f){
				countdownLabel.alpha = scaleAndFadeCurve.Evaluate(timeCount);
				// With countdownMaxScale 2, a curve value of 1 gives 0.001 + 200 = 200.001 per
				// axis.
				countdownTransform.localScale = minimumScale + maximumScale * scaleAndFadeCurve.Evaluate(timeCount);
				timeCount += Time.deltaTime * scaleSpeed;
				yield return new WaitForEndOfFrame();	
			}
			
			if(SoundManager.instance.soundFxEnabled){
				ownSource.Play();
			}
			
			
			// The fade-out restarts from 1 instead of the overshoot left by the grow loop, and it
			// leaves the scale at full size.
			timeCount = 1.0f;
			while(timeCount>0.0f){
				countdownLabel.alpha = scaleAndFadeCurve.Evaluate(timeCount);
				timeCount -= Time.deltaTime * scaleSpeed;
				yield return new WaitForEndOfFrame();	
			}
			
			// The loop stops on the first value at or below zero without drawing it, so the label
			// is forced fully transparent here.
			countdownLabel.alpha = 0.0f;
			
		}
		
		yield return new WaitForSeconds(0.5f);
		
		ownSource.clip = goSound;
		if(SoundManager.instance.soundFxEnabled){
			ownSource.Play();
		}
		
		// Must come last, since it starts the race clock and lets the trucks drive.
		PerformPostCountDownActions();
		
		yield break;
	}
}

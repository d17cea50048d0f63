using System.Collections;
using UnityEngine;


/// <summary>
/// Each bar is split into two transforms: high shows a positive change and low a negative one.
/// </summary>
[System.Serializable]
public class HPGraphBar
{
	public Transform lowBarTransform;
	
	public Transform highBarTransform;
	
	
	/// <summary>
	/// displayValue is what is on screen; currentValue is the start of the tween and targetValue
	/// its end.
	/// </summary>
	[HideInInspector]
	public float displayValue;
	
	[HideInInspector]
	public float currentValue;
	
	[HideInInspector]
	public float targetValue;
}



public class HPGraph : MonoBehaviour
{
	public HPGraphBar[] bars;
	
	/// <summary>
	/// Bar scale in y at full deflection; a normalized 0.5 gives a scale of 36.
	/// </summary>
	public float maxBarHeight = 72;
	public float maxBarRange = 17f;
	
	
	
	private Vector3 tempVector = Vector3.zero;
	
	
	
	
	/// <summary>
	/// Starts every bar at zero. This assumes six bars; fewer values than bars throws an index
	/// error in the coroutine.
	/// </summary>
	void Awake ()
	{
		float[] deltaHpValues = new float[6];
		
		for (int i=0; i<deltaHpValues.Length; i++)
		{
			deltaHpValues[i] = 0;
		}
		
		SetNormalizedGraphValues(deltaHpValues);
	}
	
	
	
	public void SetGraphValues (float[] barValues, float newBarRange = 17f)
	{
		// Update the new maximum range, this is required for normalizing the values
		maxBarRange = newBarRange;
		
		
		// Null or short input is replaced with six zeros, which flattens the graph.
		if (barValues == null || barValues.Length < 6)
		{
			barValues = new float[6];
			
			for (int i=0; i<barValues.Length; i++)
			{
				barValues[i] = 0;
			}
		}
		
		// Values are "byref", make a copy of them so that the original is not modified
		barValues = (float[]) barValues.Clone();
		
		for (int i=0; i<barValues.Length; i++)
		{
			// Normalizes against the range, so 8.5 with a range of 17 gives 0.5. A range of 0
			// produces infinity or NaN.
			barValues[i] /= maxBarRange;
		}
		
		SetNormalizedGraphValues(barValues);
	}
	
	
	
	public void SetNormalizedGraphValues (float[] barValues)
	{
		// Clamps the array in place, so callers of this method see their array changed.
		for (int i=0; i<barValues.Length; i++)
		{
			barValues[i] = Mathf.Clamp(barValues[i], -1, 1);
		}
		
		StopCoroutine("DoApplyNewBarValues");
		StartCoroutine("DoApplyNewBarValues", barValues);
	}
	
	
	
	private IEnumerator DoApplyNewBarValues (float[] barValues)
	{
		for (int i=0; i<bars.Length; i++)
		{
			bars[i].targetValue = barValues[i];
		}
		
		for (int i=0; i<bars.Length; i++)
		{
			// Tweening from what is currently displayed keeps an interrupted animation from
			// jumping.
			bars[i].currentValue = bars[i].displayValue;
		}
		
		float timeCount = 0;
		
		// The loop goes past 1 so the final frame reaches the target, since Lerp clamps t at 1.
		while (timeCount < 1.1f)
		{
			for (int i=0; i<bars.Length; i++)
			{
				bars[i].displayValue = Mathf.Lerp(bars[i].currentValue, bars[i].targetValue, timeCount);
				
				UpdateBar(bars[i].highBarTransform, bars[i].lowBarTransform, bars[i].displayValue);
			}
			
			timeCount += (Time.deltaTime * 3);
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	
	
	
	
	/// <summary>
	/// Updates the visual height of a bar
	/// </summary>
	/// <param name="targetBarHighTransform">
	/// The transform for the upper bar (positive values)
	/// </param>
	/// <param name="targetBarLowTransform">
	/// The transform for the lower bar (negative values)
	/// </param>
	/// <param name="targetValue">
	/// Normalized -1.0 to 1.0 value for new bar height
	/// </param>
	private void UpdateBar (Transform targetBarHighTransform, Transform targetBarLowTransform, float targetValue)
	{
		// Exact zero hides both bars, which avoids a zero-height sprite.
		if (targetValue == 0)
		{
			targetBarHighTransform.gameObject.SetActive(false);
			targetBarLowTransform.gameObject.SetActive(false);
		}
		else if (targetValue > 0)
		{
			targetBarHighTransform.gameObject.SetActive(true);
			targetBarLowTransform.gameObject.SetActive(false);
			
			tempVector = targetBarHighTransform.localScale;
			
			tempVector.y = maxBarHeight * targetValue;
			
			targetBarHighTransform.localScale = tempVector;
		}
		else
		{
			targetBarHighTransform.gameObject.SetActive(false);
			targetBarLowTransform.gameObject.SetActive(true);
			
			tempVector = targetBarLowTransform.localScale;
			
			tempVector.y = maxBarHeight * -targetValue;
			
			targetBarLowTransform.localScale = tempVector;
		}
	}
}

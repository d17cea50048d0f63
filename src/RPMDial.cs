/*
 * Turns a dial needle around its local z axis to show a 0..1 value written into normalisedValue by
 * other code. The needle eases toward the target angle instead of jumping to it.
 */
using UnityEngine;

public class RPMDial : MonoBehaviour
{
	public Transform dialTransform;
	public Vector3 localLowRotation = Vector3.zero;
	public Vector3 localHighRotation = Vector3.zero;
	
	public float interpolationSpeed = 5.0f;
	
	public bool recordLow = false;
	public bool recordHigh = false;
	
	public float normalisedValue = 0.0f;
	
	float targetRotationValue = 0.0f;
	float currentRotationValue = 0.0f;
	
	void Start()
	{
		// Start uses the full low Euler rotation, but Update keeps only the z of the low and high
		// rotations.
		currentRotationValue = localLowRotation.z;
		dialTransform.localRotation = Quaternion.Euler(localLowRotation);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		normalisedValue = Mathf.Clamp01(normalisedValue);
		
		// With low z 0 and high z -240, a value of 0.5 gives a target of -120.
		targetRotationValue = Mathf.Lerp(localLowRotation.z, localHighRotation.z, normalisedValue);
		
		// Each frame moves deltaTime*interpolationSpeed of the remaining gap, so the needle slows
		// as it nears the target.
		currentRotationValue = Mathf.Lerp(currentRotationValue, targetRotationValue, Time.deltaTime * interpolationSpeed);
		
		dialTransform.localRotation = Quaternion.Euler(0.0f, 0.0f, currentRotationValue);
	}
}

/*
 * Moves the camera smoothly toward a chosen offset from a followed transform. The offset is picked
 * from an inspector list, and the choice is saved between sessions. Start snaps into place, and
 * each LateUpdate then eases toward the current pose. RaceController assigns followTransform in
 * its Awake, which runs before this Start.
 */
using UnityEngine;

/// <summary>
/// The position offset is added in world space to the target's position, and the rotation is an
/// absolute world Euler rotation, not one relative to the target.
/// </summary>
[System.Serializable]
public class CarFollowCameraPosition
{
	public Vector3 positionOffset = Vector3.zero;
	public Vector3 rotationOffset = Vector3.zero;
}

public class CarFollowCamera : MonoBehaviour
{
	public static CarFollowCamera instance;
	
	public Transform followTransform;
	public CarFollowCameraPosition[] cameraPositions;
	public int currentCameraPosition = 0;
	public float followSpeed = 5.0f;
	
	void Awake()
	{
		instance = this;	
		// Reads the saved index, which is 0 if no key is stored yet.
		currentCameraPosition = PlayerPrefs.GetInt("Camera Angle");
	}
	
	// Use this for initialization
	void Start ()
	{
		transform.position = followTransform.position + cameraPositions[currentCameraPosition].positionOffset;
		transform.rotation = Quaternion.Euler(cameraPositions[currentCameraPosition].rotationOffset);
	}
	
	public void SwitchAngle()
	{
		// Wraps past the end, so with three positions 2 becomes 3 and then 0. The camera eases to
		// the new pose in LateUpdate instead of snapping.
		currentCameraPosition++;
		if((currentCameraPosition<0) || currentCameraPosition>=cameraPositions.Length){
			currentCameraPosition = 0;	
		}
		
		PlayerPrefs.SetInt("Camera Angle", currentCameraPosition);
	}
	
	/// <summary>
	/// Runs after the Update calls, so it chases where the target is this frame; each frame closes
	/// a deltaTime*followSpeed share of the gap (about 0.08 at 60 fps and speed 5).
	/// </summary>
	void LateUpdate ()
	{
		transform.position = Vector3.Lerp(transform.position, followTransform.position + cameraPositions[currentCameraPosition].positionOffset, Time.deltaTime * followSpeed);
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(cameraPositions[currentCameraPosition].rotationOffset), Time.deltaTime * followSpeed);
	}
}

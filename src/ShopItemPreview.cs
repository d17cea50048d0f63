using UnityEngine;


/// <summary>
/// Contains the loaded model reference for a ShopItem and the transform placeholder
/// which controls where the model will be (re)positioned within the PreviewCamera scene
/// </summary>
public class ShopItemPreview : MonoBehaviour
{
	public Transform previewPointTransform;
	
	public GameObject previewObject;
	
	
	
	/// <summary>
	/// Start only runs once anyway, so this flag only matters if InitialiseNow gets called from
	/// somewhere else.
	/// </summary>
	private bool initialised;
	
	
	
	void Start ()
	{
		if (!initialised)
		{
			InitialiseNow();
		}
	}
	
	
	
	private void InitialiseNow ()
	{
		// Spawns a copy of the model under this object, placed at the world position of the
		// preview point.
		GameObject newPreviewObject = (GameObject)Instantiate(previewObject);
		
		newPreviewObject.transform.parent = transform;
		
		newPreviewObject.transform.position = previewPointTransform.position;
		
		newPreviewObject.transform.localScale = Vector3.one;
		// A fixed rotation for presenting the model; the scale is reset after reparenting.
		newPreviewObject.transform.localRotation = Quaternion.Euler(270, 220, 0);
		
		initialised = true;
	}
}

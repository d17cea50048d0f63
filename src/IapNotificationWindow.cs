/*
 * When clicked, hides this object's parent and shows the assigned selection panel.
 */
using UnityEngine;


public class IapNotificationWindow : MonoBehaviour
{
	public GameObject selectionPanelObject;
	
	
	
	void OnClick ()
	{
		transform.parent.gameObject.SetActive(false);
		
		selectionPanelObject.SetActive(true);
	}
}

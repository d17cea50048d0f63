/*
 * Once, on Awake, writes three configured colours into named colour properties of the truck body's
 * material.
 */
using UnityEngine;

public class ColourController : MonoBehaviour
{
	[Header("Setup")]
	public MeshRenderer truckBodyRenderer;
	public Color diffuseColour = Color.blue;
	public Color specularColour = Color.blue;
	public Color outerFlakeColour = Color.blue;

	// Use this for initialization
	void Awake ()
	{
		truckBodyRenderer.material.SetColor("_Color", diffuseColour);
		truckBodyRenderer.material.SetColor("_SpecColor", specularColour);
		truckBodyRenderer.material.SetColor("_paintColor2", outerFlakeColour);
	}
}

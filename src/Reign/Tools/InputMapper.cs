using UnityEngine;
using UnityEngine.UI;

namespace Reign.Tools
{
	/// <summary>
	/// Use this class with a gameobject with a text-component to map your PC Input system.
	/// </summary>
	public class InputMapper : MonoBehaviour
	{
		public Text InputText;
		
		/// <summary>
		/// Axis1 to Axis20 must exist in the Input Manager. A later match in the same frame
		/// overwrites the text.
		/// </summary>
		void Update()
		{
			// Axis
			for(int i = 0; i!=20;i++){
				float axisValue = Input.GetAxis("Axis"+(i+1));
				if(Mathf.Abs(axisValue)>=0.5f){
					InputText.text = string.Format("Axis {0} of value {1}",i+1,axisValue);
				}
			}
			
			// Buttons
			for(int i = 0; i!=430;i++){
				if(Input.GetKeyDown((KeyCode)i)){
					InputText.text = string.Format("Key/Button pressed {0}",(KeyCode)i);
				}
			}
		}
	}
}

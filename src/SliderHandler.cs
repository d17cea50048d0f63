/*
 * Passes each new slider value to the player truck's gas pedal target.
 */
using UnityEngine;

public class SliderHandler : MonoBehaviour 
{
    private void OnSliderChange(float newSliderValue) 
    {
        RaceController.instance.playerTruck.SetGasPedal(newSliderValue);
    }
}

/*
 * Spins every wheel mount about its local X axis each frame, turning the left mounts in the
 * opposite direction to the right ones.
 */
using UnityEngine;

public class WheelManager : MonoBehaviour 
{
    public Transform[] leftWheelMounts;
    public Transform[] rightWheelMounts;
    /// <summary>
    /// Degrees per second; the truck sets it from its current speed.
    /// </summary>
    public float wheelMovementSpeed;

    private void Update()
    {
        for(int i = 0; i < rightWheelMounts.Length; i++)
        {
            rightWheelMounts[i].Rotate(wheelMovementSpeed * Time.deltaTime, 0, 0);
        }

        for(int i = 0; i < leftWheelMounts.Length; i++)
        {
            leftWheelMounts[i].Rotate(-wheelMovementSpeed * Time.deltaTime, 0, 0);
        }
    }
}

/*
 * Spins each planet, black hole or star holder about z while the shared static shouldRotate is on.
 * Awake picks a random direction and a 3 to 4 second period, and SetValues can override both.
 */
using UnityEngine;

public class PlanetHopPlanetScript : MonoBehaviour
{
    [HideInInspector]
    public int rotationDirection;
    [HideInInspector]
    public float secondsToRotate;
    public static bool shouldRotate = false;

    private void Awake()
    {
        rotationDirection = Random.Range(0f, 1f) <= 0.5f ? 1 : -1;
        secondsToRotate = Random.Range(3f, 4f);

        if (gameObject.name.Contains("BlackHole"))
        {
            // Black holes always turn the same way.
            rotationDirection = 1;
        }
    }

    private void FixedUpdate()
    {
        if (shouldRotate)
        {
            // Turns 360 / (seconds * 75) degrees per fixed step, so a full turn takes
            // secondsToRotate * 75 steps.
            gameObject.transform.Rotate(new Vector3(0, 0, 360f / (secondsToRotate * 75f) * rotationDirection));
        }
    }

    public void SetValues(int direction, float seconds)
    {
        rotationDirection = direction;
        secondsToRotate = seconds;
    }
}

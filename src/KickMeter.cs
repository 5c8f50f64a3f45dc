/*
 * While Q is held, rotates a UI arrow by the kick charge mapped onto the angle range; otherwise
 * the arrow rests at minRotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class KickMeter : MonoBehaviour
{
    public Kick kick;
    public float minRotation;
    public float maxRotation;
    public float angle;

    public RawImage arrowRawImage;


    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.Q))
        {
            // Example: min charge 1, max 3, charge 2 and rotations 0..90 give 0.5 × 90 + 0 = 45
            // degrees, turned clockwise by the negated z angle.
            angle = (kick.kickCharge - kick.minKickCharge) / (kick.maxKickCharge - kick.minKickCharge);
            angle *= maxRotation + Mathf.Abs(minRotation);
            angle += minRotation;

            angle = Mathf.Clamp(angle, minRotation, maxRotation);
            arrowRawImage.rectTransform.rotation = Quaternion.Euler(0, 0, -angle);
        }
        else
        {
            arrowRawImage.rectTransform.rotation = Quaternion.Euler(0, 0, -minRotation);
        }

    }
}

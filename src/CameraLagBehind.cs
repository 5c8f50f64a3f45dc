/*
 * A lagging follow point: lagObject eases toward the parent's position plus an offset once it is
 * more than lagDistance away, snaps to it beyond maxLagDistance, and the camera copies its
 * position.
 */
using UnityEngine;

public class CameraLagBehind : MonoBehaviour
{
    public float lagBehindStrength;
    public float lagDistance;
    public float maxLagDistance;
    private Vector3 targetPosition;
    private float timeSinceLastCapture;
    public Transform lagObject;
    public Vector3 cameraTargetOffset;
    // Update is called once per frame
    void Update()
    {
        Vector3 camTarget = (transform.parent.position + cameraTargetOffset);
        Vector3 distVec = camTarget - lagObject.position;
        if (distVec.magnitude > lagDistance)
        {
            lagObject.position = Vector3.Lerp(lagObject.position, camTarget, lagBehindStrength * Time.deltaTime);
        }
        // Uses the distance from before the Lerp, so a snap overrides this frame's easing.
        if (distVec.magnitude > maxLagDistance)
        {
            lagObject.position = camTarget;
        }
        transform.position = lagObject.position;
        
    }
}

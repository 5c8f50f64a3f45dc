/*
 * A component that holds a player transform and a bottom offset, with an empty collision callback.
 */
using UnityEngine;

public class GroundPusher : MonoBehaviour
{
    public Transform playerTransform;
    public Vector3 bottomOfPlayerOffset;
    void OnCollisionEnter(Collision collision)
    {

    }
}

using UnityEngine;

public class Trigger : MonoBehaviour
{
    public Transform playerTransform;
    public float triggerThreshold;
    public bool isTriggered;
    // Update is called once per frame
    void Update()
    {
        // Distance check each frame, as in GameEndTrigger; false again once the player has left.
        isTriggered = (playerTransform.position - transform.position).magnitude <= triggerThreshold;
    }
}

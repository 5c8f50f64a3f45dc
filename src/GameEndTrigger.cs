/*
 * Loads scene index 2 on any frame the player is within triggerThreshold of this object, measured
 * as straight-line distance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameEndTrigger : MonoBehaviour
{
    public Transform playerTransform;
    public float triggerThreshold;
    // Update is called once per frame
    void Update()
    {
        if ((playerTransform.position - transform.position).magnitude <= triggerThreshold)
        {
            SceneManager.LoadScene(2);
        }    
    }
}

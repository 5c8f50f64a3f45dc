/*
 * Keyboard quicksave for the player: F5, limited by checkpointCooldown, stores the current
 * position and rotation and moves a flag there with a random yaw. F6 zeroes the movement velocity
 * and teleports back, and Ctrl+R reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckpointController : MonoBehaviour
{

    public Transform checkpointFlag;
    public Vector3 checkpointFlagOffset;
    public Vector3 savedPosition;
    public Quaternion savedRotation;
    public Movement playerMovement;
    public float checkpointCooldown;
    public float timeSinceLastCheckpoint;
    // Update is called once per frame
    void Update()
    {
        timeSinceLastCheckpoint += Time.deltaTime;
        if ((timeSinceLastCheckpoint >= checkpointCooldown) && Input.GetKeyDown(KeyCode.F5))
        {
            checkpointFlag.position = transform.position + checkpointFlagOffset;
            checkpointFlag.rotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
            savedPosition = transform.position;
            savedRotation = transform.rotation;
            timeSinceLastCheckpoint = 0;
        }

        if (Input.GetKeyDown(KeyCode.F6))
        {
            Debug.Log("quicksave loaded");
            playerMovement.velocity = Vector3.zero;
            // The CharacterController is switched off around the teleport because, while it is
            // enabled, it can override a direct write to transform.position.
            playerMovement.characterController.enabled = false;
            transform.position = savedPosition;
            playerMovement.characterController.enabled = true;
            
        }

        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}

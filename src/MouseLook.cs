/*
 * Turns mouse motion into first-person look: vertical motion tilts this object's local rotation
 * within ninety degrees either way, and horizontal motion turns the player transform around the
 * world up axis.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;

    public Transform playerTransform;

    float xRotation;
    float pitch;
    float yaw;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        pitch = 0f;
        yaw = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 mouseDelta = mouseSensitivity * new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));


        // Subtracted so that moving the mouse up gives a negative x angle, which tilts the view
        // upward.
        xRotation -= mouseDelta.y;
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        yaw += mouseDelta.x;
        pitch = xRotation; 

        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        playerTransform.rotation = Quaternion.Euler(0f, yaw, 0f);
    }
}

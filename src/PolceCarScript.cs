/*
 * Chases the player across the ground plane: each frame the car turns its velocity toward the
 * player, applies drag and acceleration, faces along its motion and moves itself directly. When it
 * is close and off cooldown, it launches the player away through launchInDir. Its audio plays only
 * while the component is enabled.
 */
using UnityEngine;

public class PolceCarScript : MonoBehaviour
{
    public Transform playerTransform;

    public Movement playerMovement;

    public Vector3 velocity;

    public float acceleration;

    public float crashDistance;
    public float crashStrength;
    bool crash;
    public float crashCooldown;
    public float timeSinceLastCrash;

    public float radiansDelta;

    public AudioSource audioSource;

    void OnCollisionEnter(Collision collision)
    {
        // Any physics contact stops the car dead, after which acceleration builds its speed up
        // again.
        velocity = Vector3.zero;
    }

    private void OnEnable()
    {
        audioSource.Play();
    }

    void OnDisable()
    {
        audioSource.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 direction = playerTransform.position - transform.position;
        float distance = direction.magnitude;
        // Distance is taken before flattening, so a height difference counts toward the crash
        // range.
        direction.y = 0;
        direction = direction.normalized;

        velocity = Vector3.RotateTowards(velocity, direction, radiansDelta, 0);

        velocity -= 0.2f * velocity * Time.deltaTime;
        transform.rotation = Quaternion.LookRotation(velocity, Vector3.up);

        velocity += direction * acceleration * Time.deltaTime;


        if (distance < crashDistance)
        {
            if(timeSinceLastCrash >= crashCooldown)
            {
                timeSinceLastCrash = 0;
                // Adding up to the flat unit direction gives a launch angled 45 degrees upward,
                // with length crashStrength.
                playerMovement.launchInDir((direction + Vector3.up).normalized * crashStrength);
            }
        }

        timeSinceLastCrash += Time.deltaTime;

        transform.position += velocity * Time.deltaTime;
    }
}

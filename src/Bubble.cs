/*
 * A floating bubble grows by expansionRate each second, rises at a levitation speed that
 * accelerates up to maxLevitationSpeed, and drifts on a velocity that friction wears down. When
 * its lifetime runs out it pops: it leaves the manager's list and plays its sound, and its
 * GameObject is destroyed only once that sound has finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bubble : MonoBehaviour
{

    public float size;
    public float levitateSpeed;
    public float elapsedTime;
    public float lifeTime;
    public float expansionRate;
    public float bubbleForceCoefficient;
    public float bubbleAcceleration;
    public float maxLevitationSpeed;
    public BubbleManager bubbleManager;

    public Vector3 velocity;
    public float bubbleFriction;
    public float inheritedVelocityCoefficient;
    public AudioSource audioSource;

    public float minBubbleSizeForJump;
    private bool destroyed;
    /// <summary>
    /// Taking the bubble off the manager's list right away stops position queries from finding it
    /// while its pop sound plays.
    /// </summary>
    public void Pop()
    {
        destroyed = true;
        audioSource.Play();
        bubbleManager.bubbles.Remove(this);
    }
    void Start()
    {
        transform.localScale = Vector3.one * size;
        // Start runs after createBubble has set velocity, so the launch velocity is scaled once
        // here.
        velocity *= inheritedVelocityCoefficient;
    }

    /// <summary>
    /// Zero below minBubbleSizeForJump, otherwise linear in the current size: coefficient 2 and
    /// size 1.5 give 3.
    /// </summary>
    public float getBubbleForceMultipler()
    {
        if (this.size < minBubbleSizeForJump)
        {
            return 0f;
        }
        return bubbleForceCoefficient * size;
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime >= this.lifeTime)
        {
            if(!destroyed) Pop();
        }
        if (destroyed)
        {
            if (!audioSource.isPlaying)
            {
                Destroy(this.gameObject);
            }
        }
        // With friction 2 and a 0.1 s frame, the velocity keeps 80% of itself each frame.
        velocity -= velocity * bubbleFriction * Time.deltaTime;


        this.size += this.expansionRate * Time.deltaTime;
        this.levitateSpeed += this.bubbleAcceleration * Time.deltaTime;
        this.levitateSpeed = Mathf.Clamp(this.levitateSpeed, 0f, this.maxLevitationSpeed);
        transform.localScale = Vector3.one * size;
        transform.position += Vector3.up * levitateSpeed * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
    }
}

using UnityEngine;

public class BubbleBlower : MonoBehaviour
{
    public BubbleManager bubbleManager;
    public Vector3 bubbleCreationOffset;
    public float bubbleCooldown;
    private float timeSinceLastBubble;
    public Transform playerCameraTransform;
    public Movement playerMovement;
    public float initialBubbleSpeed;
    private bool waitingForBubbleAnimation;
    public float bubbleSpawnDelay;
    private float elapsedTime;
    public CanvasAnimator canvasAnimator;
    public AudioSource audioSource;
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        // Starts past the cooldown so the first right-click blows at once.
        timeSinceLastBubble = bubbleCooldown + 1;
    }

    // Update is called once per frame
    void Update()
    {
        float blowButton = Input.GetKey(KeyCode.Mouse1) ? 1 : 0;

        // A held right mouse starts the animation and sound once; the spawn then resets the cooldown.
        if (blowButton == 1 && timeSinceLastBubble >= bubbleCooldown && !waitingForBubbleAnimation)
        {
            animator.speed = 3;
            animator.SetTrigger("blow bubble");
            audioSource.Play();
            waitingForBubbleAnimation = true;
        }
        if (waitingForBubbleAnimation)
        {
            if (elapsedTime >= bubbleSpawnDelay)
            {
                // Spawn offset is in camera space: x right, y up, z forward.
                Vector3 bubbleSpawnPos = transform.position + playerCameraTransform.forward * bubbleCreationOffset.z + playerCameraTransform.right * bubbleCreationOffset.x + playerCameraTransform.up * bubbleCreationOffset.y;
                // Size, levitation, lifetime and expansion take the manager's defaults, used only
                // when the manager is not overriding them.
                bubbleManager.createBubble(bubbleSpawnPos, this.playerMovement.velocity + playerCameraTransform.forward * this.initialBubbleSpeed);
                timeSinceLastBubble = 0;
                elapsedTime = 0;
                waitingForBubbleAnimation = false;

            }
            else
            {
                elapsedTime += Time.deltaTime;
            }
        }
        else
        {
            // The cooldown counts only while no spawn is pending.
            timeSinceLastBubble += Time.deltaTime;
        }
    }
}

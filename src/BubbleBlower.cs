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
        float x = Input.GetKey(KeyCode.Mouse0) ? 1 : 0;
        float y = Input.GetKey(KeyCode.Mouse1) ? 1 : 0;


        Vector2 dir = new Vector2(x, y);
        // A held right mouse starts the animation and sound once; the spawn then resets the cooldown.
        if (y == 1 && timeSinceLastBubble >= bubbleCooldown && !waitingForBubbleAnimation)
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
                // Fixed size 1, levitation 1, lifetime 7, expansion 0.2; used only when the
                // manager is not overriding defaults.
                bubbleManager.createBubble(bubbleSpawnPos, this.playerMovement.velocity + playerCameraTransform.forward * this.initialBubbleSpeed, 1f, 1f, 7f, 0.2f);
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

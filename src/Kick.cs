/*
 * Holding Q charges a kick, starting from minKickCharge and rising by kickChargeRate per second.
 * Releasing Q queues the kick: the kick animation starts and the kick mesh appears, then after
 * kickDelay seconds velocity is added to every bubble within kickThreshold of a point offset from
 * the camera. The mesh is hidden kickDisappearTime seconds after the animation starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Kick : MonoBehaviour
{

    public Vector3 kickOffset;
    public Transform cameraTransform;
    public float kickSpeed;
    public float kickThreshold;
    public BubbleManager bubbleManager;
    public CanvasAnimator canvasAnimator;
    private bool waitingForKickAnimation;
    public float kickDelay;
    private float timeWaitingForAnimation;
    private bool chargingKick;
    public float kickChargeRate;
    public float kickCharge;
    public float minKickCharge;
    public float maxKickCharge;
    private bool kickQueued;
    public Animator animator;
    public SkinnedMeshRenderer kickMeshRenderer;
    public float kickAnimationElapsedTime;
    public float kickDisappearTime;
    void Update()
    {
        float kickButton = Input.GetKey(KeyCode.Q) ? 1 : 0;
        // A new press is ignored while a previous kick is still waiting out its delay, so charging
        // only starts again after the last kick resolves.
        if (kickButton > 0 && !chargingKick && !waitingForKickAnimation)
        {
            chargingKick = true;
            kickQueued = true;
            kickCharge = minKickCharge;
        }
        else if (kickButton > 0 && chargingKick && !waitingForKickAnimation)
        {
            kickCharge += Time.deltaTime * kickChargeRate;
        }
        else if (kickButton == 0)
        {
            chargingKick = false;
        }

        // The kick fires on release: this block runs every frame from release until the delay has
        // passed, and it recomputes the direction from the current camera each time.
        if (kickQueued && !chargingKick)
        {
            // Example: charge 1.5 and kickSpeed 4 give a multiplier of 6.
            kickCharge = Mathf.Clamp(kickCharge, 0, maxKickCharge);
            float kickMult = kickCharge * this.kickSpeed;
            // kickOffset is given in camera space, and the same vector is both the reach of the
            // kick point and the push direction, so its length also scales the push.
            Vector3 kickDirection = cameraTransform.right * kickOffset.x + cameraTransform.up * kickOffset.y + cameraTransform.forward * kickOffset.z;
            if (!waitingForKickAnimation)
            {
                waitingForKickAnimation = true;
                animator.SetTrigger("kick");
                animator.playbackTime = 0.5f;
                kickMeshRenderer.enabled = true;
                this.kickAnimationElapsedTime = 0;
            }

            if (waitingForKickAnimation)
            {
                timeWaitingForAnimation += Time.deltaTime;
            }
            if (timeWaitingForAnimation >= kickDelay)
            {
                Vector3 kickPosition = cameraTransform.position + kickDirection;
                Bubble[] bubblesInRange = bubbleManager.bubblesAtPos(kickPosition, kickThreshold);

                if (bubblesInRange.Length != 0)
                {
                    foreach (Bubble b in bubblesInRange)
                    {
                        b.velocity += kickDirection * kickMult;
                        Debug.Log("successful kick performed!");
                    }
                }
                waitingForKickAnimation = false;
                timeWaitingForAnimation = 0;
                kickQueued = false;
            }
        }
        this.kickAnimationElapsedTime += Time.deltaTime;
        if(this.kickAnimationElapsedTime >= kickDisappearTime)
        {
            this.kickMeshRenderer.enabled = false;
        }
    }
}

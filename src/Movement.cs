/*
 * Drives the player each frame through a CharacterController. Update reads the keys and turns the
 * input into a direction relative to the player's facing. It then refreshes onGround from the
 * vertical collider and bends the direction away from horizontal contacts. velocityUpdate and
 * dashUpdate then change the shared velocity field before positionUpdate moves by it. Velocity
 * depends on the state: walking and jumping on the ground, a bounce when inside a bubble while
 * airborne, or gravity with limited steering otherwise. Other scripts call launchInDir to queue a
 * launch that replaces velocity on the next update.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float movementSpeed;
    public float jumpVelocity;
    /// <summary>
    /// Switches between groundGravity on the ground and bubbleGravity after a bubble bounce, and
    /// dashUpdate only allows a dash while it equals bubbleGravity.
    /// </summary>
    float gravity;
    public float groundGravity;
    public float bubbleGravity;
    public Vector3 velocity;
    public float maxGroundSpeed;
    public float groundSlowdownSpeed;
    public float airStrafeAngleDelta;

    public Transform playerTransform;
    public Transform cameraTransform;

    public BubbleManager bubbleManager;
    public float bubbleThreshold;

    public CustomHorizCollider customHorizCollider;
    public CustomVertCollider customVertCollider;
    public float collisionDetectionAngle;

    public bool onGround;

    public float bubbleJumpVelocity;

    public float dashSpeed;
    public float timeSinceLastDash;
    public float dashCooldown;

    public float bubbleSpeedMultiplierCoefficient;

    public int bubbleJumpCombo;

    public Rigidbody rb;

    public AudioSource jumpAudioSource;
    public AudioSource boingAudioSource;
    public AudioSource walkAudioSource;

    public bool launchQueued;
    public Vector3 launchVector;
    /// <summary>
    /// Stays true from a launch until a grounded frame with no launch pending, and while it is true
    /// airborne steering uses launchedAirControl instead of airStrafeAngleDelta.
    /// </summary>
    bool wasLaunched;
    public float launchedAirControl;

    public float collisionReflectionAngleThreshold;

    public CharacterController characterController;

    void onGroundUpdate()
    {
        if (transform.position.y <= 0)
        {
            onGround = true;
            return;
        }
        onGround = false;
    }

    float getBubbleSpeedMultiplier()
    {
        // Speed grows linearly with consecutive bounces, so a combo of 3 with a coefficient of 0.1
        // gives 1.3.
        return 1.0f + (bubbleJumpCombo * bubbleSpeedMultiplierCoefficient);
    }

    public void launchInDir(Vector3 v)
    {
        launchVector = v;
        launchQueued = true;
        wasLaunched = true;
    }

    void velocityUpdate(Vector3 moveDir, float yInput, float dashInput)
    {
        float comboMovementSpeed = movementSpeed * getBubbleSpeedMultiplier();
        Debug.Log("comboMovementSpeed: " + comboMovementSpeed);

        moveDir = moveDir.normalized;

        bool bubbleJumpThisFrame = false;

        // A result of zero or more counts as a bounce with that force, and on the ground -1 is
        // forced so no bubble bounce can happen there.
        float bubbleForce = onGround ? -1 : bubbleManager.isInBubble(transform.position, bubbleThreshold);
        if (bubbleForce >= 0)
        {
            bubbleJumpThisFrame = true;
            yInput = 1;
            gravity = bubbleGravity;
        }

        if (onGround)
        {
            if (!launchQueued)
            {
                wasLaunched = false;
            }

            // Landing resets the combo, so the speed bonus only lasts through an unbroken chain of
            // bounces.
            bubbleJumpCombo = 0;
            gravity = groundGravity;

            //slow movement speed
            if (velocity.magnitude > maxGroundSpeed)
            {
                velocity -= velocity * groundSlowdownSpeed * Time.deltaTime;
                velocity.y = 0;
            }
            else
            {
                velocity = moveDir * movementSpeed;
            }
            if (yInput > 0 || launchQueued)
            {
                // A queued launch overrides both jumping and walking and is consumed after one
                // use.
                if (launchQueued)
                {
                    velocity = launchVector;
                    launchQueued = false;
                }
                else
                {
                    velocity.y = jumpVelocity;
                    if (!jumpAudioSource.isPlaying)
                    {
                        // Starts the jump sound 0.1 s into the clip, and Update cuts it off after
                        // 0.5 s.
                        jumpAudioSource.time = 0.1f;
                        jumpAudioSource.Play();
                    }
                }
            }
            
        }
        else if (bubbleJumpThisFrame)
        {
            if (launchQueued)
            {
                velocity = launchVector;
                launchQueued = false;
            }
            else
            {
                bubbleJumpCombo++;
                // Pushing the timer past the cooldown makes a dash available straight after every
                // bubble bounce.
                timeSinceLastDash = dashCooldown + 1;
                // Zeroing y first keeps the upward speed out of the steering, and it is replaced
                // by bubbleJumpVelocity, scaled by the bubble's force, afterwards.
                velocity.y = 0;

                velocity += moveDir * comboMovementSpeed * Time.deltaTime;


                float airStrafe = wasLaunched ? launchedAirControl : airStrafeAngleDelta;

                // A maxMagnitudeDelta of 0 turns the horizontal velocity toward the input by at
                // most airStrafe radians without changing its length, so steering cannot add
                // speed.
                velocity = Vector3.RotateTowards(velocity, moveDir, airStrafe, 0);


                velocity.y = bubbleJumpVelocity * bubbleForce;
                boingAudioSource.Play();

                boingAudioSource.time = 1f;
            }
        }
        else
        {
            if (launchQueued)
            {
                velocity = launchVector;
                launchQueued = false;
            }
            else
            {
                // The vertical speed is set aside so that only the horizontal part is turned, and
                // gravity then keeps adding to it.
                float storedVelY = velocity.y;
                velocity.y = 0;

                float airStrafe = wasLaunched ? launchedAirControl : airStrafeAngleDelta;

                velocity = Vector3.RotateTowards(velocity, moveDir, airStrafe, 0);

                velocity.y = storedVelY;

                // gravity keeps whatever value was last set, so after a bounce the fall uses
                // bubbleGravity until landing.
                velocity += Vector3.down * gravity * Time.deltaTime;
            }
        }

        // The dash runs after every branch, so it adds on top of whatever velocity was just
        // chosen.
        dashUpdate(moveDir, dashInput);
    }

    void dashUpdate(Vector3 moveDir, float dashInput)
    {
        // The camera's forward vector includes its pitch, so a dash can also push up or down.
        Vector3 camForward = cameraTransform.forward;

        if (dashInput > 0)
        {
            if(timeSinceLastDash >= dashCooldown)
            {
                if (!collisionStatusCheck())
                {
                    if (gravity == bubbleGravity)
                    {
                        velocity += camForward * dashSpeed;
                        timeSinceLastDash = 0;
                    }
                }
            }
        }
        // The timer advances every frame, whether or not dash is pressed.
        timeSinceLastDash += Time.deltaTime;
    }
    Vector3 handleHorizontalCollisions(Vector3 moveDir)
    {
        Vector3 returnMoveDir = moveDir;
        // A contact is handled only when its resolve vector lies within collisionDetectionAngle of
        // the move direction.
        if (Vector3.Angle(customHorizCollider.horizResolveVector, moveDir) < collisionDetectionAngle)
        {
            if(customHorizCollider.horizResolveVector != Vector3.zero)
            {
                Debug.Log("handling collision");
                // This writes into the collider's own field, so the flattened vector is what later
                // readers see too.
                customHorizCollider.horizResolveVector.y = 0;
                returnMoveDir = moveDir - customHorizCollider.horizResolveVector.normalized;
                Debug.Log("collision handled moveDir: " + returnMoveDir);

                float storedVelY = velocity.y;
                velocity.y = 0;

                // The horizontal velocity is mirrored about the flattened contact direction, so
                // the player bounces off while keeping vertical speed.
                velocity = Vector3.Reflect(velocity, (customHorizCollider.horizResolveVector.normalized));
                Debug.Log("collision handled velocity: " + velocity);

                velocity.y = storedVelY;
            }
        }
        return returnMoveDir;
    }
    Vector3 handleVerticalCollisions(Vector3 moveDir)
    {
        Vector3 returnMoveDir = moveDir;
        // Any nonzero vertical resolve vector counts as standing on something, and the move
        // direction is returned unchanged.
        if (customVertCollider.vertResolveVector != Vector3.zero)
        {
            onGround = true;
            return returnMoveDir;
        }
        onGround = false;
        return returnMoveDir;
    }

    bool collisionStatusCheck()
    {
        return (customHorizCollider.horizResolveVector != Vector3.zero || customHorizCollider.horizResolveVector != Vector3.zero);
    }
    void positionUpdate()
    {
        // Velocity is in units per second, so it is scaled by frame time, and Move handles
        // collision with scene geometry.
        characterController.Move(velocity * Time.deltaTime);
    }

    // Start is called before the first frame update
    void Start()
    {
        velocity = Vector3.zero;
        gravity = groundGravity;
    }

    // Update is called once per frame
    void Update()
    {
        float yInputRaw = (Input.GetKey(KeyCode.Space) ? 1.0f : 0.0f);

        float dashInput = (Input.GetKey(KeyCode.LeftShift) ? 1.0f : 0.0f);

        Vector3 moveDir = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
        
        // The walking sound plays as a short repeating snippet: it starts at 0.3 s, stops once
        // past 0.45 s, and restarts on the next frame when it is not playing.
        if(moveDir != Vector3.zero && onGround)
        {
            if (!walkAudioSource.isPlaying)
            {
                walkAudioSource.Play();
                walkAudioSource.time = 0.3f;
            }
            if(walkAudioSource.time >= 0.45f)
            {
                walkAudioSource.Stop();
            }

        }

        // Normalising stops diagonals from being faster, so input (1,0,1) has length 1 instead of
        // about 1.41.
        moveDir = moveDir.normalized;

        Vector3 rotateHMoveDir = moveDir.x * playerTransform.right + moveDir.z * playerTransform.forward;

        // The vertical check runs first so that the velocity step sees this frame's ground state.
        handleVerticalCollisions(rotateHMoveDir);

        rotateHMoveDir = handleHorizontalCollisions(rotateHMoveDir);

        velocityUpdate(rotateHMoveDir, yInputRaw, dashInput);

        positionUpdate();

        if (jumpAudioSource.time > 0.5f)
        {
            jumpAudioSource.Stop();
        }
    }
}

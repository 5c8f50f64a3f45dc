/*
 * Flip-book animation on a RawImage: blowBubble and kick start a coroutine that shows each texture
 * of a frame array for frameRefreshRate seconds, and animationRunning reports whether one is in
 * progress. The debug flags, set from the Inspector, start an animation on the next frame and then
 * clear themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasAnimator : MonoBehaviour
{

    public RawImage targetRawImage;
    public Texture2D[] bubbleBlowFrames;
    public Texture2D[] kickFrames;
    public float frameRefreshRate;
    private bool animationRunning;
    public bool debug_runBubbleBlowAnimation;
    public bool debug_runKickAnimation;
    public void blowBubble()
    {
        StartCoroutine(AnimationCoroutine(bubbleBlowFrames));
    }
    public void kick()
    {
        StartCoroutine(AnimationCoroutine(kickFrames));
    }

    public bool isAnimationRunning()
    {
        return animationRunning;
    }

    /// <summary>
    /// The last frame stays on screen after the loop, because the coroutine does not reset the
    /// texture.
    /// </summary>
    private IEnumerator AnimationCoroutine(Texture2D[] frames)
    {
        this.animationRunning = true;
        int currentFrameIndex = 0;
        while (currentFrameIndex < frames.Length)
        {
            targetRawImage.texture = frames[currentFrameIndex];
            currentFrameIndex++;
            yield return new WaitForSeconds(frameRefreshRate);
        }
        animationRunning = false;
        yield return null;
    }
    void Update()
    {
        if(debug_runBubbleBlowAnimation == true)
        {
            blowBubble();
            debug_runBubbleBlowAnimation = false;
        }
        if(debug_runKickAnimation == true)
        {
            kick();
            debug_runKickAnimation = false;
        }
    }
}

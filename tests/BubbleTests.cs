/*
 * Each test loads the level, then drives it frame by frame with held keys and checks the player's
 * Movement, the BubbleManager's bubble list and the sounds. Frames are sixtieths of a second: six
 * held frames bring the blow sound to 0.1 s. bounce and bubbleAt are also used by MovementTests.
 * bounce blows a real bubble and jumps into it. bubbleAt spawns a bubble on the player. blow
 * returns the one bubble that a right click makes.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Blowing, bouncing on and kicking bubbles, and the bubble manager's queries.
public class BubbleTests
{
    // A bubble blown in front, then a jump into it.
    public static Movement bounce()
    {
        Movement m = level();
        hold(1, KeyCode.Mouse1);
        Game.run(40);
        hold(2, KeyCode.W, KeyCode.Space);
        // The loop stops on the first frame with a nonzero combo, so callers read the bounce's
        // velocity before gravity changes it. If 20 frames pass without a bounce it returns
        // anyway, and the callers' asserts then fail.
        for (int i = 0; i < 20 && m.bubbleJumpCombo == 0; i++) hold(1, KeyCode.W);
        return m;
    }

    // A bubble of that size where the player is, touched on the next frame.
    public static void bubbleAt(Movement m, float size = 1, params KeyCode[] keys)
    {
        // With zero velocity at the player's own position, the bubble overlaps the player. The
        // touch is handled in the one frame that follows, with the caller's keys still held.
        m.bubbleManager.createBubble(m.transform.position, Vector3.zero, size);
        hold(1, keys);
    }

    static Bubble blow(params KeyCode[] keys)
    {
        // The right click is added on the first frame only, alongside the caller's keys. The 1 +
        // 13 = 14 frames cover the delay before a bubble exists, and Single throws unless exactly
        // one does.
        hold(1, keys.Append(KeyCode.Mouse1).ToArray());
        hold(13, keys);
        return the<Movement>().bubbleManager.bubbles.Single();
    }

    [Fact]
    public void rmbBlowsABubbleThatCarriesThePlayersSpeedGrowsRisesSlowsAndPops()
    {
        Movement m = level();
        hold(6, KeyCode.W, KeyCode.Mouse1);
        Assert.Empty(Game.all<Bubble>());
        // Held, the blow sound plays on rather than restarting each frame.
        Assert.Equal(0.1f, the<BubbleBlower>().audioSource.time, 3);
        hold(8, KeyCode.W);
        Bubble b = m.bubbleManager.bubbles.Single();
        Assert.InRange(b.transform.position.z - m.transform.position.z, 1, 2);
        Vector3 start = b.transform.position, velocity = b.velocity;
        Assert.InRange(velocity.z, 2, 3.5f);
        float size = b.size;
        Game.run(60);
        Assert.True(b.size > size);
        Assert.True(b.transform.position.y > start.y + 1);
        Assert.True(b.velocity.z < velocity.z / 2);

        // After seven seconds in all, the bubble has left the manager's list but its pop sound
        // still plays. Its GameObject is gone only within the next second.
        Game.run(6 * 60);
        Assert.Empty(b.bubbleManager.bubbles);
        Assert.True(b.audioSource.isPlaying);
        Game.run(60);
        Assert.DoesNotContain(b.gameObject, Engine.objects);
    }

    [Fact]
    public void rmbAgainWithinTheCooldownMakesNoSecondBubble()
    {
        Movement m = level();
        blow();
        hold(1, KeyCode.Mouse1);
        Game.run(20);
        Assert.Single(m.bubbleManager.bubbles);
    }

    [Fact]
    public void anAirbornePlayerTouchingABubblePopsItAndBouncesUp()
    {
        Movement m = bounce();
        Assert.Empty(m.bubbleManager.bubbles);
        Assert.InRange(m.velocity.y, m.bubbleJumpVelocity, m.bubbleJumpVelocity * 1.5f);
        Assert.True(m.boingAudioSource.isPlaying);
        Game.run(120);
        Assert.True(m.onGround);
        Assert.Equal(0, m.bubbleJumpCombo);
    }

    [Fact]
    public void aBounceRisesWithTheBubblesSizeChainsAndGivesNoBoostUnderTheMinimum()
    {
        Movement m = level();
        hold(5, KeyCode.Space);
        // The velocity is set, not added. Size 2 gives exactly 2 × bubbleJumpVelocity, the size-1
        // bubble on the next frame gives exactly 1 ×, and 0.4 leaves 0. All three still count
        // toward the combo of 3.
        bubbleAt(m, 2);
        Assert.Equal(2 * m.bubbleJumpVelocity, m.velocity.y, 2);
        bubbleAt(m, 1);
        Assert.Equal(m.bubbleJumpVelocity, m.velocity.y, 2);
        bubbleAt(m, 0.4f);
        Assert.Equal(0, m.velocity.y, 2);
        Assert.Equal(3, m.bubbleJumpCombo);
        Assert.Empty(m.bubbleManager.bubbles);
    }

    [Fact]
    public void holdingQChargesAndTurnsTheArrowAndLettingGoKicksTheBubbleInFront()
    {
        level();
        Kick kick = the<Kick>();
        Bubble b = blow(KeyCode.Q);
        hold(15, KeyCode.Q);
        KickMeter meter = the<KickMeter>();
        Assert.True(meter.angle > -60);
        Assert.Equal(Quaternion.Euler(0, 0, -meter.angle) * Vector3.right, meter.arrowRawImage.rectTransform.rotation * Vector3.right);
        float before = b.velocity.z;
        // With no keys held, Q is released. The kick mesh shows within 3 frames, the bubble gains
        // over 2 units of speed within 12 more, and the mesh hides within 30 after that.
        Game.run(3);
        Assert.True(kick.kickMeshRenderer.enabled);
        Game.run(12);
        Assert.True(b.velocity.z > before + 2);
        Game.run(30);
        Assert.False(kick.kickMeshRenderer.enabled);
    }

    [Fact]
    public void aKickHeldPastItsMaximumGivesNoMoreForceAndTheArrowStaysOnTheDial()
    {
        level();
        // 150 frames plus blow's 14 frames of Q run past the charge maximum, so the arrow rests at
        // maxRotation.
        hold(150, KeyCode.Q);
        Bubble b = blow(KeyCode.Q);
        KickMeter meter = the<KickMeter>();
        Assert.Equal(Quaternion.Euler(0, 0, -meter.maxRotation) * Vector3.right, meter.arrowRawImage.rectTransform.rotation * Vector3.right);
        float top = 0;
        for (int i = 0; i < 20; i++)
        {
            Game.run(1);
            top = System.MathF.Max(top, b.velocity.z);
        }
        // The most force is maxKickCharge 2 × kickSpeed 3 × 1.5 ahead = 9 (unclamped it would be 15).
        Assert.InRange(top, 8, 10);
    }

    [Fact]
    public void isInBubblePopsTheNearBubbleAndGivesItsForce()
    {
        BubbleManager manager = level().bubbleManager;
        Assert.Equal(-1, manager.isInBubble(Vector3.zero));
        manager.createBubble(new Vector3(0, 0, 2), Vector3.zero, 1.5f);
        manager.createBubble(new Vector3(0, 0, 9), Vector3.zero, 1.5f);
        Bubble near = manager.bubbles[0];

        // The near bubble at z = 2 is not found with a second argument of 1 but is found with 1.5.
        // That call returns 1.5 and pops only that bubble, which leaves the list and plays its
        // sound, while the bubble at z = 9 stays.
        Assert.Equal(-1, manager.isInBubble(Vector3.zero, 1f));
        Assert.Equal(1.5f, manager.isInBubble(Vector3.zero, 1.5f));
        Assert.DoesNotContain(near, manager.bubbles);
        Assert.Single(manager.bubbles);
        Assert.True(near.audioSource.isPlaying);
    }

    [Fact]
    public void bubblesAtPosFindsAllInRangeWithoutPopping()
    {
        BubbleManager manager = level().bubbleManager;
        manager.createBubble(new Vector3(1, 0, 0), Vector3.zero);
        manager.createBubble(new Vector3(-1, 0, 0), Vector3.zero);
        manager.createBubble(new Vector3(5, 0, 0), Vector3.zero);

        // With 0.6, the bubbles at x = ±1 are found and the one at x = 5 isn't. All three stay
        // listed and silent.
        Assert.Equal(2, manager.bubblesAtPos(Vector3.zero, 0.6f).Length);
        Assert.Equal(3, manager.bubbles.Count);
        Assert.False(manager.bubbles[0].audioSource.isPlaying);
    }
}

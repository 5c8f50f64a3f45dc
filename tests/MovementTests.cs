/*
 * Tests move and turn the player after level() and check Movement's velocity, transform and
 * sounds, the CameraLagBehind camera, and the wall near x 3.5. The dash tests reuse BubbleTests'
 * helpers, since a dash needs a bubble bounce first.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

// Walking, jumping, the view, the camera, walls and the dash.
public class MovementTests
{
    [Fact]
    public void gravityLandsThePlayerWhoWalksWhereFacingWithFootstepsAndJumps()
    {
        Movement m = level();
        Assert.True(m.onGround);
        Assert.InRange(m.transform.position.y, 1, 1.2f);

        mouse(90, 0);
        bool footsteps = false;
        // Footsteps are OR-ed over the 20 frames, since the sound need not play on any single
        // frame. After the 90-degree turn, W walks along +x for about 2 units.
        for (int i = 0; i < 20; i++)
        {
            hold(1, KeyCode.W);
            footsteps |= m.walkAudioSource.isPlaying;
        }
        Assert.True(footsteps);
        Assert.InRange(m.transform.position.x, 1.5f, 2.5f);
        Assert.Equal(0, m.transform.position.z, 2);

        hold(1, KeyCode.Space);
        Assert.Equal(m.jumpVelocity, m.velocity.y);
        Assert.True(m.jumpAudioSource.isPlaying);
        Game.run(60);
        Assert.True(m.onGround);
    }

    [Fact]
    public void theMouseTurnsTheYawAndThePitchWithinNinetyDegrees()
    {
        Movement m = level();
        mouse(30, 20);
        Vector3 body = m.playerTransform.forward, view = m.cameraTransform.forward;
        // Atan2 of the body's forward x and z gives the yaw in degrees, and 20 degrees of pitch
        // makes the view's forward y equal sin 20°. Adding 500 more of pitch stops at straight up.
        Assert.Equal(30, MathF.Atan2(body.x, body.z) * 180 / MathF.PI, 2);
        Assert.Equal(MathF.Sin(20 * MathF.PI / 180), view.y, 3);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        mouse(0, 500);
        Assert.Equal(1, m.cameraTransform.forward.y, 3);
    }

    [Fact]
    public void theCameraTrailsThePlayerAndSnapsWhenTooFarBehind()
    {
        Movement m = level();
        CameraLagBehind lag = the<CameraLagBehind>();
        hold(20, KeyCode.W);
        // While walking, the camera trails the target by at least lagDistance along z. Sixty idle
        // frames close the gap to within lagDistance, but not to zero.
        float behind = (m.transform.position + lag.cameraTargetOffset).z - lag.transform.position.z;
        Assert.InRange(behind, lag.lagDistance, 0.5f);
        Game.run(60);
        float gap = (m.transform.position + lag.cameraTargetOffset - lag.transform.position).magnitude;
        Assert.InRange(gap, 0.01f, lag.lagDistance);

        // F6 takes the player back to the start, too far for the camera to trail.
        hold(1, KeyCode.F6);
        Assert.Equal(m.transform.position + lag.cameraTargetOffset, lag.transform.position);
    }

    [Fact]
    public void aWallStopsThePlayerWhoSlidesAlongIt()
    {
        Movement m = level();
        hold(60, KeyCode.D);
        Assert.InRange(m.transform.position.x, 3.4f, 3.8f);
        // The stop is exact: velocity is zero. Adding W then slides the player along z while x
        // stays near the wall.
        Assert.Equal(Vector3.zero, m.velocity);

        hold(30, KeyCode.W, KeyCode.D);
        Assert.InRange(m.transform.position.x, 3.3f, 3.8f);
        Assert.True(m.transform.position.z > 2);
    }

    [Fact]
    public void aDashAfterABubbleBounceThrowsThePlayerAlongTheView()
    {
        Movement m = BubbleTests.bounce();
        float speed = m.velocity.z;
        hold(1, KeyCode.LeftShift);
        Assert.Equal(speed + m.dashSpeed, m.velocity.z, 1);
    }

    [Fact]
    public void aDashIsRefusedBeforeABounceAgainstAWallAndWithinItsCooldown()
    {
        Movement m = level();
        hold(60, KeyCode.D);
        hold(5, KeyCode.D, KeyCode.Space);
        BubbleTests.bubbleAt(m, 1, KeyCode.D);
        Assert.Equal(1, m.bubbleJumpCombo);
        // Against the wall right after a bounce, the dash leaves z speed at 0, and on open ground
        // without a bounce it does the same. After a bounce it gives exactly dashSpeed, and a
        // second press on the next frame doesn't add to it.
        hold(1, KeyCode.D, KeyCode.LeftShift);
        Assert.Equal(0, m.velocity.z);

        Game.run(120);
        hold(20, KeyCode.A);
        hold(5, KeyCode.Space, KeyCode.LeftShift);
        Assert.Equal(0, m.velocity.z);

        BubbleTests.bubbleAt(m);
        hold(1, KeyCode.LeftShift);
        Assert.Equal(m.dashSpeed, m.velocity.z, 1);
        hold(1, KeyCode.LeftShift);
        Assert.Equal(m.dashSpeed, m.velocity.z, 1);
    }
}

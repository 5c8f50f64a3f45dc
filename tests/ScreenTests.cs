/*
 * Tests check the menu and end scenes through Engine.activeScene and Engine.quit, and drive a
 * hand-built CanvasAnimator in an empty world. flickers records the image's enabled state over 60
 * frames, so a count of 2 means it was both shown and hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The menu, the end screen, and the canvas frame animations.
public class ScreenTests
{
    static HashSet<bool> flickers(RawImage image)
    {
        var seen = new HashSet<bool>();
        for (int i = 0; i < 60; i++)
        {
            Game.run(1);
            seen.Add(image.enabled);
        }
        return seen;
    }

    [Fact]
    public void theMenuFlickersHidesTheCursorAndReturnStartsTheLevel()
    {
        load(0);
        Assert.Equal(2, flickers(the<RawImage>()).Count);
        Assert.False(Cursor.visible);
        hold(1, KeyCode.Return);
        Assert.Equal(1, Engine.activeScene);
    }

    [Fact]
    public void theGoalLoadsTheEndScreenWhichFlickersGoesBackToTheMenuAndQuits()
    {
        Movement m = level();
        Vector3 goal = the<GameEndTrigger>().transform.position;
        // The player steers one frame at a time for at most 1200 frames and stops once the scene
        // is no longer 1. Ctrl+R on the end screen then returns to the menu, scene 0.
        for (int i = 0; i < 1200 && Engine.activeScene == 1; i++)
        {
            Vector3 p = m.transform.position;
            // Steer towards the goal, as a player would.
            hold(1, p.x > goal.x ? KeyCode.A : KeyCode.D, p.z > goal.z ? KeyCode.S : KeyCode.W);
        }
        Assert.Equal(2, Engine.activeScene);
        Assert.Equal(2, flickers(the<RawImage>()).Count);
        hold(1, KeyCode.LeftControl, KeyCode.R);
        Assert.Equal(0, Engine.activeScene);

        load(2);
        hold(1, KeyCode.Return);
        Assert.True(Engine.quit);
        Engine.quit = false;
    }

    [Fact]
    public void theCanvasAnimatorsTogglesPlayTheirFramesOneAfterAnother()
    {
        empty();
        CanvasAnimator c = new GameObject("canvas").AddComponent<CanvasAnimator>();
        c.targetRawImage = c.gameObject.AddComponent<RawImage>();
        c.kickFrames = new[] { new Texture2D { name = "kick 1" }, new Texture2D { name = "kick 2" } };
        c.bubbleBlowFrames = new[] { new Texture2D { name = "blow 1" } };
        // At 0.1 s, each texture lasts about 6 frames: the first shows on frame 1, the second by
        // frame 8, and by frame 16 the animation has ended.
        c.frameRefreshRate = 0.1f;

        c.debug_runKickAnimation = true;
        Game.run(1);
        Assert.Equal("kick 1", c.targetRawImage.texture.name);
        Assert.True(c.isAnimationRunning());
        Game.run(7);
        Assert.Equal("kick 2", c.targetRawImage.texture.name);
        Game.run(8);
        Assert.False(c.isAnimationRunning());

        c.debug_runBubbleBlowAnimation = true;
        Game.run(1);
        Assert.Equal("blow 1", c.targetRawImage.texture.name);
    }
}

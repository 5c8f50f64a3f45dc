/*
 * Each test walks the player into one of the level's scripted places and checks that script's
 * sounds, images and the engine's time scale. Which key reaches which place depends on the level
 * layout: A leads to the hint area and the police line, S to the spikes, and W toward the void.
 * Tests that call load(1) instead of level() skip the 60 landing frames.
 */
using UnityEngine;
using Xunit;
using static Play;

// The level's sequences, checkpoints, deaths, police and pickups.
public class LevelTests
{
    [Fact]
    public void theOpeningSpeaksPromptsAndOnRmbKicksTheDoorOpen()
    {
        Movement m = level();
        OpeningSequenceController o = the<OpeningSequenceController>();
        Assert.Equal("opening line", o.audioSource.clip.name);
        Assert.True(o.audioSource.isPlaying);
        Assert.Equal("opening subtitle", o.subtitleRawImage.texture.name);
        Assert.Equal(1, o.subtitleRawImage.color.a);

        // After 180 frames, three seconds, the prompt replaces the opening line. The right-click
        // press hides the subtitle on that same frame.
        Game.run(180);
        Assert.Equal("press RMB", o.subtitleRawImage.texture.name);
        Assert.Equal("press RMB line", o.audioSource.clip.name);

        hold(1, KeyCode.Mouse1);
        Assert.Equal(0, o.subtitleRawImage.color.a);
        // The door kick follows 20 frames later, with the music stopped. Thirty frames after that,
        // the door has moved to positive x, the controller's own object is above y 1, and the
        // music plays.
        Game.run(20);
        Assert.Equal("door kick", o.audioSource.clip.name);
        Assert.False(o.musicPlayer.isPlaying);
        Game.run(30);
        Assert.True(o.doorTransform.position.x > 0);
        Assert.True(o.transform.position.y > 1);
        Assert.True(o.musicPlayer.isPlaying);
    }

    [Fact]
    public void theHintSpeaksInItsAreaAgainAndItsSubtitleGoesAfterLeaving()
    {
        level();
        BubblesGiveHeightBoost hint = the<BubblesGiveHeightBoost>();
        hold(50, KeyCode.A);
        Assert.True(hint.audioSource.isPlaying);
        Assert.Equal("height boost subtitle", hint.subtitleRawImage.texture.name);
        // After 160 more frames with the player still in the area, the hint's sound is back within
        // its first second, so it has restarted. After leaving, the subtitle is still fully shown
        // at 30 frames and gone 150 frames later.
        Game.run(160);
        Assert.InRange(hint.audioSource.time, 0, 1);

        hold(30, KeyCode.D);
        Assert.Equal(1, hint.subtitleRawImage.color.a);
        Game.run(150);
        Assert.Equal(0, hint.subtitleRawImage.color.a);
    }

    [Fact]
    public void f5SavesAndSetsTheFlagF6ReturnsAndCtrlRRestarts()
    {
        Movement m = level();
        CheckpointController c = the<CheckpointController>();
        hold(20, KeyCode.W);
        hold(1, KeyCode.F5);
        Vector3 saved = m.transform.position;
        Assert.Equal(saved + c.checkpointFlagOffset, c.checkpointFlag.position);
        hold(20, KeyCode.D);
        hold(1, KeyCode.F6);
        Assert.Equal(saved, m.transform.position);

        // Ctrl+R reloads the scene: on that same frame a new Movement stands at the spawn point
        // (0, 2, 0).
        hold(1, KeyCode.LeftControl, KeyCode.R);
        Assert.NotSame(m, the<Movement>());
        Assert.Equal(new Vector3(0, 2, 0), the<Movement>().transform.position);
    }

    [Fact]
    public void f5WithinTheCooldownSavesNothingSoF6ReturnsToTheSceneSavedPosition()
    {
        load(1);
        CheckpointController c = the<CheckpointController>();
        Vector3 flag = c.checkpointFlag.position;
        hold(30, KeyCode.W);
        // Thirty-one frames after load is still inside the save cooldown. The flag stays put, and
        // F6 takes the controller back to (0, 2, 0), where the scene started it.
        hold(1, KeyCode.F5);
        Assert.Equal(flag, c.checkpointFlag.position);
        hold(1, KeyCode.F6);
        Assert.Equal(new Vector3(0, 2, 0), c.transform.position);
    }

    [Fact]
    public void spikesFreezeTheGameWithTheResetScreenUntilF6()
    {
        level();
        LevelManager l = the<LevelManager>();
        hold(80, KeyCode.S);
        // At time scale 0, F6 is still read, and one frame of it restores the time scale and hides
        // the reset screen.
        Assert.True(l.spikeHit);
        Assert.Equal(0, Time.timeScale);
        Assert.True(l.resetScreenRawImage.enabled);

        hold(1, KeyCode.F6);
        Assert.Equal(1, Time.timeScale);
        Assert.False(l.resetScreenRawImage.enabled);
    }

    [Fact]
    public void theVoidFreezesOnlyOnceTheFallSoundEndsAndHeldF6Unfreezes()
    {
        Movement m = level();
        VoidTrigger v = the<VoidTrigger>();
        for (int i = 0; i < 300 && !v.voidDeathAudioSource.isPlaying; i++) hold(1, KeyCode.W);
        Assert.True(m.transform.position.y < v.deathHeight);
        // 100 frames after the fall sound starts, the game still runs with no reset screen. By 130
        // frames it is frozen, as the fall sound has ended by then.
        Game.run(100);
        Assert.Equal(1, Time.timeScale);
        Assert.False(the<LevelManager>().resetScreenRawImage.enabled);
        Game.run(30);
        Assert.Equal(0, Time.timeScale);
        Assert.True(the<LevelManager>().resetScreenRawImage.enabled);

        hold(5, KeyCode.F6);
        Assert.Equal(1, Time.timeScale);
        Assert.False(the<LevelManager>().fellIntoVoid);
    }

    [Fact]
    public void crossingThePoliceLineStartsTheCarsWhichChaseLaunchAndStopOnHits()
    {
        Movement m = level();
        PolceCarScript car = the<PolceCarScript>();
        Assert.False(car.enabled);
        // Ninety frames of A cross the police line, which enables the car and starts its sound.
        // Thirty frames later it drives toward the player within 10 degrees, with height left out
        // of the angle.
        hold(90, KeyCode.A);
        Assert.True(car.enabled);
        Assert.True(car.audioSource.isPlaying);
        hold(30, KeyCode.A);
        Vector3 toPlayer = m.transform.position - car.transform.position;
        Assert.True(car.velocity.magnitude > 1);
        Assert.True(Vector3.Angle(car.velocity, new Vector3(toPlayer.x, 0, toPlayer.z)) < 10);

        // A car driving across the player's way turns towards the player.
        car.transform.position = m.transform.position + new Vector3(10, -0.5f, 0);
        car.velocity = new Vector3(0, 0, 10);
        hold(10, KeyCode.A);
        Assert.True(Vector3.Angle(Vector3.forward, car.velocity) > 20);
        Assert.True(car.velocity.x < 0);

        bool launched = false;
        // The loop stops on the first frame a launch is queued. The player's speed equals
        // crashStrength on the frame after, when the launch is applied.
        for (int i = 0; i < 300 && !launched; i++)
        {
            Game.run(1);
            launched = m.launchQueued;
        }
        Assert.True(launched);
        Game.run(1);
        Assert.Equal(car.crashStrength, m.velocity.magnitude, 1);

        car.transform.position = new Vector3(3.5f, 0.6f, 3);
        car.velocity = new Vector3(20, 0, 0);
        Game.run(1);
        Assert.True(car.velocity.magnitude < 1);
    }

    [Fact]
    public void aPoliceCarFartherThanItsCrashDistanceOrWithinItsCooldownLaunchesNothing()
    {
        Movement m = level();
        PolceCarScript car = the<PolceCarScript>();
        car.enabled = true;
        // Setting the timer to crashCooldown allows the first hit. Half a unit outside
        // crashDistance queues nothing, half a unit inside queues a launch, and the same spot one
        // frame later queues none because the hit restarted the cooldown.
        car.timeSinceLastCrash = car.crashCooldown;
        car.transform.position = m.transform.position + new Vector3(car.crashDistance + 0.5f, 0, 0);
        Game.run(1);
        Assert.False(m.launchQueued);
        car.transform.position = m.transform.position + new Vector3(car.crashDistance - 0.5f, 0, 0);
        Game.run(1);
        Assert.True(m.launchQueued);
        car.transform.position = m.transform.position + new Vector3(car.crashDistance - 0.5f, 0, 0);
        Game.run(1);
        Assert.False(m.launchQueued);
    }

    [Fact]
    public void thePickupSpinsAndBobsAboutItsStartPlace()
    {
        load(1);
        Spin s = the<Spin>();
        Vector3 start = s.transform.position;
        Game.run(1);
        Vector3 facing = s.transform.forward;
        float y = s.transform.position.y;
        Game.run(30);
        // Thirty frames turn the pickup by rotationSpeed / 2 degrees, so rotationSpeed is per
        // second. Its x stays exact, and the bob stays within bobAmplitude of the start.
        Assert.Equal(s.rotationSpeed / 2, Vector3.Angle(facing, s.transform.forward), 1);
        Assert.NotEqual(y, s.transform.position.y);
        Assert.Equal(start.x, s.transform.position.x);
        Assert.InRange(s.transform.position.y, start.y - s.bobAmplitude, start.y + s.bobAmplitude);
    }

    [Fact]
    public void movement2WalksItsControllerAtItsSpeed()
    {
        empty();
        GameObject o = new GameObject("mover");
        Movement2 m = o.AddComponent<Movement2>();
        m.characterController = o.AddComponent<CharacterController>();
        m.movementSpeed = 3;
        hold(60, KeyCode.W, KeyCode.D);
        // Sixty frames of W and D make one second at speed 3. The diagonal input is normalized, so
        // the distance covered is 3, not 3√2.
        Assert.Equal(new Vector3(1, 0, 1).normalized * 3, o.transform.position);
    }
}

// The game's three scenes in build order, built in code as the engine would load them: the
// objects, their scripts and the designer's values. Art and clips are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Opaque white; status lists an image only while its alpha is above 0.
    /// </summary>
    static Color shown = new Color(1, 1, 1, 1);
    /// <summary>
    /// Fully transparent white, so a subtitle set to it drops out of the status line while staying
    /// enabled.
    /// </summary>
    static Color hidden = new Color(1, 1, 1, 0);

    public static void load(int index)
    {
        // Clearing comes first because each new GameObject adds itself to Engine.objects; any
        // index other than 0 or 1 builds the end screen.
        Engine.load(index);
        if (index == 0) menu();
        else if (index == 1) level();
        else end();
    }

    /// <summary>
    /// The parent is set after the position, and the parent setter keeps the world place, so x, y
    /// and z are world coordinates even for a child: the camera placed at (0, 2.6, 0) under the
    /// player at (0, 2, 0) keeps a local offset of (0, 0.6, 0).
    /// </summary>
    static GameObject place(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.transform.parent = parent;
        return o;
    }

    /// <summary>
    /// size is the full width, height and depth about the object's position; a box with a Rigidbody
    /// is a moving one, tested each frame against every box without one, and two still boxes are
    /// never tested against each other.
    /// </summary>
    static void box(GameObject o, float x, float y, float z, bool rigidbody = false)
    {
        o.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
        if (rigidbody) o.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// length is in seconds; a playing source stops once its time reaches it.
    /// </summary>
    static AudioClip clip(string name, float length) => new AudioClip { name = name, length = length };

    /// <summary>
    /// Without a clip name the source has no clip, and Play leaves it not playing until a clip is
    /// set.
    /// </summary>
    static AudioSource sound(GameObject o, string clipName = null, float length = 1)
    {
        AudioSource a = o.AddComponent<AudioSource>();
        if (clipName != null) a.clip = clip(clipName, length);
        return a;
    }

    static Texture2D art(string name) => new Texture2D { name = name };

    /// <summary>
    /// Each image gets its own object at the origin, named as given; with no texture it shows as
    /// blank in the status line.
    /// </summary>
    static RawImage image(string name, string texture = null)
    {
        RawImage r = place(name).AddComponent<RawImage>();
        if (texture != null) r.texture = art(texture);
        return r;
    }

    static void menu()
    {
        MainMenuController menu = place("main menu").AddComponent<MainMenuController>();
        menu.rawImage = image("title", "title");
        menu.flickerSpeed = 0.5f;
        menu.timeOff = 0.2f;
    }

    /// <summary>
    /// The same flicker values as the menu scene.
    /// </summary>
    static void end()
    {
        GameEndController end = place("end screen").AddComponent<GameEndController>();
        end.rawImage = image("the end", "the end");
        end.flickerSpeed = 0.5f;
        end.timeOff = 0.2f;
    }

    static void level()
    {
        // The player: spawn at the origin, facing +z.
        GameObject player = place("player", 0, 2, 0);
        Movement move = player.AddComponent<Movement>();
        // The player object itself has no BoxCollider, so the engine's physics never tests it; the
        // two probes below carry its boxes.
        move.characterController = player.AddComponent<CharacterController>();
        move.rb = player.AddComponent<Rigidbody>();
        move.playerTransform = player.transform;
        move.movementSpeed = 6;
        move.jumpVelocity = 6;
        move.groundGravity = 15;
        move.bubbleGravity = 12;
        move.maxGroundSpeed = 8;
        move.groundSlowdownSpeed = 2;
        move.airStrafeAngleDelta = 0.05f;
        move.launchedAirControl = 0.01f;
        move.bubbleThreshold = 0.6f;
        move.collisionDetectionAngle = 80;
        move.bubbleJumpVelocity = 8;
        move.dashSpeed = 12;
        move.dashCooldown = 1;
        move.bubbleSpeedMultiplierCoefficient = 0.1f;
        // Three separate AudioSources on one object, each reached only through its own field.
        move.jumpAudioSource = sound(player, "jump", 1);
        move.boingAudioSource = sound(player, "boing", 1.5f);
        move.walkAudioSource = sound(player, "footsteps", 1);

        CheckpointController checkpoint = player.AddComponent<CheckpointController>();
        checkpoint.playerMovement = move;
        // The flag is a free object at the origin, not a child of the player.
        checkpoint.checkpointFlag = place("checkpoint flag").transform;
        checkpoint.checkpointFlagOffset = new Vector3(0, -1, 0);
        // The saved position starts at the spawn point, (0, 2, 0).
        checkpoint.savedPosition = player.transform.position;
        checkpoint.checkpointCooldown = 1;

        // The camera looks out of the player's head; its lag object trails the head.
        GameObject camera = place("camera", 0, 2.6f, 0, player.transform);
        // As a child of the player, the camera follows its place and turn.
        camera.AddComponent<Camera>();
        move.cameraTransform = camera.transform;
        MouseLook look = camera.AddComponent<MouseLook>();
        look.playerTransform = player.transform;
        look.mouseSensitivity = 1;
        CameraLagBehind lag = camera.AddComponent<CameraLagBehind>();
        // The lag object is not a child, so nothing moves it with the player; it starts where the
        // camera is.
        lag.lagObject = place("camera lag", 0, 2.6f, 0).transform;
        lag.cameraTargetOffset = new Vector3(0, 0.6f, 0);
        lag.lagDistance = 0.05f;
        lag.lagBehindStrength = 20;
        lag.maxLagDistance = 1;

        GameObject bubble = new GameObject("bubble");
        // The constructor has just added the prefab to the scene; taking it out keeps it out of
        // the frame loop and the physics, while Instantiate can still copy it into the scene.
        Engine.objects.Remove(bubble);
        Bubble prefab = bubble.AddComponent<Bubble>();
        prefab.bubbleForceCoefficient = 1;
        prefab.minBubbleSizeForJump = 0.5f;
        prefab.bubbleAcceleration = 0.5f;
        prefab.maxLevitationSpeed = 2;
        prefab.bubbleFriction = 2;
        prefab.inheritedVelocityCoefficient = 0.5f;
        // Instantiate points a copy's references to the original's own parts at the copy's parts,
        // so each clone's audioSource is its own copy of this source.
        prefab.audioSource = sound(bubble, "pop", 0.5f);
        BubbleManager bubbles = place("bubble manager").AddComponent<BubbleManager>();
        bubbles.bubblePrefab = bubble;
        move.bubbleManager = bubbles;

        BubbleBlower blower = camera.AddComponent<BubbleBlower>();
        blower.bubbleManager = bubbles;
        blower.playerCameraTransform = camera.transform;
        blower.playerMovement = move;
        blower.bubbleCreationOffset = new Vector3(0, 0, 1.5f);
        blower.bubbleCooldown = 0.5f;
        blower.bubbleSpawnDelay = 0.2f;
        blower.initialBubbleSpeed = 1;
        blower.audioSource = sound(camera, "blow", 0.4f);
        blower.animator = camera.AddComponent<Animator>();

        // Placed at world (0, 2.2, 0.3) under the camera at (0, 2.6, 0), the leg keeps a local
        // offset of (0, -0.4, 0.3) and turns with the view.
        GameObject leg = place("leg", 0, 2.2f, 0.3f, camera.transform);
        // Kick sits on the player, while its animator and mesh sit on the leg.
        Kick kick = player.AddComponent<Kick>();
        kick.cameraTransform = camera.transform;
        kick.bubbleManager = bubbles;
        kick.kickOffset = new Vector3(0, 0, 1.5f);
        kick.kickSpeed = 3;
        kick.kickThreshold = 1;
        kick.kickDelay = 0.2f;
        kick.kickChargeRate = 1;
        kick.minKickCharge = 0.5f;
        kick.maxKickCharge = 2;
        kick.kickDisappearTime = 0.6f;
        kick.animator = leg.AddComponent<Animator>();
        kick.kickMeshRenderer = leg.AddComponent<SkinnedMeshRenderer>();
        // While disabled, the leg's mesh stays out of the status line.
        kick.kickMeshRenderer.enabled = false;
        KickMeter meter = place("kick meter").AddComponent<KickMeter>();
        meter.kick = kick;
        meter.minRotation = -90;
        meter.maxRotation = 90;
        // The arrow image starts unrotated, which status prints as 0 degrees.
        meter.arrowRawImage = image("kick meter arrow", "arrow");

        // The probes: one under the feet for the floor, one round the body for walls.
        GameObject feet = place("ground probe", 0, 1, 0);
        // This probe is not a child of the player. Its box spans y 0.85 to 1.15, above the floor's
        // top at 0 at spawn, and the player's y of 2 plus the offset's -1 gives the same y of 1.
        box(feet, 0.5f, 0.3f, 0.5f, true);
        CustomVertCollider vert = feet.AddComponent<CustomVertCollider>();
        vert.playerMovement = move;
        vert.playerTransform = player.transform;
        vert.offset = new Vector3(0, -1, 0);
        vert.extrapolateDistance = 0.1f;
        move.customVertCollider = vert;
        // The wall probe is a child placed at the player's own position, so it moves and turns
        // with it; its box reaches 0.4 each way.
        GameObject body = place("wall probe", 0, 2, 0, player.transform);
        box(body, 0.8f, 0.8f, 0.8f, true);
        CustomHorizCollider horiz = body.AddComponent<CustomHorizCollider>();
        horiz.playerMovement = move;
        horiz.playerTransform = player.transform;
        move.customHorizCollider = horiz;

        // The floor's top is at y 0, from x -40 to 10 and z -10 to 12; past it is the void.
        box(place("floor", -15, -0.5f, 1), 50, 1, 22);
        // The wall spans x 4 to 5, y 0.3 to 3 and z -2 to 8.
        box(place("wall", 4.5f, 1.65f, 3), 1, 2.7f, 10);
        LevelManager levelManager = place("level manager").AddComponent<LevelManager>();
        levelManager.resetScreenRawImage = image("reset screen", "reset screen");
        // Disabled at first, so the reset screen is not in the status line.
        levelManager.resetScreenRawImage.enabled = false;
        GameObject spikes = place("spikes", 0, 0.3f, -8);
        // The spikes span x -1 to 1, y 0 to 0.6 and z -9 to -7, resting on the floor; as a still
        // box, only the moving boxes, the probes and the cars, can touch them.
        box(spikes, 2, 0.6f, 2);
        spikes.AddComponent<Spikes>().levelManager = levelManager;
        VoidTrigger fall = place("void").AddComponent<VoidTrigger>();
        fall.playerTransform = player.transform;
        fall.levelManager = levelManager;
        fall.deathHeight = -5;
        fall.voidDeathAudioSource = sound(fall.gameObject, "fall", 2);

        // The opening: the kicker by the door speaks, then kicks the door open on RMB.
        RawImage subtitle = image("subtitle");
        GameObject kicker = place("kicker", -1.5f, 1, 4);
        OpeningSequenceController opening = kicker.AddComponent<OpeningSequenceController>();
        // The Trigger goes on the area object, so the area's place is the centre; the player
        // spawns 1 unit above it, within the threshold of 3, so this trigger is set from the first
        // frame.
        opening.trigger = trigger(place("start area", 0, 1, 0), player, 3);
        opening.subtitleRawImage = subtitle;
        opening.subtitleColor = shown;
        opening.noSubtitleColor = hidden;
        // No clip is given here; the lines and the kick sound are separate clips set below.
        opening.audioSource = sound(kicker);
        opening.animator = kicker.AddComponent<Animator>();
        opening.openingVoiceline = clip("opening line", 3);
        opening.openingVoiceLineSubtitle = art("opening subtitle");
        opening.pressRMB = art("press RMB");
        opening.pressRMBAudioClip = clip("press RMB line", 1.5f);
        opening.kickSound = clip("door kick", 0.8f);
        opening.openingLineTime = 0.5f;
        opening.subtitle1DisappearTime = 3.5f;
        opening.kickSoundDelay = 0.3f;
        opening.RMBPressDelay = 0.6f;
        opening.flyAwaySpeed = 2;
        opening.doorOpenSpeed = 2;
        opening.doorTransform = place("door", 0, 1.5f, 4).transform;
        // A 120-second clip; the source stops once it has run that long.
        opening.musicPlayer = sound(place("music"), "music", 120);

        GameObject hintArea = place("height boost hint", -5, 1, 0);
        BubblesGiveHeightBoost hint = hintArea.AddComponent<BubblesGiveHeightBoost>();
        // With the player at y 2 and the area at y 1, the player must come within about 1.73 units
        // across, the square root of 2 squared minus 1 squared.
        hint.trigger = trigger(hintArea, player, 2);
        hint.audioSource = sound(hintArea);
        hint.audioClip = clip("height boost line", 2.5f);
        // The opening and the hint share one subtitle image.
        hint.subtitleRawImage = subtitle;
        hint.subtitleImage = art("height boost subtitle");
        hint.subtitleRawImageOnColor = shown;
        hint.subtitleRawImageOffColor = hidden;

        // The police line at x -8 starts two cars waiting behind the wall.
        PoliceCarManager police = place("police line", -8, 0, 0).AddComponent<PoliceCarManager>();
        police.playerTransform = player.transform;
        // Matches the police line object's own x.
        police.xCoordinate = -8;
        // Both cars stand at x 8, past the wall's x span, one at z 10 and one at z -8.
        police.policeCars = new[] { car("police car 1", 10, player, move), car("police car 2", -8, player, move) };

        GameEndTrigger goal = place("goal", -30, 1, 0).AddComponent<GameEndTrigger>();
        goal.playerTransform = player.transform;
        goal.triggerThreshold = 2.5f;
        Spin pickup = place("pickup", -20, 1.5f, 3).AddComponent<Spin>();
        pickup.rotationSpeed = 90;
        pickup.bobAmplitude = 0.25f;
        pickup.bobPeriod = 2;
    }

    /// <summary>
    /// The threshold is a plain distance from the area's centre, checked each frame by
    /// Trigger.Update.
    /// </summary>
    static Trigger trigger(GameObject area, GameObject player, float threshold)
    {
        Trigger t = area.AddComponent<Trigger>();
        t.playerTransform = player.transform;
        t.triggerThreshold = threshold;
        return t;
    }

    /// <summary>
    /// Each car is a moving box of 2 by 1 by 2, so the physics tests it against the floor, wall and
    /// spikes; at y 0.6 it spans y 0.1 to 1.1, clear of the floor's top.
    /// </summary>
    static PolceCarScript car(string name, float z, GameObject player, Movement move)
    {
        GameObject o = place(name, 8, 0.6f, z);
        box(o, 2, 1, 2, true);
        PolceCarScript car = o.AddComponent<PolceCarScript>();
        // Disabled, the car gets no Start or Update until enabled; enabling it while the scene
        // runs sends OnEnable.
        car.enabled = false;
        car.playerTransform = player.transform;
        car.playerMovement = move;
        car.acceleration = 8;
        car.radiansDelta = 0.05f;
        car.crashDistance = 2;
        car.crashStrength = 8;
        car.crashCooldown = 1;
        // Each car gets its own siren clip object, not a shared one.
        car.audioSource = sound(o, "siren", 60);
        return car;
    }
}

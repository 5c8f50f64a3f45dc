// The start: does the engine's part. It loads the scenes, runs 1/60 s frames from typed input,
// and after each line prints one status line of what the screen shows and plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Counts every frame stepped since the start; loading a scene does not reset it, so the frame
    /// number keeps rising across scenes.
    /// </summary>
    static int frame;
    /// <summary>
    /// Animator triggers gathered by run and emptied by status, so each status line lists just the
    /// triggers set during its own input line.
    /// </summary>
    static List<string> triggers = new List<string>();

    public static void Main()
    {
        Scenes.load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped and print no status line.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (!play(words))
            {
                Console.WriteLine("unknown: " + line);
                continue;
            }
            Console.WriteLine(status());
        }
        if (Engine.quit) Console.WriteLine("quit");
    }

    // KEY[+KEY...] [N], mouse DX DY [N], wait N, show; false for a line that is not one of them.
    static bool play(string[] words)
    {
        if (words[0] == "show" && words.Length == 1)
        {
            show();
            return true;
        }
        bool mouse = words[0] == "mouse";
        // at is where the optional frame count sits: after DX and DY for mouse, otherwise right
        // after the first word. "mouse 4 -2 30" reads 30 frames; "W+D" with no count reads the
        // default "1".
        int at = mouse ? 3 : 1;
        float dx = 0, dy = 0;
        // A word after the count, or a count that is not an integer, rejects the line; a count of
        // 0 or below runs no frame but still prints a status line.
        if (words.Length > at + 1 || !int.TryParse(words.Length > at ? words[at] : "1", out int frames)) return false;
        if (mouse && (words.Length < 3 || !float.TryParse(words[1], CultureInfo.InvariantCulture, out dx) || !float.TryParse(words[2], CultureInfo.InvariantCulture, out dy))) return false;
        var keys = new List<KeyCode>();
        if (!mouse && words[0] != "wait")
            foreach (string name in words[0].Split('+'))
            {
                // Enum.TryParse here is case-sensitive and also takes numbers, so "w" fails, and
                // IsDefined turns away a number such as "99" that names no key.
                if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key)) return false;
                keys.Add(key);
            }
        run(frames, keys, new Vector2(dx, dy));
        return true;
    }

    // Holds the keys and moves the mouse for that many frames, then lets go.
    public static void run(int frames, IEnumerable<KeyCode> keys = null, Vector2 mouse = default)
    {
        // The same set stays held for every frame of the run, so GetKeyDown is true on its first
        // frame only.
        Input.held = new HashSet<KeyCode>(keys ?? new KeyCode[0]);
        Input.mouse = mouse;
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.step(1f / 60);
            frame++;
            foreach (Animator a in all<Animator>())
            {
                triggers.AddRange(a.triggers);
                a.triggers.Clear();
            }
            // The requested scene is built between frames, so the next frame already runs in it.
            if (Engine.sceneToLoad >= 0) Scenes.load(Engine.sceneToLoad);
        }
        Input.held.Clear();
        Input.mouse = default;
    }

    public static IEnumerable<T> all<T>() => Engine.objects.SelectMany(o => o.components).OfType<T>();

    /// <summary>
    /// Rounds to whole degrees; adding 0f turns -0 into 0, so a tiny negative angle prints as 0,
    /// not -0.
    /// </summary>
    static float degrees(float radians) => MathF.Round(radians * 180 / MathF.PI) + 0f;

    static string status()
    {
        string s = $"frame {frame} scene {Engine.activeScene}";
        // The first Movement found is taken as the player; the menu and end scenes have none.
        Movement player = all<Movement>().FirstOrDefault();
        if (player != null)
        {
            Vector3 body = player.playerTransform.forward, view = player.cameraTransform.forward;
            // Yaw comes from the body's forward: facing +z gives 0, facing +x gives 90. Pitch is
            // minus the arcsine of the view's y, so looking 30 degrees up prints -30.
            s += $" | player {player.transform.position} vel {player.velocity} {(player.onGround ? "ground" : "air")}"
                + $" yaw {degrees(MathF.Atan2(body.x, body.z))} pitch {degrees(-MathF.Asin(view.y))} bubbles {player.bubbleManager.bubbles?.Count ?? 0}";
        }
        if (!Cursor.visible) s += " | cursor hidden";
        if (Cursor.lockState == CursorLockMode.Locked) s += " | cursor locked";
        KickMeter meter = all<KickMeter>().FirstOrDefault();
        // Only enabled images that are not fully transparent count as on screen.
        foreach (RawImage r in all<RawImage>().Where(r => r.enabled && r.color.a > 0))
        {
            s += $" | image {r.gameObject.name}: {r.texture?.name ?? "blank"}";
            Vector3 arrow = r.rectTransform.rotation * Vector3.right;
            // Only the kick meter's arrow gets an angle, taken from where its rotation sends the x
            // axis; an arrow turned so that x points to (0, 1, 0) prints -90.
            if (r == meter?.arrowRawImage) s += $" at {degrees(-MathF.Atan2(arrow.y, arrow.x))}";
        }
        foreach (SkinnedMeshRenderer m in all<SkinnedMeshRenderer>().Where(m => m.enabled)) s += $" | mesh {m.gameObject.name}";
        foreach (AudioSource a in all<AudioSource>().Where(a => a.isPlaying)) s += $" | sound {a.clip.name}";
        if (triggers.Count > 0) s += " | triggers " + string.Join(", ", triggers);
        triggers.Clear();
        return s;
    }

    // Every object of the scene with its place, and which of its behaviours are off.
    static void show()
    {
        foreach (GameObject o in Engine.objects)
        {
            string off = string.Join(", ", o.components.OfType<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name));
            Console.WriteLine($"  {o.name} {o.transform.position}" + (off == "" ? "" : " off: " + off));
        }
    }
}

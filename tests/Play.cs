using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as a player does: the start's scenes, held keys, mouse movement and frames.
static class Play
{
    // An empty world, with the engine's shared state as when the game starts.
    public static void empty()
    {
        Time.timeScale = 1;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Engine.quit = false;
        Engine.load(0);
    }

    public static void load(int scene)
    {
        empty();
        Scenes.load(scene);
    }

    // The level, once the player has landed in the start area.
    public static Movement level()
    {
        load(1);
        Game.run(60);
        return the<Movement>();
    }

    public static void hold(int frames, params KeyCode[] keys) => Game.run(frames, keys);

    public static void mouse(float dx, float dy) => Game.run(1, null, new Vector2(dx, dy));

    public static T the<T>() => Game.all<T>().First();
}

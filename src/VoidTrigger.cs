/*
 * Detects a fall below deathHeight and plays a death sound for at most 3.5 seconds; only after
 * that sound stops does it set the level manager's fellIntoVoid flag. F6 resets this state.
 */
using UnityEngine;

public class VoidTrigger : MonoBehaviour
{
    public Transform playerTransform;
    public LevelManager levelManager;
    public float deathHeight;
    public AudioSource voidDeathAudioSource;
    private bool dead;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F6))
        {
            dead = false;
            voidDeathAudioSource.Stop();
            levelManager.fellIntoVoid = false;
        }


        // The freezeGame and isPlaying checks keep a frozen or already-sounding death from
        // starting again.
        if (!dead && playerTransform.position.y < deathHeight && !levelManager.freezeGame && !voidDeathAudioSource.isPlaying)
        {
            voidDeathAudioSource.Play();
            dead = true;
        }

        if (voidDeathAudioSource.time >= 3.5f)
        {
            voidDeathAudioSource.Stop();
        }

        // The flag waits for the sound to end, so the freeze screen appears only after the cue has
        // finished.
        if (dead)
        {
            if (!voidDeathAudioSource.isPlaying)
            {
                levelManager.fellIntoVoid = true;
                dead = false;
            }
        }
    }
}

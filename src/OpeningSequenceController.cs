/*
 * Opening sequence started by a trigger: after openingLineTime it plays a voice line with a
 * subtitle, and after subtitle1DisappearTime it swaps to a press-RMB prompt with its own clip. A
 * right-mouse press stops the audio, clears the subtitle and plays the door-kick animation. From
 * then on a second timer plays the kick sound after kickSoundDelay, and after RMBPressDelay it
 * raises this object and slides the door right every frame while keeping the music playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpeningSequenceController : MonoBehaviour
{

    public Trigger trigger;
    private bool isEnabled;

    private bool running;

    public RawImage subtitleRawImage;
    public AudioClip openingVoiceline;
    public Texture2D openingVoiceLineSubtitle;
    public Texture2D pressRMB;
    public AudioClip kickSound;

    public AudioSource audioSource;
    public Animator animator;
    public float flyAwaySpeed;
    public AudioClip pressRMBAudioClip;

    public float elapsedTime;
    public float openingLineTime;
    public float subtitle1DisappearTime;
    private bool openingPlayed;
    private bool firstSubtitleDissapear;
    public float doorKickTime;
    private bool doorKickPlayed;
    public bool debug_reset;

    public float RMBPressDelay;
    public float timeSinceRMBPress;

    public float doorOpenSpeed;
    public Transform doorTransform;

    public Color noSubtitleColor;
    public Color subtitleColor;

    public float kickSoundDelay;
    public bool kickSoundPlayed;
    public AudioSource musicPlayer;
    // Start is called before the first frame update
    void Start()
    {
        subtitleRawImage.color = noSubtitleColor;
    }

    // Update is called once per frame
    void Update()
    {
        // running stays set, so the sequence starts only once even if the trigger later clears.
        if (trigger.isTriggered && !running)
        {
            isEnabled = true;
            running = true;
        }

        // debug_reset advances the timeline for one frame even before the trigger fires, then
        // clears itself.
        if (isEnabled || debug_reset)
        {
            debug_reset = false;
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= openingLineTime && !openingPlayed)
            {
                animator.SetTrigger("opening voiceline");
                audioSource.clip = openingVoiceline;
                audioSource.Play();
                subtitleRawImage.texture = openingVoiceLineSubtitle;
                subtitleRawImage.color = subtitleColor;
                openingPlayed = true;
            }
            if (elapsedTime >= subtitle1DisappearTime && !firstSubtitleDissapear)
            {
                subtitleRawImage.texture = pressRMB;
                audioSource.clip = pressRMBAudioClip;
                audioSource.Play();
                firstSubtitleDissapear = true;
            }
            // The prompt need not come first: a right-click at any point after the start, even
            // before the voice line, moves on to the door kick.
            if (Input.GetKey(KeyCode.Mouse1) && !doorKickPlayed)
            {
                audioSource.Stop();
                subtitleRawImage.texture = null;
                subtitleRawImage.color = noSubtitleColor;
                animator.SetTrigger("kick door");
                doorKickPlayed = true;
            }
            if (doorKickPlayed )
            {
                timeSinceRMBPress += Time.deltaTime;
                if (timeSinceRMBPress >= kickSoundDelay && !kickSoundPlayed)
                {
                    audioSource.clip = kickSound;
                    audioSource.Play();
                    kickSoundPlayed = true;
                }
                // Motion is speed × deltaTime each frame, so with flyAwaySpeed 2 the object rises
                // 2 units per second, and this script never stops it.
                if (timeSinceRMBPress >= RMBPressDelay)
                {
                    transform.position += Vector3.up * flyAwaySpeed * Time.deltaTime;
                    doorTransform.position += Vector3.right * doorOpenSpeed * Time.deltaTime;
                    // The isPlaying check keeps the music from restarting every frame.
                    if (!musicPlayer.isPlaying)
                    {
                        musicPlayer.Play();
                    }
                }
            }
        }
    }
}

/*
 * Plays a voice clip with a subtitle image while the trigger is set, starting it again whenever it
 * ends and the trigger is still set. Once the clip stops and the trigger is clear, the subtitle is
 * tinted to the off colour once, as tracked by subtitleRemoved.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubblesGiveHeightBoost : MonoBehaviour
{

    public Trigger trigger;
    public bool playVoiceLine;
    public float elapsedTime;
    public float resetTime;
    public float subtitleDissapearTime;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public RawImage subtitleRawImage;
    public Texture2D subtitleImage;
    public Color subtitleRawImageOnColor;
    public Color subtitleRawImageOffColor;
    public bool subtitleRemoved;
    // Update is called once per frame
    void Update()
    {
        if (trigger.isTriggered && !audioSource.isPlaying)
        {
            audioSource.clip = audioClip;
            audioSource.Play();
            // Re-arms the one-time hide for after this playback.
            subtitleRemoved = false;
        }

        if (audioSource.isPlaying)
        {
            subtitleRawImage.texture = subtitleImage;
            subtitleRawImage.color = subtitleRawImageOnColor;
        }
        else if (!trigger.isTriggered && !subtitleRemoved)
        {
            subtitleRawImage.color = subtitleRawImageOffColor;
            subtitleRemoved = true;
        }
    }
}

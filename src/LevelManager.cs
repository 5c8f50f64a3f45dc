/*
 * Central pause state: a spike hit or a fall into the void sets freezeGame, which shows the reset
 * screen and sets Time.timeScale to 0. Holding F6 clears all three flags and restores time scale
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public bool spikeHit;
    public RawImage resetScreenRawImage;
    public bool freezeGame;
    public bool fellIntoVoid;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.F6))
        {
            spikeHit = false;
            fellIntoVoid = false;
            freezeGame = false;
        }
        if (fellIntoVoid)
        {
            freezeGame = true;
        }



        if (spikeHit)
        {
            freezeGame = true;
        }

        if (freezeGame)
        {
            resetScreenRawImage.enabled = true;
            Time.timeScale = 0;
        }
        else
        {
            resetScreenRawImage.enabled = false;
            Time.timeScale = 1;
        }
    }
}

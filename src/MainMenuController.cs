/*
 * Main-menu loop that hides the cursor, blinks a RawImage on for flickerSpeed seconds and off for
 * timeOff seconds, and loads scene index 1 when Return is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenuController : MonoBehaviour
{
    public RawImage rawImage;
    public float timeSinceLastFlicker;
    public float flickerSpeed;
    public float timeOff;
    public float timeSpentOff;

    // Update is called once per frame
    void Update()
    {
        Cursor.visible = false;
        // Each timer advances only while the image is in its matching state and is reset at the
        // moment of switching, so the two phases alternate.
        if ((timeSinceLastFlicker >= flickerSpeed) && rawImage.enabled == true)
        {
            timeSinceLastFlicker = 0;
            rawImage.enabled = false;
        }
        if (rawImage.enabled == false)
        {
            timeSpentOff += Time.deltaTime;
        }
        if (timeSpentOff >= timeOff && rawImage.enabled == false)
        {
            timeSpentOff = 0;
            rawImage.enabled = true;
        }
        if (rawImage.enabled == true)
        {
            timeSinceLastFlicker += Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(1);
        }
    }
}

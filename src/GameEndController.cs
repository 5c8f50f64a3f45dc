/*
 * End-screen loop that hides the cursor every frame and blinks a RawImage: it stays on for
 * flickerSpeed seconds, then off for timeOff seconds, and each phase is timed only while the image
 * is in that state. Ctrl+R loads scene index 0 and Return quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameEndController : MonoBehaviour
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
        if ((timeSinceLastFlicker >= flickerSpeed) && rawImage.enabled == true)
        {
            timeSinceLastFlicker = 0;
            rawImage.enabled = false;
        }
        if (rawImage.enabled == false)
        {
            timeSpentOff += Time.deltaTime;
        }
        // Example: flickerSpeed 1 and timeOff 0.2 give one second shown and 0.2 s hidden.
        if (timeSpentOff >= timeOff && rawImage.enabled == false)
        {
            timeSpentOff = 0;
            rawImage.enabled = true;
        }
        if (rawImage.enabled == true)
        {
            timeSinceLastFlicker += Time.deltaTime;
        }


        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(0);
        }
        
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.Quit();
        }
    }
}

/*
 * Enables every police car once the player's x position reaches xCoordinate or less, and isEnabled
 * stops the trigger from firing again.
 */
using UnityEngine;
public class PoliceCarManager : MonoBehaviour
{

    public PolceCarScript[] policeCars;
    public Transform playerTransform;

    public float xCoordinate;

    bool isEnabled;

    // Update is called once per frame
    void Update()
    {
        if(!isEnabled)
        {
            if(playerTransform.position.x <= xCoordinate)
            {
                Debug.Log("police car manager trigger hit");
                for (int i = 0; i < policeCars.Length; i++)
                {
                    policeCars[i].enabled = true;
                }
                isEnabled = true;
            }            
        }
    }
}

/*
 * Any collision with this object sets the level manager's spikeHit flag, which freezes the game.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{

    public LevelManager levelManager;
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("spike hit");
        levelManager.spikeHit = true;
    }
}

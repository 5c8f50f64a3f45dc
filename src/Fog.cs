using UnityEngine;

/// <summary>
/// Holds a camera reference but has no behaviour yet; Update does nothing.
/// </summary>
public class Fog : MonoBehaviour
{
    private Camera camera;
    
    // Update is called once per frame
    void Update()
    {
        
    }
}

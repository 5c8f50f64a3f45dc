using UnityEngine;

public class Spin : MonoBehaviour
{

    public float rotationSpeed;
    public float phaseOffset;
    public float bobAmplitude;
    public float bobPeriod;
    public Vector3 initialPos;
    // Start is called before the first frame update
    void Start()
    {
        // Bobbing is measured from the spawn position, so moving the transform in the editor at
        // runtime is overwritten.
        initialPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotationSpeed != 0)
        {
            // Rotation is absolute from Time.time, not incremental, so yaw is set outright and
            // never builds up drift.
            transform.rotation = Quaternion.Euler(0, rotationSpeed * Time.time + phaseOffset, 0);
        }
        // phaseOffset shifts both spin and bob so copies of the object stay out of step.
        transform.position = initialPos + Vector3.up * bobAmplitude * Mathf.Sin(bobPeriod * Time.time + phaseOffset);
    }
}

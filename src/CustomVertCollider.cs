/*
 * Moves a probe collider to the player's position plus an offset, pushed ahead along the player's
 * velocity with upward motion ignored, and reports ground contact through vertResolveVector:
 * Vector3.down while touching, zero after exit. On enter it also works out a flattened
 * contact-centre vector and keeps the contact points for the gizmos.
 */
using UnityEngine;

public class CustomVertCollider : MonoBehaviour
{
    private Vector3[] debugContactPoints;

    public Movement playerMovement;
    public Vector3 horizResolveVector;
    public Vector3 vertResolveVector;
    public Transform playerTransform;
    public float floorHeight;

    public Vector3 offset;

    public float resolveTranslationStrength;

    public float extrapolateDistance;
    void OnCollisionEnter(Collision collision)
    {
        ContactPoint[] contacts = new ContactPoint[collision.contactCount];
        collision.GetContacts(contacts);
        debugContactPoints = new Vector3[contacts.Length];
        for (int k = 0; k < contacts.Length; k++)
        {
            debugContactPoints[k] = contacts[k].point;
        }

        Vector3 contactCenter = Vector3.zero;
        Vector3 newHorizResolveVec = Vector3.zero;

        if (contacts.Length != 0)
        {
            for (int k = 0; k < contacts.Length; k++)
            {
                contactCenter += contacts[k].point;
            }
            contactCenter /= contacts.Length;

            newHorizResolveVec = contactCenter - this.transform.position;
        }

        newHorizResolveVec.y = 0;
        horizResolveVector = newHorizResolveVec;
        // Only the fact of contact is signalled: a unit downward vector, not a penetration depth.
        vertResolveVector = Vector3.down;

    }

    void OnCollisionStay(Collision collision)
    {
        // Stay only keeps the downward flag set; the horizontal vector and the contact points keep
        // their values from enter.
        vertResolveVector = Vector3.down;
    }
    void OnCollisionExit(Collision collision)
    {
        debugContactPoints = null;
        vertResolveVector = Vector3.zero;
    }

    void OnDrawGizmos()
    {
        if (debugContactPoints == null || debugContactPoints.Length == 0)
        {
            return;
        }
        else
        {
            Gizmos.color = Color.blue;
            foreach (Vector3 contactPoint in debugContactPoints)
            {
                Gizmos.DrawSphere(contactPoint, 0.05f);
            }
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(this.playerTransform.position, this.playerTransform.position + this.playerMovement.velocity);
            Gizmos.color = Color.green;
            Gizmos.DrawLine(this.playerTransform.position, this.playerTransform.position + vertResolveVector);
        }
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 velocityNormalized = playerMovement.velocity.normalized;
        // Clearing a positive y keeps the probe from leading upward, while falling still pushes it
        // down. Example: direction (0.6,0.8,0) becomes (0.6,0,0), so with extrapolateDistance 0.5
        // the probe leads by 0.3 along x.
        velocityNormalized.y = velocityNormalized.y > 0 ? 0 : velocityNormalized.y;
        transform.position = playerTransform.position + offset + velocityNormalized * extrapolateDistance;
    }

}

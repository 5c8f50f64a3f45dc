/*
 * Turns this collider's physics contacts into a horizontal push direction: on enter and on stay it
 * averages the contact points, subtracts this object's position and flattens the result into
 * horizResolveVector. On exit that vector is set back to zero. The contact points are kept only
 * for the gizmos, which draw them along with the resolve vector and the player's velocity.
 */
using UnityEngine;

public class CustomHorizCollider : MonoBehaviour
{
    private Vector3[] debugContactPoints;
    public Movement playerMovement;
    public Vector3 horizResolveVector;
    public Transform playerTransform;
    public float floorHeight;
    public float horizCollisionThreshold;
    public float extrapolateDistance;
    void OnCollisionEnter(Collision collision)
    {
        // The array is sized from contactCount so that GetContacts fills in every contact of this
        // collision.
        ContactPoint[] contacts = new ContactPoint[collision.contactCount];
        collision.GetContacts(contacts);
        debugContactPoints = new Vector3[contacts.Length];
        for (int k = 0; k < contacts.Length; k++)
        {
            debugContactPoints[k] = contacts[k].point;
        }

        Vector3 contactCenter = Vector3.zero;
        Vector3 newHorizResolveVec = Vector3.zero;

        // With no contacts the centre and the vector stay zero, so there is no division by a zero
        // count.
        if (contacts.Length != 0)
        {
            for (int k = 0; k < contacts.Length; k++)
            {
                contactCenter += contacts[k].point;
            }
            contactCenter /= contacts.Length;

            // Example: contacts at (1,0,0) and (1,2,0) average to (1,1,0); with this object at the
            // origin the vector is (1,1,0), which is flattened below to (1,0,0).
            newHorizResolveVec = contactCenter - this.transform.position;
        }

       
        newHorizResolveVec.y = 0;
        // Each collision callback overwrites this value, so when several colliders touch, the last
        // one reported sets it.
        horizResolveVector = newHorizResolveVec;
    }

    void OnCollisionStay(Collision collision)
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
    }
    void OnCollisionExit(Collision collision)
    {
        debugContactPoints = null;
        horizResolveVector = Vector3.zero;
    }

    void OnDrawGizmos()
    {
        if(debugContactPoints == null || debugContactPoints.Length == 0)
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
            Gizmos.color = Color.red;
            Gizmos.DrawLine(this.playerTransform.position, this.playerTransform.position + horizResolveVector);
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(this.playerTransform.position, this.playerTransform.position + this.playerMovement.velocity);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

}

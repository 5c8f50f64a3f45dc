/*
 * Owns the list of live bubbles: createBubble spawns one from the prefab and registers it, and the
 * two position queries test a point against each bubble's sphere of radius size/2 plus a
 * threshold. isInBubble pops the first bubble it hits and returns its force, while bubblesAtPos
 * only collects hits without changing them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleManager : MonoBehaviour
{

    public List<Bubble> bubbles;
    public GameObject bubblePrefab;

    public const float defaultBubbleSize = 1f;
    public const float defaultLevitationSpeed = 1;
    public const float defaultLifetime = 7;
    public const float defaultExpansionRate = 0.2f;
    /// <summary>
    /// When true, the prefab's own size, levitation, lifetime and expansion values are kept and the
    /// arguments are ignored.
    /// </summary>
    public bool overwriteManagerDefaults;

    public void createBubble(Vector3 position, Vector3 velocity, float size = defaultBubbleSize, float levitationSpeed = defaultLevitationSpeed, float lifeTime = defaultLifetime, float expansionRate = defaultExpansionRate)
    {
        GameObject newBubbleObj = Instantiate(bubblePrefab);
        Bubble newBubble = newBubbleObj.GetComponent<Bubble>();
        newBubble.transform.position = position;
        newBubble.velocity = velocity;
        if (!overwriteManagerDefaults)
        {
            newBubble.size = size;
            newBubble.levitateSpeed = levitationSpeed;
            newBubble.lifeTime = lifeTime;
            newBubble.expansionRate = expansionRate;
        }
        newBubble.bubbleManager = this;
        // The list is created on demand, so a manager with no serialized list still works on the
        // first spawn.
        if (bubbles == null)
        {
            bubbles = new List<Bubble>();
        }
        this.bubbles.Add(newBubble);
    }

    /// <returns>force multiplier of bubble, -1 if not in bubble</returns>
    public float isInBubble(Vector3 pos, float threshold = 0f)
    {
        if (bubbles == null)
        {
            return -1f;
        }
        if (bubbles.Count <= 0)
        {
            return -1;
        }
        // Returns on the first match, so only the first overlapping bubble in list order is
        // popped, and the loop ends right after the list is changed.
        foreach(Bubble bubble in bubbles)
        {
            // Example: size 1 and threshold 0.5 accept points closer than 1 unit to the bubble's
            // centre.
            if ((pos - bubble.transform.position).magnitude < bubble.size / 2f + threshold)
            {
                bubble.Pop();
                bubbles.Remove(bubble);
                return bubble.getBubbleForceMultipler();
            }
        }

        return -1f;
    }
    public Bubble[] bubblesAtPos(Vector3 pos, float threshold = 0f)
    {
        List<Bubble> returnList = new List<Bubble>();
        if (bubbles == null || bubbles.Count <= 0)
        {
            return returnList.ToArray();
        }
        foreach (Bubble bubble in bubbles)
        {
            if ((pos - bubble.transform.position).magnitude < bubble.size / 2f + threshold)
            {
                returnList.Add(bubble);
            }
        }

        return returnList.ToArray();
    }
}

using UnityEngine;
using Xunit;

public class BubbleManagerTests
{
    static BubbleManager manager()
    {
        Engine.load(1);
        GameObject prefab = new GameObject("bubble");
        Bubble bubble = prefab.AddComponent<Bubble>();
        bubble.bubbleForceCoefficient = 2;
        bubble.minBubbleSizeForJump = 0.5f;
        bubble.audioSource = prefab.AddComponent<AudioSource>();
        bubble.audioSource.clip = new AudioClip { name = "pop", length = 1 };
        BubbleManager m = new GameObject("bubbles").AddComponent<BubbleManager>();
        m.bubblePrefab = prefab;
        return m;
    }

    [Fact]
    public void isInBubblePopsTheNearBubbleAndGivesItsForce()
    {
        BubbleManager m = manager();
        Assert.Equal(-1, m.isInBubble(Vector3.zero));
        m.createBubble(new Vector3(0, 0, 2), Vector3.zero, 1.5f);
        m.createBubble(new Vector3(0, 0, 9), Vector3.zero, 1.5f);
        Bubble near = m.bubbles[0];

        Assert.Equal(-1, m.isInBubble(Vector3.zero, 1f));
        Assert.Equal(3f, m.isInBubble(Vector3.zero, 1.5f));
        Assert.DoesNotContain(near, m.bubbles);
        Assert.Single(m.bubbles);
        Assert.True(near.audioSource.isPlaying);
    }

    [Fact]
    public void aBubbleUnderTheJumpSizeGivesNoForce()
    {
        BubbleManager m = manager();
        m.createBubble(Vector3.zero, Vector3.zero, 0.4f);
        Assert.Equal(0f, m.isInBubble(Vector3.zero));
        Assert.Empty(m.bubbles);
    }

    [Fact]
    public void bubblesAtPosFindsAllInRangeWithoutPopping()
    {
        BubbleManager m = manager();
        m.createBubble(new Vector3(1, 0, 0), Vector3.zero);
        m.createBubble(new Vector3(-1, 0, 0), Vector3.zero);
        m.createBubble(new Vector3(5, 0, 0), Vector3.zero);

        Assert.Equal(2, m.bubblesAtPos(Vector3.zero, 0.6f).Length);
        Assert.Equal(3, m.bubbles.Count);
        Assert.False(m.bubbles[0].audioSource.isPlaying);
    }
}

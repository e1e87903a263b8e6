/*
 * Checks the looping decoration animations on the world map UI by stepping the player loop one
 * frame at a time. Each test loads a fresh scene and finds its decoration under "UI
 * Root/Decorations". It then records values across frames, such as peaks, collapses, rises and
 * restarts, so the shape of the animation is asserted rather than any single frame. The Lava test
 * reads private fields by reflection to check the component's slot bookkeeping while its animation
 * is interrupted.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static H;

public class DecorationTests
{
    /// <summary>
    /// The path is relative to the scene root. A missing decoration gives null, because
    /// Transform.Find returns null for an unknown part.
    /// </summary>
    static Transform Deco(string name) => SceneBuilder.Root.transform.Find("UI Root/Decorations/" + name);

    /// <summary>
    /// Reads a non-public instance field declared on the object's runtime type. A wrong name makes
    /// GetField return null and the call throw.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    [Fact] // the rod swings out within its bounds and back in, pauses, again; the rope faces its target each frame
    public void Fishing()
    {
        Load();
        Transform rod = Deco("Fishing/Rod"), rope = rod.Find("RopePivot");
        TweenRotation tween = rod.GetComponent<TweenRotation>();
        List<float> peaks = new List<float>();
        float peak = 0f;
        bool was = true;
        // 480 frames at 1/60 s each is 8 seconds, enough for at least two swings with pauses
        // between.
        for (int i = 0; i < 480; i++)
        {
            PlayerLoop.Frame();
            float z = rod.localEulerAngles.z;
            // While the tween runs, the largest z angle is tracked. The frame on which the tween
            // turns off closes one swing, and its peak is recorded. Because was starts true, the
            // tween must already be enabled after Load, or a zero peak would be recorded and fail
            // the 9..25 range.
            if (tween.enabled)
                peak = Mathf.Max(peak, z);
            else if (was)
            {
                peaks.Add(peak);
                peak = 0f;
                // When the tween stops, the rod must be back near rest, under 2 degrees.
                Assert.True(z < 2f);
            }
            was = tween.enabled;
        }
        Assert.True(peaks.Count >= 2);
        Assert.All(peaks, p => Assert.InRange(p, 9f, 25f));
        Vector3 look = rope.rotation.eulerAngles;
        Assert.True(look.magnitude > 1f);
        // Zeroing the rope's local angles and running one frame must restore the same world
        // rotation. This shows the rope is re-aimed every frame, not only once.
        rope.localEulerAngles = Vector3.zero;
        PlayerLoop.Frame();
        Near(look, rope.rotation.eulerAngles);
    }

    [Fact] // after its start delay the light collapses FlickCount times, growing back each time, then pauses
    public void Flicker()
    {
        Load();
        Transform t = Deco("Flicker");
        int collapses = 0;
        float last = 1f;
        // 90 frames is 1.5 seconds. For the first 25 frames the scale stays at exactly 1, which is
        // the start delay.
        for (int i = 0; i < 90; i++)
        {
            PlayerLoop.Frame();
            float y = t.localScale.y;
            if (i < 25)
                Assert.Equal(1f, y);
            // A collapse counts only when y reaches exactly 0 straight from a positive value. The
            // value before it must exceed 0.95, so each collapse falls from nearly full height
            // within a single frame.
            if (y == 0f && last > 0f)
            {
                Assert.True(last > 0.95f);
                collapses++;
            }
            last = y;
        }
        // It ends after exactly two collapses, with the scale grown back to 1.
        Assert.Equal((2, 1f), (collapses, t.localScale.y));
    }

    [Fact] // puffs rise and grow and restart from the bottom, never more than the images; an enable hides old puffs
    public void HomeSmoke()
    {
        Load();
        Transform smoke = Deco("HomeSmoke");
        Transform[] puffs = Enumerable.Range(0, 3).Select(i => smoke.Find("Smoke" + i)).ToArray();
        Vector3[] prev = new Vector3[3];
        int most = 0, starts = 0;
        float top = 0f;
        for (int f = 0; f < 600; f++)
        {
            // Active states are captured before the frame, so a puff that has just appeared can be
            // told apart from one that is still rising.
            bool[] was = puffs.Select(p => p.gameObject.activeSelf).ToArray();
            PlayerLoop.Frame();
            most = System.Math.Max(most, puffs.Count(p => p.gameObject.activeSelf));
            for (int i = 0; i < 3; i++)
            {
                Transform p = puffs[i];
                // A hidden puff must sit at the local origin. A newly shown puff, or one at y 0,
                // counts as a restart. Any other puff may only rise and grow, with scale allowed
                // to drop by at most 0.0001 for float noise.
                if (!p.gameObject.activeSelf)
                    Assert.Equal(Vector3.zero, p.localPosition);
                else if (!was[i] || p.localPosition.y == 0f)
                    starts++;
                else
                    Assert.True(p.localPosition.y >= prev[i].y && p.localScale.x >= prev[i].x - 0.0001f);
                top = Mathf.Max(top, p.localPosition.y);
                // prev packs the scale x into the x slot and the height into the y slot, matching
                // the comparison above.
                prev[i] = new Vector3(p.localScale.x, p.localPosition.y);
            }
        }
        Assert.InRange(most, 2, 3);
        Assert.True(starts > 5);
        Assert.True(top > 75f);
        // The loop waits until two or more puffs are up, so the disable and enable that follow
        // visibly reduce them to exactly one.
        while (puffs.Count(p => p.gameObject.activeSelf) < 2)
            PlayerLoop.Frame();
        smoke.gameObject.SetActive(false);
        smoke.gameObject.SetActive(true);
        Assert.Single(puffs, p => p.gameObject.activeSelf);
    }

    [Fact] // the light's alpha goes from startAlpha to a random end and back, again and again
    public void IglooLight()
    {
        Load();
        UISprite light = Deco("IglooLight").GetComponent<UISprite>();
        float lo = 1f, hi = 0f, prev = light.alpha;
        int rises = 0;
        bool up = false;
        for (int i = 0; i < 480; i++)
        {
            PlayerLoop.Frame();
            float a = light.alpha;
            Assert.InRange(a, 0.299f, 1f);
            // rises counts the start of each upward run. up stays true across frames where alpha
            // is unchanged, so a plateau in the middle of a rise does not count as a new one.
            if (a > prev && !up)
                rises++;
            up = a > prev || (up && a == prev);
            lo = Mathf.Min(lo, a);
            hi = Mathf.Max(hi, a);
            prev = a;
        }
        Assert.True(rises >= 3);
        // lo below 0.32 shows the fade comes back down near its 0.3 floor. hi within 0.55..1 shows
        // the random end value reaches well above it.
        Assert.True(lo < 0.32f);
        Assert.InRange(hi, 0.55f, 1f);
    }

    [Fact] // blobs grow into bubbles that widen and fade, one per slot; a disable kills the run and an enable uses no slot twice
    public void Lava()
    {
        Load();
        Transform t = Deco("Lava");
        UI_Lava lava = t.GetComponent<UI_Lava>();
        GameObject[] ups = Field<GameObject[]>(lava, "LavaUps"), bubbles = Field<GameObject[]>(lava, "LavaBubbles");
        Queue<int> free = Field<Queue<int>>(lava, "m_availableIndexs");
        IList running = Field<IList>(lava, "m_Sequences");
        float[] peak = new float[3];
        float widen = 0f, fade = 1f;
        void Run(int frames)
        {
            for (int f = 0; f < frames; f++)
            {
                bool[] was = bubbles.Select(b => b.activeSelf).ToArray(), grew = ups.Select(u => u.activeSelf).ToArray();
                float[] size = bubbles.Select(b => b.transform.localScale.x).ToArray();
                PlayerLoop.Frame();
                // Invariants kept on every frame: each of the 3 slots is either free or running,
                // and no slot index is queued twice.
                Assert.Equal(3, free.Count + running.Count);
                Assert.Equal(free.Count, free.Distinct().Count());
                for (int i = 0; i < 3; i++)
                {
                    // A slot never shows its blob and its bubble at once. peak[i] holds the blob's
                    // latest scale. When a bubble disappears, its final scale divided by that peak
                    // gives how far it widened. For example, 0.9 over a 0.6 blob gives 1.5.
                    Assert.False(ups[i].activeSelf && bubbles[i].activeSelf);
                    if (was[i] && !bubbles[i].activeSelf)
                        widen = Mathf.Max(widen, size[i] / peak[i]);
                    if (grew[i] && !ups[i].activeSelf)
                        Assert.InRange(peak[i], 0.45f, 1f);
                    if (ups[i].activeSelf)
                        peak[i] = ups[i].transform.localScale.x;
                    if (bubbles[i].activeSelf)
                        fade = Mathf.Min(fade, bubbles[i].GetComponent<UISprite>().alpha);
                }
            }
        }
        Run(150);
        Assert.True(running.Count > 0);
        t.gameObject.SetActive(false);
        // The states and scales are captured as a string right after disabling. After 1.5 seconds
        // of frames they must be identical, so nothing animates while the object is inactive.
        string before = string.Join(",", ups.Select(o => o.activeSelf + " " + o.transform.localScale.x).Concat(bubbles.Select(o => o.activeSelf + "")));
        PlayerLoop.Run(1.5f);
        Assert.Equal(before, string.Join(",", ups.Select(o => o.activeSelf + " " + o.transform.localScale.x).Concat(bubbles.Select(o => o.activeSelf + ""))));
        t.gameObject.SetActive(true);
        Run(360);
        // Over the whole run, some bubble must have widened to more than 1.4 times its blob and
        // faded below 0.1 alpha.
        Assert.True(widen > 1.4f && fade < 0.1f);
    }
}

// Stand-ins for the two store assets: ControlFreak2 (touch input; the host holds keys here) and
// Explodable (2D destruction; no renderer, so fragments are plain objects).
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> releasedFrame = new Dictionary<KeyCode, int>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>True in the one frame after the key is let go.</summary>
        public static bool GetKeyUp(KeyCode key) => releasedFrame.TryGetValue(key, out int frame) && frame == Time.frameCount;

        public static void Press(KeyCode key) => held.Add(key);

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) releasedFrame[key] = Time.frameCount + 1;
        }
    }
}

public class Explodable : MonoBehaviour
{
    public int fragmentCount = 10;
    public List<GameObject> fragments = new List<GameObject>();

    /// <summary>Makes the fragments as inactive children, replacing old ones.</summary>
    public void fragmentInEditor()
    {
        fragments.ForEach(f => Destroy(f));
        fragments.Clear();
        for (int i = 0; i < fragmentCount; i++)
        {
            var fragment = new GameObject(name + " fragment");
            fragment.transform.SetParent(transform, false);
            fragment.SetActive(false);
            fragments.Add(fragment);
        }
    }

    /// <summary>Frees and shows the fragments, and turns the object off.</summary>
    public void explode()
    {
        if (fragments.Count == 0) fragmentInEditor();
        foreach (GameObject fragment in fragments)
        {
            fragment.transform.parent = null;
            fragment.SetActive(true);
        }
        fragments.Clear();
        gameObject.SetActive(false);
    }
}

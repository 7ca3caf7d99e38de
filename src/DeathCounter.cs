/*
 * Keeps a death count on one object that survives scene loads; the static methods reach it through
 * gInstance and return 0 or do nothing when none exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathCounter : MonoBehaviour
{
    private static DeathCounter gInstance;

    private int _count;

    public static int GetCount()
    {
        if (gInstance != null)
            return gInstance._count;

        return 0;
    }

    public static void Increment()
    {
        if (gInstance != null)
            gInstance._count += 1;
    }

    public static void Reset()
    {
        if (gInstance != null)
            gInstance._count = 0;
    }

    void Awake()
    {
        // A second copy, for example one from reloading the scene, destroys itself so the first
        // count is kept.
        if (gInstance != null && gInstance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            gInstance = this;
        }

        DontDestroyOnLoad(gameObject);
    }
}

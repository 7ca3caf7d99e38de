using UnityEngine;

/// <summary>No-destroy timer to keep track of the timing through levels.</summary>
public class Timer: MonoBehaviour
{
  /// <summary>Singleton.</summary>
  private static Timer gInstance;

  /// <summary>Elapsed time.</summary>
  private float _elapsed;

  /// <summary>Gets the elapsed time.</summary>
  public static float GetElapsed() {
    if(gInstance != null) {
      return gInstance._elapsed;
    }
    return 0.0f;
  }

  /// <summary>Resets the timer.</summary>
  public static void Reset() {
    if(gInstance != null) {
      gInstance._elapsed = 0.0f;
    }
  }

  void Awake() {
    // The first Timer survives scene loads so the time carries across levels.
    if(gInstance != null && gInstance != this) {
      Destroy(gameObject);
    } else {
      gInstance = this;
    }
    DontDestroyOnLoad(gameObject);
  }

  void Update() {
    // This also counts while the game is not in the Playing state, since it does not check the
    // state.
    _elapsed += Time.deltaTime;
  }
}

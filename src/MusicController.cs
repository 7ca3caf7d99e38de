using UnityEngine;

public class MusicController: MonoBehaviour
{

  /// <summary>Singleton instance that is never destroyed.</summary>
  private static MusicController gInstance;

  void Awake() {
    // Only the first instance survives scene loads; later duplicates destroy themselves.
    if(gInstance != null && gInstance != this) {
      Destroy(this.gameObject);
      return;
    }

    gInstance = this;
    DontDestroyOnLoad(this.gameObject);
  }

  // Update is called once per frame
  void Update() {
    
  }
}

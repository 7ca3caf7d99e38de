using UnityEngine;

public class StealthController : MonoBehaviour
{
  /// <summary>Monitor for hiding state changes.</summary>
  /// <param name="hiding">True if hidden, false otherwise.</param>
  public delegate void HidingMonitor(GameObject player, bool hiding);

  /// <summary>Event for hiding state changes.</summary>
  public static event HidingMonitor OnHidingStateChangedEvent;


  /// <summary>The sprite renderer reference.</summary>
  private SpriteRenderer _sprite;

  void Start() {
	_sprite = GetComponent<SpriteRenderer>();
  }

  void OnTriggerEnter2D(Collider2D other) {
    // Input validation.
    if(GameStateController.IsGameOver()) {
      return;
    }

    if(other.CompareTag("Bush")) {
	  _sprite.enabled = false;
      // Subscribers such as HydrationController use this to pause drain while hidden.
      if(OnHidingStateChangedEvent != null) {
        OnHidingStateChangedEvent(gameObject, true);
      }
	}
  }

  void OnTriggerExit2D(Collider2D other) {
    // Input validation.
    if(GameStateController.IsGameOver()) {
      return;
    }

    if(other.CompareTag("Bush")) {
	  _sprite.enabled = true;
      if(OnHidingStateChangedEvent != null) {
        OnHidingStateChangedEvent(gameObject, false);
      }
	}
  }
}

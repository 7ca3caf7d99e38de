/*
 * Hides this object's sprite while it overlaps a collider tagged "Bush" and broadcasts each change
 * through the static OnHidingStateChangedEvent, passing this object and true on entry, false on
 * exit.
 */
using UnityEngine;

public class BushScript : MonoBehaviour
{
    public delegate void HidingMonitor(GameObject player, bool hiding);

    public static event HidingMonitor OnHidingStateChangedEvent;

    private SpriteRenderer _sprite;

    // Use this for initialization
    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
    }

    // Every time the player enters a hiding bush
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Bush"))
        {
            _sprite.enabled = false;

            // The null check skips raising the event when no listener has subscribed.
            if (OnHidingStateChangedEvent != null)
                OnHidingStateChangedEvent(gameObject, true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Bush"))
        {
            _sprite.enabled = true;

            if (OnHidingStateChangedEvent != null)
                OnHidingStateChangedEvent(gameObject, false);
        }
    }
}

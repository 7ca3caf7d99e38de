/*
 * Catches the player on contact: when a "Player" collider enters the trigger while the player is
 * not hiding, it raises OnCaughtEvent and sets the game state to Lost. Hiding is tracked from
 * StealthController's event.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public delegate void OnCaughtListener(GameObject enemy);

    public static event OnCaughtListener OnCaughtEvent;

    private StealthController.HidingMonitor _hidingMonitor;
    private bool _isPlayerHiding;

    // Use this for initialization
    void Start()
    {
        _hidingMonitor = OnPlayerHidingStateChanged;
        StealthController.OnHidingStateChangedEvent += _hidingMonitor;
    }

    void OnDestroy()
    {
        StealthController.OnHidingStateChangedEvent -= _hidingMonitor;
    }
	
    // Update is called once per frame
    void Update()
    {
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // A hiding player passes through without being caught.
        if (_isPlayerHiding)
            return;

        if (other.CompareTag("Player"))
        {
            if (OnCaughtEvent != null)
                OnCaughtEvent(gameObject);

            GameStateController.CurrentState = GameStateController.State.Lost;
        }
    }

    protected void OnPlayerHidingStateChanged(GameObject player, bool hiding)
    {
        _isPlayerHiding = hiding;
    }
}

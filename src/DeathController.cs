/*
 * When the game state turns to Lost, records a death at this object's spot: the death counter goes
 * up and a tombstone is added at its x and y. The listener is removed when the object is
 * destroyed.
 */
using UnityEngine;

public class DeathController : MonoBehaviour
{
    private GameStateController.GameStateMonitor _gameStateMonitorDelegate;

    // Use this for initialization
    void Start()
    {
        _gameStateMonitorDelegate = OnGameStateChanged;
        GameStateController.OnGameStateChanged += _gameStateMonitorDelegate;
    }

    void OnDestroy()
    {
        GameStateController.OnGameStateChanged -= _gameStateMonitorDelegate;
    }

    protected void OnGameStateChanged(GameStateController.State state)
    {
        if (state == GameStateController.State.Lost)
        {
            Vector3 position = transform.position;

            DeathCounter.Increment();
            Tombstones.AddTombstone(new Vector2(position.x, position.y));
        }
    }
}

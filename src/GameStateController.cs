/*
 * Holds one static game state shared by all scripts and announces each change through
 * OnGameStateChanged.
 */
using UnityEngine;

public class GameStateController : MonoBehaviour
{
    public enum State
    {
        Playing, Won, Lost
    }

    public delegate void GameStateMonitor(State newState);

    public static event GameStateMonitor OnGameStateChanged;

    private static State _curState;

    public static State CurrentState
    {
        get {  return _curState; }
        set
        {
            if (_curState == value)
                return;

            // Lost and Won are final: once either is set, later values are ignored until Start
            // sets Playing again, which writes the field directly and raises no event.
            if (_curState == State.Lost || _curState == State.Won)
                return;
            
            _curState = value;

            if (OnGameStateChanged != null)
            {
                OnGameStateChanged(_curState);
            }
        }
    }

    public static bool IsGameOver()
    {
        return CurrentState == State.Lost || CurrentState == State.Won;
    }

    // Use this for initialization
    void Start()
    {
        _curState = State.Playing;
    }

    // Update is called once per frame
    void Update()
    {
    }
}

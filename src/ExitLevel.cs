/*
 * Loads the scene named in SceneLevel when a collider tagged "Player" enters this trigger.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class ExitLevel : MonoBehaviour
{
    public string SceneLevel;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            EndGame();
        }

    }

    private void EndGame()
    {
        SceneManager.LoadScene(SceneLevel);
    }
}

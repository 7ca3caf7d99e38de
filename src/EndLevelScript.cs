/*
 * Loads the ending scene as soon as a collider tagged "Player" enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndLevelScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            SceneManager.LoadScene("_scenes/EndingScene");
        }
    }
}

/*
 * Ends the run when the player enters this trigger: it takes the death count and elapsed time, and
 * if they make the high score table it shows the tagged high score dialog; otherwise it loads
 * EndGameLevel. The name submitted in the dialog is stored with those same values before the scene
 * loads.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class FinishGame : MonoBehaviour
{
    public string EndGameLevel = "EndingScene";

    /// <summary>
    /// Saved in EndGame so OnEnteredName stores the values from the moment the player finished.
    /// </summary>
    private int _deathCount;
    private float _time;

    void Start()
    {
        GameObject go = GameObject.FindGameObjectWithTag("HighScoreDialog");
        if (go == null)
            return;

        HighScoreDialogue dialog = go.GetComponent<HighScoreDialogue>();
        dialog.OnSubmitEvent += OnEnteredName;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            EndGame();
        }
    }

    private void EndGame()
    {
        _deathCount = DeathCounter.GetCount();
        _time = Timer.GetElapsed();

        if (!HighScoreTable.IsHighScore(_deathCount, _time))
        {
            // Not in the high scores, just load the ending level
            SceneManager.LoadScene(EndGameLevel);
        }
        else
        {
            // New high scores, show the dialog to submit the players name
            GameObject go = GameObject.FindGameObjectWithTag("HighScoreDialog");
            if (go == null)
            {
                // Without a dialog in the scene no name can be asked for, so the score is not
                // stored.
                SceneManager.LoadScene(EndGameLevel);
                return;
            }

            HighScoreDialogue dialog = go.GetComponent<HighScoreDialogue>();
            dialog.Show(_deathCount, _time);
        }
    }

    private void OnEnteredName(HighScoreDialogue dialog, string name)
    {
        // A blank name leaves the dialog open and stores nothing.
        if (name == null || name.Trim().Equals(string.Empty))
            return;

        name = name.Trim();

        HighScoreTable.AddHighScore(name, _deathCount, _time);

        dialog.Hide();
        SceneManager.LoadScene(EndGameLevel);
    }
}

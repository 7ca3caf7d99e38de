/*
 * Each frame, reads the best entry from HighScoreTable and writes it into the sibling Text through
 * the text format, where {0} gets the time and death count and {1} the name; when no best name
 * exists the text is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestTimeTextController : MonoBehaviour
{
    public string text = "Best: {0} ({1})";
    private Text _view;

    // Use this for initialization
    void Start()
    {
        _view = GetComponent<Text>();
    }
	
    // Update is called once per frame
    void Update()
    {
        string bestName = HighScoreTable.GetHighScoreName();
        int deaths = HighScoreTable.GetHighScoreDeathCount();
        float time = HighScoreTable.GetHighScoreTime();

        if (bestName != null)
        {
            // Splits seconds into minutes, seconds and milliseconds: 125.5 becomes 2, 5 and 500,
            // shown as "2:05.500".
            int minutes = Mathf.FloorToInt(time / 60f);
            time -= minutes * 60f;
            int seconds = Mathf.FloorToInt(time);
            time -= seconds * 1f;

            int milliseconds = Mathf.FloorToInt(time * 1000f);

            string deathsText = deaths == 1 ? "death" : "deaths";

            string bestTime = string.Format("{0}:{1:00}.{2:000} with {3} {4}", minutes, seconds, milliseconds, deaths, deathsText);

            _view.text = string.Format(text, bestTime, bestName);
        }
        else
        {
            _view.text = null;
        }
    }
}

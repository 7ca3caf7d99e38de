/*
 * Fills one row of the high score list with a name, a death count and a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreEntry : MonoBehaviour
{
    public Text name;
    public Text deaths;
    public Text time;

    public void SetEntry(string name, int deaths, float time)
    {
        this.name.text = name;
        this.deaths.text = deaths.ToString();
        this.time.text = GetTimeText(time);
    }

    private string GetTimeText(float time)
    {
        // Turns seconds into m:ss.mmm, so 65.25 gives "1:05.250".
        int minutes = Mathf.FloorToInt(time / 60f);
        time -= minutes * 60f;
        int seconds = Mathf.FloorToInt(time);
        time -= seconds * 1f;

        int milliseconds = Mathf.FloorToInt(time * 1000f);

        return string.Format("{0}:{1:00}.{2:000}", minutes, seconds, milliseconds);
    } 
}
